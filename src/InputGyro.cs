using UnityEngine;

/// <summary>
/// Gyroscope input handler
/// </summary>
class InputGyro : AInputType {
	/// <summary>
	/// Empty constructor, needed for serialization
	/// </summary>
	public InputGyro() {

	}

	/// <summary>
	/// The type of this handler
	/// </summary>
	internal override EInputType Type {
		get {
			return EInputType.Gyroscope;
		}
	}

	/// <summary>
	/// Starts the handler
	/// </summary>
	protected override void Activate() {
		base.Activate();

		// The gyro is only switched on while this handler is active.
		Input.gyro.enabled = true;

		//Keep the screen awake
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	/// <summary>
	/// Stops the handler
	/// </summary>
	protected override void Deactivate() {
		base.Deactivate();

		// The gyro is switched off again here. The screen stays awake when the input manager
		// reports HasNoScreenInput.
		Input.gyro.enabled = false;

		if(!Singleton<JalleTix>.Instance.InputManager.HasNoScreenInput) {
			//Restore the system sleep setting
			Screen.sleepTimeout = SleepTimeout.SystemSetting;
		}
	}

	internal override void Init() {
		base.Init();
	}
}
