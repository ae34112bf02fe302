/*
 * Scales another gesture's value by the expected activity level. The expected level is the current
 * profile's ActivityAverage, or a fixed 0.05 when that average is missing. This gesture also
 * enables and disables the source gesture along with itself.
 */
using UnityEngine;

internal class Process_ActivityScaled: AProcess_Gesture
{
	public MotionGesture arithmeticToProcess;
	
	public float maxActivityFactor= 3f; // if you press on the table (3* intensity)
	const float ACTIVITY_AVERAGE = 0.05f; // = (activité repos + activité trop actif) / 2
	
	protected virtual float ActivityFound
	{
		get{
			float actProfileAverage = Singleton<JalleTix>.Instance.ProfileManager.GetCurrentProfile().ActivityAverage;
			
			// A value of -1 or NaN means the profile has no usable average, so the constant is
			// used instead.
			if (actProfileAverage != -1 && !float.IsNaN(actProfileAverage))
				return actProfileAverage;
			else
				return ACTIVITY_AVERAGE;
		}
	}
	
	protected override float ComputeValue
	{
		get
		{
			if (arithmeticToProcess == null)
				return  0f;
			
			float v = arithmeticToProcess.GetGestureValue();
			// With a source value of 0.15, a factor of 3 and the 0.05 fallback, the result is 0.15
			// / 0.15 = 1. The base class can then clamp it to 0–1.
			v /= maxActivityFactor*ActivityFound;
			
			return v;
		}
	}
	
	protected override void OnEnable(){
		base.OnEnable();
		// The source is enabled together with this component so that its Update keeps its cached
		// value current.
		arithmeticToProcess.enabled = true;
	}
	
	protected override void OnDisable(){
		base.OnDisable();
		arithmeticToProcess.enabled = false;
	}
}
