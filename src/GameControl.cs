/*
 * Holds the player's progress and settings in one object that survives scene loads, and stores
 * that progress as JSON on disk. The first instance to wake becomes the static instance, and it
 * loads the save file at once; later copies destroy themselves. Level lookups turn a name such as
 * "Level3" into an index into WizardLevelData. SaveWizardGameData and LoadWizardGameData copy
 * fields to and from a WizardGameData object. Only the fields copied there persist; in-level
 * values such as ActualExperience, InLevelWizardGold and timePassedOfLevel are not saved.
 */
using UnityEngine;
using System;
using System.IO;


// singleton

public class GameControl : MonoBehaviour
{

    //file that keeps wizard data 
    private const string fileNameSave = "/playerWizardData.dat";

    /// <summary>
    /// Set in Awake; other scripts reach the shared state through it.
    /// </summary>
    public static GameControl instance;

    public string ActualLevel = "Level1";
    public bool LevelComplete;
    public Settings GameSettings;

    public AdsSettings AdsSettings;

    // experience earned from previous levels
    public int Experience ;

    //actual experience during level
    public int ActualExperience ;
    //information about wizard current level
    public int WizardLevel = 1;
    //information about wizard current spells points
    public int WizardSpellPoints;
    //information about wizard current money in this save
    public int WizardGold;
    //information about wizard money during level 
    public int InLevelWizardGold;
    // allows to play - used to check if user is able to play or not
    public bool AllowedToPlay;
    public bool TransitionFromLevel;
    public bool VictoryOfThePlayer;
    public float timePassedOfLevel;

    //Levels descriptions with score
    public WizardLevelData[] WizardLevelData;
    //required exp to lvl up wizard
    public int[] WizardRequiredExpToLevelUp;

    // descriptions of spells
    public WizardSpellData[] WizardSpellTree;

    // descriptions of wizards outfit
    public ShopElementData[] ShopElements;

    /// <summary>
    /// Nineteen flags, all true on a fresh game; a loaded save replaces the whole array.
    /// </summary>
    public bool[] Tutorial = { true, true,true,true,true,true,true,true,true,true,true,true,true,true,true,
    true,true,true,true};

    /// <summary>
    /// Four flags, all false until set or loaded.
    /// </summary>
    public bool[] TaleShowed = new bool[4];

    public float GetTimePassedOfActualLevel()
    {
        return this.timePassedOfLevel;
    }

    public void SetTimePassedOfActualLevel(float time)
    {
        this.timePassedOfLevel = time;
    }

    public int GetHighScoreForActualLevel()
    {
        // Drops the first five characters and parses the rest, so "Level12" gives 12 and index 11.
        // A name with five or fewer characters, or a non-numeric tail, throws.
        int levelNumber = Convert.ToInt32(this.ActualLevel.Substring(5));
        return this.WizardLevelData[levelNumber - 1].actucalBestlevelScore;
    }

    public WizardLevelData GetActualWizardLevelData()
    {
        int levelNumber = Convert.ToInt32(this.ActualLevel.Substring(5));
        return this.WizardLevelData[levelNumber - 1];
    }

    public WizardLevelData GetWizardLevelData(String levelName)
    {
        int levelNumber = Convert.ToInt32(levelName.Substring(5));
        return this.WizardLevelData[levelNumber - 1];
    }

    /// <summary>
    /// Linear search by exact name; returns null when no spell matches.
    /// </summary>
    public WizardSpellData GetSpellData(String spellName)
    {
        foreach (WizardSpellData element in this.WizardSpellTree)
        {
            if (spellName.Equals(element.spellName))
            {
                return element;
            }
        }
        return null;
    }


    /// <summary>
    /// Same linear search over shop items, returning null when nothing matches.
    /// </summary>
    public ShopElementData FindShopElementData(String elementName)
    {
        foreach (ShopElementData element in this.ShopElements)
        {
            if (element.nameOfShopElement.Equals(elementName))
            {
                return element;
            }
        }
        return null;
    }


    /// <summary>
    /// Only the first instance loads the save. Because it outlives scene loads, a copy placed in a
    /// later scene finds instance already set and destroys itself.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
            LoadWizardGameData();
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }


    /// <summary>
    /// Overwrites the whole save file with the current persistent fields.
    /// </summary>
    public void SaveWizardGameData()
    {
        Debug.Log("Save wizard game data");
        WizardGameData wizardGameData = prepareWizardGameData();
        string json = JsonUtility.ToJson(wizardGameData);
        // The file sits under Unity's persistentDataPath; the constant's leading slash joins the
        // two parts.
        File.WriteAllText(Application.persistentDataPath + fileNameSave, json);
    }

    /// <summary>
    /// Does nothing when no save exists, leaving the inspector defaults in place.
    /// </summary>
    public void LoadWizardGameData()
    {
        if (File.Exists(Application.persistentDataPath + fileNameSave))
        {
            try
            {
                string json = File.ReadAllText(Application.persistentDataPath + fileNameSave);
                WizardGameData wizardGameData = JsonUtility.FromJson<WizardGameData>(json);
                if (wizardGameData != null)
                {
                    ReadWizardGamedata(wizardGameData);
                }
            }
            catch (ArgumentException)
            {
                // Only ArgumentException is caught here, which JsonUtility raises for malformed
                // JSON; in that case the current values stay untouched.
                Debug.LogWarning("Could not read wizard game data");
            }
        }
    }


    /// <summary>
    /// Arrays and settings objects are assigned by reference; JsonUtility then serializes their
    /// contents.
    /// </summary>
    private WizardGameData prepareWizardGameData()
    {
        WizardGameData wizardGameData = new WizardGameData();
        wizardGameData.experience = this.Experience;
        wizardGameData.wizardLevelData = this.WizardLevelData;
        wizardGameData.wizardLevel = this.WizardLevel;
        wizardGameData.actualLevel = this.ActualLevel;
        wizardGameData.wizardRequiredExpToLevelUp = this.WizardRequiredExpToLevelUp;
        wizardGameData.wizardSpellPoints = this.WizardSpellPoints;
        wizardGameData.wizardGold = this.WizardGold;
        wizardGameData.wizardSpellTree = this.WizardSpellTree;
        wizardGameData.shopElements = this.ShopElements;
        wizardGameData.levelComplete = this.LevelComplete;
        wizardGameData.gameSettings = this.GameSettings;
        wizardGameData.adsSettings = this.AdsSettings;
        wizardGameData.tutorial = this.Tutorial;
        wizardGameData.taleShowed = this.TaleShowed;
        return wizardGameData;
    }


    /// <summary>
    /// Replaces each field with the loaded value, including whole arrays, so array sizes come from
    /// the save and not from the inspector.
    /// </summary>
    private void ReadWizardGamedata(WizardGameData wizardGameData)
    {
        this.Experience = wizardGameData.experience;
        this.WizardLevelData = wizardGameData.wizardLevelData;
        this.WizardLevel = wizardGameData.wizardLevel;
        this.ActualLevel = wizardGameData.actualLevel;
        this.WizardRequiredExpToLevelUp = wizardGameData.wizardRequiredExpToLevelUp;
        this.WizardSpellPoints = wizardGameData.wizardSpellPoints;
        this.WizardGold = wizardGameData.wizardGold;
        this.WizardSpellTree = wizardGameData.wizardSpellTree;
        this.ShopElements = wizardGameData.shopElements;
        this.LevelComplete = wizardGameData.levelComplete;
        this.GameSettings = wizardGameData.gameSettings;
        this.AdsSettings = wizardGameData.adsSettings;
        this.Tutorial = wizardGameData.tutorial;
        this.TaleShowed = wizardGameData.taleShowed;
    }

} 


/// <summary>
/// JSON shape of the save file. JsonUtility reads and writes only public fields of a [Serializable]
/// class, so each persisted value is a public field here.
/// </summary>
[Serializable]
public class WizardGameData
{
    public int experience;
    public int[] wizardRequiredExpToLevelUp;
    public WizardSpellData[] wizardSpellTree;
    public WizardLevelData[] wizardLevelData;
    public ShopElementData[] shopElements;
    public int wizardLevel;
    public int wizardSpellPoints;
    public int wizardGold;
    public string actualLevel;
    public bool levelComplete;
    public bool[] tutorial;
    public Settings gameSettings;
    public AdsSettings adsSettings;
    /// <summary>
    /// Starts as four false flags, and JsonUtility overwrites it when the JSON contains the field.
    /// </summary>
    public bool[] taleShowed = new bool[4];
}


/// <summary>
/// Per-spell progress, persisted inside WizardGameData.
/// </summary>
[Serializable]
public class WizardSpellData
{
    public string spellName;
    //level of spell
    public int spellLevel;
    //cooldown of spell in sec
    public float spellCooldown;
    //for example this field could be used for bouns attack speed for wizard
    public float spellEffectOverTime;
    //required exp to unlock spell level
    public int[] requiredExperienceToNextLevel;
}

[Serializable]
public class WizardLevelData
{
    public int level;
    //best score in one level 
    public int actucalBestlevelScore;
    //some level are locked at beginning
    public bool available;
    //level is complete
    public bool isComplete;
    //required score to obtain reward for level
    public int[] requiredScoreForReward;
    /// <summary>
    /// Paired by index with requiredScoreForReward.
    /// </summary>
    public bool[] goldGained;
}

[Serializable]
    public class ShopElementData
    {
        public string nameOfShopElement;
        //label of sprite from Sprites/ShopElements/ 
        public string nameOfSpriteShopelement;
        //price in gold of shop element
        public int requiredGold;
        public bool isBehindWizard;
        public bool bought;
        public bool equipped;
    }

/// <summary>
/// Audio, graphics and tutorial options, saved with the rest of the progress.
/// </summary>
[Serializable]
public class Settings
{
    public float soundMusic;
    public float soundFx;
    public bool mute;
    public bool highQualityGraphics;
    public bool tutorial;
}

[Serializable]
public class AdsSettings
{ 
    public bool masterVersion;
    public bool adSkipped;
}
