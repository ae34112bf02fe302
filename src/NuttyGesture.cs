/*
 * Gesture that produces a value. Its name and debug label read "Flap", and the debug line
 * recomputes the value on each draw.
 */
using UnityEngine;

internal class NuttyGesture : MotionGesture
{
	protected override float EvaluateGesture()
	{
		float nuttyness = 0;
		
		return (nuttyness);
	}
	
	internal override string	GetName()
	{
		return ("Flap Gesture");
	}
	
	internal override void		OnDebugDraw()
	{
		debugDisplay.DisplayInfo (2, "Flap : " + EvaluateGesture () );
	}
}
