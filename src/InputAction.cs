/*
 * Component for one action of an input source, holding a gesture and an optional override that
 * takes its place when set. IsReady is a plain flag, while IsRunning switches both gestures on or
 * off. InputManager combines the two so an action runs only when its source is active and the
 * action is ready.
 */
using UnityEngine;

internal class InputAction : MonoBehaviour {
	
	public EInputAction action = EInputAction.Activity;
	public bool startsReady = true;
	
	public MotionGesture gesture;
	internal MotionGesture overridenGesture;

	//if its not active, it should not run the update!
	private bool _isReady;
	protected bool _isRunning;

	protected AInputType _type;

	public InputAction()
	{
	}
	
	internal MotionGesture CurrentGesture
	{
		get
		{
			if(overridenGesture != null)
			{
				return overridenGesture;
			}
			
			return gesture;
		}
	}
	
	internal bool IsReady
	{
		get
		{
			return _isReady;
		}
		
		set
		{
			_isReady = value;
		}
	}

	internal bool IsRunning
	{
		get
		{
			return _isRunning;
		}
		
		set
		{
			// Only a change of state calls the hooks, so setting the same value again does
			// nothing.
			if(value && !_isRunning)
			{
				Activate();
			}
			else if(!value && _isRunning)
			{
				Deactivate();
			}
		}
	}
	
	/// <summary>
	/// Reads the current gesture, which is overridenGesture when one is set.
	/// </summary>
	internal virtual float Value
	{
		get
		{
			if(CurrentGesture == null)
			{
				return 0;
			}
			
			return CurrentGesture.GetGestureValue();
		}
	}

	protected virtual void Activate()
	{
		_isRunning = true;

		if(gesture != null)
		{
			gesture.enabled = true;
		}
		
		if(overridenGesture != null)
		{
			overridenGesture.enabled = true;
		}
	}

	protected virtual void Deactivate()
	{
		_isRunning = false;

		if(gesture != null)
		{
			gesture.enabled = false;
		}

		if(overridenGesture != null)
		{
			overridenGesture.enabled = false;
		}
	}
	
	internal virtual void Init(AInputType a_type)
	{
		_type = a_type;
		
		// Init calls the hooks directly instead of going through IsRunning, so the gestures'
		// enabled state matches startsReady from the start.
		if(startsReady)
		{
			_isReady = true;
			Activate();
		}
		else
		{
			_isReady = false;
			Deactivate();
		}
	}
}
