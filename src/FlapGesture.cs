/*
 * Gesture that produces a velocity value. Its debug line labels the value "Flap" and computes it
 * afresh instead of reading the cached value.
 */
using UnityEngine;

internal class FlapGesture : MotionGesture
{
	protected override float EvaluateGesture()
	{
		float velocity = 0;
		
		return (velocity);
	}
	
	internal override string	GetName()
	{
		return ("Flap Gesture");
	}
	
	internal override void		OnDebugDraw()
	{
		debugDisplay.DisplayInfo (2, "Flap : " + EvaluateGesture ());
	}
}
