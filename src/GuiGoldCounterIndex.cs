using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Remembers which coins of the level were gained, so the end of the level marks them won once.
/// </summary>
public class GuiGoldCounterIndex : MonoBehaviour {

	private List<int> gainedGoldIndexes = new List<int> ();

	public void AddIndexToArray(int indexOfGold){
		gainedGoldIndexes.Add (indexOfGold);
	}

	/// <summary>
	/// Marks the gained coins in the actual level's data, moves the level's gold to the wizard and
	/// saves.
	/// </summary>
	public void SetFlagForGainedGold(){
		WizardLevelData levelData = GameControl.instance.GetActualWizardLevelData ();
		foreach (int indexOfGold in gainedGoldIndexes) {
			levelData.goldGained[indexOfGold] = true;
		}
		GameControl.instance.WizardGold += GameControl.instance.InLevelWizardGold;
		GameControl.instance.InLevelWizardGold = 0;
		GameControl.instance.SaveWizardGameData ();
	}
}
