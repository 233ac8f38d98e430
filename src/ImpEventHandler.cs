/*
 * Receives the imp's animation events. Several are passed on to its SummonImpController, while
 * others toggle renderers, open a dark portal, tint body parts or play sounds by chance.
 * SetColorBody and ChangeImpIntoLord rewrite the colors of the sprites listed in the three
 * renderer arrays.
 */
using UnityEngine;

public class ImpEventHandler : MonoBehaviour {
	public SummonImpController controller;
	public GameObject darkPortal;
	public SpriteRenderer[] PartsOfBodyDynamicColor;
	public SpriteRenderer[] PartsOfBodyConstColor;
	public SpriteRenderer[] PartsOfBodyImpLord;
	[Range(0, 1)]
	public float DeviationColorValue;
	private AudioController audioController;
	/// <summary>
	/// Sounds play only when a random value in 0..1 exceeds this, which is about one call in
	/// twenty.
	/// </summary>
	private float tresholdForAudio = 0.95f;

	// Use this for initialization
	void Start () {
		audioController = GetComponent<AudioController> ();
	}

	public void DestroyObject(){
		controller.DestroyObject ();
	}

	public void SetKinematic(){
		controller.SetKinematic ();
	}

	public void EndAttacking(){
		controller.EndAttacking ();
	}

	public void ActivateObject(){
		transform.GetChild (0).gameObject.SetActive (true);
	}

	public void EnableSpriteRenderer(){
		GetComponent<SpriteRenderer> ().enabled = true;
	}

	public void CreatePortal(){
		// The imp's own sprite is hidden while the portal appears at its position.
		GetComponent<SpriteRenderer> ().enabled = false;
		Instantiate (darkPortal, transform.position, Quaternion.identity);
	}

	public void SetColorBody(Color color){
		foreach(SpriteRenderer sprite in PartsOfBodyDynamicColor){
			// Each channel of each dynamic part gets its own random factor. With
			// DeviationColorValue 0.1, a red of 0.5 lands between 0.45 and 0.55.
			sprite.color = new Color ((1 - Random.Range (-DeviationColorValue, DeviationColorValue)) * color.r,
			                          (1 - Random.Range (-DeviationColorValue, DeviationColorValue)) * color.g,
			                          (1 - Random.Range (-DeviationColorValue, DeviationColorValue)) * color.b);	
		}
		foreach (SpriteRenderer sprite in PartsOfBodyConstColor) {
			sprite.color = color;
		}

	}

	public void ChangeImpIntoLord(){
		// The scale multiplies on every call, so two calls give 1.44 times the size.
		controller.transform.localScale *= 1.2f;
		foreach(SpriteRenderer sprite in PartsOfBodyImpLord){
			sprite.enabled = true;
		}
		Color lordColor = new Color (1, 0, 0);
		// Index 2 must exist, so PartsOfBodyImpLord needs at least three entries.
		PartsOfBodyImpLord [2].color = lordColor;
		foreach (SpriteRenderer sprite in PartsOfBodyDynamicColor) {
			sprite.color = lordColor;
		}
		foreach (SpriteRenderer sprite in PartsOfBodyConstColor) {
			sprite.color = lordColor;
		}
	}

	public void PlayAudioWithChance(int indexAudio){
		if (Random.Range (0f, 1f) > tresholdForAudio) {
			// Volume is set to the effects setting on every play, so repeated plays keep it.
			audioController.AudioToPlay [indexAudio].volume = GameControl.instance.GameSettings.soundFx;
			audioController.AudioToPlay[indexAudio].Play ();
		}
	}

	public void ImpLordAttack(){
		controller.ImpLordAttack ();
	}

	public void ImpLordHeal(){
		controller.ImpLordHeal ();
	}
}
