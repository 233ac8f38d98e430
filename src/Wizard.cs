using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Class will keep datas about wizard
/// (health, list of casts he can perform)
/// </summary>
public class Wizard
{
    /// <summary>
    /// Starts at 100 in the constructor; nothing in this class clamps it.
    /// </summary>
    private float health;
    private Dictionary<string, WizardSpellData> avaibleSpells;
    private bool facingRight;
    private Vector3 position;
    
    // all spells in game
    private string[] possibleSpells = new string[] {
        "MagicBarrier",
        "FireBall",
        "SummonImp",
        "IceRock",
        "SummonStone",
        "ThunderBolt",
        "ForceField",
        "ArcaneShots",
        "FireTrap",
        "ImpLord"
    };
    
    public Wizard() {
        health = 100;
        avaibleSpells = new Dictionary<string, WizardSpellData>();
        facingRight = true;
    }
    
    // method for player - scans spell datas by GameControll and chooses all
    // spells wich are unlock by player (spell level >0)
    public void ConfigureSpellForPlayer() {
        // Add throws on a duplicate key, so calling this twice on the same wizard fails on the
        // first unlocked spell.
        foreach (string spellName in possibleSpells) {
            WizardSpellData data = GameControl.instance.GetSpellData(spellName);
            // Only spells with level above 0 count as unlocked; level 0 spells are left out of the
            // dictionary.
            if (data.spellLevel > 0) {
                avaibleSpells.Add(spellName, data);
            }
        }
    }
    
    // method for enemy - setups spell datas for enemy  
    public void ConfigureSpellForEnemy(WizardSpellData[] availableWizardSpellData) {
        // The dictionary key is the spellName field, so two entries with the same name throw on
        // Add.
        foreach (WizardSpellData data in availableWizardSpellData) {
            if (data.spellLevel > 0) {
                avaibleSpells.Add(data.spellName, data);
            }
        }
    }
    
    #region getters and setters
    public float GetHealth() {
        return health;
    }
    
    public void SetHealth(float health) {
        this.health = health;
    }
    
    /// <summary>
    /// Returns the live dictionary, not a copy; callers that change it change the wizard's spells.
    /// </summary>
    public Dictionary<string, WizardSpellData> GetAvaibleSpells() {
        return avaibleSpells;
    }
    
    public void SetAvaibleSpells(Dictionary<string, WizardSpellData> avaibleSpells) {
        this.avaibleSpells = avaibleSpells;
    }
    
    public bool IsFacingRight() {
        return facingRight;
    }
    
    public void SetFacingRight(bool facingRight) {
        this.facingRight = facingRight;
    }
    
    public Vector3 GetPosition() {
        return position;
    }
    
    public void SetPosition(Vector3 position) {
        this.position = position;
    }
    #endregion
}
