/*
 * AccelerometerMovement tagged EMovementType.Backhand; both constructors, with or without an
 * Accelerometer, set that _ID.
 */
using UnityEngine;

internal class ReversMovement : AccelerometerMovement {
	internal ReversMovement ()
	{
		_ID = EMovementType.Backhand;
	}
	
	internal ReversMovement(Accelerometer a) : base (a)
	{
		_ID = EMovementType.Backhand;
	}
	
	internal override bool AnalyseData ()
	{
		return false;
	}
}
