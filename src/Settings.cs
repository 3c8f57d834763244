/*
 * Toggles two exposed AudioMixer parameters, Sounds and Music, between 1 and 0, and keeps each
 * one's state in a bool.
 */
using UnityEngine;
using UnityEngine.Audio;

public class Settings : MonoBehaviour
{
    public AudioMixer masterMixer;

    public bool soundsTurnOn = true;
    public bool musicTurnOn = true;

    public void SwitchSounds()
    {
        // Each call flips the flag and writes the matching value. With the default flags, the
        // first call writes 0.
        if (!soundsTurnOn)
        {
            masterMixer.SetFloat("Sounds", 1);
            soundsTurnOn = true;
        }
        else
        {
            masterMixer.SetFloat("Sounds", 0);
            soundsTurnOn = false;
        }
    }

    public void SwithMusic()
    {
        if (!musicTurnOn)
        {
            masterMixer.SetFloat("Music", 1);
            musicTurnOn = true;
        }
        else
        {
            masterMixer.SetFloat("Music", 0);
            musicTurnOn = false;
        }
    }
}
