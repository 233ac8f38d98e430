/*
 * Sets the current level and starts the transition animation, but only when the saved data marks
 * LevelName as available.
 */
using UnityEngine;

public class LevelLoader : MonoBehaviour {
	
	public TransitionEffectController TransitionEffect;
	public string LevelName;
	
	public void LoadLevel(){
			
		if(GameControl.instance.GetWizardLevelData(LevelName).available){
			GameControl.instance.ActualLevel=LevelName;
			TransitionEffect.StartAnimationToLevel();
		}
	}
}
