/*
 * Whitens the hat image of every reward rank whose required score the level's best score reaches;
 * ranks are checked from highest down, and reaching a rank also whitens all lower ones.
 */
using UnityEngine;
using UnityEngine.UI;

public class HatsRewardLevelController : MonoBehaviour {

	public Image[] HatsRewardImages;
	public string LevelName;
	
	void Start () {
		for(int rank=HatsRewardImages.Length-1;rank>=0;rank--){
			if(checkIsRankComplete(rank)){
				setHatColor(rank);
			}
		}
	}
	
	private bool checkIsRankComplete(int rank){
		WizardLevelData levelData=GameControl.instance.GetWizardLevelData(LevelName);
		// Rank indexes both arrays, so requiredScoreForReward needs at least as many entries as
		// HatsRewardImages.
		return (levelData.actucalBestlevelScore>=levelData.requiredScoreForReward[rank]);
	}
	
	private void setHatColor(int rankGained){
		for(int rank=rankGained;rank>=0;rank--){
			HatsRewardImages[rank].color = new Color(1f,1f,1f);
		}	
	}
}
