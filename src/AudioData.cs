/*
 * Describes one named sound effect: its clips, a category, a volume factor and how the next clip
 * is picked. On Awake each instance registers in the audio manager's database under its GameObject
 * name, and on OnDestroy it unregisters. Playback code finds the effect by that name and calls
 * GetClip to get the clip to play.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioData : MonoBehaviour{

	public enum EAudioClip
	{
		RandomClip = 0,
		SequentialClip,
		SpecificClip,
	}

	public AudioCategory clipCategory;
	public EAudioClip clipType;
	public List<AudioClip> clips = null;
	[Range(0f, 1f)]public float volume = 1f;
	public int index;

	protected virtual void Awake() {
		Singleton<JalleTix>.Instance.AudioManager.AudioDB.RegisterAudioData(this);
	}
	/// <summary>
	/// SpecificClip counts as one clip because only clips[index] is ever played; a null list counts
	/// as zero.
	/// </summary>
	public int GetClipCount() {
		if(clips != null) {
			if (clips.Count > 0 && clipType == EAudioClip.SpecificClip)
				return 1;
			return clips.Count;
		} else {
			return 0;
		}
	}

	public AudioClip GetClip() {
		AudioClip result = null;
		if(clips != null && clips.Count > 0) {
			switch(clipType) {
			case EAudioClip.SpecificClip:
				if (index < clips.Count)
					result = clips[index];
				break;
			case EAudioClip.SequentialClip:
				result = clips[index];
				index =  (index+1)%clips.Count;
				break;
			// A repeated roll moves on to the next index, so with two or more clips the same clip
			// never plays twice in a row. For example, with 3 clips, index 1 and a roll of 1,
			// index becomes 2.
			case EAudioClip.RandomClip:
				int newIndex = Random.Range(0, clips.Count);
				if (newIndex == index) {
					index = (newIndex+1) % clips.Count;
				} else {
					index = newIndex;
				}
				result = clips[index];
				break;
			}
		} else {
			//error no clip
		}
		return result;
	}

	protected virtual void OnDestroy() {
		Singleton<JalleTix>.Instance.AudioManager.AudioDB.UnregisterAudioData(this);
	}
}
