using UnityEngine;

/// <summary>
/// Handles logic for the smart watch axis gesture.
/// </summary>
class SmartWatchAxisGesture : MotionGesture {

	/// <summary>
	/// Which axis will be evaluated 
	/// </summary>
	public EAxis	axis;

	protected SmartWatchInput _type;
	
	/// <summary>
	/// Cached after the first successful lookup. A null result is retried on the next call.
	/// </summary>
	protected SmartWatchInput Type {
		get {
			if(null == _type) {
				_type = Singleton<JalleTix>.Instance.InputManager.Settings.Inputs[EInputType.SmartWatch] as SmartWatchInput;
			}
			
			return _type;
		}
	}

	/// <summary>
	/// Gets the value of this gesture
	/// </summary>
	/// <returns>Value (normalized) of this gesture</returns>
	protected override float EvaluateGesture() {
		// Returns the raw accelerometer reading for the chosen axis, not normalized to 0..1.
		float value = 0;
		switch(axis) {

			case EAxis.X:
				value = GetXAxis();
				break;
			
			case EAxis.Y:
				value = GetYAxis();
				break;
			
			case EAxis.Z:
				value = GetZAxis();
				break;
		}
		
		return value;
	}

	protected float GetXAxis() {
		float value = 0;
		
		// Reads 0 when there is no handler or no Java class is loaded.
		if((null != Type) && (null != Type.java)) {
			value = Type.java.CallStatic<float>("GetAccelerometerX");
		}
		
		return value;
	}

	protected float GetYAxis() {
		float value = 0;
		
		if((null != Type) && (null != Type.java)) {
			value = Type.java.CallStatic<float>("GetAccelerometerY");
		}
		
		return value;
	}

	protected float GetZAxis() {
		float value = 0;
		
		if((null != Type) && (null != Type.java)) {
			value = Type.java.CallStatic<float>("GetAccelerometerZ");
		}
		
		return value;
	}
}
