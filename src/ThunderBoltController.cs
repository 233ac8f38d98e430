/*
 * Runs a thunderbolt that chains between targets. prepareSpell spawns it beside the wizard and
 * sets how many hits it may take from the spell level. cast aims a force of fixed magnitude at the
 * touched point. On each collision with a new object, it deals damage, freezes at the contact
 * point and plays its collided animation. JumpToNextGameObject, relayed by
 * ThunderBoltEventHandler, then destroys the bolt or relaunches it at another enemy in range.
 * Update keeps the sprite aligned with its velocity and leaves short-lived electricity effects
 * along the path.
 */
using UnityEngine;

public class ThunderBoltController : MonoBehaviour, SpellController {

	private const string spellName = "ThunderBolt";
    private const string IS_CASTED = "isCasted";
    private const string IS_COLLIDED = "isCollided";
    private const int NO_MORE_OBJECT_TO_JUMP = 0;

    public GameObject FloatingPoints;
    public Animator animatorThunderBolt;
    public GameObject electricityEffect;
    public LayerMask whatIsEnemy;

    private int spellLevel;

    /// <summary>
    /// The object hit last. Repeat collisions with it are ignored, and the next jump skips it.
    /// </summary>
    private GameObject lastGameObjectCollided = null;
    /// <summary>
    /// Time since the last trail effect in Update.
    /// </summary>
    private float period;
    /// <summary>
    /// Hits remaining; it equals the spell level at spawn and drops by one per new collision.
    /// </summary>
    private int objectToJump;
    private AudioController audioController;

    /// <summary>
    /// The layer index is read at Start; Unity forbids NameToLayer during construction.
    /// </summary>
    private int indexOfGroundLayer;

    private float spellDamage = 10f;
    private float spellStartForce = 400f;
    private float periodOfEffect = 0.001f;
    private float radiusOfSearchObject = 5f;
    private float timeOfElectrictyEffect = 0.3f;
    private float shiftSpellFromWizardPosition = 2f;
    private float shiftYSpellFromWizardPosition = 0.8f;

    void Start()
    {
        audioController = GetComponent<AudioController>();
        indexOfGroundLayer = LayerMask.NameToLayer("GroundLayer");
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        // Re-enables collision with the previous target, which a jump had ignored, before
        // recording the new one.
        if (! col.gameObject.Equals(lastGameObjectCollided))
        {
            if (lastGameObjectCollided != null)
            {
                Physics2D.IgnoreCollision(GetComponent<Collider2D>(), lastGameObjectCollided.GetComponent<Collider2D>(), false);
            }
            lastGameObjectCollided = col.gameObject;

            DamageCollidedObject(col);
            PrepareAnimationPhysics(true);
            Destroy(Instantiate(electricityEffect, transform.position, transform.rotation), timeOfElectrictyEffect);
            transform.position = col.contacts[0].point;
            objectToJump--;
            audioController.PlayAudio(1);
        }
    }

    /// <summary>
    /// With true, the body turns kinematic and its colliders turn off, so the bolt stays put while
    /// the collided animation plays; false reverses this for the next jump.
    /// </summary>
    private void PrepareAnimationPhysics(bool change)
    {
        animatorThunderBolt.SetBool(IS_COLLIDED, change);
        GetComponent<Rigidbody2D>().isKinematic = change;
        gameObject.GetComponent<Collider2D>().enabled = !change;
        GetComponent<BoxCollider2D>().enabled = !change;
    }

    /// <summary>
    /// Floating points are spawned for every target except the player wizard.
    /// </summary>
    private void DamageCollidedObject(Collision2D col) {
        GameObject collidedGameObject = col.gameObject;
        if (collidedGameObject.name.StartsWith("wizardEnemy"))
        {
            collidedGameObject.GetComponent<WizardEnemyController>().DamageWizard(spellDamage);
            InitFloatingPoints(col.contacts[0].point);
        }
        else if (collidedGameObject.name.StartsWith("wizardPlayer"))
        {
            collidedGameObject.GetComponent<WizardPlayerController>().DamageWizard(spellDamage);
        }
        else if (collidedGameObject.name.StartsWith("TowerWizard"))
        {
            collidedGameObject.GetComponent<TowerController>().DamageTowerWizard(spellDamage);
            InitFloatingPoints(col.contacts[0].point);
        }
        else if (collidedGameObject.name.Contains("(Clone)"))
        {
			SpellController spellController = (SpellController)collidedGameObject.GetComponent(collidedGameObject.name.Replace("(Clone)", "Controller"));
            spellController.Damage(spellDamage);
            InitFloatingPoints(col.contacts[0].point);
        }
    }

    void Update()
    {
        if (!GetComponent<Rigidbody2D>().velocity.Equals(Vector2.zero))
        {
            // Atan2(x, y) measures from the +y axis, so 90 minus it gives the angle from +x.
            // Example: velocity (0, 5) gives 0, so the rotation is 90 degrees.
            float rotationAngle = Mathf.Atan2(GetComponent<Rigidbody2D>().velocity.x, GetComponent<Rigidbody2D>().velocity.y) * Mathf.Rad2Deg;
            transform.rotation = Quaternion.Euler(new Vector3(0, 0, 90 - rotationAngle));
            // period starts at 0 and one frame's time exceeds 0.001, so an effect is spawned about
            // every other frame.
            if (period > periodOfEffect)
            {
                Destroy(Instantiate(electricityEffect, transform.position, transform.rotation), timeOfElectrictyEffect);
                period = 0;
            }
            else
            {
                period += Time.deltaTime;
            }
        }
    }

    private void InitFloatingPoints(Vector2 position) {
        // Only bolts with a positive x scale, which prepareSpell leaves unflipped for right-facing
        // wizards, award points.
        if (transform.localScale.x > 0)
        {
            GameObject points = (GameObject)Instantiate(FloatingPoints, position, Quaternion.identity);
            points.GetComponent<FloatingPointsController>().SetProperPointsToAdd(spellDamage);
        }
    }

    public void cast(Vector3 touchPositionInWorld)
    {
        animatorThunderBolt.SetBool(IS_CASTED, true);
        gameObject.GetComponent<Collider2D>().enabled = true;

        GetComponent<Rigidbody2D>().isKinematic = false;
        AddForceVectorToPointedPosition(touchPositionInWorld);
        audioController.PlayAudio(0);
        Debug.Log("ThunderBolt! Power of the wind!");
    }

    /// <summary>
    /// Aims the sprite and the force at the target. Example: an offset of (3, 4) gives an angle of
    /// about 53 degrees and a force of (240, 320), with magnitude 400.
    /// </summary>
    private void AddForceVectorToPointedPosition(Vector3 touchPositionInWorld)
    {
        float xChange = touchPositionInWorld.x - transform.position.x;
        float yChange = touchPositionInWorld.y - transform.position.y;

        int xSign = xChange < 0 ? -1 : 1;
        int ySign = yChange < 0 ? -1 : 1;

        float rotationAngle = Mathf.Atan2(xSign * yChange, ySign * xChange) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.Euler(new Vector3(0, 0, rotationAngle));

        float y = Mathf.Sqrt(spellStartForce * spellStartForce * yChange * yChange / (yChange * yChange + xChange * xChange));
        float x = Mathf.Sqrt(spellStartForce * spellStartForce - y * y);
        
        GetComponent<Rigidbody2D>().AddForce(new Vector2(xSign * x, ySign * y));
    }

    public GameObject prepareSpell(GameObject gameObjectSpell, Wizard wizard)
    {
        int oposite = 1;
        if (!wizard.IsFacingRight())
        {
            oposite = -1;
        }
        GameObject spellObject = (GameObject)Instantiate(gameObjectSpell, new Vector3
                 (wizard.GetPosition().x + oposite * shiftSpellFromWizardPosition, wizard.GetPosition().y + shiftYSpellFromWizardPosition, transform.position.z), Quaternion.identity);

        if (oposite != 1)
        {
            Vector3 localScaleOfSpell = spellObject.transform.localScale;
            localScaleOfSpell.x *= oposite;
            spellObject.transform.localScale = localScaleOfSpell;
        }
        // Example: at level 2, the first hit leaves 1 and the jump proceeds; the second hit leaves
        // 0 and the next jump destroys the bolt.
        spellObject.GetComponent<ThunderBoltController>().SetObjectToJump(wizard.GetAvaibleSpells()[spellName].spellLevel);
        return spellObject;
    }

    private void SetObjectToJump(int i)
    {
        objectToJump = i;
    }

    public void JumpToNextGameObject()
    {
        // The bolt also ends if its last hit was on the ground layer.
        if (objectToJump == NO_MORE_OBJECT_TO_JUMP || (lastGameObjectCollided != null && lastGameObjectCollided.layer == indexOfGroundLayer)) {
            Destroy(gameObject);
        }
        else {

            Collider2D[] collidersInRange = Physics2D.OverlapCircleAll(transform.position, radiusOfSearchObject, whatIsEnemy);
            bool isLastObject = true;
            foreach (Collider2D collider in collidersInRange)
            {
                GameObject nextGameObject = collider.gameObject;
                // The first collider in the returned array that is neither the bolt nor the last
                // target is chosen; no distance comparison is made.
                if (!nextGameObject.Equals(gameObject) && !nextGameObject.Equals(lastGameObjectCollided))
                {
                    PrepareAnimationPhysics(false);
                    if (lastGameObjectCollided != null && lastGameObjectCollided.GetComponent<Collider2D>() != null)
                    {
                        Collider2D[] collidersToIgnoreCollision = lastGameObjectCollided.GetComponents<Collider2D>();
                        foreach (Collider2D collider2D in collidersToIgnoreCollision)
                        {
                            // Every collider of the last target is ignored so the relaunched bolt
                            // passes through it; OnCollisionEnter2D restores the collision on the
                            // next new hit.
                            Physics2D.IgnoreCollision(GetComponent<Collider2D>(), collider2D);
                        }
                    }
                    AddForceVectorToPointedPosition(nextGameObject.transform.position);
                    isLastObject = false;
                    break;
                }
            }
            // No other enemy was in range, so the bolt ends.
            if (isLastObject)
            {
                Destroy(gameObject);
            }
        }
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
	/// Hits from other spells leave the bolt unchanged.
	/// </summary>
	public void Damage(float amountOfDamage) {
	}
}
