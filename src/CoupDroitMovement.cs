/*
 * AccelerometerMovement tagged EMovementType.Forehand; both constructors, with or without an
 * Accelerometer, set that _ID.
 */
using UnityEngine;

internal class CoupDroitMovement : AccelerometerMovement {
	internal CoupDroitMovement ()
	{
		_ID = EMovementType.Forehand;
	}
	
	internal CoupDroitMovement(Accelerometer a) : base (a)
	{
		_ID = EMovementType.Forehand;
	}
	
	internal override bool AnalyseData ()
	{
		return false;
	}
}
