/*
 * Base for audio sources that can be paused. It caches the AudioSource and takes the SoundManager
 * singleton in Start. It then lets subclasses set the starting volume and, if the manager exists,
 * subscribes to its pause and resume events. It unsubscribes on destroy.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class MAudioSource : MonoBehaviour
{
    protected AudioSource audioSource;
    protected SoundManager SoundManager;
    
    protected bool isPaused;
    protected bool isSubscribed;

    protected virtual void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }

    protected virtual void Start()
    {
        // This is taken in Start, because Unity runs every Awake in a scene before any Start, so
        // the manager's Instance is set by then.
        SoundManager = global::SoundManager.Instance;
        InitVolume();
        if (SoundManager)
        {
            Subscribe();
        }
    }

    protected virtual void Subscribe()
    {
        isSubscribed = true;
        SoundManager.AudioPause += Pause;
        SoundManager.AudioResume += Resume;
    }

    protected virtual void Unsubscribe()
    {
        isSubscribed = false;
        SoundManager.AudioPause -= Pause;
        SoundManager.AudioResume -= Resume;
    }

    protected virtual void InitVolume()
    {
    }

    protected virtual void SetVolume(float volume)
    {
        audioSource.volume = volume;
    }

    protected virtual void Pause()
    {
        audioSource.Pause();
        isPaused = true;
    }

    protected virtual void Resume()
    {
        // Resume acts only after a Pause call from the manager has set isPaused.
        if (isPaused)
        {
            isPaused = false;
            audioSource.UnPause();
        }
    }

    protected virtual void OnDestroy()
    {
        // isSubscribed prevents an unsubscribe when Start never subscribed, for example when no
        // manager existed.
        if (isSubscribed && SoundManager)
        {
            Unsubscribe();
        }
    }
}
