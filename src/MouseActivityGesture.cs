/*
 * Turns mouse clicks into a 0 to 1 activity value. Each frame, timestamps older than lifetime are
 * dropped, then every matching pair of selected button flag and selected action flag adds a
 * timestamp, and the count is divided by target and clamped. Example: target 3 with two clicks in
 * the last 0.3 s gives 0.67.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Handles logic for the mouse activity gesture
/// </summary>
class MouseActivityGesture : MotionGesture {

	/// <summary>
	/// lifetime is in seconds; target is the number of recent clicks that yields 1.
	/// </summary>
	public float			lifetime = 0.3f;
	public int				target = 3;

	/// <summary>
	/// Both fields are flag sets, so several buttons and actions can count at once.
	/// </summary>
	[BitMask(typeof(EMouseButton))]
	public EMouseButton		button = EMouseButton.Left;

	[BitMask(typeof(EMouseButtonAction))]
	public EMouseButtonAction		action = EMouseButtonAction.Down;

	/// <summary>
	/// Timestamps are only appended with Time.time, so the list stays ordered oldest first.
	/// </summary>
	private LinkedList<float>		_clicks = new LinkedList<float>();

	/// <summary>
	/// Gets the value of this gesture
	/// </summary>
	/// <returns>Value (normalized) of this gesture</returns>
	protected override float EvaluateGesture() {
		// Decay runs before new clicks are added, so this frame's clicks always count.
		CheckForDecay();
		
		// Unity numbers mouse buttons 0 left, 1 right, 2 middle.
		if((button & EMouseButton.Left) == EMouseButton.Left) {
			if((action & EMouseButtonAction.Down) == EMouseButtonAction.Down &&
				Input.GetMouseButtonDown(0)) {
				OnClick();
			}
			// Active adds one entry every frame the button is held, so holding it fills the count
			// quickly.
			if((action & EMouseButtonAction.Active) == EMouseButtonAction.Active &&
				Input.GetMouseButton(0)) {
				OnClick();
			}
			if((action & EMouseButtonAction.Up) == EMouseButtonAction.Up &&
				Input.GetMouseButtonUp(0)) {
				OnClick();
			}
		}
		
		if((button & EMouseButton.Middle) == EMouseButton.Middle) {
			if((action & EMouseButtonAction.Down) == EMouseButtonAction.Down &&
				Input.GetMouseButtonDown(2)) {
				OnClick();
			}
			if((action & EMouseButtonAction.Active) == EMouseButtonAction.Active &&
				Input.GetMouseButton(2)) {
				OnClick();
			}
			if((action & EMouseButtonAction.Up) == EMouseButtonAction.Up &&
				Input.GetMouseButtonUp(2)) {
				OnClick();
			}
		}
		
		if((button & EMouseButton.Right) == EMouseButton.Right) {
			if((action & EMouseButtonAction.Down) == EMouseButtonAction.Down &&
				Input.GetMouseButtonDown(1)) {
				OnClick();
			}
			if((action & EMouseButtonAction.Active) == EMouseButtonAction.Active &&
				Input.GetMouseButton(1)) {
				OnClick();
			}
			if((action & EMouseButtonAction.Up) == EMouseButtonAction.Up &&
				Input.GetMouseButtonUp(1)) {
				OnClick();
			}
		}
		
		float value = Mathf.Clamp01((float)_clicks.Count / (float)target);
		return value;
	}
	
	/// <summary>
	/// Event called when Tick
	/// </summary>
	internal void OnClick() {
		_clicks.AddLast(Time.time);
	}
	
	/// <summary>
	/// Check if should remove the first click in queue
	/// </summary>
	internal void CheckForDecay() {
		LinkedListNode<float> first = _clicks.First;
		float delta = 0;

		if(first != null) {
			delta = Time.time - first.Value;
		}

		// Ordering lets the loop stop at the first entry younger than lifetime.
		while(first != null && delta > lifetime) {
			_clicks.RemoveFirst();
			
			first = _clicks.First;
			if(first != null) {
				delta = Time.time - first.Value;
			}
		}
	}
}
