/*
 * Drives one level button on the map: Start plays its available state from saved level data,
 * ToNextLevel starts every path animator leading onward, and SetActiveLevel unlocks and saves the
 * level.
 */
using UnityEngine;
using UnityEngine.UI;


public class ButtonLevelController : MonoBehaviour {
	
	public GameObject EffectOnGain;
	public string LevelName;
	public Animator[] PossiblePathsStartAnimators;
	
	private WizardLevelData thisLevel;
	
	public void SetActiveLevel(){
		if(EffectOnGain!=null){
			Transform StatueEffect = ((GameObject)Instantiate(EffectOnGain)).transform;
			StatueEffect.SetParent(transform);
			StatueEffect.localPosition=Vector3.zero;
			StatueEffect.localScale=Vector3.one;
			StatueEffect.audio.volume = StatueEffect.audio.volume * GameControl.instance.GameSettings.soundFx;
		}
		
		// thisLevel is filled in Start, so this must run after Start; the save persists the
		// unlock.
		thisLevel.available=true;
		GameControl.instance.SaveWizardGameData();
		// Destroys the modal background object found by name, ending the blocked state shown
		// during the path animation.
		Destroy(GameObject.Find("ModalBackgroundWhileAnimationPath"));
		
	}
	
	void Start () {
		thisLevel = GameControl.instance.GetWizardLevelData(LevelName);
		if(thisLevel.available){
			GetComponent<Animator>().SetTrigger("LevelAvailable");
		}
	}
	
	public void ToNextLevel(){
		foreach(Animator PossiblePathStartAnimator in PossiblePathsStartAnimators){
			PossiblePathStartAnimator.SetTrigger("NextStep");
		}
	}
}
