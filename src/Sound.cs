using System;
using UnityEngine;

/// <summary>
/// A named clip that AudioManager plays through the AudioSource it hands over.
/// </summary>
[Serializable]
public class Sound
{
    public string name;
    public AudioClip clip;
    public float volume = 1f;

    private AudioSource source;
    private bool hasPaused;

    public AudioSource Source
    {
        get
        {
            return source;
        }
    }

    /// <summary>
    /// True only while this sound is paused by Pause, so UnPause resumes just those.
    /// </summary>
    public bool HasPaused
    {
        get
        {
            return hasPaused;
        }
    }

    public void SetSource(AudioSource source)
    {
        this.source = source;
        this.source.clip = clip;
        this.source.volume = volume;
    }

    public void Play()
    {
        source.Play();
    }

    public void Stop()
    {
        source.Stop();
    }

    public void Pause()
    {
        source.Pause();
        hasPaused = true;
    }

    public void UnPause()
    {
        source.UnPause();
        hasPaused = false;
    }
}
