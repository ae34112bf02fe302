/*
 * Reports arm height as the mean of the right and left hand Y values that MotionSkeleton provides
 * for the current moment.
 */
using UnityEngine;

internal class ArmsPositionGesture : MotionGesture
{
	protected override float		EvaluateGesture()
	{
		// If the hands report 0.2 and 0.6, the gesture value is 0.4.
		return ((MotionSkeleton.getRHandY() + MotionSkeleton.getLHandY()) / 2);
	}
	
	internal override string	GetName()
	{
		return ("Arms Position Gesture");
	}
	
	internal override void		Reset(bool state)
	{
		base.Reset (state);
	}
	
	internal override void		OnDebugDraw()
	{
		debugDisplay.DisplayInfo (2, GetName () + " : \n" + _gestureValue);
	}
}
