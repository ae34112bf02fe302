using UnityEngine;

/// <summary>
/// Camera input handler
/// </summary>
class InputCamera : AInputType {
	protected bool isDebug = false;

	/// <summary>
	/// Empty constructor, needed for serialization
	/// </summary>
	public InputCamera() {

	}

	/// <summary>
	/// The type of this handler
	/// </summary>
	internal override EInputType Type {
		get {
			return EInputType.Camera;
		}
	}

	/// <summary>
	/// Starts the camera skeleton. If MotionSkeleton.Start fails, nothing else runs, so the preview
	/// setting and the sleep timeout stay as they were.
	/// </summary>
	protected override void Activate() {
		base.Activate();

		if(!MotionSkeleton.Start()) {
			return;
		}

		MotionSkeleton.EnableHighPreview(false);

		//Keep the screen awake
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	protected virtual void Update() {
		if(MotionSkeleton.isActive()) {
			MotionSkeleton.Update();
		}
	}

	/// <summary>
	/// Only stops the skeleton and touches the sleep timeout when the skeleton is running. The
	/// timeout is left alone while HasNoScreenInput is set.
	/// </summary>
	protected override void Deactivate() {
		base.Deactivate();

		if(MotionSkeleton.isActive()) {
			MotionSkeleton.Stop();

			if(!Singleton<JalleTix>.Instance.InputManager.HasNoScreenInput) {
				//Restore the system sleep setting
				Screen.sleepTimeout = SleepTimeout.SystemSetting;
			}
		}
	}

	internal override void Init() {
		base.Init();
	}

	/// <summary>
	/// Switches between normal and debug mode
	/// </summary>
	internal void SwitchDebugMode() {
		// The debug flag only toggles while this handler is active.
		if(IsActive) {
			isDebug = !isDebug;
		}
	}

	/// <summary>
	/// Pause and resume reach the skeleton only while this handler is active.
	/// </summary>
	protected override void OnApplicationPause(bool isPaused) {
		base.OnApplicationPause(isPaused);
		if(isPaused && IsActive) {
			MotionSkeleton.OnApplicationPause(true);
		} else if(!isPaused && IsActive) {
			MotionSkeleton.OnApplicationPause(false);
		}
	}
}
