/*
 * Managed event backed by one or more KeyCodes, where a down or up edge on any listed key this
 * frame counts. The scan stops at the first hit, and the single-key constructor wraps its key in a
 * one-element array.
 */
using UnityEngine;

internal class InputManagedKey : InputManagedEvent
{
	internal KeyCode[] _keyCodes;
	
	internal InputManagedKey(KeyCode a_keyCodes) : this(new KeyCode[]{a_keyCodes})
	{
		
	}
	
	internal InputManagedKey(KeyCode[] a_keyCodes)
	{
		_keyCodes = a_keyCodes;
	}

	protected override bool IsPressedDown ()
	{
		bool pressed = false;
		
		foreach(KeyCode key in _keyCodes)
		{
			if(Input.GetKeyDown(key))
			{
				pressed = true;
				break;
			}
		}
		
		return pressed;
	}
	
	protected override bool IsPressedUp ()
	{
		bool pressed = false;
		
		foreach(KeyCode key in _keyCodes)
		{
			if(Input.GetKeyUp(key))
			{
				pressed = true;
				break;
			}
		}
			
		return pressed;
	}
}
