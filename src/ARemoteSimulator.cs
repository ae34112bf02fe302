/*
 * Turns a position on two axes into navigation key presses by setting the down and up force flags
 * of entries in the InputManager's managedKeys. The zone tests and the 2f span of StepSize treat
 * each axis as running from -1 to 1. While the watched event is held, DoUpdate fires one step when
 * the position moves StepSize away from the last step point on an axis. A press released with no
 * drag and no step counts as a tap on the edge zone where it began. Subclasses supply
 * CurrentPosition, and the constructor subscribes OnPressed so a press resets this state and a
 * release resolves it.
 */
using UnityEngine;

internal abstract class ARemoteSimulator {

	/// <summary>
	/// Moving farther than this from the press point counts as a drag, so the release is not read
	/// as a tap.
	/// </summary>
	protected float _dragThreshold = 0.1f;

	protected InputManagedEvent _activeEvent;

	protected int _stepCount;
	
	protected Vector2 _initialPosition;
	protected Vector2 _latestStepPos;
	
	protected bool _isSweep;
	protected bool _didDrag;
	
	protected abstract Vector2 CurrentPosition { get; }

	internal ARemoteSimulator(InputManagedEvent a_activeEvent, int a_stepCount = 4)
	{
		_stepCount = a_stepCount;
		_activeEvent = a_activeEvent;

		if(_activeEvent != null)
		{
			_activeEvent.onPressed += OnPressed;
		}
	}

	protected float StepSize
	{
		get
		{
			// The default of 4 steps gives 0.5 per step, and 3 steps gives about 0.667; DoUpdate
			// skips all work when the count is 0.
			return 2f / _stepCount;
		}
	}
	
	protected void OnPressed(bool a_isDown)
	{
		if(a_isDown)
		{
			// The tap origin and the step reference both start at the press point.
			_initialPosition = CurrentPosition;
			_latestStepPos = CurrentPosition;

			_isSweep = false;
			_didDrag = false;
		}
		else if(!_isSweep && !_didDrag)
		{
			// A tap zone is the centre band, under 0.5 on the cross axis, beyond 0.5 on the main
			// axis; e.g. (0.1, 0.8) is Up, while (0.7, 0.7) matches no zone and sends nothing.
			if(IsUp(_initialPosition))
			{
				// With both flags set, the key's next DoUpdate reports a down and then an up in
				// the same call, which is one complete press.
				Singleton<JalleTix>.Instance.InputManager.managedKeys[EInputManageKey.UpNavig].forceDown = true;
				Singleton<JalleTix>.Instance.InputManager.managedKeys[EInputManageKey.UpNavig].forceUp = true;
			}
			else if(IsDown(_initialPosition))
			{
				Singleton<JalleTix>.Instance.InputManager.managedKeys[EInputManageKey.DownNavig].forceDown = true;
				Singleton<JalleTix>.Instance.InputManager.managedKeys[EInputManageKey.DownNavig].forceUp = true;
			}
			else if(IsLeft(_initialPosition))
			{
				Singleton<JalleTix>.Instance.InputManager.managedKeys[EInputManageKey.LeftNavig].forceDown = true;
				Singleton<JalleTix>.Instance.InputManager.managedKeys[EInputManageKey.LeftNavig].forceUp = true;
			}
			else if(IsRight(_initialPosition))
			{
				Singleton<JalleTix>.Instance.InputManager.managedKeys[EInputManageKey.RightNavig].forceDown = true;
				Singleton<JalleTix>.Instance.InputManager.managedKeys[EInputManageKey.RightNavig].forceUp = true;
			}
		}
	}

	internal void DoUpdate()
	{
		if(_stepCount == 0)
		{
			return;
		}

		// The simulator updates its own trigger event here, so a press or release reaches
		// OnPressed before the drag and step checks below.
		_activeEvent.DoUpdate();

		// Once set, _didDrag stays true until the next press clears it.
		if(!_didDrag)
		{
			float dist = Vector2.Distance(CurrentPosition, _initialPosition);
			_didDrag = dist > _dragThreshold;
		}

		// Steps fire only while the trigger is held.
		if(_activeEvent.IsPressed)
		{
			HandleHorizontalMovement();
			HandleVerticalMovement();
		}
	}
	
	private void HandleHorizontalMovement()
	{
		// Example with StepSize 0.5: x moving from 0 to 0.6 fires Right and moves the reference to
		// 0.6, so another Right needs x of 1.1 or more; at most one step per axis per frame.
		if(HorizontalOffset >= StepSize)
		{
			Singleton<JalleTix>.Instance.InputManager.managedKeys[EInputManageKey.RightNavig].forceDown = true;
			Singleton<JalleTix>.Instance.InputManager.managedKeys[EInputManageKey.RightNavig].forceUp = true;
			// Marking a sweep stops the release from also being read as a tap.
			_isSweep  = true;
			
			_latestStepPos.x = CurrentPosition.x;
		}
		else if(HorizontalOffset <= -StepSize)
		{
			Singleton<JalleTix>.Instance.InputManager.managedKeys[EInputManageKey.LeftNavig].forceDown = true;
			Singleton<JalleTix>.Instance.InputManager.managedKeys[EInputManageKey.LeftNavig].forceUp = true;
			_isSweep  = true;
			
			_latestStepPos.x = CurrentPosition.x;
		}
	}
	
	protected float HorizontalOffset
	{
		get
		{
			float current = CurrentPosition.x;

			float dist = current - _latestStepPos.x;
			return dist;
		}
	}
	
	private bool IsLeft(Vector2 a_pos)
	{
		if(a_pos.x < -0.5f && a_pos.y > -0.5f && a_pos.y < 0.5f)
		{
			return true;
		}
		
		return false;
	}
	
	private bool IsRight(Vector2 a_pos)
	{
		if(a_pos.x > 0.5f && a_pos.y > -0.5f && a_pos.y < 0.5f)
		{
			return true;
		}
		
		return false;
	}
	
	private void HandleVerticalMovement()
	{
		// Positive y fires Up and negative fires Down, and one frame can fire both a horizontal
		// and a vertical step.
		if(VerticalOffset >= StepSize)
		{
			Singleton<JalleTix>.Instance.InputManager.managedKeys[EInputManageKey.UpNavig].forceDown = true;
			Singleton<JalleTix>.Instance.InputManager.managedKeys[EInputManageKey.UpNavig].forceUp = true;
			_isSweep  = true;
			
			_latestStepPos.y = CurrentPosition.y;
		}
		else if(VerticalOffset <= -StepSize)
		{
			Singleton<JalleTix>.Instance.InputManager.managedKeys[EInputManageKey.DownNavig].forceDown = true;
			Singleton<JalleTix>.Instance.InputManager.managedKeys[EInputManageKey.DownNavig].forceUp = true;
			_isSweep  = true;
			
			_latestStepPos.y = CurrentPosition.y;
		}
	}
	
	protected float VerticalOffset
	{
		get
		{
			float current = CurrentPosition.y;

			float dist = current - _latestStepPos.y;
			return dist;
		}
	}
	
	private bool IsUp(Vector2 a_pos)
	{
		if(a_pos.x > -0.5f && a_pos.x < 0.5f && a_pos.y > 0.5f)
		{
			return true;
		}
		
		return false;
	}
	
	private bool IsDown(Vector2 a_pos)
	{
		if(a_pos.x > -0.5f && a_pos.x < 0.5f && a_pos.y < -0.5f)
		{
			return true;
		}
		
		return false;
	}
}
