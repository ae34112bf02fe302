/*
 * Gesture that produces a value labelled "Helicopter" in debug output. The debug line recomputes
 * it rather than reading the cached value.
 */
using UnityEngine;

internal class HelicopterGesture : MotionGesture
{
	protected override float EvaluateGesture()
	{
		float value = 0;
		
		return (value);
	}
	
	internal override string	GetName()
	{
		return ("Helicopter Gesture");
	}
	
	internal override void		OnDebugDraw()
	{
		debugDisplay.DisplayInfo (2, "Helicopter : " + EvaluateGesture () );
	}
}
