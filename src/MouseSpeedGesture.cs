using UnityEngine;

/// <summary>
/// Handles logic for the mouse speed gesture
/// </summary>
class MouseSpeedGesture : MotionGesture {

	/// <summary>
	/// Last position of the cursor
	/// </summary>
	protected Vector3	_lastPosition;

	/// <summary>
	/// Gets the value of this gesture
	/// </summary>
	/// <returns>Value (normalized) of this gesture</returns>
	protected override float EvaluateGesture() {
		Vector3 delta = Input.mousePosition - _lastPosition;
		// A move of a third of the screen in one frame gives 1. For example, 150 px on a 900 px
		// wide screen gives 0.5.
		delta.x /= (Screen.width / 3f);
		delta.y /= (Screen.height / 3f);
		
		_lastPosition = Input.mousePosition;
		
		return Mathf.Clamp01(delta.magnitude);
	}
}
