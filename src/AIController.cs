using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Class is AI controller - category singleton.
/// This class has all methods and tactics to simulate possible behaviours for an Wizard-Enemy,
/// like miss tick or perform decisions of the given Tactics-property.
/// </summary>
public class AIController : MonoBehaviour
{
    // singelton instance of current argument
    private static AIController instance;
	
    // given enemies wizard
    private Wizard wizard;
	
    // store request from minions - request map
    private Dictionary<Vector3, string> minionsRequestsForCastSpell;
    private List<Vector3> listOfRequestsWithSpellAllowedToCast;
    private Vector3 vectorToCastRequestedSpell;
	
    // waitforticks member for the miss ticks
    private float period;
	
    // tactic to control the behaviour of the AI
    public AITactics aiTactics = AITactics.CASTING_AND_SUMMONING;
	
    /// <summary>
    /// Wait for next action after an successful action by enemy wizard.
    /// </summary>
    public float timeToNextAction = 0.15f;
	
    /// <summary>
    /// Stands for the chance to block AllowedToAction.
    /// </summary>
    public float chanceToPrepareSpell = 0.95f;
	
    /// <summary>
    /// For missing a tick, chance to fail a cast.
    /// </summary>
    public float chanceToFailedCasting = 0.2f;
    public Transform[] pointsToCast;
    public float inaccuracyWhileAiming = 0.1f;
    public float safetyCheckRadius = 5f;
    public WizardSpellData[] EnemyWizardAvailableSpell;

    // ref both counterCooldownSpells
    private CounterCooldownSpell counterCooldownSpell;
    private Vector3 playerPosition;
    
    //method for singleton
    public static AIController GetInstance()
    {
        return instance;
    }

    void Start()
    {
        minionsRequestsForCastSpell = new Dictionary<Vector3, string>();
        // The singleton is set in Start, so GetInstance returns null for callers that run before
        // this.
        instance = this;
        listOfRequestsWithSpellAllowedToCast = new List<Vector3>();
        counterCooldownSpell = GameObject.Find("EnemyCounterCooldownSpell").GetComponent<CounterCooldownSpell>();
    }

    /// <summary>
    /// Sets the wizard.
    /// </summary>
    /// <param name="wizard">
    /// A <see cref="Wizard"/>
    /// </param>
    public void SetWizard(Wizard wizard)
    {
        this.wizard = wizard;
    }

    /// <summary>
    /// Stall AI with ticks.
    /// </summary>
    /// <returns>
    /// A <see cref="System.Boolean"/>
    /// </returns>
    public Boolean AllowedToAction()
    {
        // Returns true at most once per timeToNextAction seconds; each true resets the timer to
        // zero.
        if (period > this.timeToNextAction)
        {
            period = 0f;
            return true;
        }
        else
        {
            period += Time.deltaTime;
            return false;
        }
    }

    /// <summary>
    /// Try to ween out the Chances to stung him.
    /// </summary>
    /// <param name="actualState">
    /// A <see cref="CastingState"/>
    /// </param>
    /// <returns>
    /// A <see cref="CastingState"/>
    /// </returns>
    public CastingState TryToChangeCastingState(CastingState actualState)
    {
        // With the default 0.95 this returns PREPARE on roughly 5% of allowed ticks.
        if (UnityEngine.Random.Range(0f, 1f) > this.chanceToPrepareSpell)
        {
            return CastingState.PREPARE;
        }
        else
        {
            return actualState;
        }
    }

    /// <summary>
    /// Get Spell.
    /// </summary>
    /// <returns>
    /// A <see cref="System.String"/>
    /// </returns>
    public String GetSpell()
    {
        // A null result means a missed cast; with the default 0.2 about one in five calls returns
        // null.
        if (UnityEngine.Random.Range(0f, 1f) > this.chanceToFailedCasting)
        {
            return GetSpellFromAITactic();
        }
        return null;
    }

    /// <summary>
    /// Get Spell using a tactic.
    /// </summary>
    /// <returns>
    /// A <see cref="System.String"/>
    /// </returns>
    private string GetSpellFromAITactic()
    {
        if (this.aiTactics == AITactics.HELP_MINIONS)
        {
            return prepareSpellForHelpMinionsTactics();
        }
        else if (this.aiTactics == AITactics.NEAR_DANGER)
        {
            List<String> spellsAllowedToCastRefferingToTactics = GetSpellsAllowedToCastRefferingToTactics();
            return prepareSpellForNearDanger(spellsAllowedToCastRefferingToTactics);
        }
        else
        {
            List<String> spellsAllowedToCastRefferingToTactics = GetSpellsAllowedToCastRefferingToTactics();
            return prepareSpell(spellsAllowedToCastRefferingToTactics);
        }
    }

    /// <summary>
    /// Gets the spells allowed to cast refferingto tactics.
    /// </summary>
    /// <returns>
    /// A <see cref="List"/>
    /// </returns>
    private List<String> GetSpellsAllowedToCastRefferingToTactics()
    {
        List<String> spellsAllowedToCastRefferingToTactics = new List<string>();
        foreach (String spellName in this.wizard.GetAvaibleSpells().Keys)
        {
            // GetTacticSpells returns null for an unknown tactic, which would make this call
            // throw.
            if (AITacticsMethod.GetTacticSpells(this.aiTactics).Contains(spellName))
            {
                spellsAllowedToCastRefferingToTactics.Add(spellName);
            }
        }
        return spellsAllowedToCastRefferingToTactics;
    }

    /// <summary>
    /// Prepares the spell.
    /// </summary>
    /// <param name="spellsAllowedToCastRefferingToTactics">
    /// A <see cref="List"/>
    /// </param>
    /// <returns>
    /// A <see cref="String"/>
    /// </returns>
    private String prepareSpell(List<String> spellsAllowedToCastRefferingToTactics)
    {
        // Splits 0 to 1 into equal slices, one per spell; with 4 spells each slice is 0.25. An
        // empty list gives infinity, no match, and null.
        float chance = 1.0f / spellsAllowedToCastRefferingToTactics.Count;
        float currentChance = 0.0f;
        float randomChance = UnityEngine.Random.Range(0f, 1.0f);
        foreach (String spellName in spellsAllowedToCastRefferingToTactics)
        {
            if (randomChance >= currentChance && randomChance < (currentChance + chance))
            {
                // ImpLord is skipped while no enemy imp exists, so that roll returns null rather
                // than another spell.
                if (spellName.Equals("ImpLord") && GameObject.FindGameObjectsWithTag("EnemyImp").Length == 0)
                {
                    continue;
                }
                return spellName;
            }
            currentChance += chance;
        }
        return null;
    }

    /// <summary>
    /// Prepares enemy spells requested by minions.
    /// </summary>
    /// <returns>
    /// A <see cref="String"/>
    /// </returns>
    private String prepareSpellForHelpMinionsTactics()
    {
        listOfRequestsWithSpellAllowedToCast.Clear();
        foreach (var requestKey in minionsRequestsForCastSpell.Keys)
        {
            if (!counterCooldownSpell.CheckIsSpellOnCooldown(minionsRequestsForCastSpell[requestKey]))
            {
                listOfRequestsWithSpellAllowedToCast.Add(requestKey);
            }
        }
        // The upper bound stays below 1 so the last slice always matches despite float rounding in
        // the slice sums.
        float randomChance = UnityEngine.Random.Range(0f, 0.999f);
        float chance = 1.0f;
        // With no allowed requests the loop never runs and null is returned.
        if (listOfRequestsWithSpellAllowedToCast.Count != 0)
            chance /= listOfRequestsWithSpellAllowedToCast.Count;
        float currentChance = 0.0f;
        foreach (var requestKey in listOfRequestsWithSpellAllowedToCast)
        {
            if (randomChance >= currentChance && randomChance < (currentChance + chance))
            {
                // Remembered so GetTargetVector can aim at the minion that asked and then drop its
                // request.
                vectorToCastRequestedSpell = requestKey;
                return minionsRequestsForCastSpell[requestKey];
            }
            currentChance += chance;
        }
        return null;
    }

    /// <summary>
    /// Prepares a spell when near danger.
    /// </summary>
    /// <param name="spellsAllowedToCastRefferingToTactics">
    /// A <see cref="List"/>
    /// </param>
    /// <returns>
    /// A <see cref="String"/>
    /// </returns>
    private String prepareSpellForNearDanger(List<String> spellsAllowedToCastRefferingToTactics)
    {
        if (wizard.GetHealth() == 0)
            Debug.Log("Cast mighty spell of healing");
        return prepareSpell(spellsAllowedToCastRefferingToTactics);
    }
	
    /// <summary>
    /// Sets the safety check radius.
    /// </summary>
    /// <param name="safetyCheckRadius">
    /// A <see cref="System.Single"/>
    /// </param>
    public void SetSafetyCheckRadius(float safetyCheckRadius)
    {
        this.safetyCheckRadius = safetyCheckRadius;
    }

    /// <summary>
    /// Gets the safety check radius.
    /// </summary>
    /// <returns>
    /// A <see cref="System.Single"/>
    /// </returns>
    public float GetSafetyCheckRadius()
    {
        return safetyCheckRadius;
    }

    /// <summary>
    /// Get Vector3 to target spell.
    /// </summary>
    /// <param name="spell">
    /// A <see cref="System.String"/>
    /// </param>
    /// <returns>
    /// A <see cref="Vector3"/>
    /// </returns>
    public Vector3 GetTargetVector(String spell)
    {
        // A random cast point is picked first; some branches below ignore it.
        Vector3 pointToWorld = pointsToCast[UnityEngine.Random.Range(0, pointsToCast.Length)].position;
        if (this.aiTactics != AITactics.HELP_MINIONS && this.aiTactics != AITactics.NEAR_DANGER)
        {
            switch (spell)
            {
                case "ThunderBolt":
                    // The player position is looked up once and cached; zero means not yet found.
                    if (playerPosition == Vector3.zero)
                    {
                        playerPosition = GameObject.Find("WizardPlayer").transform.position;
                    }
                    // Scales the whole vector, so with 0.1 inaccuracy the target lands between 0.9
                    // and 1.1 times the position.
                    return playerPosition * (1 - UnityEngine.Random.Range(-inaccuracyWhileAiming, inaccuracyWhileAiming));
                case "SummonStone":
                    // X is random within half the distance from the cast point to the wizard, on
                    // either side of the origin.
                    float pointToWorldX = Vector3.Distance(pointToWorld, wizard.GetPosition()) / 2;
                    return new Vector3(
                        UnityEngine.Random.Range(-pointToWorldX, pointToWorldX),
                        pointToWorld.y * (1 - UnityEngine.Random.Range(-inaccuracyWhileAiming, inaccuracyWhileAiming)),
                        0);
                case "ImpLord":
                    GameObject[] allActiveImps = GameObject.FindGameObjectsWithTag("EnemyImp");
                    GameObject chosenImp = null;
                    float maxRandom = 0;
                    foreach (GameObject imp in allActiveImps)
                    {
                        if (!imp.GetComponent<SummonImpController>().IsImpLord())
                        {
                            float randomImp = UnityEngine.Random.Range(0.01f, 1f);
                            // Keeps the non-lord imp with the highest draw; a lord loses the
                            // enemy imp tag, so it is not listed here.
                            if (maxRandom <= randomImp)
                            {
                                chosenImp = imp;
                                maxRandom = randomImp;
                            }
                        }
                    }
                    // Subtracting -2 on x places the target 2 units to the right of the chosen
                    // imp.
                    return (chosenImp.transform.position - new Vector3(-2f, 0f, 0f));
                default:
                    return pointToWorld * (1 - UnityEngine.Random.Range(-inaccuracyWhileAiming, inaccuracyWhileAiming));
            }
        }
        else if (this.aiTactics == AITactics.HELP_MINIONS)
        {
            // Help and near-danger tactics last one cast only; targeting falls back to casting and
            // summoning.
            aiTactics = AITactics.CASTING_AND_SUMMONING;
            // The answered request is removed so the same minion is not served twice.
            minionsRequestsForCastSpell.Remove(vectorToCastRequestedSpell);
            return vectorToCastRequestedSpell;
        }
        else if (this.aiTactics == AITactics.NEAR_DANGER)
        {
            aiTactics = AITactics.CASTING_AND_SUMMONING;
            return vectorToCastRequestedSpell;
        }
        return Vector3.zero;
    }

    /// <summary>
    /// Is wizard allowed to cast current spell.
    /// </summary>
    /// <param name="spellToAvoidTrap">
    /// A <see cref="System.String"/>
    /// </param>
    /// <returns>
    /// A <see cref="System.Boolean"/>
    /// </returns>
    public bool IsWizardAllowedToCast(String spellToAvoidTrap)
    {
        return this.wizard.GetAvaibleSpells().ContainsKey(spellToAvoidTrap);
    }

    /// <summary>
    /// Sets a new Tactic.
    /// </summary>
    /// <param name="aiTactics">
    /// A <see cref="AITactics"/>
    /// </param>
    public void SetAITactics(AITactics aiTactics)
    {
        this.aiTactics = aiTactics;
    }

    /// <summary>
    /// Adds Request for enemies wizard to action with given Spellname.
    /// </summary>
    /// <param name="spellName">
    /// A <see cref="System.String"/>
    /// </param>
    /// <param name="position">
    /// A <see cref="Vector3"/>
    /// </param>
    public void AddRequest(String spellName, Vector3 position)
    {
        // Only one request per exact position; a later request at the same position is ignored
        // until removed.
        if (!minionsRequestsForCastSpell.ContainsKey(position))
            minionsRequestsForCastSpell.Add(position, spellName);
    }

    /// <summary>
    /// Remove Request to position.
    /// </summary>
    /// <param name="position">
    /// A <see cref="Vector3"/>
    /// </param>
    public void RemoveRequest(Vector3 position)
    {
        if (minionsRequestsForCastSpell.ContainsKey(position))
            minionsRequestsForCastSpell.Remove(position);
    }

    /// <summary>
    /// Sets the target for an event to position.
    /// </summary>
    /// <param name="position">
    /// A <see cref="Vector3"/>
    /// </param>
    public void SetTargetVectorForEvent(Vector3 position)
    {
        // Used by the near-danger tactic, whose GetTargetVector branch returns this vector.
        vectorToCastRequestedSpell = position;
    }
}
