/*
 * AccelerometerMovement tagged EMovementType.Rear; both constructors, with or without an
 * Accelerometer, set that _ID.
 */
using UnityEngine;

internal class RearMovement : AccelerometerMovement {
	internal RearMovement ()
	{
		_ID = EMovementType.Rear;
	}
	
	internal RearMovement(Accelerometer a) : base (a)
	{

		_ID = EMovementType.Rear;
	}
	
	internal override bool AnalyseData ()
	{
		return false;
	}
}
