/*
 * Picks a random clip for the attached AudioSource, plays it on start, and lets the spawner lower
 * the volume afterwards.
 */
using UnityEngine;

public class WinTrailController : MonoBehaviour
{
	// Put randomly effects for all score
    public AudioClip[] AudioClips;

    private void Start() {
        AudioSource audio = GetComponent<AudioSource>();
        // for pick up random
        float highest = 0f;
        AudioClip chosenClip = audio.clip;
        // Each clip gets a random draw and the highest draw wins. With an empty AudioClips array,
        // the source's own clip is kept.
        foreach (AudioClip clip in AudioClips) {
            float randomPick = Random.Range (0f, 1f);
            if(randomPick > highest) {
                chosenClip = clip;
                highest = randomPick;
            }
        }
        audio.clip = chosenClip;
        audio.Play();
    }
	
	// decrese volume by game settings 
	public void DecreaseSound(float volumeDecrease) {
		AudioSource audio = GetComponent<AudioSource>();
		
		// When the sound-effects setting is zero, the volume is set to zero instead of being
		// reduced.
		if (GameControl.instance.GameSettings.soundFx != 0) {
			audio.volume -= volumeDecrease;
        }
		else {
			audio.volume = GameControl.instance.GameSettings.soundFx;
		}
	}
}
