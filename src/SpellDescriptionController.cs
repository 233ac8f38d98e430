using UnityEngine;
using UnityEngine.UI;

public class SpellDescriptionController : MonoBehaviour {
	public Image SpellImage;
	public Text Description;
	public Text RequiredWizardLevel;
	public Text Title;
	public Text SpellLevel;
	public Button AddLevel;
	public IconUpgradeController[] iconUpgrades;
	public Sprite[] Icons;
	public AudioSource AudioButtonCancel;
	public AudioSource AudioButtonUpgrade;
	
	private string spellName;

	void Start () {
		// Button sounds follow the effects volume from the settings.
		AudioButtonCancel.volume = GameControl.instance.GameSettings.soundFx;
		AudioButtonUpgrade.volume = GameControl.instance.GameSettings.soundFx;
	}
	//Sets up texts
	public void SetUpDescription(string spellName, string spellDescription){
		this.spellName = spellName;
		Title.text = spellName;
		SpellImage.sprite = findSpellIcon( spellName );
		Description.text = spellDescription;
		WizardSpellData spellData = GameControl.instance.GetSpellData(spellName);
		// SpellLevel and RequiredWizardLevel text is appended to the prefab's label text, so those
		// labels must hold their prefixes.
		if(spellData.spellLevel == 0)
			SpellLevel.text = string.Empty;
		else
			SpellLevel.text += spellData.spellLevel;

		// Level 3 is the highest; requiredExperienceToNextLevel needs at least 3 entries indexed
		// by the current level.
		if(spellData.spellLevel < 3){
			RequiredWizardLevel.text += spellData.requiredExperienceToNextLevel[spellData.spellLevel];
		}else{
			RequiredWizardLevel.text = string.Empty;
			AddLevel.interactable = false;
		}
	}
	/*
		Checks all required variables before updgrade current spell, saves the poition in 
		the array which is saved into file, connects the icons with upgrade level from the 
		upgrade level in parametre for the spell charm and if the max possible level is 
		reached, it prevents from displaying required level.
	*/
	public void UpgradeSpellLevel(){
		WizardSpellData spellData = GameControl.instance.GetSpellData(spellName);
		
		// An upgrade needs a level below 3, a wizard level at least the requirement for the next
		// level, and one spell point.
		if(spellData.spellLevel < 3 && GameControl.instance.WizardLevel >= spellData.requiredExperienceToNextLevel[spellData.spellLevel]
		   && GameControl.instance.WizardSpellPoints > 0){
			// Increases level pointer
			spellData.spellLevel++;

			// Plays audioSource sound
			AudioButtonUpgrade.Play();
			
			// Refreshes spell level
			this.SpellLevel.text = "LV: " + spellData.spellLevel;
			
			if(spellData.spellLevel == 3){
				//Disable requiered wizard level text and button if max level is reached
				RequiredWizardLevel.text = string.Empty;
				AddLevel.interactable = false;
			}else{
				//Refreshes text of requiered wizard level
				RequiredWizardLevel.text = "Requiered wizard level: " + spellData.requiredExperienceToNextLevel[spellData.spellLevel] ;
			}
			
			//Decreases wizard spell points
			GameControl.instance.WizardSpellPoints--;
			//Refreshes number of possible spells to upgrade for player in the scene
			GameObject.Find("SpellPoints").GetComponent<GuiSpellPointsController>().DecreaseWizardSpellPoints();
			// Saves changes in the the game
			GameControl.instance.SaveWizardGameData();
			//Trigger for the display effect from the animator
			GetComponent<Animator>().SetTrigger("SpellLevelUpgrade");

			// Redraws icons with the propper colors (white or green)
			foreach (IconUpgradeController iconUpgrade in iconUpgrades) {
				iconUpgrade.StartEffectOnGain(spellData.spellLevel);
			}
		}else{
			//Red flash sign for the player if he is missing requiered experience or maxed out the level
			GetComponent<Animator>().SetTrigger("RequiredWizardLevelFlash");
		}
	}
	//Find sprite in the predefined array 
	private Sprite findSpellIcon(string spellName){
		foreach (Sprite image in Icons) {
			// Icons must be named after the spell plus "Icon"; with no match the image gets a null
			// sprite.
			if(image.name.Equals(spellName+"Icon")){
				return image;
			}
		}
		return null;
	}
	// Plays sound and runs animation which fades out this GameObject, at the ed it kills itself
	public void HideDescription(){
		AudioButtonCancel.Play();
		GetComponent<Animator>().SetTrigger("Hide");
		SceneUpgradeSpellController.instance.SetInteractableButtons(true);
		// The 1.1 second delay lets the "Hide" animation finish before the object is destroyed.
		Destroy(this.gameObject, 1.1f);
	}
}
