/*
 * Writes the current wizard level into TextOnBal at start.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBarBallLevel : MonoBehaviour {
	public Text TextOnBal;

	void Start(){
		TextOnBal.text = GameControl.instance.WizardLevel.ToString();
	}
}
