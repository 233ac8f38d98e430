/*
 * Builds the starting spell tree: six spells, each with a name and three experience thresholds.
 * Every spell starts at level 0 except FireBall, which starts at 1. Cooldown and effect values are
 * left at zero.
 */
using UnityEngine;

public class SpellFactory
{

    public static WizardSpellData[] prepareSpells()
    {
        // spell tree desc
        WizardSpellData[] wizardSpellTree = new WizardSpellData[] { new WizardSpellData(), new WizardSpellData(),new WizardSpellData(),
            new WizardSpellData(), new WizardSpellData(),new WizardSpellData() };
        //fireball 

        prepareSpell(wizardSpellTree[0], "FireBall", new int[] { 0, 5, 12 });
        // Must come after prepareSpell, which sets the level to 0.
        wizardSpellTree[0].spellLevel = 1;
        //magic barrier
        prepareSpell(wizardSpellTree[1], "MagicBarrier", new int[] { 1, 8, 10 });
        //iceRock
        prepareSpell(wizardSpellTree[2], "IceRock", new int[] { 10, 15, 20 });
        //imp summon
        prepareSpell(wizardSpellTree[3], "SummonImp", new int[] { 6, 12, 18 });
        //stone summon
        prepareSpell(wizardSpellTree[4], "SummonStone", new int[] { 7, 13, 19 });
        //Thunderbolt  
        prepareSpell(wizardSpellTree[5], "ThunderBolt", new int[] { 4, 8, 12 });






        return wizardSpellTree;
    }


    /// <summary>
    /// Stores the threshold array itself rather than a copy and resets the level to 0.
    /// </summary>
    private static void prepareSpell(WizardSpellData wizardSpellData, string spellName, int[] requredExperienceForNextLevels)
    {
        wizardSpellData.spellName = spellName;
        wizardSpellData.requiredExperienceToNextLevel = requredExperienceForNextLevels;
        wizardSpellData.spellLevel = 0;
    }
}
