/*
 * Maps each AI tactic to a fixed list of spell names the enemy AI may choose from. The static
 * constructor fills every list once, and GetTacticSpells hands back one of those shared lists. The
 * combined lists are built by copying earlier lists, so what they hold depends on the order in
 * which the constructor fills them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Extension method for Aitactics.
/// </summary>
internal static class AITacticsMethod
{
    // All possible spells
    private static readonly List<String> spellsOnlyCasting = new List<String>();
    private static readonly List<String> spellsOnlySummoning = new List<String>();
    private static readonly List<String> spellsCastingAndSummoning = new List<String>();
    private static readonly List<String> spellsHelpMinions = new List<String>();
    private static readonly List<String> spellsNearDanger = new List<String>();

    // store all data in class
    static AITacticsMethod()
    {
        spellsOnlyCasting.Add("FireBall");
        spellsOnlyCasting.Add("ThunderBolt");
        spellsOnlyCasting.Add("ArcaneShots");
        spellsOnlySummoning.Add("SummonImp");
        spellsOnlySummoning.Add("SummonStone");
        spellsOnlySummoning.Add("ForceField");
        spellsOnlySummoning.Add("ImpLord");
        spellsOnlySummoning.Add("FireTrap");
        spellsOnlySummoning.Add("ImpLord");
        // AddRange copies only the entries present at this moment. These lines must therefore run
        // after both source lists are filled; anything added to those lists later would not appear
        // here.
        spellsCastingAndSummoning.AddRange(spellsOnlyCasting);
        spellsCastingAndSummoning.AddRange(spellsOnlySummoning);
        // The help-minions list is a separate copy of the combined list and does not track later
        // changes to it.
        spellsHelpMinions.AddRange(spellsCastingAndSummoning);
        spellsNearDanger.Add("SummonImp");
        spellsNearDanger.Add("FireBall");
        spellsNearDanger.Add("IceRock");
        spellsNearDanger.Add("ArcaneShots");
    }

    /// <summary>
    /// Gets the tactic spells.
    /// </summary>
    /// <param name="tactic">
    /// A <see cref="AITactics"/>
    /// </param>
    /// <returns>
    /// A <see cref="List"/>
    /// </returns>
    public static List<String> GetTacticSpells(this AITactics tactic)
    {
        // Returns the stored static list itself, not a copy. Any change a caller makes to it
        // affects every later lookup for that tactic. Tactic values not listed here return null,
        // so callers must be ready for null.
        switch (tactic)
        {
            case AITactics.ONLY_CASTING:
                return spellsOnlyCasting;
            case AITactics.ONLY_SUMMONING:
                return spellsOnlySummoning;
            case AITactics.CASTING_AND_SUMMONING:
                return spellsCastingAndSummoning;
            case AITactics.HELP_MINIONS:
                return spellsHelpMinions;
            case AITactics.NEAR_DANGER:
                return spellsNearDanger;
            default:
                return null;
        }
    }
}
