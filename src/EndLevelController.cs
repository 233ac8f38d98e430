using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene after a level: shows the level's time, points and best score, records a win, adds the
/// points to the wizard's experience and levels the wizard up.
/// </summary>
public class EndLevelController : MonoBehaviour {

	public Text LevelTimeText;
	public Text LevelPointsText;
	public Text BestScoreText;
	public GameObject LevelUpNotification;

	void Start () {
		GameControl gameControl = GameControl.instance;
		// Only a win can raise the best score and mark the level complete for the level map.
		if(gameControl.VictoryOfThePlayer){
			WizardLevelData levelData = gameControl.GetActualWizardLevelData();
			if(gameControl.ActualExperience > levelData.actucalBestlevelScore){
				levelData.actucalBestlevelScore = gameControl.ActualExperience;
			}
			gameControl.LevelComplete = true;
		}

		gameControl.Experience += gameControl.ActualExperience;
		// WizardRequiredExpToLevelUp holds the experience each wizard level needs to go up, so one
		// level's points may raise several wizard levels; past its last entry the wizard stays.
		while(gameControl.WizardLevel - 1 < gameControl.WizardRequiredExpToLevelUp.Length
			&& gameControl.Experience >= gameControl.WizardRequiredExpToLevelUp[gameControl.WizardLevel - 1]){
			gameControl.WizardLevel++;
			gameControl.WizardSpellPoints++;
			LevelUpNotification.SetActive(true);
		}
		gameControl.SaveWizardGameData();

		LevelTimeText.text = ((int)gameControl.GetTimePassedOfActualLevel()).ToString();
		LevelPointsText.text = gameControl.ActualExperience.ToString();
		BestScoreText.text = gameControl.GetHighScoreForActualLevel().ToString();
	}
}
