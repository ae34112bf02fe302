/*
 * Maps GameObject names to AudioData. The first registration for a name wins. An entry is removed
 * only while it still holds the same instance, and unknown names return null.
 */
using System.Collections.Generic;
using UnityEngine;

class AudioDataBase 
{
	Dictionary<string, AudioData> AudioFX;

	public AudioDataBase() {
		AudioFX = new Dictionary<string, AudioData>();
	}

	internal void RegisterAudioData(AudioData ad) {
		if(ad != null && !AudioFX.ContainsKey(ad.name)) {
			AudioFX.Add(ad.name, ad);
		}
	}

	internal void UnregisterAudioData(AudioData ad) {
		AudioData current = null;
		if(ad != null && AudioFX.TryGetValue(ad.name, out current) && current == ad) {
			AudioFX.Remove(ad.name);
		}
	}

	internal AudioData GetAudioData(string FXName) {
		AudioData ad = null;
		AudioFX.TryGetValue(FXName, out ad);
		return ad;
	}
}
