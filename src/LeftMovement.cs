/*
 * AccelerometerMovement tagged EMovementType.Left; both constructors, with or without an
 * Accelerometer, set that _ID.
 */
using UnityEngine;

internal class LeftMovement : AccelerometerMovement {
	internal LeftMovement ()
	{
		_ID = EMovementType.Left;
	}
	
	internal LeftMovement(Accelerometer a) : base (a)
	{
		_ID = EMovementType.Left;
	}
	
	internal override bool AnalyseData ()
	{
		return false;
	}
}
