using UnityEngine;

/// <summary>
/// Handles logic for the debug gesture
/// </summary>
class InputDebugGesture : MotionGesture {
	public EInputType type = EInputType.Camera;
	public EInputAction action = EInputAction.Activity;

	/// <summary>
	/// Gets the string name representing this gesture
	/// </summary>
	/// <returns>Name of this gesture</returns>
	internal override string GetName() {
		// The name joins the handler type and the action with an underscore, e.g. Camera_Activity.
		return type.ToString() + "_" + action.ToString();
	}

	/// <summary>
	/// Mirrors whatever the input manager currently reports for this type and action.
	/// </summary>
	protected override float EvaluateGesture() {
		return Singleton<JalleTix>.Instance.InputManager.GetInputValue(type, action);
	}
}
