/*
 * Starts playing this effect by name as a 3D sound that follows its own GameObject.
 */
using UnityEngine;

public class AudioData3D : AudioData
{
	public bool playOnAwake = true;
	public bool loop = true;

	// Use this for initialization
	protected virtual void Start () {
		Singleton<JalleTix>.Instance.AudioManager.Play3DSound(name, loop, gameObject);
	}
}
