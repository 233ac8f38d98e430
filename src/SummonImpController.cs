/*
 * Drives a summoned imp. prepareSpell, called on a template, spawns the imp beside the casting
 * wizard, sets its facing sign and level upgrades, and looks up both wizards. Update waits out
 * timeToNextAction through AllowedToAction, which also refreshes the ground and trap checks. Then,
 * while grounded, the imp either attacks a spotted enemy, asks the AI controller to clear a
 * spotted trap, takes an imp-lord heal or attack turn, or hops forward. Trigger events forwarded
 * from a child collider set the spotted enemy. EndAttacking, ImpLordAttack and ImpLordHeal spawn
 * the projectile or heal objects. Damage and HealImp keep health and the health bar clip in step.
 */
using UnityEngine;
using System;

public class SummonImpController : MonoBehaviour, SpellController {

	private const string spellName = "SummonImp";

	public LayerMask groundLayer;
	public LayerMask whatIsEnemy;
	public LayerMask whatIsTrap;
	public Transform SpellSpawnPosition;
	public GameObject creatureSpell;
	public EasySprite_Clip healthBar;
    public ImpEventHandler ImpEventHandler;
    public Transform checkTrap;

    public Animator impAnimator;
    public SpriteRenderer spriteRenderer;
    public Transform GroundCheckPosition;

    private int spellLevel;
	private int spellImpLordLevel;
    private bool grounded;
	private bool enemySpotted;
	private bool trapSpotted;
	private bool isImpLord = false;

	public GameObject ImpLordAttackPrefab;
	public GameObject ImpLordHealPrefab;

	public Transform ImpLordScepterPointToInitAttack;

	private HealthBarController friendlyWizardHealth;

	private Vector3 positionOfEnemyWizard;
	private bool impLordAction;

	private float reduceTimeToNextActionUpgrade = 0.75f;
	private float increaseHealthUpgrade = 15f;
	private float maximumHealth = 15f;
	private float creatureFireBallStartForceX = 35f;
	private float creatureFireBallStartForceY = 20f;
	private float startForceInitAttack = 1000f;
	/// <summary>
	/// Update draws a random value in 0..1 and heals only when it exceeds this, so roughly half of
	/// the lord turns are heal candidates.
	/// </summary>
	private float possibilityOfHealAttack = 0.5f;
	/// <summary>
	/// A lord heal is chosen only when the friendly wizard's health is at or below this value.
	/// </summary>
	private float tresholdForHealFriendlyUnit = 70f;

    private GameObject enemy;
    private float speedX = 3.5f;
	private float speedY = 6f;
	private float groundRadius = 0.15f;
	private float period = 0f;
	private float trapCheckRadius = 0.6f;
	/// <summary>
	/// Lowered by 0.75 per upgrade, so the wait between actions is 3s at level 1, 2.25s at level 2
	/// and 1.5s at level 3.
	/// </summary>
	private float timeToNextAction = 3f;
	/// <summary>
	/// Overwritten in Start with maximumHealth, which prepareSpell's upgrades may already have
	/// raised to 30 or 45.
	/// </summary>
	private float health = 15f;
	private float upFactor;
	private float shiftSpellFromWizardPosition = 2f;
    private float shiftYSpellFromWizardPosition = 0.8f;

    private int indexTowerLayer;
	/// <summary>
	/// Set to +1 or -1 by prepareSpell; it must be set before Start, which multiplies the x scale
	/// by it to face the imp.
	/// </summary>
	private int facingFactor;

    void Start()
    {
        health = maximumHealth;
		indexTowerLayer = LayerMask.NameToLayer ("TowerLayer");
        grounded = false;
        enemySpotted = false;
		Vector3 localScale = transform.localScale;
		localScale.x *= facingFactor;
		transform.localScale = localScale;
	}

	/// <summary>
	/// Any object whose name contains "(Clone)" or "TowerWizard" becomes the current enemy; a null
	/// collider clears it.
	/// </summary>
	public void OnTriggerStay2D(Collider2D other)
	{
		if (other == null) {
			enemySpotted = false;
			enemy = null;
			return;
		}
		GameObject otherObject = other.gameObject;
		if (otherObject.name.Contains ("(Clone)") || otherObject.name.Contains ("TowerWizard")) {
			enemySpotted = true;
			enemy = otherObject;
		}
	}

	/// <summary>
	/// Any exit clears the enemy, even that of an unrelated object; a later stay event sets it
	/// again.
	/// </summary>
	public void OnTriggerExit2D(Collider2D other)
	{
		enemySpotted = false;
		enemy = null;
	}

	void Update () {
		// AllowedToAction runs first and resets the timer even when the imp is not grounded, so an
		// airborne imp loses its turn and waits another full interval.
		if (AllowedToAction () && grounded) {
			if (enemySpotted) {
				if (enemy != null) {
					// Vertical aim factor for EndAttacking, which is 1.3 when the enemy's x scale
					// has the same sign as the imp's facing and the enemy is not on the tower
					// layer, otherwise 0 for a flat shot. Example: a vertical force of 20 times
					// 1.3 gives 26.
					upFactor = (facingFactor * enemy.transform.localScale.x > 0 && enemy.layer != indexTowerLayer) ? 1.3f : 0;
				} else {
					upFactor = 0;
				}
				impAnimator.SetTrigger ("IsAttacking");
				return;
			} 
			else if (trapSpotted) {
				// trapSpotted only holds a bool, so the circle is checked again to reach the
				// trap's collider and controller.
				Collider2D checker = Physics2D.OverlapCircle (checkTrap.position, trapCheckRadius, whatIsTrap);
				GameObject trapGameObject = checker.gameObject;
				TrapController trapController = trapGameObject.GetComponent<TrapController> ();
				if (trapController.IsActive () && AIController.GetInstance().IsWizardAllowedToCast(trapController.GetSpellToAvoidTrap())) {
					// Only imps with a negative x scale, the left-facing side, send requests to
					// the AI controller.
					if (transform.localScale.x < 0) {
						AIController.GetInstance ().AddRequest (trapController.GetSpellToAvoidTrap (), trapGameObject.transform.position);
						AIController.GetInstance ().SetAITactics (AITactics.HELP_MINIONS);
					}
					return;
				} else {
					if (transform.localScale.x < 0) {
						AIController.GetInstance ().RemoveRequest (trapGameObject.transform.position);
					}
				}
			}
		    
			// impLordAction is set after each hop, so a lord alternates between hopping and a heal
			// or attack turn.
			if (isImpLord && impLordAction) {
				if (UnityEngine.Random.Range(0f, 1f) > possibilityOfHealAttack && friendlyWizardHealth.GetHealth() <= tresholdForHealFriendlyUnit) {
					impAnimator.SetTrigger ("ImpLordHeal");
				} else {
					impAnimator.SetTrigger ("ImpLordAttack");
				}
				impLordAction = false;
				return;
			}
			
			// Hop toward the facing side; the trigger plays the movement animation.
			GetComponent<Rigidbody2D>().velocity = new Vector2(this.facingFactor * speedX, speedY);
			impAnimator.SetTrigger ("IsMoving");
			impLordAction = true;
			
		}
	}

	/// <summary>
	/// Accumulates frame time, and once period exceeds timeToNextAction it refreshes the ground and
	/// trap flags, resets period and returns true. Example: with 3s at 60 fps, the call returns
	/// true on about every 181st frame.
	/// </summary>
	public bool AllowedToAction() {
		if (period > timeToNextAction) {
			grounded = Physics2D.OverlapCircle(GroundCheckPosition.position, groundRadius, groundLayer);
			trapSpotted = Physics2D.OverlapCircle(checkTrap.position, trapCheckRadius, whatIsTrap);
			period = 0;
			return true;
		}
		period += Time.deltaTime;
        return false;
	}

	public void EndAttacking () {
		GameObject spellObject = (GameObject) Instantiate (creatureSpell, SpellSpawnPosition.position, Quaternion.identity);
		// The minion is marked as the player's when the imp's x scale is positive.
		spellObject.GetComponent<CreatureFireBallController> ().playerMinionSpawn = transform.localScale.x > 0;
		spellObject.GetComponent<Rigidbody2D>().AddForce (new Vector2 (facingFactor * creatureFireBallStartForceX, creatureFireBallStartForceY * upFactor));
		impAnimator.SetBool ("isAttacking", false);
	}

    /// <summary>
    /// Levels 2 and 3 tint the body, and the same color is passed to the event handler so it can
    /// match it.
    /// </summary>
    public void cast(Vector3 touchPositionInWorld)
    {
        impAnimator.SetBool("casted", true);
        if (spellLevel == 2)
        {
            spriteRenderer.color = new Color32(186, 73, 0, 255);
            ImpEventHandler.SetColorBody(spriteRenderer.color);
        }
        if (spellLevel == 3)
        {
            spriteRenderer.color = new Color32(212, 56, 56, 255);
            ImpEventHandler.SetColorBody(spriteRenderer.color);
        }
    }

	public GameObject prepareSpell(GameObject gameObjectSpell, Wizard wizard)
	{
		// Spawns 2 units ahead of the wizard on its facing side and 0.8 units up; left-facing imps
		// are tagged "EnemyImp".
		int oposite = (wizard.IsFacingRight()) ? 1 : -1;
		GameObject spellObject = (GameObject)Instantiate  (gameObjectSpell, new Vector3(wizard.GetPosition().x + oposite*shiftSpellFromWizardPosition, wizard.GetPosition().y + shiftYSpellFromWizardPosition, transform.position.z), Quaternion.identity);
		spellObject.GetComponent<SummonImpController>().facingFactor = oposite;
		spellObject.GetComponent<SummonImpController>().SetSpellLevel(wizard.GetAvaibleSpells()[spellName].spellLevel);
        spellObject.GetComponent<SummonImpController>().SetSpellUpgradeToCast();
		spellObject.GetComponent<SummonImpController>().SetEnemyWizard(wizard);
		if (oposite == -1) {
			spellObject.tag = "EnemyImp";
		}

		return spellObject;
	}

	/// <summary>
	/// Level 2 applies one upgrade, level 3 applies two, and any other level applies none.
	/// </summary>
	private void SetSpellUpgradeToCast()
	{
		if (spellLevel == 2 || spellLevel == 3)
		{
			upgradeSpell ();
		}
		if (spellLevel == 3)
		{
			upgradeSpell ();
		}

	}

	private void upgradeSpell()
	{
		timeToNextAction -= reduceTimeToNextActionUpgrade;
		// Example: a maximum of 15 becomes 30 after one upgrade and 45 after two.
		maximumHealth += increaseHealthUpgrade;

	}

	public void SetSpellLevel(int spellLevel)
	{
		this.spellLevel = spellLevel;
	}

	public int GetSpellLevel()
	{
		return spellLevel;
	}

	/// <summary>
	/// Subtracts the damage and sets the bar clip to the lost share. Example: 5 damage on a full 15
	/// leaves 10, and the clip becomes 1 - 10/15, about 0.33.
	/// </summary>
	public void Damage(float damage)
	{
		if (health < 0)
			return;
		health -= damage;
		if (health <= 0) {
			healthBar._ClipRight = 1f;
			impAnimator.SetTrigger ("dead");
		}
		healthBar._ClipRight = 1 - health / maximumHealth;
	}

	/// <summary>
	/// Adds health, capped at maximumHealth, then updates the bar clip the same way Damage does.
	/// </summary>
	public void HealImp(float amountOfHeal)
	{
		health += amountOfHeal;
		if (health >= maximumHealth) {
			health = maximumHealth;
		}
		healthBar._ClipRight = 1 - health / maximumHealth;
	}

	/// <summary>
	/// A right-facing caster belongs to the player's side, so the target is "wizardEnemy" and the
	/// friend is "wizardPlayer". The target position is captured once, at spawn.
	/// </summary>
	private void SetEnemyWizard(Wizard wizard) {
		if (wizard.IsFacingRight ()) {
			positionOfEnemyWizard = GameObject.Find ("wizardEnemy").transform.position;
			friendlyWizardHealth = GameObject.Find ("wizardPlayer").GetComponent<HealthBarController> ();
		}
		else {
			positionOfEnemyWizard = GameObject.Find ("wizardPlayer").transform.position;
			friendlyWizardHealth = GameObject.Find ("wizardEnemy").GetComponent<HealthBarController> ();
		}
	}

	/// <summary>
	/// Stores the level used by the lord attack and heal, and stops any hop in progress.
	/// </summary>
	public void ChangeImpIntoLord(int spellLevel) {
		spellImpLordLevel = spellLevel;
		isImpLord = true;
		GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
		impAnimator.SetTrigger ("ImpLordChange");
		// Resetting to untagged drops the enemy imp tag, so the AI does not pick a lord again.
		tag = "Untagged";
		MonoBehaviour.print ("Haha - i become an imp lord !");
	}

	public void ImpLordAttack() {
		GameObject spellObject = (GameObject) Instantiate (ImpLordAttackPrefab, ImpLordScepterPointToInitAttack.position, Quaternion.identity);
		ImpLordMagicAttackController scriptAttack = spellObject.GetComponent<ImpLordMagicAttackController> ();

		// Levels 2 and 3 each make exactly one upgrade call.
		if (spellImpLordLevel == 2) {
			scriptAttack.UpgradeAttack ();
		}
		if (spellImpLordLevel == 3) {
			scriptAttack.UpgradeAttack ();
		}
		// lossyScale includes the parents' scale, so the spell is mirrored whenever the imp
		// appears flipped in the world.
		if (transform.lossyScale.x < 0) {
			Vector3 localScaleOfSpell = spellObject.transform.localScale;
			localScaleOfSpell.x *= -1;
			spellObject.transform.localScale = localScaleOfSpell;
		}

		float xChange = positionOfEnemyWizard.x - ImpLordScepterPointToInitAttack.position.x;
		float yChange = positionOfEnemyWizard.y - ImpLordScepterPointToInitAttack.position.y;

		// Splits the force of 1000 along the direction to the stored enemy position, keeping the
		// total magnitude. Example: xChange 3 and yChange 4 give y = 800 and x = 600, and the
		// signs are restored in AddForce.
		float y = (float) Math.Sqrt ((startForceInitAttack * startForceInitAttack * yChange * yChange) / (yChange*yChange + xChange*xChange));
		float x = (float) Math.Sqrt (startForceInitAttack * startForceInitAttack - y*y);

		spellObject.GetComponent<Rigidbody2D>().AddForce (new Vector2 (((xChange < 0) ? -1 : 1) * x, ((yChange < 0) ? -1 : 1) * y));
		spellObject.GetComponent<ImpLordMagicAttackController>().playerSpellSpawn = transform.localScale.x > 0;
	}

	public void ImpLordHeal() {
		// Spawned at the friendly wizard's position, which puts that wizard at the centre of the
		// heal's scan circle.
		GameObject spellObject = (GameObject) Instantiate (ImpLordHealPrefab, friendlyWizardHealth.transform.position, Quaternion.identity);
		ImpLordMagicHealController scriptHeal = spellObject.GetComponent<ImpLordMagicHealController> ();

		if (transform.lossyScale.x < 0) {
			Vector3 localScaleOfSpell = spellObject.transform.localScale;
			localScaleOfSpell.x *= -1;
			spellObject.transform.localScale = localScaleOfSpell;
		}

		// As with the attack, levels 2 and 3 each add one upgrade, raising the heal from 15 to 20.
		if (spellImpLordLevel == 2) {
			scriptHeal.UpgradeHeal ();
		}
		if (spellImpLordLevel == 3) {
			scriptHeal.UpgradeHeal ();
		}
	}

	public bool IsImpLord() {
		return isImpLord;
	}

    public void DestroyObject()
    {
        DestroyObject(this.gameObject);
    }

	/// <summary>
	/// Makes the body respond to physics and shows the health bar.
	/// </summary>
	public void SetKinematic() {
		GetComponent<Rigidbody2D>().isKinematic = false;
		healthBar.gameObject.SetActive (true);
	}

}
