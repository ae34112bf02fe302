/*
 * Plays named sound effects through a capped pool of Unity AudioSources and hands back each
 * sound's pool index as its ID, or -1 when the name is unknown or every source is busy at the cap.
 * Play2DSound takes a free source round-robin, sets looping and volume, and either starts it or
 * fades it in by coroutine; the 3D variants then place the source and can tie it to a GameObject.
 * Update, when called, replays multi-clip loops, moves linked sources and moves the listener.
 * Every volume is the clip's volume times the wrapper's base volume times the category volume held
 * in the option data. Pause, resume and category volume changes also reach sources registered from
 * outside the pool.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

/// <summary>
/// T supplies the per-category Volume array indexed by AudioCategory, plus Load and Save; the new()
/// constraint lets the constructor create it.
/// </summary>
class BaseAudioManager<T> where T : BaseOptionData, new()
{
    T _optionData;
    /// <summary>
    /// Only mirrors the last state passed to ToggleMute; the audible effect comes from
    /// AudioListener.volume.
    /// </summary>
    bool mute = false;
    internal AudioDataBase AudioDB;
    /// <summary>
    /// The pool; a sound ID is an index here, and the list only grows, up to audioSourceMaxSize, so
    /// an ID stays in range but may later belong to another sound.
    /// </summary>
    List<AudioSourceWrapper> AudioSources;
    /// <summary>
    /// Sources created elsewhere and registered here so pause, resume and category volume changes
    /// reach them; they have no sound ID.
    /// </summary>
    List<AudioSourceWrapper> ManagedAudioSources;
    /// <summary>
    /// Loops of sounds with several clips, which Update replays on the same source.
    /// </summary>
    List<FxLoopEntry> AudioCustomLoops;
    /// <summary>
    /// Sources that Update moves to a GameObject's position.
    /// </summary>
    List<Fx3DLinkEntry> Audio3DLinks;
    GameObject AudioGO;
    int audioSourceMaxSize;
    /// <summary>
    /// When set, Update moves it to the main camera, or else to the current game mode's position.
    /// </summary>
    internal AudioListener listener;

    public BaseAudioManager(int sourcesCount)
    {
        _optionData = new T();
        AudioDB = new AudioDataBase();
        AudioSources = new List<AudioSourceWrapper>();
        ManagedAudioSources = new List<AudioSourceWrapper>();
        AudioCustomLoops = new List<FxLoopEntry>();
        Audio3DLinks = new List<Fx3DLinkEntry>();
        audioSourceMaxSize = sourcesCount;
    }

    internal bool IsMute { get { return mute; } }

    SoundDataSaver _soundData;
    /// <summary>
    /// Created on first use; SaveSettings writes it in place of the option data when its isUp flag
    /// is set.
    /// </summary>
    internal SoundDataSaver soundData { 
        get {
            if (_soundData == null)
                _soundData = new SoundDataSaver();
            return _soundData; 
        } 
    }

    internal AudioData GetAudioData(string FXName)
    {
        AudioData result = AudioDB.GetAudioData(FXName);
        return result;
    }
    internal AudioSourceWrapper GetAudioSource(int soundID)
    {
        // Also covers the -1 returned by a failed play, so callers may pass that ID straight back
        // in.
        if (soundID < 0 || soundID >= AudioSources.Count)
            return null;

        return AudioSources[soundID];
    }

    internal int Play2DSound(string FXName, bool loop, bool fadeIn, bool random_pitch = false)
    {
        // Example volume: clip volume 0.8, base volume 1 and category volume 0.5 give a source
        // volume of 0.4.
        AudioData ad = AudioDB.GetAudioData(FXName);
		if(ad != null)
        {
            int soundID = AssignAudioSource(ad);
            if(soundID == -1)
            {
                return -1;
            }
            // A sound that ended on its own left its 3D link; the new sound on this ID is not linked.
            Audio3DLinks.RemoveAll(entry => entry.soundID == soundID);
            // A single clip can loop on the source itself; with several clips, Update replays the
            // sound on its source.
            if(ad.GetClipCount() == 1)
                AudioSources[soundID].src.loop = loop;
            else if(loop)
            {
                // A reused ID keeps at most one loop entry, so Update never replays the same
                // source twice.
                bool alreadyExist = false;
                foreach(FxLoopEntry entry in AudioCustomLoops)
                {
                    if(entry.soundID == soundID)
                    {
                        alreadyExist = true;
                        break;
                    }
                }
                if(!alreadyExist)
                {
                    FxLoopEntry newEntry = new FxLoopEntry();
                    newEntry.soundID = soundID;
                    newEntry.soundName = FXName;
                    AudioCustomLoops.Add(newEntry);
                }
            }
            AudioSourceWrapper wrp = AudioSources[soundID];
            // Source-level looping is on only for single-clip loops; a multi-clip loop must end
            // each clip so Update can switch to the next one.
            wrp.src.loop = loop && ad.GetClipCount() == 1;
            if (fadeIn)
            {
                wrp.baseVolume = 0f;
                wrp.src.volume = wrp.data.volume * wrp.baseVolume * _optionData.Volume[(int)wrp.data.clipCategory];
                // This class is not a MonoBehaviour, so the fade runs through the scheduler's
                // StartCoroutine; the coroutine starts playback and raises base volume by 0.1
                // every 0.1 s, reaching 1 after about ten steps.
                Singleton<JalleTix>.Instance.GetScheduler().StartCoroutine(FadeSourceVolume(wrp, 0.1f, 0.1f));
            }
            else
            {
                wrp.baseVolume = 1f;
                wrp.src.volume = wrp.data.volume * wrp.baseVolume * _optionData.Volume[(int)wrp.data.clipCategory];
                if (random_pitch)
                    wrp.src.pitch = 1 + (UnityEngine.Random.value * 0.4f);
                else
                    wrp.src.pitch = 1f;
                wrp.src.Play();
            }
            return soundID;
        }
        return -1;
    }

	internal int Play2DSound(string FXName, bool loop) {
		return Play2DSound (FXName, loop, false, false);
	}


	internal int Play2DSound(string FXName) {
		return Play2DSound (FXName, false, false, false);
	}

    internal int Play3DSound(string FXName, bool loop, bool fade, Vector3 pos, bool a_isRandomPitch = false)
    {
        // A -1 from the play is passed to Update3DSoundPosition, which ignores it, and is returned
        // unchanged.
        int soundID = Play2DSound(FXName, loop, fade, a_isRandomPitch);
        Update3DSoundPosition(soundID, pos);
        return soundID;
    }

	internal int Play3DSound(string FXName, bool loop, Vector3 pos) {
		return Play3DSound (FXName, loop, false, pos, false);
	}

	internal int Play3DSound(string FXName, Vector3 pos) {
		return Play3DSound (FXName, false, false, pos, false);
	}
	internal int Play3DSound(string FXName, bool loop, bool fade, GameObject obj, bool a_isRandomPitch = false)
	{
		// A null object fails before any source is taken from the pool.
		if (obj == null)
			return -1;
		int soundID = Play2DSound (FXName, loop, fade, a_isRandomPitch);
		if (soundID == -1)
			return -1;
		Update3DSoundPosition (soundID, obj.transform.position);
		Fx3DLinkEntry newEntry = new Fx3DLinkEntry();
		newEntry.soundID = soundID;
		newEntry.go = obj;
		Audio3DLinks.Add(newEntry);
		return soundID;
	}

	internal int Play3DSound(string FXName, bool loop, GameObject obj)
	{
		return Play3DSound (FXName, loop, false, obj, false);
	}

	internal int Play3DSound(string FXName, GameObject obj)
	{
		return Play3DSound (FXName, false, false, obj, false);
	}

	/// <summary>
	/// Out-of-range IDs, including -1, are ignored without error.
	/// </summary>
	internal void Update3DSoundPosition(int soundID, Vector3 pos) {
		if(soundID >= 0 && soundID < AudioSources.Count) {
            AudioSources[soundID].src.transform.position = pos;
		}
	}

	internal bool PauseSound(int soundID) {
		// False only for an out-of-range ID; an idle source still returns true.
		if(soundID < 0 || soundID >= AudioSources.Count)
			return false;
		// The paused flag keeps AssignAudioSource from handing the source to another sound;
		// ResumeAudio restarts it.
		if(AudioSources[soundID]!= null && AudioSources[soundID].src.isPlaying){
			AudioSources[soundID].paused = true;
			AudioSources[soundID].src.Pause();
		}
		return true;
	}

	internal void PauseAudio()
	{
		foreach(AudioSourceWrapper src in AudioSources)
		{
			if(src.src.isPlaying)
			{
				// The flag marks paused sources, here and in PauseSound, so ResumeAudio restarts
				// only these and AssignAudioSource skips them.
				src.paused = true;
				src.src.Pause();
			}
		}

		foreach(AudioSourceWrapper src in ManagedAudioSources) {
			if(src.src.isPlaying) {
				src.paused = true;
				src.src.Pause();
			}
		}
	}

	internal void ResumeAudio()
	{
		foreach(AudioSourceWrapper src in AudioSources)
		{
			if(src.paused)
			{
				src.paused = false;
				src.src.Play();
			}
		}

		foreach(AudioSourceWrapper src in ManagedAudioSources) {
			if(src.paused) {
				src.paused = false;
				src.src.Play();
			}
		}
	}

	internal bool PitchSound(int soundID, float pitchValue) {
		if(soundID < 0 || soundID >= AudioSources.Count)
			return false;
		// Only a playing source gets the new pitch; paused or idle sources keep their old one, yet
		// the call still returns true.
		if(AudioSources[soundID].src.isPlaying) {
			AudioSources[soundID].src.pitch = pitchValue;
		}
		return true;
	}

	internal bool StopSound(int soundID) {
		return StopSound(soundID, false);
	}

	internal bool StopSound(int soundID, bool fadeout) {
		if(soundID < 0 || soundID >= AudioSources.Count)
			return false;
		if(AudioSources[soundID] != null) {
			// Only a playing source can fade; any other stops at once.
			if (!fadeout || !AudioSources[soundID].src.isPlaying) {
				StopAndReleaseSource(AudioSources[soundID]);
			} else {
				// Base volume drops by 0.1 every 0.1 s until it reaches 0, then the coroutine
				// releases the source; it counts as playing meanwhile, so it is not handed out
				// again.
				Singleton<JalleTix>.Instance.GetScheduler().StartCoroutine(FadeSourceVolume(AudioSources[soundID], -0.1f, 0.1f));
			}
		}
		return true;
	}

	internal void StopAllSounds() {
		foreach(AudioSourceWrapper wrp in AudioSources) {
			if(wrp != null) {
				StopAndReleaseSource(wrp);
			}
            // Clearing both lists means Update neither restarts nor moves any released source.
            AudioCustomLoops.Clear();
            Audio3DLinks.Clear();
		}
	}

	IEnumerator FadeSourceVolume(AudioSourceWrapper wrp, float step, float delayBetweenStep) {
		if(step > 0f){
			wrp.src.Play();
		}
		// Base volume is clamped to [0, 1], so float drift from repeated 0.1 steps cannot
		// overshoot; the loop ends once it reaches the bound.
		while((step < 0f && wrp.baseVolume > 0f) || (step > 0f && wrp.baseVolume < 1f)) {
			wrp.baseVolume += step;
			if(wrp.baseVolume < 0f) {
				wrp.baseVolume = 0f;
			} else if(wrp.baseVolume > 1f) {
				wrp.baseVolume = 1f;
			}
			wrp.src.volume = wrp.data.volume * wrp.baseVolume * _optionData.Volume[(int)wrp.data.clipCategory];
			yield return new WaitForSeconds(delayBetweenStep);
		}
		// Only a fade-out releases the source; a fade-in leaves it playing.
		if(step < 0f) {
			StopAndReleaseSource(wrp);
		}
		yield return null;
	}

	/// <summary>
	/// Releasing means dropping the source's loop and link entries and clearing its clip, which
	/// marks it free for AssignAudioSource.
	/// </summary>
	void StopAndReleaseSource(AudioSourceWrapper wrp) {
		foreach(FxLoopEntry entry in AudioCustomLoops) {
			if(AudioSources[entry.soundID] == wrp) {
				// The break is required: removing from the list during foreach would throw on the
				// next iteration, so at most one entry per list is removed.
				AudioCustomLoops.Remove(entry);
				break;
			}
		}
		foreach(Fx3DLinkEntry entry in Audio3DLinks) {
			if(AudioSources[entry.soundID] == wrp) {
				Audio3DLinks.Remove(entry);
				break;
			}
		}
		if(wrp != null && wrp.src != null) {
			wrp.src.Stop();
			wrp.src.clip = null;
		}
	}

    /// <summary>
    /// Starts at -1 so the first search begins at index 0.
    /// </summary>
    int lastSoundId = -1;
	/// <summary>
	/// Round-robin: the search starts after the last assigned index and then wraps, so with 5
	/// sources and last 2 it checks 3, 4, 0, 1, 2.
	/// </summary>
	protected int AssignAudioSource(AudioData ad)
	{
        for(int i = lastSoundId + 1; i < AudioSources.Count; i++)
        {
            // A source is free if it has no clip, or is neither playing nor paused.
            if (AudioSources[i].src.clip == null || 
                (!AudioSources[i].src.isPlaying && !AudioSources[i].paused))
            {
                AudioSources[i].src.clip = ad.GetClip();
                AudioSources[i].data = ad;
                lastSoundId = i;
                return i;
            }
        }
        // The second pass also rechecks lastSoundId itself.
        for(int i = 0; i <= lastSoundId; i++)
        {
            if (AudioSources[i].src.clip == null ||
                (!AudioSources[i].src.isPlaying && !AudioSources[i].paused))
            {
                AudioSources[i].src.clip = ad.GetClip();
                AudioSources[i].data = ad;
                lastSoundId = i;
                return i;
            }
        }

        // Every source is busy and the pool is full, so the play fails.
        if(AudioSources.Count >= audioSourceMaxSize)
        {
            return -1;
        }
        if(AudioGO == null) {
            GetAudioGameObject();
        }
        // New sources sit under the shared AudioCache object.
        GameObject go = new GameObject();
        go.name = "AudioSource";
        go.transform.parent = AudioGO.transform;
        AudioSource newSrc = go.AddComponent<AudioSource>();
        AudioSourceWrapper newWrp = new AudioSourceWrapper();		
        newSrc.clip = ad.GetClip();
        newSrc.Play();
        newWrp.src = newSrc;
        newWrp.data = ad;
        AudioSources.Add(newWrp);
        lastSoundId = AudioSources.Count - 1;
        return AudioSources.Count - 1;
	}

	/// <summary>
	/// Every source of the category gets the same product as at play time, idle ones included.
	/// </summary>
	protected void UpdateVolumes(AudioCategory cat) {
		foreach (AudioSourceWrapper wrp in AudioSources) {
			if(wrp.data.clipCategory == cat) {
				wrp.src.volume = _optionData.Volume[(int)cat] * wrp.baseVolume * wrp.data.volume;
			}
		}

		foreach (AudioSourceWrapper wrp in ManagedAudioSources) {
			if(wrp.data.clipCategory == cat) {
				wrp.src.volume = _optionData.Volume[(int)cat] * wrp.baseVolume * wrp.data.volume;
			}
		}
	}

	void GetAudioGameObject() {
		if(AudioGO !=  null)
			return;
		// An AudioCache object already in the scene is reused; otherwise one is created with
		// DontDestroyMehOnLoad.
		AudioGO = GameObject.Find("AudioCache");
		if(AudioGO == null) {
			AudioGO = new GameObject();
			AudioGO.name = "AudioCache";
			AudioGO.AddComponent<DontDestroyMehOnLoad>();
		}
	}

	/// <summary>
	/// The source's current volume becomes the base volume, so category scaling multiplies on top
	/// of it: volume 0.5, clip volume 1 and category 0.8 give 0.4. Keep the returned wrapper to
	/// unregister it.
	/// </summary>
	internal AudioSourceWrapper RegisterManagedAudioSource(BKManagedAudio a_audio) {
		AudioSourceWrapper result = new AudioSourceWrapper();
		result.src = a_audio.src;
		result.baseVolume = a_audio.src.volume;
		result.data = a_audio;
		ManagedAudioSources.Add(result);
		result.src.volume = result.data.volume * result.baseVolume * GetCategoryVolume(result.data.clipCategory);
		return result;
	}

	internal void UnregisterManagedAudioSource(AudioSourceWrapper a_wrapper) {
		ManagedAudioSources.Remove(a_wrapper);
	}

	internal void Update() {
		// check loop start again
		foreach(FxLoopEntry entry in AudioCustomLoops) {
			// With timeScale at 0 no loop restarts, so loops stay silent while the game is frozen.
			if(AudioSources[entry.soundID].src.clip != null && 
				!AudioSources[entry.soundID].src.isPlaying && Time.timeScale > 0f) {
				// Replays the sound's next clip on the same source, so the ID the caller holds stays
				// the loop's and no entry is added to the list being iterated.
				AudioSources[entry.soundID].src.clip = AudioSources[entry.soundID].data.GetClip();
				AudioSources[entry.soundID].src.Play();
			}
		}
		// update 3D links
		foreach (Fx3DLinkEntry entry in Audio3DLinks) {
			// Entries whose object is gone stay in the list but are skipped.
			if (entry.go != null) {
				Update3DSoundPosition(entry.soundID, entry.go.transform.position);
			}
		}


        if (listener != null) {
            if (Camera.main != null)
            {
                listener.transform.position = Camera.main.transform.position; 
            } else if (Singleton<JalleTix>.Instance.GameManager.GetCurrentGameMode<GameMode>() != null)
            {
                // Without a main camera, the listener follows the current game mode's transform
                // instead.
                listener.transform.position = Singleton<JalleTix>.Instance.GameManager.GetCurrentGameMode<GameMode>().transform.position;

            }
         }
	}

	internal float GetCategoryVolume(AudioCategory a_cat)
	{
		return _optionData.Volume[(int)a_cat];
	}

	internal void SetCategoryVolume(AudioCategory a_cat, float a_volume)
	{
		_optionData.Volume[(int)a_cat] = a_volume;
		UpdateVolumes(a_cat);
	}

	internal void ToggleMute()
	{ 
		ToggleMute (!mute);
	}

	/// <summary>
	/// Mutes all audio by setting the global listener volume; category volumes and per-source
	/// volumes are left as they are.
	/// </summary>
	internal void ToggleMute(bool status)
	{
		mute = status;
		if(mute)
		{
			AudioListener.volume = 0f;
		}
		else
		{
			AudioListener.volume = 1f;
		}
	}

	internal bool MuteSound(int soundID, bool Mute)
	{
		if(soundID < 0 || soundID >= AudioSources.Count)
			return false;
		// Like PitchSound, only a playing source is changed, yet the result is true for any
		// in-range ID.
		if(AudioSources[soundID].src.isPlaying) {
			AudioSources[soundID].src.mute = Mute;
		}
		return true;	
	}

	internal void LoadSettings(TinyXmlReader a_reader)
	{
		_optionData.Load(a_reader);
	}
	
	internal void SaveSettings(TinyXmlWriter a_writer)
	{
        // a custom save to handle volumes (not global save/load)
        if (soundData.isUp)
            soundData.Save(a_writer);
        else
    		_optionData.Save(a_writer);
	}

}
