using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Gold counter of the level; each coin gained by GoldCoinController is added here.
/// </summary>
public class GuiGoldController : MonoBehaviour {

	void Start () {
		// Gold of an earlier, unfinished try of the level is not carried over.
		GameControl.instance.InLevelWizardGold = 0;
	}

	public void AddGold(){
		GameControl.instance.InLevelWizardGold++;
		GetComponent<Text> ().text = GameControl.instance.InLevelWizardGold.ToString ();
	}
}
