/*
 * AccelerometerMovement tagged EMovementType.Right; both constructors, with or without an
 * Accelerometer, set that _ID.
 */
using UnityEngine;

internal class RightMovement : AccelerometerMovement {
	internal RightMovement ()
	{
		_ID = EMovementType.Right;
	}
	
	internal RightMovement(Accelerometer a) : base (a)
	{
		_ID = EMovementType.Right;
	}
	
	internal override bool AnalyseData ()
	{
		return false;
	}
}
