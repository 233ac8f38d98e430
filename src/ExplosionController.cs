/*
 * Sets the effect's volume from the sound-effects setting, then destroys the effect after
 * timeOfEffect seconds.
 */
using UnityEngine;

public class ExplosionController : MonoBehaviour
{
	public float timeOfEffect=1;
	
	// Use this for initialization
	void Start ()
	{audio.volume=GameControl.instance.GameSettings.soundFx;
		Destroy (this.gameObject,timeOfEffect);
	}


}
