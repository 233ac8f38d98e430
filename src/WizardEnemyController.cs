/*
 * Drives the enemy wizard. On start, it builds a Wizard from the AI controller's spell data and
 * hands it to the AI. Each frame that the AI tick gate and the game allow, it advances a casting
 * state machine: NOTCASTING, then PREPARE, CASTING, END, and back to NOTCASTING. The ThrowSpell
 * animation event releases the prepared spell and sets allowedToEnd, which END waits for.
 * Cooldowns are recorded in the shared enemy cooldown counter, which is looked up by object name.
 */
using UnityEngine;

public class WizardEnemyController : MonoBehaviour
{
    public AIController aiController;
    public CastingState castingState;
    public Transform groundCheck;
    public GameObject[] spellsGameObject;
    public LayerMask whatIsGround;
    public LayerMask spellLayer;
    public GameObject incantationeffect;

    private Animator anim;
    private Wizard wizard;

    private SpellBook spellBook;

    private string spellNameToCast;
    private GameObject spellToCast;
    public bool allowedToEnd = false;
    private CounterCooldownSpell counterCooldownSpell;
    private HealthBarController healthBarController;
    private Vector3 positionInWorld;

    private bool grounded = true;

    // config data enemy
    private float safetyCheckRadius = 5f;

    #region overrided methods
    private void Start()
    {
        anim = GetComponent<Animator>();
        spellBook = new SpellBook(this.spellsGameObject);
        healthBarController = GetComponent<HealthBarController>();
        counterCooldownSpell = GameObject.Find("EnemyCounterCooldownSpell").GetComponent<CounterCooldownSpell>();

        // create wizard
        wizard = new Wizard();
        wizard.SetPosition(transform.position);
        wizard.ConfigureSpellForEnemy(aiController.EnemyWizardAvailableSpell);
        wizard.SetFacingRight(false);
        aiController.SetWizard(wizard);
        // The radius is copied once here, so later changes made through the AI controller's setter
        // do not reach this component.
        safetyCheckRadius = aiController.GetSafetyCheckRadius();
    }
	
    private void FixedUpdate()
    {
        anim.SetBool ("Ground", grounded);
    }
	
    private void Update()
    {
        // AllowedToAction is evaluated first and resets its timer when it returns true, even if
        // play is not allowed, so that tick is lost.
        if (aiController.AllowedToAction() && GameControl.instance.AllowedToPlay) {
            switch (castingState)
            {
            case CastingState.END:
                // END waits until allowedToEnd is true, which ThrowSpell or the failed path in
                // CreateSpell sets.
                if (!allowedToEnd) {
                    return;
                }
                SwicthIncantationEffect(false);
                // While any spell-layer collider lies within the radius, the state stays END. Each
                // tick, every such collider whose component named after spellNameToCast plus
                // "Controller" reports level 2 or more is cast again at a fresh target. The state
                // returns to NOTCASTING only once no spell collider is in range.
                if(Physics2D.OverlapCircle(transform.position,safetyCheckRadius, spellLayer))
                {
                    this.spellToCast = Physics2D.OverlapCircle(transform.position, safetyCheckRadius, spellLayer).gameObject;
                    Collider2D[] colliders = Physics2D.OverlapCircleAll(transform.position, safetyCheckRadius, spellLayer);
                    foreach(Collider2D col in colliders)
                    {
                        if(col != null)
                        {
                            // The component is looked up by a string built from the spell name;
                            // for example, "FireBall" gives "FireBallController".
                            if(col.gameObject.GetComponent(spellNameToCast + "Controller") != null && ((SpellController)col.gameObject.GetComponent(spellNameToCast + "Controller")).GetSpellLevel() >= 2)
                            {
                                this.spellToCast = col.gameObject;
                                spellBook.CastSpell(this.spellToCast, spellNameToCast, aiController.GetTargetVector(spellNameToCast));
                            }
                        }
                    }
                }
                else
                {
                    this.anim.SetBool("castingState", false);
                    this.spellNameToCast = null;
                    castingState = CastingState.NOTCASTING;
                    SwicthIncantationEffect(false);
                }
                break;
            case CastingState.CASTING:
                allowedToEnd = false;
                // The target is fixed here, before the throw animation, and ThrowSpell later casts
                // at this stored position. For the help-minions and near-danger tactics,
                // GetTargetVector also switches the AI back to CASTING_AND_SUMMONING.
                positionInWorld = aiController.GetTargetVector(spellNameToCast);
                castingState = CastingState.END;
                this.anim.SetBool ("throw", true);
                break;
            case CastingState.PREPARE:
                // On failure, CreateSpell itself sets the state to END and returns null, so the
                // state does not go to CASTING.
                this.spellToCast = CreateSpell();
                if (this.spellToCast != null)
                {
                    this.anim.SetBool("casted", true);
                    castingState = CastingState.CASTING;
                }
                break;
            case CastingState.NOTCASTING:
                if(Physics2D.OverlapCircle(transform.position, safetyCheckRadius, spellLayer))
                {
                    // A negative product means this wizard's world x scale and the spell's local x
                    // scale have opposite signs, and that triggers the barrier. Only the first
                    // overlapping collider is checked.
                    if(transform.lossyScale.x * Physics2D.OverlapCircle(transform.position, safetyCheckRadius, spellLayer).gameObject.transform.localScale.x < 0)
                    {
                        if(!counterCooldownSpell.CheckIsSpellOnCooldown("MagicBarrier")) {
                            spellBook.PrepareSpell("MagicBarrier", this.wizard);
                            this.anim.SetTrigger("MagicBarierBlock");
                            // The dictionary indexer throws KeyNotFoundException if "MagicBarrier"
                            // is not among the wizard's available spells.
                            counterCooldownSpell.CreateSpellOnCooldown("MagicBarrier", this.wizard.GetAvaibleSpells()["MagicBarrier"].spellCooldown);
                        }
                    }
                }
                else
                {
                    // Returns PREPARE with probability 1 minus chanceToPrepareSpell (0.05 with the
                    // default of 0.95); otherwise it returns the state unchanged.
                    CastingState actual = aiController.TryToChangeCastingState(castingState);
                    if (actual != castingState)
                    {
                        this.anim.SetBool("castingState", true);
                        castingState = actual;
                        SwicthIncantationEffect(true);
                    }
                }
                break;
            default:
                Debug.Log("No action for state!");
                break;
            }
        }
    }
    #endregion

    #region animationMethods
    public void ThrowSpell()
    {
        // Set before casting so that the next END tick can proceed.
        allowedToEnd = true;
        anim.SetBool("throw", false);
        anim.SetBool("casted", false);
        spellBook.CastSpell(spellToCast, spellNameToCast, positionInWorld);
    }

    public void DamageWizard(float damage)
    {
        healthBarController.Damage(damage);
    }

    private void SwicthIncantationEffect(bool enable)
    {
        this.incantationeffect.SetActive(enable);
    }
    #endregion

    /// <summary>
    /// Create the new Spell.
    /// </summary>
    private GameObject CreateSpell()
    {
        // GetSpell returns null on a failed roll, and it can also return null when no spell is
        // picked.
        this.spellNameToCast = aiController.GetSpell();
        if (this.spellNameToCast != null && this.wizard.GetAvaibleSpells().ContainsKey(this.spellNameToCast) && !counterCooldownSpell.CheckIsSpellOnCooldown(this.spellNameToCast))
        {
            // The cooldown starts before the spell is prepared.
            counterCooldownSpell.CreateSpellOnCooldown(this.spellNameToCast, this.wizard.GetAvaibleSpells()[this.spellNameToCast].spellCooldown);
            return spellBook.PrepareSpell(this.spellNameToCast, this.wizard);
        }

        // On the failure path the state jumps straight to END with allowedToEnd already true, so
        // END runs on the next tick without a throw.
        counterCooldownSpell.CreateSpellTextFailed();
        allowedToEnd = true;
        Debug.Log("Enemy Casting Failed!!!");
        castingState = CastingState.END;
        return null;
    }


    /// <summary>
    /// Setter for Wizard.
    /// </summary>
    /// <param name="wizard">
    /// A <see cref="Wizard"/>
    /// </param>
    public void SetWizard(Wizard wizard)
    {
        this.wizard = wizard;
    }

    /// <summary>
    /// Getter for Wizard.
    /// </summary>
    /// <returns>
    /// A <see cref="Wizard"/>
    /// </returns>
    public Wizard GetWizard()
    {
        return this.wizard;
    }

    private void Flip()
    {
        // note direction of Wizard
        wizard.SetFacingRight(!wizard.IsFacingRight());
        // flip sprite
        Vector3 scale = transform.localScale;
        // Negates the x scale sign, which the facing check in NOTCASTING reads through lossyScale.
        scale.x *= -1;
        transform.localScale = scale;
    }
}
