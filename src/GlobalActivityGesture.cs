/*
 * Gesture that produces an activity value. Its debug line labels the value "Global Activity" and
 * recomputes it on each draw.
 */
using UnityEngine;

internal class GlobalActivityGesture : MotionGesture
{
	protected override float EvaluateGesture()
	{
		float activity = 0;
		
		return (activity);
	}
	
	internal override string	GetName()
	{
		return ("Global Activity Gesture");
	}
	
	internal override void		OnDebugDraw()
	{
		debugDisplay.DisplayInfo (2, "Global Activity : " + EvaluateGesture () );
	}
}
