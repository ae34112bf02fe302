using UnityEngine;

/// <summary>
/// Handles logic for the remote body X gesture.
/// </summary>
class RemoteBodyXGesture : MotionGesture {

	/// <summary>
	/// Value that will be used
	/// </summary>
	protected float		_value = 0;

	/// <summary>
	/// How much should this inputa alter for each second hit
	/// </summary>
	public float		delta = 0.05f;

	protected override void OnEnable() {
		base.OnEnable();

		// The value starts centred at 0.5.
		_value = 0.5f;
	}

	/// <summary>
	/// Reset the gesture
	/// </summary>
	/// <param name="state">If the gesture should be activated at first</param>
	internal override void Reset(bool state) {
		base.Reset(state);
		
		_value = 0.5f;
	}
	
	/// <summary>
	/// Gets the value of this gesture
	/// </summary>
	/// <returns>Value (normalized) of this gesture</returns>
	protected override float EvaluateGesture() {
		// Left wins when both keys are held. delta is per second: at 0.05, going from the centre
		// to an edge takes 10 seconds.
		if(Singleton<JalleTix>.Instance.InputManager.managedKeys[EInputManageKey.Left].IsPressed) {
			_value -= delta * Time.deltaTime;
			_value = Mathf.Max(0, _value);
		} else if(Singleton<JalleTix>.Instance.InputManager.managedKeys[EInputManageKey.Right].IsPressed) {
			_value += delta * Time.deltaTime;
			_value = Mathf.Min(1, _value);
		}

		return _value;
	}
}
