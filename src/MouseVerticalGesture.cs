using UnityEngine;

/// <summary>
/// Handles logic for the vertical mouse gesture.
/// </summary>
class MouseVerticalGesture : MotionGesture {
	
	/// <summary>
	/// Gets the value of this gesture
	/// </summary>
	/// <returns>Value (normalized) of this gesture</returns>
	protected override float EvaluateGesture() {
		float value = Input.mousePosition.y;
		
		// Pixels from the bottom edge over the screen height, clamped to 0..1.
		return Mathf.Clamp01(value / Screen.height);
	}
}
