using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's sounds and music and keeps the player's volume and mute settings in PlayerPrefs.
/// Each named sound has its own AudioSource on a child object named after it.
/// </summary>
public class AudioController : MonoBehaviour
{
    // Volumes are kept in PlayerPrefs as thousandths, since only int prefs are used.
    private const string _SOUND_VOLUME_PREF = "soundVolume";
    private const string _MUSIC_VOLUME_PREF = "musicVolume";
    private const string _SOUND_MUTED_PREF = "soundMuted";
    private const string _MUSIC_MUTED_PREF = "musicMuted";

    private static AudioController _instance;

    /// <summary>
    /// Both range 0..1.
    /// </summary>
    public float soundFXVolume = 1f;
    public float musicVolume = 1f;

    public bool soundMuted;
    public bool musicMuted;

    private readonly Dictionary<string, AudioSource> _sounds = new Dictionary<string, AudioSource>();
    private AudioSource _music;

    /// <summary>
    /// Created on first use.
    /// </summary>
    public static AudioController Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameObject("AudioController").AddComponent<AudioController>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Reads the saved settings; runs once at startup.
    /// </summary>
    public void Init()
    {
        soundFXVolume = PlayerPrefs.GetInt(_SOUND_VOLUME_PREF, 1000) / 1000f;
        musicVolume = PlayerPrefs.GetInt(_MUSIC_VOLUME_PREF, 1000) / 1000f;
        soundMuted = PlayerPrefs.GetInt(_SOUND_MUTED_PREF) == 1;
        musicMuted = PlayerPrefs.GetInt(_MUSIC_MUTED_PREF) == 1;
        _music = new GameObject("Music").AddComponent<AudioSource>();
        _music.transform.SetParent(transform, false);
        _music.loop = true;
        ApplyMusicVolume();
    }

    #region Sounds

    /// <summary>
    /// Plays a named sound at the sound volume; nothing plays while sound is muted. Only the pitch of the
    /// remaining settings is used.
    /// </summary>
    public void PlaySound(string name, float pitch = 1f, bool b1 = false, float f1 = .1f, float f2 = 0f, float f3 = 1f, bool b2 = false, bool b3 = false, float f4 = .2f)
    {
        if (soundMuted)
        {
            return;
        }

        AudioSource source = GetSource(name);
        source.pitch = pitch;
        source.volume = soundFXVolume;
        source.Play();
    }

    /// <summary>
    /// Plays the group's sound with a pitch picked at random within pitchRange of 1.
    /// </summary>
    public void PlayRandomFromGroup(string group, float pitchRange)
    {
        PlaySound(group, 1f + Random.Range(-pitchRange, pitchRange));
    }

    /// <summary>
    /// Starts a looping sound and returns its source for StopLoop; null while sound is muted.
    /// </summary>
    public AudioSource PlayLoop(string clip)
    {
        if (soundMuted)
        {
            return null;
        }

        AudioSource source = new GameObject(clip).AddComponent<AudioSource>();
        source.transform.SetParent(transform, false);
        source.loop = true;
        source.volume = soundFXVolume;
        source.Play();
        return source;
    }

    public void StopLoop(AudioSource source)
    {
        if (source == null)
        {
            return;
        }
        source.Stop();
        Destroy(source.gameObject);
    }

    private AudioSource GetSource(string name)
    {
        AudioSource source;
        if (!_sounds.TryGetValue(name, out source) || source == null)
        {
            source = new GameObject(name).AddComponent<AudioSource>();
            source.transform.SetParent(transform, false);
            _sounds[name] = source;
        }
        return source;
    }

    #endregion

    #region Music

    /// <summary>
    /// Switches the music to the named track.
    /// </summary>
    public void PlayMusic(string track)
    {
        _music.gameObject.name = track;
        _music.Play();
    }

    /// <summary>
    /// Cancels a pending music switch. Nothing in this game schedules one, so there is never one to
    /// cancel.
    /// </summary>
    public void CancelConditionalMusicSwitch()
    {
    }

    private void ApplyMusicVolume()
    {
        _music.volume = musicMuted ? 0f : musicVolume;
    }

    #endregion

    #region Settings

    public void MuteSoundToggle()
    {
        soundMuted = !soundMuted;
        PlayerPrefs.SetInt(_SOUND_MUTED_PREF, soundMuted ? 1 : 0);
    }

    public void MuteMusicToggle()
    {
        musicMuted = !musicMuted;
        PlayerPrefs.SetInt(_MUSIC_MUTED_PREF, musicMuted ? 1 : 0);
        ApplyMusicVolume();
    }

    /// <summary>
    /// preview true changes the volume for this run only; false also saves it.
    /// </summary>
    public void ChangeMusicVolume(float volume, bool preview)
    {
        musicVolume = Mathf.Clamp01(volume);
        ApplyMusicVolume();
        if (!preview)
        {
            PlayerPrefs.SetInt(_MUSIC_VOLUME_PREF, Mathf.RoundToInt(musicVolume * 1000));
        }
    }

    public void ChangeSoundVolume(float volume, bool preview)
    {
        soundFXVolume = Mathf.Clamp01(volume);
        if (!preview)
        {
            PlayerPrefs.SetInt(_SOUND_VOLUME_PREF, Mathf.RoundToInt(soundFXVolume * 1000));
        }
    }

    #endregion
}
