/*
 * Per-axis summary that Accelerometer refreshes through SetData: the samples with extreme world
 * and local acceleration in the window, plus the newest velocity increment. Amplitudes are max
 * minus min.
 */
using UnityEngine;

internal class DataAxes
{
	internal Managed<AccelerometerData> worldMinNode;
	internal Managed<AccelerometerData> worldMaxNode;
	internal Managed<AccelerometerData> localMinNode;
	internal Managed<AccelerometerData> localMaxNode;
	internal float velocity = 0f;
	internal Quaternion rotation = Quaternion.identity;

	internal DataAxes() {}
	/// <summary>
	/// Needs SetData to have run first; because Accelerometer's extremes include a zero seed,
	/// amplitudes come out non-negative.
	/// </summary>
	internal float WorldAmplitude
	{
		get { return worldMaxNode.Value.worldAccel - worldMinNode.Value.worldAccel; }
	}
	internal float LocalAmplitude
	{
		get { return localMaxNode.Value.localAccel - localMinNode.Value.localAccel; }
	}
	internal void SetData(Managed<AccelerometerData> a_worldMinNode, Managed<AccelerometerData> a_worldMaxNode, Managed<AccelerometerData> a_localMinNode, Managed<AccelerometerData> a_localMaxNode, float a_velocity)
	{
		worldMinNode = a_worldMinNode;
		worldMaxNode = a_worldMaxNode;
		localMaxNode = a_localMaxNode;
		localMinNode = a_localMinNode;
		velocity = a_velocity;
	}
}
