/*
 * Shows the TutorialFinger object, with its animator enabled, only while the player wizard is in
 * PREPARE, and destroys it together with this listener. GameObject.Find sees only active objects,
 * so the finger must be active at Start.
 */
using UnityEngine;

public class TutorialListenerForFinger : MonoBehaviour {

	private WizardPlayerController wizardController;
	private GameObject tutorialFinger;

	// Use this for initialization
	void Start () {
		wizardController= FindObjectOfType<WizardPlayerController>();
		tutorialFinger = GameObject.Find("TutorialFinger");
		tutorialFinger.GetComponent<Animator>().enabled=true;
	}
	
	// Update is called once per frame
	void Update () {
		tutorialFinger.SetActive(wizardController.castingState==CastingState.PREPARE);
	}

	void  OnDestroy()
	{
		Destroy (tutorialFinger);
	}
}
