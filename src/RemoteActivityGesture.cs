using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Handles logic for the remote activity gesture.
/// </summary>
class RemoteActivityGesture : MotionGesture {

	/// <summary>
	/// Life time of the pressed input
	/// </summary>
	public float		lifetime = 0.3f;

	/// <summary>
	/// Target to activate gesture output
	/// </summary>
	public int			target = 3;

	private LinkedList<float>		_inputs = new LinkedList<float>();

	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable keeps exactly one handler on the Action key.
	/// </summary>
	protected override void OnEnable() {
		base.OnEnable();

		//Register callback
		Singleton<JalleTix>.Instance.InputManager.managedKeys[EInputManageKey.Action].onPressed += OnSubmit;
	}

	protected override void OnDisable() {
		base.OnDisable();

		//Unregister callback
		Singleton<JalleTix>.Instance.InputManager.managedKeys[EInputManageKey.Action].onPressed -= OnSubmit;
	}

	/// <summary>
	/// Reset the gesture
	/// </summary>
	/// <param name="state">If the gesture should be activated at first</param>
	internal override void Reset(bool state) {
		// Clearing drops the presses recorded before the reset.
		base.Reset(state);
		_inputs.Clear();
	}

	/// <summary>
	/// Gets the value of this gesture
	/// </summary>
	/// <returns>Value (normalized) of this gesture</returns>
	protected override float EvaluateGesture() {
		CheckForDecay();
		// Example: 2 presses within lifetime and a target of 3 give 0.67.
		float value = Mathf.Clamp01((float)_inputs.Count / (float)target);
		return value;
	}

	/// <summary>
	/// Event called when a key is hit
	/// </summary>
	internal void OnSubmit(bool isKeyDown) {
		// Only key-down events count. Releases are ignored.
		if(isKeyDown) {
			_inputs.AddLast(Time.time);
		}
	}

	/// <summary>
	/// Check if should remove the first key in queue
	/// </summary>
	internal void CheckForDecay() {
		// Presses arrive in time order, so only the front needs checking. A press exactly lifetime
		// old is kept.
		LinkedListNode<float> first = _inputs.First;
		float delta = 0;
		
		if(first != null) {
			delta = Time.time - first.Value;
		}
		
		while(first != null && delta > lifetime) {
			_inputs.RemoveFirst();
			
			first = _inputs.First;
			if(first != null) {
				delta = Time.time - first.Value;
			}
		}
	}
}
