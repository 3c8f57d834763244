/*
 * A sound-effect source bound to one SoundName. It follows the SoundManager's sound volume and
 * plays or stops its clip when the manager broadcasts that name.
 */
using UnityEngine;
public class SoundBase : MAudioSource
{
    [SerializeField]
    protected SoundManager.SoundName SoundName;

    protected override void InitVolume()
    {
        base.InitVolume();
        if (SoundManager)
        {
            audioSource.volume = SoundManager.SoundVolume;
        }
        
    }
    protected override void Subscribe()
    {
        base.Subscribe();
        SoundManager.SoundVolumeChange += SetVolume;
        // Every subscribed source receives every broadcast, and each one filters by its own
        // SoundName.
        SoundManager.Play += OnPlayEvent;
        SoundManager.Stop += StopEvent;
    }
    protected override void Unsubscribe()
    {
        base.Unsubscribe();
        SoundManager.SoundVolumeChange -= SetVolume;
        SoundManager.Play -= OnPlayEvent;
        SoundManager.Stop -= StopEvent;
    }
    protected virtual void OnPlayEvent(SoundManager.SoundName sName)
    {
        // A clip that is already playing is not restarted, so repeated requests during playback
        // are dropped.
        if(SoundName == sName && !audioSource.isPlaying)
        {
            audioSource.Play();
        }
    }

    protected virtual void StopEvent(SoundManager.SoundName sName)
    {
        // Stop applies only to a matching source that is currently playing.
        if (SoundName == sName && audioSource.isPlaying)
        {
            audioSource.Stop();
        }
    }
}
