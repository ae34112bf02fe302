using UnityEngine;

/// <summary>
/// Handles logic for the gyro axis gesture.
/// </summary>
class GyroAxisGesture : MotionGesture {

	/// <summary>
	/// The axis to be considered by this gesture
	/// </summary>
	public EAxis	axis;

	/// <summary>
	/// Should this axis be inverted
	/// </summary>
	public bool		inverseAxis;

	/// <summary>
	/// Gets the value of this gesture
	/// </summary>
	/// <returns>Value (normalized) of this gesture</returns>
	protected override float EvaluateGesture() {
		float value = 0;
		// The output is in 0..1, where 0.5 means no tilt on that axis.
		switch(axis) {

			case EAxis.X:
				value = xAngle();
				break;

			case EAxis.Y:
				// Y is pinned to the centre value.
				value = 0.5f; //Not useful
				break;

			case EAxis.Z:
				value = zAngle();
				break;
		}

		if(inverseAxis) {
			// Mirrors around 0.5, so 0.25 becomes 0.75.
			value = 1f - value;
		}

		return value;
	}

	protected float xAngle() {
		//Get the gravity vector
		Vector3 acceleration = Input.gyro.gravity;

		//Discard the x component
		Vector2 projection = new Vector2(acceleration.y, -acceleration.z);

		//Take the angle between that and straight up
		Vector2 up = Vector2.up;
		// Vector2.Angle is unsigned, 0..180. The cross product below supplies the sign.
		float angle = Vector2.Angle(up, projection);

		//Find out whether we're tilting left or right
		Vector3 cross = Vector3.Cross(up, projection);
		// cross.z works out to -projection.x, so a positive projection x gives a negative angle.
		if(cross.z < 0) {
			angle = -angle;
		}

		// Maps -180..180 to 0..1. For example, 0° gives 0.5, 90° gives 0.75 and -90° gives 0.25.
		float value = Mathf.Abs((angle + 180) / 360);

		return value;
	}

	/// <summary>
	/// Same as xAngle, but it keeps gravity's x instead of y.
	/// </summary>
	protected float zAngle() {
		//Get the gravity vector
		Vector3 acceleration = Input.gyro.gravity;

		//Discard the y component
		Vector2 projection = new Vector2(acceleration.x, -acceleration.z);

		//Take the angle between that and straight up
		Vector2 up = Vector2.up;
		float angle = Vector2.Angle(up, projection);

		//Find out whether we're tilting left or right
		Vector3 cross = Vector3.Cross(up, projection);
		if(cross.z < 0) {
			angle = -angle;
		}

		float value = Mathf.Abs((angle + 180) / 360);

		return value;
	}
}
