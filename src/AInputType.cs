/*
 * Base component for one input source. Init gives each InputAction under it this source through
 * the action's Init and stores it in a lookup keyed by the action's action value. It also switches
 * the source on when startsActive is set. IsActive changes state only through the virtual Activate
 * and Deactivate hooks, and a destroyed source cannot be switched on again.
 */
using UnityEngine;
using System.Collections.Generic;

internal abstract class AInputType : MonoBehaviour {

	public bool startsActive;

	protected bool isDead;

	private bool _isActive;
	protected Dictionary<EInputAction, InputAction> _actions;

	internal abstract EInputType Type { get; }

	protected AInputType()
	{
	}
	
	internal bool IsActive
	{
		get
		{
			return _isActive;
		}
		
		set
		{
			// Setting true on a source that is already active or has been destroyed does nothing,
			// and setting false on an inactive one does nothing.
			if(value && !_isActive && !isDead)
			{
				Activate();
			}
			else if(!value && _isActive)
			{
				Deactivate();
			}
		}
	}
	
	internal Dictionary<EInputAction, InputAction> Actions
	{
		get
		{
			return _actions;
		}
	}

	protected virtual void Activate()
	{
		_isActive = true;
	}

	protected virtual void Deactivate()
	{
		_isActive = false;
	}

	internal virtual void Init()
	{
		if(startsActive)
		{
			Activate();
		}
		
		_actions = new Dictionary<EInputAction, InputAction>();
		
		foreach(InputAction action in GetComponentsInChildren<InputAction>())
		{
			action.Init(this);
			// Dictionary.Add throws if two child actions share the same action value.
			_actions.Add(action.action, action);
		}
	}
	
	internal bool HasActiveActions()
	{
		foreach(InputAction action in Actions.Values)
		{
			if(action.IsReady)
			{
				return true;
			}
		}

		return false;
	}
	
	protected virtual void OnDestroy()
	{
		isDead = true;
		Deactivate();
	}

	protected virtual void OnApplicationPause(bool a_isPaused)
	{
	}
}
