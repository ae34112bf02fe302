using UnityEngine;

/// <summary>
/// SmartWatch input handler
/// </summary>
class SmartWatchInput : AInputType {
	/// <summary>
	/// Set on activation. It is null when neither bridge class could be loaded.
	/// </summary>
	internal AndroidJavaClass java;

	/// <summary>
	/// Empty constructor, needed for serialization
	/// </summary>
	public SmartWatchInput() {
		
	}

	/// <summary>
	/// The type of this handler
	/// </summary>
	internal override EInputType Type {
		get {
			return EInputType.SmartWatch;
		}
	}
	
	/// <summary>
	/// Activate this handler
	/// </summary>
	protected override void Activate() {
		base.Activate();

		// Tries the first bridge class, then the second. If both fail, java stays null and the
		// watch gestures read 0.
		try {
			java = new AndroidJavaClass("com.selmelix.smartwatch2.SW2Control");
		} catch {
			try {
				java = new AndroidJavaClass("com.selmelix.androidwearsensors.HandHeld");
			} catch {
				java = null;
			}
		}

		//Keep the screen awake
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
	/// <summary>
	/// Deactivates this handler
	/// </summary>
	protected override void Deactivate() {
		base.Deactivate();

		if(!Singleton<JalleTix>.Instance.InputManager.HasNoScreenInput) {
			//Restore the system sleep setting
			Screen.sleepTimeout = SleepTimeout.SystemSetting;
		}
	}

	/// <summary>
	/// Check if a watch is connected
	/// </summary>
	/// <returns>True if a watch connection is active</returns>
	internal bool IsWatchConnected() {
		// Without a loaded class, this reports no watch.
		if(null != java) {
			return java.CallStatic<bool>("IsWatchConnected");	
		}

		return false;
	}
}
