/*
 * Waits until the player wizard enters StateToActivateTutorial, then shows the tutorial under
 * Canvas once and removes itself. If the tutorial's flag is off, Start destroys both this listener
 * and TutorialToActivate.
 */
using UnityEngine;

public class TutorialListener : MonoBehaviour {

	public GameObject TutorialToActivate;
	public CastingState StateToActivateTutorial;
	public int TutorialNumber;
	
	private WizardPlayerController wizardController;
	
	// Use this for initialization
	void Start () {
		if (!GameControl.instance.Tutorial[TutorialNumber])
		{
			Destroy(this.gameObject);
			Destroy(TutorialToActivate);
		}
		// Update needs a WizardPlayerController to be present in the scene.
		wizardController= FindObjectOfType<WizardPlayerController>();
	}
	
	// Update is called once per frame
	void Update () {
		if (wizardController.castingState==StateToActivateTutorial)
		{			
			Transform tutorial = (Instantiate(TutorialToActivate) as GameObject).transform;
			tutorial.SetParent(GameObject.Find("Canvas").transform);
			tutorial.localPosition=new Vector3(0,500,0);
			tutorial.localScale=Vector3.one;
			Destroy(this.gameObject);
		}
	}
}
