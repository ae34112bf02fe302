/*
 * Reports how the arms move by averaging the values MotionSkeleton gives for the right and left
 * hands over a window of recent frames.
 */
using UnityEngine;

internal class ArmsMovementGesture : MotionGesture
{
	public int nbOfFrame = 10;

	protected override float		EvaluateGesture()
	{
		// The same frame count goes to both hand queries, so both halves of the average cover the
		// same window.
		return ((MotionSkeleton.getActRHandY (nbOfFrame) + MotionSkeleton.getActLHandY (nbOfFrame)) / 2);
	}
	
	internal override string	GetName()
	{
		return ("Arms Mouvement Gesture");
	}
	
	internal override void		Reset(bool state)
	{
		base.Reset (state);
	}
	
	internal override void		OnDebugDraw()
	{
		// The name and the cached value appear on separate lines.
		debugDisplay.DisplayInfo (2, GetName () + " : \n" + _gestureValue);
	}
}
