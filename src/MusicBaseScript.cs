/*
 * A music source that follows the SoundManager's music volume. On request it plays the clip whose
 * array index equals the MusicName value.
 */
using UnityEngine;

public class MusicBaseScript : MAudioSource
{
    [SerializeField] private AudioClip[] _musicClips;

    protected override void InitVolume()
    {
        base.InitVolume();
        // Without a manager, the AudioSource keeps the volume set on the component.
        if (SoundManager)
        {
            audioSource.volume = SoundManager.MusicVolume;
        }
    }

    protected override void Subscribe()
    {
        base.Subscribe();
        SoundManager.MusicVolumeChange += SetVolume;
        SoundManager.PlayMusic += PlayMusicClip;
    }

    protected override void Unsubscribe()
    {
        base.Unsubscribe();
        SoundManager.MusicVolumeChange -= SetVolume;
        SoundManager.PlayMusic -= PlayMusicClip;
    }

    protected virtual void PlayMusicClip(SoundManager.MusicName musicClipName)
    {
        int id = (int)musicClipName;
        // Values past the end of the clip array are ignored: Entrance (2) with only two clips does
        // nothing.
        if (id >= _musicClips.Length)
        {
            return;
        }

        audioSource.clip = _musicClips[id];
        audioSource.Play();
    }
}
