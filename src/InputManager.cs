/*
 * Central input state. It owns the managedKeys table of navigation and action events that
 * UpdateInputs polls each frame. It reads the input sources and their actions from the
 * InputSettings assigned to Settings. Each source has an active flag and each action a ready flag,
 * and every state change ends in RefreshEnabledGesture, which lets an action run only when both
 * flags are true. Values are read through an action's current gesture, so an InputActionOverride
 * takes the place of the base gesture. Most queries use the settings, so Settings must be assigned
 * first, which InputSettings.Awake does.
 */
using UnityEngine;
using System.Collections.Generic;

internal class InputManager {
	
	internal static bool DEBUG_NAVIGATION = false;

	protected ARemoteSimulator _joyRemoteSimulator;
	private InputSettings _baseSettings;
	private EInputType _currentInputType;

	/// <summary>
	/// Keyed by logical key, and several entries can share one physical key; e.g. LeftArrow drives
	/// both LeftNavig and Left, each with its own pressed state.
	/// </summary>
	internal Dictionary<EInputManageKey, InputManagedEvent> managedKeys;
	
	internal InputManager()
	{
		managedKeys = new Dictionary<EInputManageKey, InputManagedEvent>();
		// Filled in the constructor, so the keys exist before any settings are assigned.
		InitGeneralKeys();
	}
	
	internal virtual void TearDown()
	{
	}

	internal virtual void DoStart()
	{
	
	}
	
	internal InputSettings Settings
	{
		get
		{
			return _baseSettings;
		}
		
		set
		{
			_baseSettings = value;

			// Assigning settings resets the current type to the default and at once syncs every
			// action's running state; source active flags are left as they are.
			_currentInputType = _baseSettings.defaultInputType;
			RefreshEnabledGesture();
		}
	}
	
	#region inputs queries
	
	internal bool IsMotion
	{
		get
		{
			// True when any of the Camera, ConnectedDevice or SmartWatch sources exists and is
			// active, and a type absent from the settings counts as inactive.
			bool active = false;

			AInputType camType = this[EInputType.Camera];
			AInputType gyroType = this[EInputType.ConnectedDevice];
			AInputType watchType = this[EInputType.SmartWatch];

			active = camType != null && camType.IsActive;
			active = active || (gyroType != null && gyroType.IsActive);
			active = active  || (watchType != null && watchType.IsActive);

			return active;
		}
	}
	
	internal bool HasNoScreenInput
	{
		get
		{
			// Same test as IsMotion with the Gyroscope source added.
			bool needs = false;

			AInputType camType = this[EInputType.Camera];
			AInputType watchType = this[EInputType.SmartWatch];
			AInputType atvType = this[EInputType.Gyroscope];
			AInputType gyroType = this[EInputType.ConnectedDevice];

			needs = camType != null && camType.IsActive;
			needs = needs || (watchType != null && watchType.IsActive);
			needs = needs  || (atvType != null && atvType.IsActive);
			needs = needs  || (gyroType != null && gyroType.IsActive);

			return needs;
		}
	}
	
	internal void OverrideAction(InputActionOverride a_action)
	{
		// Requires the type to exist in the settings and to define that action, since the result
		// of the two-key indexer is used directly.
		this[a_action.type, a_action.action].overridenGesture = a_action.gesture;
	}
	
	internal void RemoveOverrideAction(InputActionOverride a_action)
	{
		// Clears whatever override that action has, so the base gesture is read again.
		this[a_action.type, a_action.action].overridenGesture = null;
	}
	
	#endregion
	
	#region queries
	
	internal EInputType CurrentInputType
	{
		get
		{
			return _currentInputType;
		}
	}
	
	internal EInputType DefaultInputType
	{
		get
		{
			return _baseSettings.defaultInputType;
		}
	}

	internal bool IsActionActive(EInputType a_type, EInputAction a_action)
	{
		// These direct dictionary lookups throw KeyNotFoundException for a type or action not in
		// the settings, unlike the indexers.
		return _baseSettings.Inputs[a_type].Actions[a_action].IsReady;
	}

	internal bool IsTypeActive(EInputType a_type)
	{
		return _baseSettings.Inputs[a_type].IsActive;
	}
	
	internal MotionGesture CurrentGesture(EInputType a_type, EInputAction a_action)
	{
		InputAction action = null;
		AInputType type = null;
		MotionGesture gesture = null;

		type = _baseSettings.Inputs[a_type];
		action = type.Actions[a_action];
		// The override gesture when one is set, otherwise the base one, and it may be null.
		gesture = action.CurrentGesture;

		return gesture;
	}
	
	internal AInputType this[EInputType a_type]
	{
		get
		{
			AInputType actionType = null;
			// TryGetValue leaves actionType null when the type is absent, so callers get null
			// instead of an exception.
			_baseSettings.Inputs.TryGetValue(a_type, out actionType);
			return actionType;
		}
	}
	
	internal InputAction this[EInputType a_type, EInputAction a_action]
	{
		get
		{
			InputAction action = null;
			AInputType type = null;

			type = this[a_type];
			// A missing action gives null, but the type must exist because its Actions are read
			// directly.
			type.Actions.TryGetValue(a_action, out action);

			return action;
		}
	}
	
	internal float GetInputValue(EInputAction a_action)
	{
		// Reads from the current input type, which SwitchToInput and ResetInputSettings change.
		return GetInputValue(CurrentInputType, a_action);
	}
	
	internal float GetInputValue(EInputType a_type, EInputAction a_action)
	{
		float value = 0;
		
		// A missing type or action gives 0 instead of an error.
		if(this[a_type] == null)
		{
			return 0f;
		}
		
		if(this[a_type, a_action] == null)
		{
			return 0f;
		}

		// Goes through CurrentGesture, so an installed override is the one read.
		value = CurrentGesture(a_type, a_action).GetGestureValue();
		
		return value;
	}
	
	#endregion
	
	#region state changes
	
	internal void EnableInputType(EInputType a_type)
	{
		Debug.Log(a_type);
		// Turning a source on leaves its actions' ready flags alone, and only actions already
		// ready start running in the refresh.
		this[a_type].IsActive = true;
		RefreshEnabledGesture();
	}
	
	internal void EnableInputAction(EInputType a_type, EInputAction a_action)
	{
		Debug.Log(a_type);
		this[a_type].IsActive = true;
		// The whole source is turned on as well, because an action runs only while its source is
		// active.
		this[a_type, a_action].IsReady = true;
		RefreshEnabledGesture();
	}
	
	internal void DisableInputType(EInputType a_type)
	{
		// Ready flags survive this, so enabling the type again restarts the same actions.
		this[a_type].IsActive = false;
		RefreshEnabledGesture();
	}
	
	internal void DisableInputAction(EInputType a_type, EInputAction a_action)
	{
		// The source stays active, and only this action stops.
		this[a_type, a_action].IsReady= false;
		RefreshEnabledGesture();
	}
	
	internal void DisableAllInputTypes()
	{
		foreach (KeyValuePair<EInputType, AInputType> item in _baseSettings.Inputs)
		{
			// The current input type is left unchanged.
			item.Value.IsActive = false;
		}

		RefreshEnabledGesture();
	}
	
	/// <summary>
	/// Additive only turns the target on. Exclusive turns every other type off. Replace moves each
	/// shared action's ready state to the target and turns the current type off.
	/// </summary>
	internal void SwitchToInput(EInputType a_type, EInputSwitchMode a_mode = EInputSwitchMode.Additive)
	{
		// Switching to the type that is already current and active does nothing, whatever the
		// mode.
		if(a_type == CurrentInputType && this[CurrentInputType].IsActive)
		{
			//already running
			return;
		}

		// Additive has no case, so it goes straight to the shared code below and leaves the other
		// sources untouched.
		switch(a_mode)
		{
			case EInputSwitchMode.Exclusive:
			{
				foreach (KeyValuePair<EInputType, AInputType> item in _baseSettings.Inputs)
				{
					if(item.Key == a_type)
					{
						Debug.Log(a_type);
						item.Value.IsActive = true;
					}
					else
					{
						item.Value.IsActive = false;
					}
				}

				break;
			}
			
			case EInputSwitchMode.Replace:
			{
				// Example: if Camera is current with Activity ready and the target also defines
				// Activity, the target's Activity becomes ready and Camera's does not; actions the
				// target lacks keep their state.
				foreach (KeyValuePair<EInputAction, InputAction> inputAction in this[CurrentInputType].Actions)
				{
					if(this[a_type].Actions.ContainsKey(inputAction.Key))
					{
						this[a_type, inputAction.Key].IsReady = inputAction.Value.IsReady;
						inputAction.Value.IsReady = false;
					}
				}
		
				// The old source keeps its moved actions unready, so activating it later runs none
				// of them until they are made ready again.
				this[CurrentInputType].IsActive = false;
				break;
			}
		}
		
		// The current type is set only after the switch logic, because Replace still needs the
		// old type above.
		_currentInputType = a_type;
		// Runs for every mode, and a destroyed source stays inactive because the setter checks
		// isDead.
		this[CurrentInputType].IsActive = true;

		RefreshEnabledGesture();
	}
	
	internal void ResetInputSettings()
	{
		// Restores the default type and every source's and action's start flags, undoing earlier
		// switches and enables.
		_currentInputType = _baseSettings.defaultInputType;

		foreach (KeyValuePair<EInputType, AInputType> item in _baseSettings.Inputs)
		{
			// Activate or Deactivate runs only when the flag actually changes.
			item.Value.IsActive = item.Value.startsActive;
			
			foreach (KeyValuePair<EInputAction, InputAction> inputAction in item.Value.Actions)
			{
				inputAction.Value.IsReady = inputAction.Value.startsReady;
			}
		}

		RefreshEnabledGesture();
	}
	
	private void RefreshEnabledGesture()
	{
		foreach (KeyValuePair<EInputType, AInputType> inputType in _baseSettings.Inputs)
		{
			foreach (KeyValuePair<EInputAction, InputAction> inputAction in inputType.Value.Actions)
			{
				// Both flags must hold; an active source with an unready action, or an inactive
				// source with a ready one, stops the gestures.
				bool enable = inputType.Value.IsActive && inputAction.Value.IsReady;
				inputAction.Value.IsRunning = enable;
			}
		}
	}
	
	#endregion
	
	internal virtual void UpdateInputs()
	{
		// The simulator writes force flags into managedKeys, and the loop below handles them in
		// the same call.
		if(_joyRemoteSimulator != null)
		{
			_joyRemoteSimulator.DoUpdate();
		}

		// Each event handles its real key edges and any force flags set before this point, such as
		// those from the simulator or from network messages.
		foreach(InputManagedEvent inputManagedKey in managedKeys.Values)
		{
			inputManagedKey.DoUpdate();
		}
	}

	#region managed keys composition

	private void InitGeneralKeys()
	{
		// Each entry gets its own InputManagedKey even when a key is shared, so the navigation and
		// side-scroller sets track presses separately.
		InputManagedEvent keyboardHandler = new InputManagedKey(KeyCode.LeftArrow);
		managedKeys.Add(EInputManageKey.LeftNavig, keyboardHandler);
		
		keyboardHandler = new InputManagedKey(KeyCode.RightArrow);
		managedKeys.Add(EInputManageKey.RightNavig, keyboardHandler);
		
		keyboardHandler = new InputManagedKey(KeyCode.UpArrow);
		managedKeys.Add(EInputManageKey.UpNavig, keyboardHandler);
		
		keyboardHandler = new InputManagedKey(KeyCode.DownArrow);
		managedKeys.Add(EInputManageKey.DownNavig, keyboardHandler);
		
		// Submit responds to Return or joystick button 0, and Action below also takes joystick
		// button 0, so one press of that button raises both.
		keyboardHandler = new InputManagedKey(new KeyCode[]{KeyCode.Return, KeyCode.JoystickButton0});
		managedKeys.Add(EInputManageKey.SubmitNavig, keyboardHandler);
		
		keyboardHandler = new InputManagedKey(KeyCode.Escape);
		managedKeys.Add(EInputManageKey.Back, keyboardHandler);

		//side scroller
		keyboardHandler = new InputManagedKey(KeyCode.LeftArrow);
		managedKeys.Add(EInputManageKey.Left, keyboardHandler);
		
		keyboardHandler = new InputManagedKey(KeyCode.RightArrow);
		managedKeys.Add(EInputManageKey.Right, keyboardHandler);

		keyboardHandler = new InputManagedKey(KeyCode.UpArrow);
		managedKeys.Add(EInputManageKey.Up, keyboardHandler);

		keyboardHandler = new InputManagedKey(KeyCode.DownArrow);
		managedKeys.Add(EInputManageKey.Down, keyboardHandler);
		
		keyboardHandler = new InputManagedKey(new KeyCode[]{KeyCode.Space, KeyCode.JoystickButton0});
		managedKeys.Add(EInputManageKey.Action, keyboardHandler);
	}
	
	private void InitIosKeys()
	{
		// Maps the same logical keys, but Submit and Back go to joystick buttons and Action to the
		// first touch; Dictionary.Add needs a table that does not hold these keys yet.
		InputManagedEvent keyboardHandler = new InputManagedKey(KeyCode.LeftArrow);
		managedKeys.Add(EInputManageKey.LeftNavig, keyboardHandler);
		
		keyboardHandler = new InputManagedKey(KeyCode.RightArrow);
		managedKeys.Add(EInputManageKey.RightNavig, keyboardHandler);
		
		keyboardHandler = new InputManagedKey(KeyCode.UpArrow);
		managedKeys.Add(EInputManageKey.UpNavig, keyboardHandler);
		
		keyboardHandler = new InputManagedKey(KeyCode.DownArrow);
		managedKeys.Add(EInputManageKey.DownNavig, keyboardHandler);
		
		keyboardHandler = new InputManagedKey(KeyCode.JoystickButton14);
		managedKeys.Add(EInputManageKey.SubmitNavig, keyboardHandler);
		
		keyboardHandler = new InputManagedKey(KeyCode.JoystickButton0);
		managedKeys.Add(EInputManageKey.Back, keyboardHandler);
		
		//side scroller
		keyboardHandler = new InputManagedKey(KeyCode.LeftArrow);
		managedKeys.Add(EInputManageKey.Left, keyboardHandler);
		
		keyboardHandler = new InputManagedKey(KeyCode.RightArrow);
		managedKeys.Add(EInputManageKey.Right, keyboardHandler);
		
		keyboardHandler = new InputManagedKey(KeyCode.UpArrow);
		managedKeys.Add(EInputManageKey.Up, keyboardHandler);
		
		keyboardHandler = new InputManagedKey(KeyCode.DownArrow);
		managedKeys.Add(EInputManageKey.Down, keyboardHandler);
		
		keyboardHandler = new InputManagedTouch();
		managedKeys.Add(EInputManageKey.Action, keyboardHandler);
	}
	
	#endregion

	internal bool UseNavigation
	{
		get
		{
			// Navigation is used when GameManager.IsTV() is true or when at least one joystick
			// name is listed.
			return Singleton<JalleTix>.Instance.GameManager.IsTV() || HasJoystickConnected;
		}
	}

	internal bool HasJoystickConnected
	{
		get
		{
			string[] joysticks = Input.GetJoystickNames();
			return joysticks.Length > 0;
		}
	}

	internal void EnableBackKey()
	{
		// Each call adds another subscription, so Enable and Disable calls must stay paired or one
		// release fires the back event more than once.
		managedKeys[EInputManageKey.Back].onPressed += OnBackPressed;
	}
	
	internal void DisableBackKey()
	{
		managedKeys[EInputManageKey.Back].onPressed -= OnBackPressed;
	}

	protected void OnBackPressed(bool a_isDown)
	{
		// Acts only on release, so holding the key does nothing until it is let go.
		if(!a_isDown)
		{
			Singleton<JalleTix>.Instance.AudioManager.Play2DSound("SFX_Back");
			
			Singleton<JalleTix>.Instance.EventManager.FireEvent(BKEventType.Back);
		}
	}
}
