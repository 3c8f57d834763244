/*
 * A persistent singleton that relays audio commands as events. Sources subscribe to pause, resume,
 * volume, sound and music events, and each public method checks for subscribers before raising its
 * event. Music and sound volumes live in PlayerPrefs, default to 1, and are saved on every set.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public delegate void MethodContainer();
    public event MethodContainer AudioPause;
    public event MethodContainer AudioResume;

    public delegate void VolumeMethodContainer(float volume);
    public event VolumeMethodContainer SoundVolumeChange;
    public event VolumeMethodContainer MusicVolumeChange;

    public delegate void PlayContainer(SoundName sName);
    public event PlayContainer Play;
    public event PlayContainer Stop;

    public delegate void PlayMusicContainer(MusicName mName);
    public event PlayMusicContainer PlayMusic;

    /// <summary>
    /// The first instance's Awake sets this; any later instance destroys itself.
    /// </summary>
    public static SoundManager Instance;

    public enum SoundName
    {
        Hit,
        Swing,
        WoodenBreak,
        CollectCoin,
        Punch,
        Punch2,
        Roulette,
        RouletteSpin,
        WinGetItem,
        Applause
    }
    /// <summary>
    /// MusicBaseScript uses these values as clip indexes: Level plays clip 0, Win clip 1 and
    /// Entrance clip 2.
    /// </summary>
    public enum MusicName
    {
        Level,
        Win,
        Entrance
    }
    public float MusicVolume
    {
        get
        {
            // The value is read from PlayerPrefs on every access, not cached, and is 1.0 when it
            // was never set.
            return PlayerPrefs.GetFloat("MusicVolume", 1.0f);
        }
        private set
        {
            PlayerPrefs.SetFloat("MusicVolume", value);
            PlayerPrefs.Save();
        }
    }
    public float SoundVolume
    {
        get
        {
            return PlayerPrefs.GetFloat("SoundVolume", 1.0f);
        }
        private set
        {
            PlayerPrefs.SetFloat("SoundVolume", value);
            PlayerPrefs.Save();
        }
    }

    private void Awake()
    {
        if (!Instance)
        {
            Instance = this;
            // The manager survives scene loads; sources in unloaded scenes remove their handlers
            // in OnDestroy.
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            if (Instance != this)
            {
                Destroy(gameObject);
            }
        }
    }
    public void SwitchMusic(MusicName mName)
    {
        // The null check avoids a NullReferenceException when no source has subscribed yet.
        if (PlayMusic == null)
        {
            return;
        }
        PlayMusic(mName);
    }

    public void PlaySound(SoundName sName)
    {
        if (Play == null)
        {
            return;
        }
        Play(sName);
    }
    public void StopSound(SoundName sName)
    {
        if (Stop == null)
        {
            return;
        }
        Stop(sName);
    }
    public void ResumePauseAudio()
    {
        if (AudioResume == null)
        {
            return;
        }
        AudioResume();
    }
    public void PasueAllAudio()
    {
        if (AudioPause == null)
        {
            return;
        }
        AudioPause();
    }

    /// <summary>
    /// The value is stored even when no source is subscribed.
    /// </summary>
    public void SetSoundVolume(float volume)
    {
        SoundVolume = volume;
        if (SoundVolumeChange == null)
        {
            return;
        }
        SoundVolumeChange(volume);
    }
    /// <summary>
    /// As with sound, the value is persisted even when no music source is listening.
    /// </summary>
    public void SetMusicVolume(float volume)
    {
        MusicVolume = volume;
        if (MusicVolumeChange == null)
        {
            return;
        }
        MusicVolumeChange(volume);
    }
}
