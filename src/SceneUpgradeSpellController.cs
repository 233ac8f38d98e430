using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Spell upgrade tree scene: keeps the open spell description and locks the spell buttons while it
/// is shown.
/// </summary>
public class SceneUpgradeSpellController : MonoBehaviour {

	public static SceneUpgradeSpellController instance;

	private GameObject descriptionShow;

	void Awake () {
		instance = this;
	}

	public void SetInteractableButtons(bool interactable){
		foreach (ButtonSpellController buttonSpell in FindObjectsOfType(typeof(ButtonSpellController))) {
			buttonSpell.GetComponent<Button> ().interactable = interactable;
		}
	}

	public void SetDescriptionShow(GameObject description){
		descriptionShow = description;
	}
}
