/*
 * Shows one tutorial panel on top of its siblings, only while its Tutorial flag is set. Closing
 * clears the flag and can spawn the next panel under Canvas. In-level panels pause audio and slow
 * time while keeping animation at normal speed, then restore both on close without saving. Other
 * panels save the cleared flag.
 */
using UnityEngine;

public class TutorialController : MonoBehaviour {

	public GameObject CheckImage;
	public int tutorialNumber;
	public GameObject NextTutorial;	
	public bool InLevelTutorial;
	
	private Animator tutorialAnimator;
	// Use this for initialization
	void Start () {
		transform.SetAsLastSibling();
		if (!GameControl.instance.Tutorial[tutorialNumber])
		{
			// Destroy takes effect at frame end, so the animator is still fetched below.
			Destroy(this.gameObject);
		}
		tutorialAnimator=GetComponent<Animator>();
	}

	public void PauseGame()
	{
		if (InLevelTutorial){
			AudioListener.pause=true;
			Time.timeScale=0.0001f;
			tutorialAnimator.speed*=10000f;
		}
	}

	public void SetScaleToOne()
	{
		transform.localScale=Vector3.one;
	}
	public void TurnTutorialOnOff()
	{
		// The check image shows the old flag, so it is visible exactly when the flag is now false.
		CheckImage.SetActive(GameControl.instance.Tutorial[tutorialNumber]);

		GameControl.instance.Tutorial[tutorialNumber] = !GameControl.instance.Tutorial[tutorialNumber] ;
		GameControl.instance.SaveWizardGameData();
	}

	public void CloseTutorial()
	{
		tutorialAnimator.SetTrigger("CloseTutorial");
	}

	public void DestroGameObject()
	{


		if (InLevelTutorial){
			AudioListener.pause=false;
			Time.timeScale=1;
			GameControl.instance.Tutorial[tutorialNumber] = false;
		}else{
			GameControl.instance.Tutorial[tutorialNumber] = false;
			GameControl.instance.SaveWizardGameData();
		}

		if (NextTutorial!=null){
			Transform nextTutorialOnCanvas = (Instantiate(NextTutorial) as GameObject).transform;
			nextTutorialOnCanvas.SetParent(GameObject.Find("Canvas").transform);
			nextTutorialOnCanvas.localPosition=new Vector3(0,500,0);
			
			// Only panels holding a TutorialListener are reset to unit scale here.
			if(nextTutorialOnCanvas.GetComponent<TutorialListener>()){
				nextTutorialOnCanvas.localScale=Vector3.one;
			}
		}
		Destroy (this.gameObject);
	}
}
