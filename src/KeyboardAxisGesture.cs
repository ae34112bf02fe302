using UnityEngine;

/// <summary>
/// Handles logic for the keyboard axis gesture.
/// </summary>
class KeyboardAxisGesture : MotionGesture {

	/// <summary>
	/// Should the value be inverted
	/// </summary>
	public bool		inverseAxis;

	/// <summary>
	/// Which button axis should this gesture path to
	/// </summary>
	public string	axisName = "Horizontal";
	
	/// <summary>
	/// Gets the value of this gesture
	/// </summary>
	/// <returns>Value (normalized) of this gesture</returns>
	protected override float EvaluateGesture() {
		// Input.GetAxis gives -1..1, and it is returned as is, not mapped to 0..1 like the other
		// gestures.
		float value = Input.GetAxis(axisName);
		
		if(inverseAxis) {
			value = -value;
		}
		
		return value;
	}
}
