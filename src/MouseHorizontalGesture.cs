using UnityEngine;

/// <summary>
/// Handles logic for the horizontal mouse gesture.
/// </summary>
class MouseHorizontalGesture : MotionGesture {
	
	/// <summary>
	/// Gets the value of this gesture
	/// </summary>
	/// <returns>Value (normalized) of this gesture</returns>
	protected override float EvaluateGesture() {
		float value = Input.mousePosition.x;
		
		// Pixels from the left edge over the screen width. Positions off screen clamp to 0 or 1.
		return Mathf.Clamp01(value / Screen.width);
	}
}
