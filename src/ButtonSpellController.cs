/*
 * Opens a spell description popup: it instantiates the prefab under the canvas, fills it from the
 * shared description table, registers it with the scene controller and disables the scene's
 * buttons.
 */
using UnityEngine;

public class ButtonSpellController : MonoBehaviour {
	public GameObject Description;
	public RectTransform cansvasTransform;
	public string spellName;
	public AudioSource ButtonAudioSource;
	[Multiline]
	public string SpellDescription;

	public void InitSpellWindowDescription(){
		GameObject instantiatedDescription = (GameObject) Instantiate(Description);
		instantiatedDescription.GetComponent<RectTransform>().SetParent(cansvasTransform);
		// SetParent keeps the world position, so resetting the local position centres the popup on
		// the canvas.
		instantiatedDescription.GetComponent<RectTransform>().localPosition = Vector3.zero;
		instantiatedDescription.GetComponent<SpellDescriptionController>().SetUpDescription(spellName, SpellsDescriptions.spellsDescriptions[spellName]);
		SceneUpgradeSpellController.instance.SetDescriptionShow(instantiatedDescription);
		SceneUpgradeSpellController.instance.SetInteractableButtons(false);
		ButtonAudioSource.Play();
	}
}
