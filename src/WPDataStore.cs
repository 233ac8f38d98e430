/*
 * Saves and restores the whole WizardGameData through PlayerPrefs as flat keys. Each array element
 * is keyed by its field name plus its index, and nested records extend that prefix with their own
 * field names. For example, the first spell's name is stored under "wizardSpellTree0spellName".
 * Loading fills the arrays and objects already on the passed object, so their lengths come from
 * the caller, not from storage. A marker key shows whether anything was ever saved.
 */
using UnityEngine;

public class WPDataStore {
	public WPDataStore(){
		
	}

	public void SaveDataOnWP(WizardGameData wizardGameData){
		// Only the presence of this marker matters; LoadDataOnWP checks HasKey, not its value.
		PlayerPrefs.SetInt ("WizardGameData", 1);

		// Save array
		saveDataList ("wizardRequiredExpToLevelUp", wizardGameData.wizardRequiredExpToLevelUp);
		saveDataList ("wizardSpellTree", wizardGameData.wizardSpellTree);
		saveDataList ("wizardLevelData", wizardGameData.wizardLevelData);
		saveDataList ("shopElements", wizardGameData.shopElements);

		// Save single values
		PlayerPrefs.SetInt ("wizardLevel", wizardGameData.wizardLevel);
		PlayerPrefs.SetInt ("wizardSpellPoints", wizardGameData.wizardSpellPoints);
		PlayerPrefs.SetInt ("wizardGold",wizardGameData.wizardGold);
		PlayerPrefs.SetInt ("experience",wizardGameData.experience);
		PlayerPrefs.SetString ("actualLevel", wizardGameData.actualLevel);
		// Bools are stored as 1 or 0 throughout. On load, only an exact 1 counts as true.
		PlayerPrefs.SetInt ("levelComplete", (wizardGameData.levelComplete) ? 1 : 0);

		saveDataList ("tutorial", wizardGameData.tutorial);

		saveSettings ("gameSettings", wizardGameData.gameSettings);

		saveAdsSettings ("adsSettings", wizardGameData.adsSettings);

		saveDataList ("taleShowed", wizardGameData.taleShowed);

		// commit prefs changes
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// When nothing was saved, returns null and leaves the argument untouched. Otherwise it fills
	/// the given object in place and returns that same instance.
	/// </summary>
	public WizardGameData LoadDataOnWP(WizardGameData wizardGameData){
        if (!PlayerPrefs.HasKey("WizardGameData")) {
            return null;

        }
		// Load array
		loadDataList ("wizardRequiredExpToLevelUp", wizardGameData.wizardRequiredExpToLevelUp);
		loadDataList ("wizardSpellTree", wizardGameData.wizardSpellTree);
		loadDataList ("wizardLevelData", wizardGameData.wizardLevelData);
		loadDataList ("shopElements", wizardGameData.shopElements);
		
		// Load single values
		wizardGameData.wizardLevel = PlayerPrefs.GetInt ("wizardLevel");
		wizardGameData.wizardSpellPoints = PlayerPrefs.GetInt ("wizardSpellPoints");
		wizardGameData.wizardGold = PlayerPrefs.GetInt ("wizardGold");
		wizardGameData.experience = PlayerPrefs.GetInt ("experience");
		wizardGameData.actualLevel = PlayerPrefs.GetString ("actualLevel");
		wizardGameData.levelComplete = (PlayerPrefs.GetInt ("levelComplete") == 1);
		
		loadDataList ("tutorial", wizardGameData.tutorial);

		loadSettings ("gameSettings", wizardGameData.gameSettings);

		loadAdsSettings ("adsSettings", wizardGameData.adsSettings);

		loadDataList ("taleShowed", wizardGameData.taleShowed);

        return wizardGameData;
	}

	#region Save methods

	/// <summary>
	/// Each key is the prefix followed by the decimal index. For example, "tutorial" with three
	/// values writes tutorial0, tutorial1 and tutorial2. The element count itself is not stored,
	/// and an empty array writes nothing.
	/// </summary>
	private void saveDataList(string key,int[] values){
		for (int a=0; a < values.Length; a++) {
			PlayerPrefs.SetInt (key + a, values [a]);		
		}
	}

	private void saveDataList(string key,float[] values){
		for (int a=0; a < values.Length; a++) {
			PlayerPrefs.SetFloat (key + a, values [a]);		
		}
	}

	private void saveDataList(string key,string[] values){
		for (int a=0; a < values.Length; a++) {
			PlayerPrefs.SetString (key + a, values [a]);		
		}
	}

	private void saveDataList(string key,bool[] values){
		for (int a=0; a < values.Length; a++) {
			PlayerPrefs.SetInt (key + a, values [a]? 1 : 0);		
		}
	}

	/// <summary>
	/// Each spell uses its indexed key as the prefix for its own fields, as in
	/// "wizardSpellTree1spellLevel".
	/// </summary>
	private void saveDataList(string key,WizardSpellData[] values){
		for (int a=0; a < values.Length; a++) {
			saveWizardSpellData(key + a, values[a]);
		}
	}

	private void saveWizardSpellData(string key,WizardSpellData wizardSpellData){
		PlayerPrefs.SetString(key + "spellName",wizardSpellData.spellName);
		PlayerPrefs.SetInt(key + "spellLevel",wizardSpellData.spellLevel);
		PlayerPrefs.SetFloat(key + "spellCooldown",wizardSpellData.spellCooldown);
		PlayerPrefs.SetFloat(key + "spellEffectOverTime",wizardSpellData.spellEffectOverTime);
		// The nested array extends the prefix again, giving keys such as
		// "wizardSpellTree1requiredExperienceToNextLevel0".
		saveDataList(key + "requiredExperienceToNextLevel",wizardSpellData.requiredExperienceToNextLevel);
	}

	private void saveDataList(string key,WizardLevelData[] values){
		for (int a=0; a < values.Length; a++) {
			saveWizardLevelData(key + a, values[a]);
		}
	}

	private void saveWizardLevelData(string key,WizardLevelData wizardLevelData){
		PlayerPrefs.SetInt(key + "level",wizardLevelData.level);
		PlayerPrefs.SetInt(key + "actucalBestlevelScore",wizardLevelData.actucalBestlevelScore);
		PlayerPrefs.SetInt(key + "available",wizardLevelData.available ? 1 : 0);
		PlayerPrefs.SetInt(key + "isComplete",wizardLevelData.isComplete ? 1 : 0);
		// The two nested arrays share the level's prefix under different field names, for example
		// "wizardLevelData2goldGained0" and "wizardLevelData2requiredScoreForReward0".
		saveDataList(key + "requiredScoreForReward",wizardLevelData.requiredScoreForReward);
		saveDataList(key + "goldGained",wizardLevelData.goldGained);
	}

	private void saveDataList(string key,ShopElementData[] values){
		for (int a=0; a < values.Length; a++) {
			saveShopElementData(key + a, values[a]);
		}
	}

	private void saveShopElementData(string key,ShopElementData shopElementData){
		PlayerPrefs.SetString(key + "nameOfShopElement",shopElementData.nameOfShopElement);
		PlayerPrefs.SetString(key + "nameOfSpriteShopelement",shopElementData.nameOfSpriteShopelement);
		PlayerPrefs.SetInt(key + "requiredGold",shopElementData.requiredGold);
		PlayerPrefs.SetInt(key + "isBehindWizard",shopElementData.isBehindWizard ? 1 : 0);
		PlayerPrefs.SetInt(key + "bought",shopElementData.bought ? 1 : 0);
		PlayerPrefs.SetInt(key + "equipped",shopElementData.equipped ? 1 : 0);
	}

	/// <summary>
	/// Settings are stored under fixed field keys after their prefix, for example
	/// "gameSettingsmute". The ads settings below follow the same pattern.
	/// </summary>
	private void saveSettings(string key,Settings gameSettings){
		PlayerPrefs.SetFloat (key + "soundMusic", gameSettings.soundMusic);
		PlayerPrefs.SetFloat (key + "soundFx", gameSettings.soundFx);
		PlayerPrefs.SetInt (key + "mute", gameSettings.mute ? 1 : 0);
		PlayerPrefs.SetInt (key + "highQualityGraphics", gameSettings.highQualityGraphics ? 1 : 0);
		PlayerPrefs.SetInt (key + "tutorial", gameSettings.tutorial ? 1 : 0);
	}

	private void saveAdsSettings(string key,AdsSettings adsSettings){
		PlayerPrefs.SetInt (key + "masterVersion", adsSettings.masterVersion ? 1 : 0);
		PlayerPrefs.SetInt (key + "adSkipped", adsSettings.adSkipped ? 1 : 0);
	}

	#endregion

	#region Load methods
	private void loadDataList(string key,int[] values){
		for (int a=0; a < values.Length; a++) {
			// Values are written into the existing array, and a missing key yields 0.
			values[a] = PlayerPrefs.GetInt(key + a);		
		}
	}
	
	private void loadDataList(string key,float[] values){
		for (int a=0; a < values.Length; a++) {
			values[a] = PlayerPrefs.GetFloat(key + a);		
		}
	}
	
	private void loadDataList(string key,string[] values){
		for (int a=0; a < values.Length; a++) {
			values[a] = PlayerPrefs.GetString(key + a);		
		}
	}
	
	private void loadDataList(string key,bool[] values){
		for (int a=0; a < values.Length; a++) {
			// Any stored value other than 1, including the 0 of a missing key, loads as false.
			values[a] =  (PlayerPrefs.GetInt(key + a) == 1);		
		}
	}
	
	private void loadDataList(string key,WizardSpellData[] values){
		for (int a=0; a < values.Length; a++) {
			// The returned record is assigned back into the array. This keeps the array correct
			// whether WizardSpellData is a class or a struct, because a struct element would be
			// passed as a copy.
			values[a] = loadWizardSpellData(key + a, values[a]);
		}
	}
	
	/// <summary>
	/// Fills the given record and returns it. The nested array is filled in place, so it must
	/// already have its length, and a null record throws when its first field is assigned.
	/// </summary>
	private WizardSpellData loadWizardSpellData(string key,WizardSpellData wizardSpellData){
		wizardSpellData.spellName = PlayerPrefs.GetString(key + "spellName");
		wizardSpellData.spellLevel = PlayerPrefs.GetInt(key + "spellLevel");
		wizardSpellData.spellCooldown = PlayerPrefs.GetFloat(key + "spellCooldown");
		wizardSpellData.spellEffectOverTime = PlayerPrefs.GetFloat(key + "spellEffectOverTime");
		loadDataList(key + "requiredExperienceToNextLevel",wizardSpellData.requiredExperienceToNextLevel);
        return wizardSpellData;
	}
	
	private void loadDataList(string key,WizardLevelData[] values){
		for (int a=0; a < values.Length; a++) {
			// As with spells, each level record comes back from its loader and is stored into the
			// array again.
			values[a] = loadWizardLevelData(key + a, values[a]);
		}
	}
	
	/// <summary>
	/// The level record and both of its nested arrays must already exist, because they are filled
	/// rather than created.
	/// </summary>
	private WizardLevelData loadWizardLevelData(string key,WizardLevelData wizardLevelData){
		wizardLevelData.level = PlayerPrefs.GetInt(key + "level");
		wizardLevelData.actucalBestlevelScore = PlayerPrefs.GetInt(key + "actucalBestlevelScore");
		wizardLevelData.available = (PlayerPrefs.GetInt(key + "available") == 1);
		wizardLevelData.isComplete = (PlayerPrefs.GetInt(key + "isComplete") == 1);
		loadDataList(key + "requiredScoreForReward",wizardLevelData.requiredScoreForReward);
		loadDataList(key + "goldGained",wizardLevelData.goldGained);
        return wizardLevelData;
	}
	
	private void loadDataList(string key,ShopElementData[] values){
		for (int a=0; a < values.Length; a++) {
			// Each shop element is reloaded field by field under its indexed prefix and written
			// back into the array.
			values[a] = loadShopElementData(key + a, values[a]);
		}
	}
	
	private ShopElementData loadShopElementData(string key,ShopElementData shopElementData){
		shopElementData.nameOfShopElement = PlayerPrefs.GetString(key + "nameOfShopElement");
		shopElementData.nameOfSpriteShopelement = PlayerPrefs.GetString(key + "nameOfSpriteShopelement");
		shopElementData.requiredGold = PlayerPrefs.GetInt(key + "requiredGold");
		shopElementData.isBehindWizard = (PlayerPrefs.GetInt(key + "isBehindWizard") == 1);
		shopElementData.bought = (PlayerPrefs.GetInt(key + "bought") == 1);
		shopElementData.equipped = (PlayerPrefs.GetInt(key + "equipped") == 1);
        return shopElementData;
	}
	
	/// <summary>
	/// Fills the passed settings object in place without returning it. Missing keys give zero
	/// volumes and false flags.
	/// </summary>
	private void loadSettings(string key,Settings gameSettings){
		gameSettings.soundMusic = PlayerPrefs.GetFloat (key + "soundMusic");
		gameSettings.soundFx = PlayerPrefs.GetFloat (key + "soundFx");
		gameSettings.mute = (PlayerPrefs.GetInt (key + "mute") == 1);
		gameSettings.highQualityGraphics = (PlayerPrefs.GetInt (key + "highQualityGraphics") == 1);
		gameSettings.tutorial = (PlayerPrefs.GetInt (key + "tutorial") == 1);

	}
	
	private void loadAdsSettings(string key,AdsSettings adsSettings){
		// The ads flags load with the same rule, so an absent key reads as false.
		adsSettings.masterVersion = (PlayerPrefs.GetInt (key + "masterVersion") == 1);
		adsSettings.adSkipped = (PlayerPrefs.GetInt (key + "adSkipped") == 1);
	}

	#endregion
}
