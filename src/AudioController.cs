/*
 * Scales every listed AudioSource by the sound-effects setting once at start, and lets callers
 * play one by index or stop all of them looping.
 */
using UnityEngine;

public class AudioController : MonoBehaviour
{
    public AudioSource[] AudioToPlay;

    void Start()
    {
        foreach (AudioSource item in AudioToPlay)
        {
            // Multiplies rather than assigns, so an inspector volume of 0.8 with soundFx 0.5 plays
            // at 0.4.
            item.volume *= GameControl.instance.GameSettings.soundFx;
        }
    }

    public void PlayAudio(int indexOfAudio)
    {
        AudioToPlay[indexOfAudio].Play();
    }

    public void UnLoopAllAudio()
    {
        foreach (AudioSource item in AudioToPlay)
        {
            item.loop = false;
        }
    }
}
