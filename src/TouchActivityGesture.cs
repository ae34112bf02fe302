using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Handles logic for the touch activity gesture
/// </summary>
class TouchActivityGesture : MotionGesture {

	[Tooltip("How long will a touch last. Higher is easier.")]
	/// The time required for a click to go from the list of currently pressed keys
	public float			lifetime = 0.3f;

	[Tooltip("The maximum simmultaneous touches that will be processed. Lower is harder.")]
	/// Maximum number of inputs per update
	public int				maxFingers = 2;

	[Tooltip("The touches count required to return 1 as value. Higher is harder.")]
	/// A value required to return 1 as gesture's value
	public int				target = 6;

	private LinkedList<float>		_touches = new LinkedList<float>();

	/// <summary>
	/// Gets the value of this gesture
	/// </summary>
	/// <returns>Value (normalized) of this gesture</returns>
	protected override float EvaluateGesture() {
		CheckForDecay();

		if(Input.touchCount > 0) {
			// Only the first maxFingers touches are checked, and only in their Began phase, so a
			// held finger counts once.
			for(int i = 0; i < Mathf.Min(Input.touchCount, maxFingers); i++) {
				if(Input.GetTouch(i).phase == TouchPhase.Began) {
					OnClick();
				}
			}
		}

		// Example: 3 taps within lifetime and a target of 6 give 0.5.
		float value = Mathf.Clamp01((float)_touches.Count / (float)target);
		return value;
	}

	/// <summary>
	/// Event called when down
	/// </summary>
	internal void OnClick() {
		_touches.AddLast(Time.time);
	}

	/// <summary>
	/// Check if should remove the first key in queue
	/// </summary>
	internal void CheckForDecay() {
		// Touches are appended in time order, so decay only looks at the front. An entry exactly
		// lifetime old stays.
		LinkedListNode<float> first = _touches.First;
		float delta = 0;
		if(first != null) {
			delta = Time.time - first.Value;
		}

		while(first != null && delta > lifetime) {
			_touches.RemoveFirst();
			
			first = _touches.First;
			if(first != null) {
				delta = Time.time - first.Value;
			}
		}
	}
}
