/*
 * Owns one Accelerometer with a 0.5 lifetime and a list of movement detectors. Each DoUpdate
 * advances the sensor data while isActive, then polls every detector and reports each detection
 * through onMovementDetected with client id -1.
 */
using UnityEngine;
using System.Collections.Generic;

internal class GestureManager
{
    internal delegate void DelegateMovementDetect(int a_clientId, EMovementType movement, MovementData a_data);
	internal DelegateMovementDetect onMovementDetected;
	
    protected Accelerometer _accelerometer = null;
    protected List<AccelerometerMovement> _movements = null;
    internal bool isActive = true;
	//===========================================================
	// CONSTRUCTORS
	//===========================================================
	internal GestureManager()
    {
        _accelerometer = new Accelerometer(0.5f);
        _movements = new List<AccelerometerMovement>();
    }
	internal void DoStart()
	{
	}
    internal void TearDown()
	{
	}
    /*==============================
    CALLED EACH FRAME
    ================================*/
	internal void DoUpdate()
    {
        // When isActive is false the accelerometer is not advanced, but the detectors are still
        // polled.
        if(isActive)
        {
            _accelerometer.DoUpdate();
        }
        
        foreach (AccelerometerMovement move in _movements)
        {
            bool detected = move.AnalyseData();
            if (detected && onMovementDetected != null)
            {
                // A detection is dropped when nothing is subscribed.
                onMovementDetected(-1, move.ID, move.MovementData);
            }
        }
    }
	
	//===========================================================
	// PUBLIC API ACCESSORS
	//===========================================================
	internal Accelerometer Accelerometer
	{
		get {return _accelerometer;}
	}
    internal void StartCalibration(SimpleCallback a_callback)
    {
        _accelerometer.StartCalibration(a_callback);
    }

}
