/*
 * Holds a shared template for processing gestures: each frame a subclass supplies ComputeValue,
 * which is cached as the gesture value and, if requested, clamped to the 0–1 range.
 */
using UnityEngine;

internal abstract class AProcess_Gesture : MotionGesture
{
	public bool shouldClamp01;
	
	protected abstract float ComputeValue{		get;		}
	
	protected override float EvaluateGesture(){
		_gestureValue = ComputeValue;
		// When enabled, out-of-range results are pinned to a bound: 1.4 becomes 1 and -0.3 becomes
		// 0.
		if(shouldClamp01)
			_gestureValue = Mathf.Clamp01(_gestureValue);
		
		return _gestureValue;
	}
}
