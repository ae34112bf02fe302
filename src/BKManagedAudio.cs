/*
 * An effect with its own AudioSource. Awake hands that source to the manager instead of
 * registering by name.
 */
using UnityEngine;

class BKManagedAudio : AudioData
{
	public AudioSource src;

	AudioSourceWrapper _wrapper;

	protected override void Awake() {
		_wrapper = Singleton<JalleTix>.Instance.AudioManager.RegisterManagedAudioSource(this);
	}


	protected override void OnDestroy() {
		Singleton<JalleTix>.Instance.AudioManager.UnregisterManagedAudioSource(_wrapper);
	}
}
