/*
 * Hands this object's AudioListener to the audio manager, which moves it each frame.
 */
using UnityEngine;

class MainAudioListenerRegisterer: MonoBehaviour
{
    void Start()
    {
        Singleton<JalleTix>.Instance.AudioManager.listener = GetComponent<AudioListener>();
    }
}
