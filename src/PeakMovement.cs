/*
 * AccelerometerMovement tagged EMovementType.Peak; both constructors, with or without an
 * Accelerometer, set that _ID.
 */
using UnityEngine;

internal class PeakMovement : AccelerometerMovement {
	internal PeakMovement ()
	{
		_ID = EMovementType.Peak;
	}
	
	internal PeakMovement(Accelerometer a) : base (a)
	{
		_ID = EMovementType.Peak;
	}
	
	internal override bool AnalyseData ()
	{
		return false;
	}
}
