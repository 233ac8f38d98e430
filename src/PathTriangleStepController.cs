/*
 * One step of the animated path between levels: Start shows it as available from saved data, and
 * NextStep plays an optional gain effect scaled by the sound effects volume, then triggers the
 * next step's animator, so steps chain until a null next animator stops the chain.
 */
using UnityEngine;
using UnityEngine.UI;

public class PathTriangleStepController : MonoBehaviour {
	public GameObject EffectOnGain;
	public Animator AnimatorNextStepOnPath;
	public GameObject ModalBackgroundWhileAnimationPath;
	public string LevelName;
	
	void Start () {
		bool available=GameControl.instance.GetWizardLevelData(LevelName).available;
		if(available){
			GetComponent<Animator>().SetTrigger("LevelAvailable");
		}
	}
	
	public void NextStep(){
		if(EffectOnGain!=null){
			Transform StatueEffect = ((GameObject)Instantiate(EffectOnGain)).transform;
			StatueEffect.SetParent(transform);
			StatueEffect.localPosition=Vector3.zero;
			StatueEffect.localScale=Vector3.one;
			StatueEffect.audio.volume = StatueEffect.audio.volume * GameControl.instance.GameSettings.soundFx;
		}
		
		if(AnimatorNextStepOnPath!=null){
			AnimatorNextStepOnPath.SetTrigger("NextStep");
		}
	}
}
