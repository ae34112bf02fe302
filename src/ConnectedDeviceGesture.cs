using UnityEngine;

/// <summary>
/// Handles logic for the connected device gesture
/// </summary>
class ConnectedDeviceGesture : MotionGesture {

	/// <summary>
	/// Value used when the gesture is reset
	/// </summary>
	public float		defaultValue;

	/// <summary>
	/// Last value received from the device
	/// </summary>
	protected float		_lastValue;

	/// <summary>
	/// Sets the current value of this gesture
	/// </summary>
	/// <param name="value">New value</param>
	internal void SetValue(float value) {
		_lastValue = value;
	}

	/// <summary>
	/// Gets the value of this gesture
	/// </summary>
	/// <returns>Last received value of this gesture</returns>
	protected override float EvaluateGesture() {
		// Returns the raw device value as received. It is not clamped to 0..1.
		return _lastValue;
	}

	/// <summary>
	/// Reset the gesture
	/// </summary>
	/// <param name="state">If the gesture should be activated at first</param>
	internal override void Reset(bool state) {
		// The base reset runs first, then the value falls back to defaultValue.
		base.Reset(state);
		SetValue(defaultValue);
	}

	/// <summary>
	/// This registration must stay paired with the unregistration in OnDisable, so a re-enabled
	/// gesture holds one callback.
	/// </summary>
	protected override void OnEnable() {
		base.OnEnable();

		//Register callback
		Singleton<JalleTix>.Instance.EventManager.RegisterForEvent("UpdateGesture", new BKEventManager.BKEventCallback(OnUpdateGesture));
	}

	protected override void OnDisable() {
		base.OnDisable();

		//Unregister callback
		Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent("UpdateGesture", new BKEventManager.BKEventCallback(OnUpdateGesture));
	}

	/// <summary>
	/// Event called when the device sends a new value
	/// </summary>
	private void OnUpdateGesture(BKEventParameter arg) {
		// If strArgs can't be parsed, TryParse sets value to 0, so the gesture then reads 0.
		float value = -1f;
		float.TryParse(arg.strArgs, out value);
		SetValue(value);
	}
}
