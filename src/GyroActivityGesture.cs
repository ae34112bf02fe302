using UnityEngine;

/// <summary>
/// Handles logic for the gyro activity gesture
/// </summary>
class GyroActivityGesture : MotionGesture {

	[Tooltip("The value required to return 1 as activity. Higher is harder.")]
	/// A value required to return 1 as gesture's value
	public float		target = 0.1f;

	/// <summary>
	/// Gets the value of this gesture
	/// </summary>
	/// <returns>Value (normalized) of this gesture</returns>
	protected override float EvaluateGesture() {
		// Gravity is excluded from userAcceleration, so a still device reads close to 0.
		float value = Input.gyro.userAcceleration.magnitude;
		
		// Example: with target 0.1, a magnitude of 0.05 gives 0.5. Anything at or above 0.1 gives
		// 1.
		value = Mathf.Clamp01(value/target);

		return value;
	}

	/// <summary>
	/// Performs a debug plot
	/// </summary>
	internal override void OnDebugDraw() {
		debugDisplay.DisplayInfo(2, Input.gyro.enabled + " : " + GetName() + " : " + _gestureValue.ToString(".000"));
	}
}
