/*
 * Reports smart-watch activity as the unclamped mean of three accelerometer axes read through the
 * SmartWatch handler's Java class, or 0 when handler or class is missing.
 */
using UnityEngine;

/// <summary>
/// Get smart watch Input activity
/// </summary>
class SmartWatchActivityGesture : MotionGesture {
	protected SmartWatchInput _type;

	protected SmartWatchInput Type {
		get {
			// The handler is looked up until found, then cached.
			if(null == _type) {
				_type = Singleton<JalleTix>.Instance.InputManager.Settings.Inputs[EInputType.SmartWatch] as SmartWatchInput;
			}

			return _type;
		}
	}

	protected override float EvaluateGesture() {
		float value = 0;

		if((null != Type) && (null != Type.java)) {
			value = Type.java.CallStatic<float>("GetAccelerometerX");
			value += Type.java.CallStatic<float>("GetAccelerometerY");
			value += Type.java.CallStatic<float>("GetAccelerometerZ");
			value /= 3;
		}
		
		return value;
	}
}
