/*
 * Holds a static table of spell descriptions keyed by spell name, which the static constructor
 * fills once before first use.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SpellsDescriptions
{
    /// <summary>
    /// The keys match the spellName constants used by the controllers, such as "FireBall",
    /// "ArcaneShots" and "FireTrap", which look up the same names in a wizard's spells. Being
    /// readonly, the reference cannot be replaced, but its entries can still be changed.
    /// </summary>
    public static readonly Dictionary<string, string> spellsDescriptions;
    static SpellsDescriptions()
    {
        // Dictionary.Add throws on a repeated key, so each name may appear only once. Every text
        // starts with a space.
        spellsDescriptions = new Dictionary<string, string>();
        spellsDescriptions.Add("FireBall", " Great sorcerers holding power of fire can bring great destruction. Upgrade spell to cast 1, 2 or 3 Fireballs.");
        spellsDescriptions.Add("MagicBarrier", " Great sorcerers holding power of arcane and they can bring heavy magic shield that will protect against foes. Upgrade spell to cast bigger and stronger bariers.");
        spellsDescriptions.Add("SummonImp", " Great sorcerers can always send summoned creatures to fight against them. Upgrade spell to increase life and speed od minion.");
        spellsDescriptions.Add("SummonStone", " Great sorcerers can always send summoned creatures to fight against them. Upgrade spell to increase size, mass and distance to cast.");
        spellsDescriptions.Add("IceRock", " Great sorcerers can always throw a big ice rock when they reach wizard tower. Upgrade spell to increase spell damage and area of effect.");
        spellsDescriptions.Add("ThunderBolt", " Great sorcerers cast thunderbolts to hurt enemies within chain of electricty. Upgrade spell to increase damage and max ibject to jump.");
        spellsDescriptions.Add("ArcaneShots", " Great sorcerers cast arcane shots to hit many target. Each level add 6 shots");
        spellsDescriptions.Add("ImpLord", " Great sorcerers embrace summoned imp to become a lord. He can heal and attack enemy from any distance.");
        spellsDescriptions.Add("FireTrap", " Great sorcerers cast traps to destroy enemies on area. Upgrade spell to increase damage and amount of traps.");
        spellsDescriptions.Add("ForceField", " Great sorcerers cast force fields to help minions or spells to avoid obstacles.");
    }
}
