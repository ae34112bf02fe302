/*
 * Turns Unity's gyroscope and accelerometer readings into a short time window of per-axis
 * acceleration samples and integrated velocities that movement detectors read. Each DoUpdate call
 * converts every queued acceleration event into screen-relative and reference-relative values,
 * stores them with tilt ratios in _datas, and appends a matching velocity increment to
 * _velocityDeltas. For each node that ManagedAddLast hands back, the oldest increment is folded
 * into _baseVelocity. After the events it records the device orientation, advances any running
 * calibration, then rebuilds each DataAxes summary and the running velocity list from the base
 * plus the increments. Calibration pulls the reference rotation toward the current attitude for
 * about a second and averages a forward vector, which AngleXAverage later compares recent
 * orientations against.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One axis of one sample: the world-space and screen-space acceleration on that axis (or their
/// magnitudes in the fourth entry), the attitude at that moment, and tilt ratios in -1..1 from
/// AngleRatio.
/// </summary>
internal struct AccelerometerData
{
    internal float worldAccel;
    internal float localAccel;
    internal Quaternion rotation;
    internal float rotationRatioX;
    internal float rotationRatioY;

    internal AccelerometerData(float a_worldAccel, float a_localAccel, Quaternion a_rotation, float a_rotationRatioX, float a_rotationRatioY)
    {
        worldAccel = a_worldAccel;
        localAccel = a_localAccel;
        rotation = a_rotation;
        rotationRatioX = a_rotationRatioX;
        rotationRatioY = a_rotationRatioY;
    }
}

internal class Accelerometer
{
    /// <summary>
    /// One four-entry array per sample (x, y, z, magnitude), held in a ManagedLinkedList built with
    /// Lifetime.
    /// </summary>
    ManagedLinkedList<Managed<AccelerometerData[]>> _datas = null;
    /// <summary>
    /// One orientation vector per frame, added whether or not acceleration events arrived.
    /// </summary>
    ManagedLinkedList<Managed<Vector3>> _orientations = null;
    /// <summary>
    /// Velocity from increments already removed from _velocityDeltas, one slot per DataAxes entry;
    /// it decays toward zero in UpdateAccelerationData.
    /// </summary>
    protected float[] _baseVelocity = null;
    /// <summary>
    /// One integrated velocity increment per stored sample, in the same order as _datas;
    /// UpdateAccelerationData walks the two lists in step.
    /// </summary>
    protected LinkedList<Managed<float[]>> _velocityDeltas = null;
    
    /// <summary>
    /// Replaced by UpdateVelocities; each entry is the running velocity after one more increment.
    /// </summary>
    protected LinkedList<Managed<float[]>> _velocities = null;
    /// <summary>
    /// Order is x, y, z, magnitude: index i in every per-sample array refers to the same axis, and
    /// the last slot holds the magnitude.
    /// </summary>
    protected DataAxes[] _dataAxesArray = null;
    
    private DataAxes _dataX = null;
    private DataAxes _dataY = null;
    private DataAxes _dataZ = null;
    private DataAxes _dataMagnitude = null;

    

    /// <summary>
    /// Average of ProjectInTowardScreen results from the last finished calibration; zero until one
    /// finishes.
    /// </summary>
    private Vector3 _forward = default(Vector3);
    private Vector3 _forwardSum = default(Vector3);
    private int _forwardValuesCount = 0;
    /// <summary>
    /// Units per second removed from each _baseVelocity slot; at 0.3 and a 0.02 s frame, 0.5
    /// becomes 0.494.
    /// </summary>
    protected float _velocityDecaySpeed = 0.3f;
    /// <summary>
    /// Seconds of frames a calibration collects before averaging.
    /// </summary>
    private float CALIBRATION_DURATION = 1f;
    private float _calibrationTimeElapsed = 0;
    /// <summary>
    /// Rotation that world accelerations and tilt angles are measured against; identity until
    /// calibration pulls it toward the device attitude.
    /// </summary>
    protected Quaternion _reference = Quaternion.identity;
    bool _isCalibrating = false;
    protected float _lifetime = 0f;
    protected SimpleCallback _onCalibrationComplete = null;

    //===========================================================
    // CONSTRUCTOR
    //===========================================================
    internal Accelerometer(float a_lifetime)
    {
        _lifetime = a_lifetime;
        _baseVelocity = new float[4];


        // With the gyroscope enabled, DoUpdate takes the event-driven branch; if it stays
        // disabled, DoUpdate stores constant samples instead.
        Input.gyro.enabled = true;

        _forward = default(Vector3);

        _dataX = new DataAxes();
        _dataY = new DataAxes();
        _dataZ = new DataAxes();
        _dataMagnitude = new DataAxes();

        _dataAxesArray = new DataAxes[4] { _dataX, _dataY, _dataZ, _dataMagnitude };

        // Both windows are built with the same Lifetime value.
        _datas = new ManagedLinkedList<Managed<AccelerometerData[]>>(Lifetime);
        _orientations = new ManagedLinkedList<Managed<Vector3>>(Lifetime);

        _velocityDeltas = new LinkedList<Managed<float[]>>();
        _velocities = new LinkedList<Managed<float[]>>();

        _reference = Quaternion.identity;
    }
    //===========================================================
    // PROPERTIES
    //===========================================================

    internal ManagedLinkedList<Managed<AccelerometerData[]>> Datas
    {
        get { return _datas; }
    }
    internal float[] BaseVelocity
    {
        get { return _baseVelocity; }
    }
    internal LinkedList<Managed<float[]>> Velocities
    {
        get { return _velocities; }
    }
    internal DataAxes DataX
    {
        get { return _dataX; }
    }
    internal DataAxes DataY
    {
        get { return _dataY; }
    }
    internal DataAxes DataZ
    {
        get { return _dataZ; }
    }
    internal DataAxes DataMagnitude
    {
        get { return _dataMagnitude; }
    }
    internal Quaternion ReferenceRotation
    {
        get { return _reference;}
    }
    internal float Lifetime
    {
        get { return _lifetime; }
    }
    //===========================================================
    // PUBLIC API
    //===========================================================
    internal void DoUpdate()
    {
        // With the gyroscope on, one sample is stored per queued acceleration event, so a frame
        // may add zero, one or several.
        if (Input.gyro.enabled)
        {
            bool newData = false;
            foreach (AccelerationEvent acceleration in Input.accelerationEvents)
            {
                // Subtracting gravity leaves the device's own acceleration; the swap below maps it
                // to screen axes, e.g. (0.2, 0.5, 0) becomes (-0.5, 0.2, 0).
                Vector3 gyroAcceleration = acceleration.acceleration - Input.gyro.gravity;

                //Convert to screen space, everything is relative to the screen
                gyroAcceleration = new Vector3(-gyroAcceleration.y, gyroAcceleration.x, gyroAcceleration.z);

                newData = true;

                Quaternion rotation = Input.gyro.attitude;

                // Rotating by the attitude and then by the inverse of _reference gives
                // acceleration relative to the calibrated pose; the screen-space vector is kept as
                // the local value.
                Vector3 worldAccelation = (rotation * gyroAcceleration);

                worldAccelation = Quaternion.Inverse(_reference) * worldAccelation;

                UpdateAcceleration(worldAccelation, gyroAcceleration, rotation, acceleration.deltaTime, Time.time);
            }

            // Orientation and calibration run once per frame after the events, so a _reference
            // changed by calibration only affects the following frames' events.
            Vector3 orientation = UpdateOrientation();
            if (_isCalibrating)
            {
                DoUpdateCalibration(orientation);
            }
            // Summaries and velocities are rebuilt only on frames that delivered at least one
            // event.
            if (newData)
            {
                UpdateAccelerationData();
                UpdateVelocities();
            }
        }
        else
        {
            // Without the gyroscope, a constant sample of Vector3.one with identity rotation is
            // stored each frame, and the summaries are rebuilt every time.
            UpdateAcceleration(Vector3.one, Vector3.one, Quaternion.identity, Time.deltaTime, Time.time);
            Vector3 orientation = UpdateOrientation();
            if (_isCalibrating)
            {
                DoUpdateCalibration(orientation);
            }
            UpdateAccelerationData();
            UpdateVelocities();
        }

        
    }
    //==========================================
    internal DataAxes AxeWithHighestWorldAmplitude
    {
        get
        {
            // Only x, y and z are compared; the strict < keeps the earlier axis on ties, so equal
            // amplitudes return X before Y before Z.
            DataAxes axe = _dataX;
            if (axe.WorldAmplitude < _dataY.WorldAmplitude)
            {
                axe = _dataY;
            }
            if (axe.WorldAmplitude < _dataZ.WorldAmplitude)
            {
                axe = _dataZ;
            }

            return axe;
        }
    }
    internal DataAxes AxeWithHighestLocalAmplitude
    {
        get
        {
            // Same choice by LocalAmplitude, with ties again favouring X, then Y.
            DataAxes axe = _dataX;
            if (axe.LocalAmplitude < _dataY.LocalAmplitude)
            {
                axe = _dataY;
            }
            if (axe.LocalAmplitude < _dataZ.LocalAmplitude)
            {
                axe = _dataZ;
            }

            return axe;
        }
    }
    //===========================================================
    // UTILS
    //===========================================================
    protected float AngleRatio(float a_angle)
    {
        // Maps degrees to a tilt ratio: 30 gives 0.667, 45 or more gives 1, and -60 gives -1.
        a_angle = Mathf.Clamp(a_angle / 45f, -1f, 1f);

        return a_angle;
    }
    //===========================================================
    // OWN API
    //===========================================================
    protected AccelerometerData[] UpdateAcceleration(Vector3 a_worldAccel, Vector3 a_localAccel, Quaternion a_rotation, float a_deltaTime, float a_time)
    {
        // Tilt compares the device's forward axis with the reference's up axis, each projected
        // onto a plane and normalised, so only the direction within that plane counts.
        Vector3 rotatedUp = a_rotation * Vector3.forward;

        Vector3 referenceUp = ReferenceRotation * Vector3.up;

        Vector3 rotatedUpInverted = new Vector3(rotatedUp.x, rotatedUp.y, 0);
        Vector3 referenceUpInverted = new Vector3(referenceUp.x, referenceUp.y, 0);

        referenceUpInverted.Normalize();
        rotatedUpInverted.Normalize();

        // XY-plane angle, made negative when the cross product's z is positive; it is stored as
        // rotationRatioY.
        float angle = Vector3.Angle(referenceUpInverted, rotatedUpInverted);

        if (Vector3.Cross(referenceUpInverted, rotatedUpInverted).z > 0)
        {
            angle = -angle;
        }

        angle = AngleRatio(angle);

        rotatedUpInverted = new Vector3(rotatedUp.x, 0, rotatedUp.z);
        referenceUpInverted = new Vector3(referenceUp.x, 0, referenceUp.z);

        referenceUpInverted.Normalize();
        rotatedUpInverted.Normalize();

        // XZ-plane angle, made negative when the cross product's y is negative; it is stored as
        // rotationRatioX.
        float angle2 = Vector3.Angle(referenceUpInverted, rotatedUpInverted);
        if (Vector3.Cross(referenceUpInverted, rotatedUpInverted).y < 0)
        {
            angle2 = -angle2;
        }
        angle2 = AngleRatio(angle2);

        // Entries 0 to 2 hold the x, y and z components and entry 3 the magnitudes, matching
        // _dataAxesArray.
        AccelerometerData[] datas = new AccelerometerData[_dataAxesArray.Length];
        datas[0] = new AccelerometerData(a_worldAccel.x, a_localAccel.x, a_rotation, angle2, angle);
        datas[1] = new AccelerometerData(a_worldAccel.y, a_localAccel.y, a_rotation, angle2, angle);
        datas[2] = new AccelerometerData(a_worldAccel.z, a_localAccel.z, a_rotation, angle2, angle);
        datas[3] = new AccelerometerData(a_worldAccel.magnitude, a_localAccel.magnitude, a_rotation, angle2, angle);

        Managed<AccelerometerData[]> accelerometerData = new Managed<AccelerometerData[]>(datas, a_deltaTime, a_time);
        // For each node ManagedAddLast returns, the oldest increment moves into _baseVelocity and
        // is removed, so base plus remaining increments keeps the same total.
        List<LinkedListNode<Managed<AccelerometerData[]>>> nodesToDelete = _datas.ManagedAddLast(accelerometerData);

        for (int i = 0; i < nodesToDelete.Count; i++)
        {
            if (_velocityDeltas.Count > 0)
            {
                for (int j = 0; j < _dataAxesArray.Length; j++)
                {
                    _baseVelocity[j] += _velocityDeltas.First.Value.Value[j];
                }
                _velocityDeltas.RemoveFirst();
            }
        }

        // The increment for the sample just added uses _datas.Last; its Previous is the prior
        // sample if one is still held.
        _velocityDeltas.AddLast(new Managed<float[]>(ComputeVelocity(_datas.Last), a_deltaTime, a_time));

        return datas;
    }
    //==========================================
    protected Vector3 UpdateOrientation()
    {
        // Builds the rotation matrix of the current attitude and keeps its first row, stored once
        // per frame and returned for calibration.
        Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero, Input.gyro.attitude, Vector3.one);

        Vector3 up = new Vector3(matrix[0, 0], matrix[0, 1], matrix[0, 2]);
        Managed<Vector3> orientation = new Managed<Vector3>(up, Time.deltaTime, Time.time);
        _orientations.ManagedAddLast(orientation);
        return up;
    }
    //==========================================
    protected void UpdateAccelerationData()
    {
        // Four trackers per axis, each seeded with a zero sample at time 0, so the largest value
        // found is never below 0 and the smallest never above 0.
        Managed<AccelerometerData>[] earliestMins = new Managed<AccelerometerData>[_dataAxesArray.Length];
        Managed<AccelerometerData>[] earliestMaxs = new Managed<AccelerometerData>[_dataAxesArray.Length];
        Managed<AccelerometerData>[] latestMins = new Managed<AccelerometerData>[_dataAxesArray.Length];
        Managed<AccelerometerData>[] latestMaxs = new Managed<AccelerometerData>[_dataAxesArray.Length];
        for (int i = 0; i < _dataAxesArray.Length; i++)
        {
            AccelerometerData a = new AccelerometerData(0, 0, Quaternion.identity, 0, 0);
            earliestMins[i] = new Managed<AccelerometerData>(a, 0, 0);
            a = new AccelerometerData(0, 0, Quaternion.identity, 0, 0);
            earliestMaxs[i] = new Managed<AccelerometerData>(a, 0, 0);
            a = new AccelerometerData(0, 0, Quaternion.identity, 0, 0);
            latestMins[i] = new Managed<AccelerometerData>(a, 0, 0);
            a = new AccelerometerData(0, 0, Quaternion.identity, 0, 0);
            latestMaxs[i] = new Managed<AccelerometerData>(a, 0, 0);
        }

        float[] velocitiesData = new float[4];

        LinkedListNode<Managed<AccelerometerData[]>> node = _datas.First;
        LinkedListNode<Managed<float[]>> velocityDelta = _velocityDeltas.First;

        while (node != null)
        {
            AccelerometerData[] data = node.Value.Value;
            // After the walk this holds the newest increment, or all zeros if _datas is empty.
            // _velocityDeltas needs a node for every node in _datas, or velocityDelta becomes null
            // here.
            velocitiesData = velocityDelta.Value.Value;
            for (int i = 0; i < _dataAxesArray.Length; i++)
            {
                // earliestMins is replaced whenever a sample's worldAccel is at least its value,
                // so it ends on the largest (the latest on ties), and earliestMaxs ends on the
                // smallest; the local pair works the same way on localAccel. E.g. worldAccel -0.3,
                // 0.5, 0.2 gives 0.5 and -0.3, while 0.2, 0.4 gives 0.4 and the zero seed.
                if (earliestMins[i].Value.worldAccel <= data[i].worldAccel)
                {
                    earliestMins[i].Value = node.Value.Value[i];
                    earliestMins[i].Time = node.Value.Time;
                    earliestMins[i].Deltatime = node.Value.Deltatime;
                }
                if (earliestMaxs[i].Value.worldAccel >= data[i].worldAccel)
                {
                    earliestMaxs[i].Value = node.Value.Value[i];
                    earliestMaxs[i].Time = node.Value.Time;
                    earliestMaxs[i].Deltatime = node.Value.Deltatime;
                }
                if (latestMins[i].Value.localAccel <= data[i].localAccel)
                {
                    latestMins[i].Value = node.Value.Value[i];
                    latestMins[i].Time = node.Value.Time;
                    latestMins[i].Deltatime = node.Value.Deltatime;
                }
                if (latestMaxs[i].Value.localAccel >= data[i].localAccel)
                {
                    latestMaxs[i].Value = node.Value.Value[i];
                    latestMaxs[i].Time = node.Value.Time;
                    latestMaxs[i].Deltatime = node.Value.Deltatime;
                }
            }

            node = node.Next;
            velocityDelta = velocityDelta.Next;
        }
        for (int i = 0; i < _dataAxesArray.Length; i++)
        {
            // earliestMaxs fills the world-min slot and earliestMins the world-max slot, with
            // latestMaxs and latestMins filling the local slots the same way, so each amplitude is
            // largest minus smallest.
            _dataAxesArray[i].SetData(earliestMaxs[i], earliestMins[i], latestMaxs[i], latestMins[i], velocitiesData[i]);
            // Decay is applied once per rebuild and scaled by the frame time, however many samples
            // arrived.
            _baseVelocity[i] = Mathf.MoveTowards(_baseVelocity[i], 0f, _velocityDecaySpeed * Time.deltaTime);
        }
    }
    //==========================================
    void UpdateVelocities()
    {
        // Replaced on every call; with no increments the list is left empty.
        _velocities = new LinkedList<Managed<float[]>>();

        float[] zeroVelocity = new float[4];
        Vector3 vectorVelocity = Vector3.zero;
        // The running sum starts from _baseVelocity for x, y and z only; slot 3 is recomputed as
        // the magnitude for each entry.
        for (int i = 0; i < _dataAxesArray.Length - 1; i++)
        {
            zeroVelocity[i] = _baseVelocity[i];
            vectorVelocity[i] = Mathf.Abs(_baseVelocity[i]);
        }

        foreach (Managed<float[]> velocityDelta in _velocityDeltas)
        {
            for (int i = 0; i < _dataAxesArray.Length - 1; i++)
            {
                // E.g. a base x of 0.1 with increments 0.2 and then -0.1 gives entries with x 0.3
                // and 0.2, and magnitudes 0.3 and 0.2 when y and z are zero.
                zeroVelocity[i] += velocityDelta.Value[i];
                vectorVelocity[i] = zeroVelocity[i];
            }
            zeroVelocity[_dataAxesArray.Length - 1] = vectorVelocity.magnitude;
            _velocities.AddLast(new Managed<float[]>(zeroVelocity, velocityDelta.Deltatime, velocityDelta.Time));

            // Each entry keeps its own array; the next one starts as a copy of the values just
            // stored.
            zeroVelocity = new float[4];
            for (int i = 0; i < _dataAxesArray.Length; i++)
            {
                zeroVelocity[i] = _velocities.Last.Value.Value[i];
            }
        }
    }
    //===========================================================
    // OWN PRIVATE API
    //===========================================================
    float[] ComputeVelocity(LinkedListNode<Managed<AccelerometerData[]>> a_currentAcceleration)
    {
        // Integrates each of x, y and z from the previous sample's worldAccel to the current one
        // over the current sample's Deltatime; with no previous sample it integrates from 0, the
        // fresh array value.
        float[] velocities = new float[_dataAxesArray.Length];
        for (int i = 0; i < _dataAxesArray.Length - 1; i++)
        {
            float previouswWorldAccel = 0f;
            float currentWorldAccel = a_currentAcceleration.Value.Value[i].worldAccel;
            if (a_currentAcceleration.Previous == null)
            {
                previouswWorldAccel = velocities[i];
            }
            else
            {
                previouswWorldAccel = a_currentAcceleration.Previous.Value.Value[i].worldAccel;
            }

            velocities[i] = LinearIntegration(previouswWorldAccel, currentWorldAccel, a_currentAcceleration.Value.Deltatime);
        }

        // Slot 3 is the length of the x, y, z increments, not an integral of the magnitude
        // samples.
        velocities[velocities.Length - 1] = new Vector3(velocities[0], velocities[1], velocities[2]).magnitude;

        return velocities;
    }
    //==========================================
    float LinearIntegration(float previous, float current, float dt)
    {
        //Full positive function
        float velocity = 0f;
        // Signed trapezoid area of a straight line from previous to current over dt. When both
        // values have the same sign, it is the smaller part as a rectangle plus a triangle, e.g. 1
        // and 3 over 0.1 give 0.1 + 0.1 = 0.2.
        if (previous >= 0f && current >= 0f)
        {
            velocity = Mathf.Min(previous, current) * dt;
            velocity += Mathf.Abs(previous - current) * dt / 2f;
        }
        //Full negative function
        else if (previous <= 0f && current <= 0f)
        {
            velocity = Mathf.Max(previous, current) * dt;
            velocity += -Mathf.Abs(previous - current) * dt / 2f;
        }
        //Mixed function, integral of a linear function is just area under the function
        else
        {
            // On a sign change, ratio is where the line crosses zero, and the two triangles are
            // summed with their signs. E.g. -1 and 3 over 0.4 give ratio 0.25 and -0.05 + 0.45 =
            // 0.4, the same as (-1 + 3) / 2 * 0.4.
            float ratio = Mathf.InverseLerp(previous, current, 0);

            velocity = previous * dt * ratio / 2;
            velocity += current * dt * (1 - ratio) / 2;
        }
        return velocity;
    }
    //===========================================================
    // CALIBRATION FUNCTIONS
    //===========================================================
    internal void StartCalibration(SimpleCallback a_onCalibrationComplete)
    {
        // Replaces any earlier callback; calling this during a calibration restarts the one-second
        // collection.
        _onCalibrationComplete = a_onCalibrationComplete;
        _isCalibrating = true;
        
        ResetCalibration();
    }
    //==========================================
    protected void DoUpdateCalibration(Vector3 a_rotation)
    {
        // Each calibration frame moves _reference halfway toward the current attitude, so after n
        // frames roughly 0.5^n of the starting gap remains.
        _reference = Quaternion.Lerp(_reference, Input.gyro.attitude, 0.5f);

        Vector3 vectorTowardScreen = ProjectInTowardScreen(a_rotation);
        // Vectors are added while the elapsed time is under CALIBRATION_DURATION, and the first
        // frame at or past it averages and stops. The count is therefore at least one, and at 60
        // frames per second about 60 vectors are averaged.
        if (_calibrationTimeElapsed < CALIBRATION_DURATION)
        {
            _calibrationTimeElapsed += Time.deltaTime;
            _forwardValuesCount++;
            _forwardSum += vectorTowardScreen;
        }
        else
        {
            _forward = _forwardSum / _forwardValuesCount;
            StopCalibration();
        }
    }
    //==========================================
    protected void ResetCalibration()
    {
        _forwardSum = new Vector3(0, 0, 0);
        _calibrationTimeElapsed = 0;
        _forwardValuesCount = 0;
    }
    //==========================================
    protected void StopCalibration()
    {
        // A null callback is allowed and simply skipped.
        if (_onCalibrationComplete != null)
        {
            _onCalibrationComplete();
        }
        _isCalibrating = false;
    }
    //==========================================
    Vector3 ProjectInTowardScreen(Vector3 a_lookAtVector)
    {
        Vector3 p1;

        // The cross product of right and back is (0, 1, 0), so after the vector is turned -90
        // degrees about x, its y component is dropped; the result is then turned 90 degrees about
        // y.
        Vector3 normal = Vector3.Cross(Vector3.right, Vector3.back);
        normal = normal.normalized;

        p1 = Quaternion.AngleAxis(-90, Vector3.right) * a_lookAtVector;

        p1 = Vector3.ProjectOnPlane(p1, normal);

        p1 = (Quaternion.AngleAxis(90, Vector3.up) * p1);

        return p1;
    }
    static Quaternion ConvertRotation(Quaternion q)
    {
        return new Quaternion(q.x, q.y, -q.z, -q.w);
    }

	internal void Reset()	
	{
		// Clears the sample, orientation and increment windows together; _baseVelocity,
		// _velocities, the DataAxes summaries and the calibration state are left as they are.
		_orientations.ManagedClear();
		_datas.ManagedClear();
		_velocityDeltas.Clear();
	}
	//===========================================================
	// COUNTER GESTURES
	//===========================================================
	internal float AngleXAverage(int _valuesToCompute = 10)
	{
		// Averages the angle in degrees between the calibrated _forward and up to _valuesToCompute
		// of the newest orientations, walking back from the last one; returns 0 when none are
		// stored.
		int valuesCount = 0;
		float result = 0;

		Vector3 normal = Vector3.Cross(Vector3.right, Vector3.back);
		normal = normal.normalized;
		LinkedListNode<Managed<Vector3>> node = _orientations.Last;
		for (int i = 0; i < _valuesToCompute; i++)
		{
			if (node != null)
			{
				float value = Vector3.Angle(_forward, node.Value.Value);
				result += value;
				valuesCount++;
				node = node.Previous;
			}
			else
			{
				break;
			}
		}
		if (valuesCount > 0)
		{
			return result / valuesCount;
		}
		return 0f;
	}

	internal int DataCount
	{
		get {return _datas.Count;}
	}
}
