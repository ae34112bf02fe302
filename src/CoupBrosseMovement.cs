/*
 * AccelerometerMovement tagged EMovementType.Brosse; both constructors, with or without an
 * Accelerometer, set that _ID.
 */
using UnityEngine;

internal class CoupBrosseMovement : AccelerometerMovement {
	internal CoupBrosseMovement ()
	{
		_ID = EMovementType.Brosse;
	}
	
	internal CoupBrosseMovement(Accelerometer a) : base (a)
	{
		_ID = EMovementType.Brosse;
	}
	
	internal override bool AnalyseData ()
	{
		return false;
	}
}
