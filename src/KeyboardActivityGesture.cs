using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Handles logic for the keyboard activity gesture
/// </summary>
class KeyboardActivityGesture : MotionGesture {

	[Tooltip("How long will a touch last. Higher is easier.")]
	/// The time required for a click to go from the list of currently pressed keys
	public float			lifetime = 0.3f;

	[Tooltip("The maximum simmultaneous touches that will be processed. Lower is harder.")]
	/// Maximum number of inputs per update
	public int				maxKeys = 3;

	[Tooltip("The touches count required to return 1 as value. Higher is harder.")]
	/// A value required to return 1 as gesture's value
	public int				target = 10;

	/// <summary>
	/// Timestamps of recent key presses, oldest first.
	/// </summary>
	private LinkedList<float>		_keys = new LinkedList<float>();

	/// <summary>
	/// Gets the value of this gesture
	/// </summary>
	/// <returns>Value (normalized) of this gesture</returns>
	protected override float EvaluateGesture() {
		// Decay runs before new presses are added, so presses from this frame always count.
		CheckForDecay();
		
		if(Input.inputString.Length > 0) {
			//Only up to maxKeys keys per frame
			int count = Mathf.Clamp(Input.inputString.Length, 0, maxKeys);
			for(int i = 0; i < count; i++) {
				OnClick();
			}
		}
		
		// Example: 5 presses within lifetime and a target of 10 give 0.5.
		float value = Mathf.Clamp01((float)_keys.Count / (float)target);
		return value;
	}

	/// <summary>
	/// Event called when Tick
	/// </summary>
	internal void OnClick() {
		_keys.AddLast(Time.time);
	}

	/// <summary>
	/// Check if should remove the first key in queue
	/// </summary>
	internal void CheckForDecay() {
		// Time only grows, so expired entries sit at the front. An entry exactly lifetime old is
		// kept.
		LinkedListNode<float> first = _keys.First;
		float delta = 0;
		if(first != null) {
			delta = Time.time - first.Value;
		}
		
		while(first != null && delta > lifetime) {
			_keys.RemoveFirst();
			
			first = _keys.First;
			if(first != null) {
				delta = Time.time - first.Value;
			}
		}
	}
}
