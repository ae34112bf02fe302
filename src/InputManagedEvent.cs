/*
 * Base for a pressable input that is polled once per DoUpdate. Subclass tests report a real down
 * or up edge, and forceDown and forceUp let other code inject one. OnPressed clears the flag it
 * used, records IsPressed and notifies the listeners, and a down is handled before an up in the
 * same update.
 */
using UnityEngine;

internal abstract class InputManagedEvent {

	internal bool forceDown;
	internal bool forceUp;

	internal BooleanCallback onPressed;

	protected bool _isPressed;

	protected abstract bool IsPressedDown();

	protected abstract bool IsPressedUp();

	internal InputManagedEvent()
	{
		_isPressed = false;
	}

	internal virtual void DoUpdate()
	{
		if(IsPressedDown() || forceDown)
		{
			OnPressed(true);
		}
		
		if(IsPressedUp() || forceUp)
		{
			OnPressed(false);
		}
	}
	
	protected void OnPressed(bool a_isKeyDown)
	{
		if(a_isKeyDown)
		{
			forceDown = false;
		}
		
		if(!a_isKeyDown)
		{
			forceUp = false;
		}
		
		_isPressed = a_isKeyDown;
		
		if(onPressed != null)
		{
			onPressed(a_isKeyDown);
		}
	}
	
	internal bool IsPressed
	{
		get
		{
			return _isPressed;
		}
	}
}
