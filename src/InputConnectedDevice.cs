using UnityEngine;

/// <summary>
/// Connected device handler
/// </summary>
class InputConnectedDevice : AInputType {
	/// <summary>
	/// Empty constructor, needed for serialization
	/// </summary>
	public InputConnectedDevice() {

	}

	/// <summary>
	/// The type of this handler
	/// </summary>
	internal override EInputType Type {
		get {
			return EInputType.ConnectedDevice;
		}
	}

	/// <summary>
	/// Starts the handler
	/// </summary>
	protected override void Activate() {
		// Keeps the screen awake for as long as this handler is active.
		base.Activate();

		//Keep the screen awake
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	/// <summary>
	/// Stops the handler
	/// </summary>
	protected override void Deactivate() {
		// Restores the system sleep setting unless the input manager reports HasNoScreenInput.
		base.Deactivate();

		if(!Singleton<JalleTix>.Instance.InputManager.HasNoScreenInput) {
			//Restore the system sleep setting
			Screen.sleepTimeout = SleepTimeout.SystemSetting;
		}
	}

	/// <summary>
	/// Initializes the handler
	/// </summary>
	internal override void Init() {
		// Gestures get their defaultValue and activated state only after the base init has run.
		base.Init();

		//First setup of the gestures
		ResetValues();
	}

	/// <summary>
	/// Reset values for all gestures
	/// </summary>
	internal void ResetValues() {
		// Resets every action's gesture to its default, activated state.
		foreach(InputAction action in _actions.Values) {
			action.gesture.Reset(true);
		}
	}
}
