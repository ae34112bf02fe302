using UnityEngine;

/// <summary>
/// Handles logic for the vertical toch gesture.
/// </summary>
class TouchVerticalGesture : MotionGesture {
	
	/// <summary>
	/// Gets the value of this gesture
	/// </summary>
	/// <returns>Value (normalized) of this gesture</returns>
	protected override float EvaluateGesture() {
		// With no touch, the last value is returned unchanged.
		float value = _gestureValue;

		if(Input.touchCount > 0) {
			value = 0;
			for(int i = 0; i < Input.touchCount; i++) {
				Touch touch = Input.GetTouch(i);
				value += touch.position.y;
			}

			// Divides by the touch count, then by the screen height.
			value = value / Input.touchCount / Screen.height;
		}

		return value;
	}
}
