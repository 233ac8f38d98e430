using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the wizard's spell points in the spell upgrade tree.
/// </summary>
public class GuiSpellPointsController : MonoBehaviour {

	void Start () {
		GetComponent<Text> ().text = GameControl.instance.WizardSpellPoints.ToString ();
	}

	/// <summary>
	/// Called after the caller has spent a point, to show the new count.
	/// </summary>
	public void DecreaseWizardSpellPoints(){
		GetComponent<Text> ().text = GameControl.instance.WizardSpellPoints.ToString ();
	}
}
