/*
 * Runs a summoned stone. prepareSpell spawns it beside the wizard, stores the level and derives
 * the cast range from the distance between the two wizards. cast clamps the touch point to that
 * range and starts the cast animation. SummonStoneOnChosenPlace moves the stone there, and
 * DropTheStone swaps the sprite for shatter pieces and lets physics drop it. Fast collisions
 * damage what was hit in proportion to vertical speed, and hard vertical impacts wear durability
 * down until the stone shatters and is destroyed.
 */
using UnityEngine;
using System;

public class SummonStoneController : MonoBehaviour, SpellController {

    private const string spellName = "SummonStone";
    private const string IS_CASTED = "isCasted";

    public Animator animatorSummonStone;
    public GameObject ShatterElements;

	private AudioController audioController;
	private SpriteShatter.Shatter shatterController;

    private int spellLevel;

    /// <summary>
    /// Number of hard impacts the stone absorbs beyond the first; each upgrade adds one.
    /// </summary>
    private int durability = 3;
    private float spellScaleUpgradePerLevel = 0.25f;
    private float spellMassUpgradePerLevel = 25f;
    private float spellDistanceFactorUpgrade = 0.3f;
    private float spellMaximumDistanceToCast = 10f;
    private float spellDamage = 5f;
    private float tresholdVelocityOfObjectToDamageStone = 3f;
    private float tresholdOfStoneScaleToDestroy = 0.6f;
	private float shiftSpellFromWizardPosition = 2f;

    private Vector3 placeToDropStone = Vector3.zero;

    void OnCollisionEnter2D(Collision2D col)
    {
        if (GetComponent<Rigidbody2D>() != null)
        {
            // The object hit is damaged when speed on either axis exceeds 0.6. Only a vertical
            // speed above 3 also wears the stone down. Example: a vertical speed of -4 deals 5 * 4
            // = 20 damage and costs one durability.
            if ((Mathf.Abs(GetComponent<Rigidbody2D>().velocity.x) > tresholdOfStoneScaleToDestroy
                || Mathf.Abs(GetComponent<Rigidbody2D>().velocity.y) > tresholdOfStoneScaleToDestroy))
            {
                DamageCollidedObject(col.gameObject);
                if (Mathf.Abs(GetComponent<Rigidbody2D>().velocity.y) > tresholdVelocityOfObjectToDamageStone)
                {
                    Damage(col.contacts[0].point);
                    // Avoids restarting the impact sound while it is still playing.
                    if (!audioController.AudioToPlay[2].isPlaying)
                    {
                        audioController.PlayAudio(2);
                    }
                }
            }
        }
    }


    void Start()
    {
        audioController = GetComponent<AudioController>();

		shatterController = animatorSummonStone.GetComponent<SpriteShatter.Shatter> ();
    }

    /// <summary>
    /// Dispatches by object name. For spawned clones, the component is looked up by a type name
    /// built from the object name, for example "SummonImp(Clone)" becomes "SummonImpController".
    /// </summary>
    private void DamageCollidedObject(GameObject collidedGameObject) {
        float damage = spellDamage * Mathf.Abs(GetComponent<Rigidbody2D>().velocity.y);
        if (collidedGameObject.name.StartsWith("wizardEnemy"))
        {
            collidedGameObject.GetComponent<WizardEnemyController>().DamageWizard(damage);
        }
        else if (collidedGameObject.name.StartsWith("wizardPlayer"))
        {
            collidedGameObject.GetComponent<WizardPlayerController>().DamageWizard(damage);
        }
        else if (collidedGameObject.name.StartsWith("TowerWizard"))
        {
            collidedGameObject.GetComponent<TowerController>().DamageTowerWizard(damage);
        }
        else if (collidedGameObject.name.Contains("(Clone)"))
        {
			SpellController spellController = (SpellController)collidedGameObject.GetComponent(collidedGameObject.name.Replace("(Clone)", "Controller"));
            spellController.Damage(damage);
        }
    }



    /// <summary>
    /// Each hit shows partial shatter. With the base durability of 3, the fourth hit drops it to
    /// -1, which disables the collider, shatters the sprite, freezes the body and destroys the
    /// object 3 seconds later.
    /// </summary>
    public void Damage(Vector2 collision)
    {
		shatterController.shatterPartial ();

        --durability;
        if (durability < 0)
        {
			GetComponent<Collider2D> ().enabled = false;
			shatterController.shatter ();
			GetComponent<Rigidbody2D>().isKinematic = true;
            Destroy(gameObject, 3.0f);
        }
    }

    public void cast(Vector3 touchPositionInWorld)
    {
        // The drop point is pulled back toward the stone so it lies at most
        // spellMaximumDistanceToCast from the stone in x.
        float d = Mathf.Abs(touchPositionInWorld.x - transform.position.x);
        if (d > spellMaximumDistanceToCast)
        {
            // Example: with the stone at x 0, a touch at x 14 and a range of 10, d is 14 and x is
            // pulled back by 4 to 10.
            touchPositionInWorld.x -= (touchPositionInWorld.x > transform.position.x ? 1 : -1) * (d - spellMaximumDistanceToCast);
        }
        placeToDropStone = touchPositionInWorld;
        animatorSummonStone.SetBool(IS_CASTED, true);
        audioController.PlayAudio(1);
        Debug.Log("HeavyStone has fallen to defeat our enemies");

    }

    /// <summary>
    /// Only x and y move to the drop point; z is kept.
    /// </summary>
    public void SummonStoneOnChosenPlace()
    {
        Vector3 p = transform.position;
        p.x = placeToDropStone.x;
        p.y = placeToDropStone.y;
        transform.position = p;
    }

    public void UpgradeSummonedStone()
    {
        if (spellLevel == 2 || spellLevel == 3)
        {
            upgradeSpell();
        }
        if (spellLevel == 3)
        {
            upgradeSpell();
        }
    }

    /// <summary>
    /// Grows the scale by 0.25 on each axis while keeping the sign of x, adds 25 mass and one
    /// durability.
    /// </summary>
    private void upgradeSpell()
    {
        Vector3 scale = transform.localScale;
        int oposite = (transform.localScale.x > 0 ? 1 : -1);
        scale.x += oposite * spellScaleUpgradePerLevel;
        scale.y += spellScaleUpgradePerLevel;
        transform.localScale = scale;
        GetComponent<Rigidbody2D>().mass += spellMassUpgradePerLevel;
        durability++;
    }

    public void DropTheStone()
    {
		// Hides the animated sprite, shows the shatter pieces and hands the stone to physics so it
		// falls.
		animatorSummonStone.GetComponent<SpriteRenderer> ().enabled = false;
		ShatterElements.SetActive (true);
		GetComponent<Rigidbody2D>().isKinematic = false;
    }

    /// <summary>
    /// Spawns 2 units ahead of the wizard and mirrors the stone for a left-facing wizard; the range
    /// is computed after the level is stored because it depends on it.
    /// </summary>
    public GameObject prepareSpell(GameObject gameObjectSpell, Wizard wizard)
    {
        int oposite = 1;
        if (!wizard.IsFacingRight())
        {
            oposite = -1;
        }
        GameObject spellObject = (GameObject)Instantiate(gameObjectSpell, 
            new Vector3(wizard.GetPosition().x + oposite * shiftSpellFromWizardPosition, wizard.GetPosition().y, transform.position.z), Quaternion.identity);
        spellObject.SetActive(true);
		spellObject.GetComponent<SummonStoneController>().SetSpellLevel(wizard.GetAvaibleSpells()[spellName].spellLevel);
        spellObject.GetComponent<SummonStoneController>().SetSpellMaximumDistanceToCast();

        if (oposite != 1)
        {
            Vector3 localScaleOfSpell = spellObject.transform.localScale;
            localScaleOfSpell.x *= oposite;
            spellObject.transform.localScale = localScaleOfSpell;
        }
        return spellObject;
    }

    public void SetSpellMaximumDistanceToCast()
    {
        if (spellLevel == 2)
        {
            // The factor starts at 0.3, becoming 0.51 at level 2 and 0.81 at level 3. With the
            // wizards 20 apart, the range is 6, 10.2 or 16.2.
            spellDistanceFactorUpgrade = 1.7f * spellDistanceFactorUpgrade;
        }
        if (spellLevel == 3)
        {
            spellDistanceFactorUpgrade = 2.7f * spellDistanceFactorUpgrade;
        }
        spellMaximumDistanceToCast = spellDistanceFactorUpgrade * Mathf.Abs(GameObject.Find("WizardPlayer").transform.position.x - GameObject.Find("WizardEnemy").transform.position.x);
    }

    public void SetSpellLevel(int spellLevel)
    {
        this.spellLevel = spellLevel;
    }

    public int GetSpellLevel()
    {
        return spellLevel;
    }

    public void DestroySpellContainer()
    {
        Destroy(gameObject);
    }

	/// <summary>
	/// Ignores the amount and counts as one hit at the stone's own position.
	/// </summary>
	public void Damage (float amountOfDamage) {
		Damage ((Vector2)transform.position);
	}
}
