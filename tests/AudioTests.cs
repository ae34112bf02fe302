/*
 * Exercises the audio manager behind the singleton's AudioManager by building named sounds in the
 * scene and checking the AudioSources it hands out. Sound<T> makes each sound as an object
 * carrying AudioData and clips. Play2DSound and Play3DSound find a sound by that object's name and
 * return an id, which GetAudioSource turns into a wrapper holding the source. The tests cover
 * looping, pausing, stopping and fading, reuse of sources when all are busy, and the mute toggle
 * and settings switches kept in the profile. They also cover setting components that choose clips
 * by the current alien, boss or world.
 */
using System.Collections.Generic;
using System.Linq;
using GameData;
using UnityEngine;
using Xunit;

public class AudioTests : GameTest
{
    private static DefaultAudioManager Audio { get { return Singleton<JalleTix>.Instance.AudioManager; } }

    /// <summary>A scene's sound: an object named after the sound with its AudioData and clips.</summary>
    internal static T Sound<T>(string name, AudioCategory category, float volume, float length) where T : AudioData
    {
        GameObject go = new GameObject(name);
        // The object stays inactive while its AudioData is added and filled, and is activated
        // last, so the component already has its category, volume and clips when it first wakes.
        go.SetActive(false);
        T data = go.AddComponent<T>();
        data.clipCategory = category;
        data.volume = volume;
        // A single clip named after the sound itself, so the tests can tell from a source's clip
        // name which sound it plays.
        data.clips = new List<AudioClip> { new AudioClip { name = name, length = length } };
        go.SetActive(true);
        return data;
    }

    [Fact]
    public void SoundsPlayLoopPauseResumeStopAndFadeByName()
    {
        Boot.BuildEntryPoint();
        RunFrames(3);
        Sound<AudioData>("MUS_Menu", AudioCategory.Music, 0.8f, 1f);
        Sound<AudioData>("SFX_Good", AudioCategory.Sfx, 1f, 0.5f);
        // The test relies on this looped music getting id 0, which StopSound(0, true) uses further
        // down.
        AudioSource music = Audio.GetAudioSource(Audio.Play2DSound("MUS_Menu", true)).src;
        int sfx = Audio.Play2DSound("SFX_Good");
        // A name with no sound object in the scene gives -1 instead of an id.
        Assert.Equal(-1, Audio.Play2DSound("SFX_Unknown"));
        // After 45 frames the looped music still plays, while the half-second effect, which is not
        // looped, has ended.
        RunFrames(45);
        Assert.True(music.isPlaying);
        Assert.False(Audio.GetAudioSource(sfx).src.isPlaying);

        Audio.SetCategoryVolume(AudioCategory.Music, 0.5f);
        // The category volume scales the sound's own volume: 0.8 × 0.5 = 0.4, compared to three
        // decimals.
        Assert.Equal(0.4f, music.volume, 3);
        Audio.PauseAudio();
        // Pausing is checked after a few frames, while resuming is expected to restart playback at
        // once.
        RunFrames(3);
        Assert.False(music.isPlaying);
        Audio.ResumeAudio();
        Assert.True(music.isPlaying);

        // Stops id 0 with a fade. After 10 frames the volume is expected partway down from 0.4,
        // and 30 frames later the source is stopped and its clip is cleared.
        Audio.StopSound(0, true);
        RunFrames(10);
        Assert.InRange(music.volume, 0.05f, 0.35f);
        RunFrames(30);
        Assert.False(music.isPlaying);
        Assert.Null(music.clip);

        // The third argument fades the sound in. It starts near silence (0.01 to 0.05) and after
        // 40 frames reaches 0.4, which is the sound's 0.8 scaled by the music category's 0.5.
        AudioSource fading = Audio.GetAudioSource(Audio.Play2DSound("MUS_Menu", true, true)).src;
        Assert.InRange(fading.volume, 0.01f, 0.05f);
        RunFrames(40);
        Assert.True(fading.isPlaying);
        Assert.Equal(0.4f, fading.volume, 3);

        // Two 0.6-second clips are played one after the other. After 27 frames the same source
        // should have moved on to the second clip, and only one source in the scene should play
        // either of them.
        AudioData pair = Sound<AudioData>("MUS_Pair", AudioCategory.Music, 1f, 0.6f);
        pair.clipType = AudioData.EAudioClip.SequentialClip;
        pair.clips.Add(new AudioClip { name = "MUS_Pair2", length = 0.6f });
        Audio.Play2DSound("SFX_Good");
        int pairId = Audio.Play2DSound("MUS_Pair", true);
        RunFrames(27);
        Assert.Equal("MUS_Pair2", Audio.GetAudioSource(pairId).src.clip.name);
        Assert.Single(Object.FindObjectsOfType<AudioSource>(), s => s.isPlaying && s.clip.name.StartsWith("MUS_Pair"));
        Audio.StopSound(pairId);

        // An AudioData3D starts playing by itself once its object is active, with no Play call.
        // After the object moves to x = 3, its source is expected to be there too.
        GameObject fire = Sound<AudioData3D>("SFX_Fire", AudioCategory.Ambient, 1f, 1f).gameObject;
        RunFrames(1);
        fire.transform.position = new Vector3(3f, 2f, 0f);
        RunFrames(40);
        // Single throws unless exactly one source holds the fire clip, so this also checks that it
        // was started only once.
        AudioSource fireSource = Object.FindObjectsOfType<AudioSource>().Single(s => s.clip != null && s.clip.name == "SFX_Fire");
        Assert.True(fireSource.isPlaying);
        Assert.Equal(3f, fireSource.transform.position.x);

        GameObject torch = new GameObject("Torch");
        torch.transform.position = new Vector3(5f, 0f, 0f);
        // Play3DSound links the effect to the torch, which sits at x = 5.
        int linked = Audio.Play3DSound("SFX_Good", torch);
        // Looping music is started until the manager answers -1, which fills every source it has.
        while (Audio.Play2DSound("MUS_Menu", true) != -1) { }
        RunFrames(45);
        // With every other source busy, the torch's effect finishes within 45 frames and its
        // source is the only one free, so the next 2D sound gets that same id.
        Assert.Equal(linked, Audio.Play2DSound("SFX_Good"));
        torch.transform.position = new Vector3(7f, 0f, 0f);
        RunFrames(1);
        // Once reused for a 2D sound, the source is expected to stay at x = 5 when the torch moves
        // to 7, so the old link no longer applies.
        Assert.Equal(5f, Audio.GetAudioSource(linked).src.transform.position.x);
        Audio.StopSound(linked);
        // A stopped source is free again and is handed to the next request.
        Assert.Equal(linked, Audio.Play2DSound("SFX_Good"));
        Audio.PauseSound(linked);
        // A paused source does not count as free, so with every other source busy the request
        // fails with -1.
        Assert.Equal(-1, Audio.Play2DSound("SFX_Good"));
        // ResumeAudio also restarts a sound that was paused on its own with PauseSound.
        Audio.ResumeAudio();
        Assert.True(Audio.GetAudioSource(linked).src.isPlaying);
    }

    [Fact]
    public void MuteAndTheSettingsSwitchesReachTheVolumesAndAreKeptInTheProfile()
    {
        Sound<AudioData>("MUS_Menu", AudioCategory.Music, 1f, 1f);
        AudioSource music = Audio.GetAudioSource(Audio.Play2DSound("MUS_Menu", true)).src;
        GameObject toggle = new GameObject("Mute");
        toggle.AddComponent<UIToggle>();
        toggle.AddComponent<ToggleMuteButton>();
        RunFrames(1);
        // ToggleMuteButton reacts to OnClick. The first click sets the listener volume to 0 and
        // the second sets it back to 1.
        toggle.SendMessage("OnClick");
        Assert.Equal(0f, AudioListener.volume);
        toggle.SendMessage("OnClick");
        Assert.Equal(1f, AudioListener.volume);

        GameObject go = new GameObject("SettingsPanel");
        // The panel object is kept inactive while its fields are filled, so the SettingsPanel has
        // its two NoEntry markers and its label before it wakes.
        go.SetActive(false);
        go.AddComponent<UIPanel>();
        SettingsPanel panel = go.AddComponent<SettingsPanel>();
        panel.NoEntry = new[] { new GameObject("NoMusic"), new GameObject("NoSfx") };
        panel.copyrightLabel = go.AddComponent<UILabel>();
        go.SetActive(true);
        // Firing both settings events switches music and effects off. The playing music drops to
        // volume 0, both NoEntry markers become active, and the Menu category is expected to be at
        // 0 as well.
        Singleton<JalleTix>.Instance.EventManager.FireEvent(BKEventType.SettingsMusic);
        Singleton<JalleTix>.Instance.EventManager.FireEvent(BKEventType.SettingsSFX);
        Assert.Equal(0f, music.volume);
        Assert.True(panel.NoEntry[0].activeSelf && panel.NoEntry[1].activeSelf);
        Assert.Equal(0f, Audio.GetCategoryVolume(AudioCategory.Menu));

        // After Initialize runs again, the off switches are expected to come back from the
        // profile: music and effects at 0, ambient still at 1, and the profile's musicActivated
        // flag false.
        Singleton<JalleTix>.Instance.Initialize();
        Assert.Equal(0f, Audio.GetCategoryVolume(AudioCategory.Music));
        Assert.Equal(0f, Audio.GetCategoryVolume(AudioCategory.Sfx));
        Assert.Equal(1f, Audio.GetCategoryVolume(AudioCategory.Ambient));
        Assert.False(((Ben10Profil)Singleton<JalleTix>.Instance.ProfileManager.GetCurrentProfile()).musicActivated);
    }

    private static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    /// <summary>A sound whose clips the setting component picks, with its scene-set list.</summary>
    private static void Setting<T>(string sound, string field, object value) where T : MonoBehaviour
    {
        // Builds an effect sound, then adds the setting component while the object is inactive, so
        // the component starts with the list written below.
        GameObject go = Sound<AudioData>(sound, AudioCategory.Sfx, 1f, 1f).gameObject;
        go.SetActive(false);
        T setting = go.AddComponent<T>();
        // The non-public list field is written by reflection. A wrong field name makes GetField
        // return null, and SetValue then throws.
        typeof(T).GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(setting, value);
        go.SetActive(true);
    }

    [Fact]
    public void AlienBossAndTrapSettingsPlayTheClipsOfTheCurrentAlienBossAndWorld()
    {
        // The current alien is Heatblast and the selected level is W2L3, and the three setting
        // components should pick their clips from these.
        Ben10GameManager gm = Singleton<JalleTix>.Instance.GameManager;
        gm.CurrentAlienData = gm.aliensData.GetAlienData(AlienType.Heatblast);
        gm.SetLevelSelected("W2L3");
        // FourArms is listed first, yet Heatblast's clip is expected to play, so the clip is
        // chosen by the current alien rather than by its position in the list or by the sound's
        // name.
        Setting<AudioAlienSetting>("SFX_4arms", "soundsAliens", new[]
        {
            new AudioAlienSetting.AlienSound { alienType = AlienType.FourArms, sounds = new[] { Clip("FourArmsHit") } },
            new AudioAlienSetting.AlienSound { alienType = AlienType.Heatblast, sounds = new[] { Clip("HeatblastHit") } },
        });
        Setting<AudioBossSetting>("MUS_Boss", "soundsBoss", new[]
        {
            new AudioBossSetting.BossSound { bossType = EBossType.Zombozo, sounds = new[] { Clip("ZombozoTheme") } },
        });
        Setting<AudioTrapSetting>("SFX_TrapFume", "soundsTraps", new[]
        {
            new AudioTrapSetting.TrapSound { worldType = EWorldType.AnimalFarmWorld, sounds = new[] { Clip("FarmFume") } },
            new AudioTrapSetting.TrapSound { worldType = EWorldType.ClownWorld, sounds = new[] { Clip("ClownFume") } },
        });
        RunFrames(1);

        // Each played sound's clip must match the current alien, the only listed boss, and for
        // level W2L3 the clown-world trap entry.
        Assert.Equal("HeatblastHit", Audio.GetAudioSource(Audio.Play2DSound("SFX_4arms")).src.clip.name);
        Assert.Equal("ZombozoTheme", Audio.GetAudioSource(Audio.Play2DSound("MUS_Boss", true)).src.clip.name);
        Assert.Equal("ClownFume", Audio.GetAudioSource(Audio.Play2DSound("SFX_TrapFume")).src.clip.name);
    }
}
