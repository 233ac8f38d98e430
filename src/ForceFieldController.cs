/*
 * Places a field that pushes bodies upward near the target. prepareSpell spawns a copy ahead of
 * the wizard, sets its level and enlarges it. cast stores a horizontally limited touch point and
 * starts the "Casted" animation, whose event handler then calls CastSpellOnChosenPlace to move the
 * field there. While it is active, rigidbodies touching its trigger get their vertical speed
 * raised, and Update counts elapsed time until the "EndSpell" trigger is set.
 */
using UnityEngine;

public class ForceFieldController : MonoBehaviour, SpellController {

	private const string spellName = "ForceField";
	public Animator SpellAnimator;

	private int spellLevel;
	private Vector3 placeToCastSpell;

	private AudioController audioController;

	private float force = 3;
	private float maximumVerticalVelocity = 8;
	private float spellMaximumDistanceToCast = 15;
	private float shiftXSpellFromWizardPosition = 4f;
	private float shiftYSpellFromWizardPosition = 0.8f;
	private float spellScaleUpgradePerLevel = 0.25f;
	private float spellTimeToDeactivateUpgradePerLevel = 3f;
	private float timeToDeactivate = 10f;
	private float yCorrectOfPositionInWorld = 1f;
	private float period;
	private bool casted;


	void OnTriggerEnter2D(Collider2D col){
		// Objects whose name starts with the spell name, such as other force fields, are skipped.
		// Entering adds one push of 3 whatever the body's kinematic state or current speed.
		if (col.gameObject.rigidbody2D != null && !col.gameObject.name.StartsWith(spellName)) {
			audioController.PlayAudio(2);
			Vector2 velocity = col.gameObject.rigidbody2D.velocity;
			velocity.y += force;
			col.gameObject.rigidbody2D.velocity = velocity;
		}
	}

	void OnTriggerStay2D(Collider2D col){
		if (col.gameObject.rigidbody2D != null && !col.gameObject.name.StartsWith(spellName)) {
			Vector2 velocity = col.gameObject.rigidbody2D.velocity;
			// Continued contact adds 3 only while upward speed is under 8 and the body is not
			// kinematic, so the pushes stop once speed reaches 8, and one last push can leave it
			// just under 11.
			if(velocity.y < maximumVerticalVelocity && !col.gameObject.rigidbody2D.isKinematic){
				velocity.y += force;
				col.gameObject.rigidbody2D.velocity = velocity;
			}
		}
	}

	// Use this for initialization
	void Start () {
		audioController = GetComponent<AudioController> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (casted) {
			// period grows only while it is under the limit, so once it passes timeToDeactivate
			// the trigger is set again on every frame.
			if (period > timeToDeactivate) {
				SpellAnimator.SetTrigger("EndSpell");
			}else{
				period += Time.deltaTime;
			}
		}
	}

	public void cast (Vector3 touchPositionInWorld)
	{
		float distance = Mathf.Abs(touchPositionInWorld.x - transform.position.x);
		// Example: facing right at x=0 with a touch at x=20, the distance 20 exceeds 15 by 5, so x
		// becomes 15. Facing left (negative scale) with a touch at x=-20 gives -15.
		if (distance > spellMaximumDistanceToCast) {
			touchPositionInWorld.x -= (transform.localScale.x > 0 ? 1 : -1) * (distance - spellMaximumDistanceToCast);
		}
		placeToCastSpell = touchPositionInWorld;
		SpellAnimator.SetTrigger("Casted");
		audioController.PlayAudio (1);
		casted = true;
		Debug.Log ("ForceField! Up my spells");
	}

	public void CastSpellOnChosenPlace(){
		Vector3 castingPos = transform.position;
		castingPos.x = placeToCastSpell.x;
		// Only x and y follow the stored point, with y lifted by 1; z keeps its current value.
		castingPos.y = placeToCastSpell.y + yCorrectOfPositionInWorld;
		transform.position = castingPos;
	}

	public GameObject prepareSpell (GameObject gameObjectSpell, Wizard wizard)
	{
		int moveSpellDirection = 1;
		if (!wizard.IsFacingRight ()) {
			moveSpellDirection = -1;
		}
		Vector3 positionOfSpellObject = new Vector3 (wizard.GetPosition ().x + moveSpellDirection * shiftXSpellFromWizardPosition, wizard.GetPosition ().y + shiftYSpellFromWizardPosition ,transform.position.z);
		GameObject spellInstance = (GameObject)Instantiate (gameObjectSpell, positionOfSpellObject, Quaternion.identity);
		spellInstance.GetComponent<ForceFieldController> ().SetSpellLevel (wizard.GetAvaibleSpells () [spellName].spellLevel);
		// The flip happens before UpgradeForceField, so upgradeSpell sees the negative scale and
		// grows x further in that same direction.
		if (moveSpellDirection != 1) {
			Vector3 theScale = spellInstance.transform.localScale;
			theScale.x *= moveSpellDirection;
			spellInstance.transform.localScale = theScale;
		}
		spellInstance.GetComponent<ForceFieldController> ().UpgradeForceField ();
		return spellInstance;
	}

	public void SetSpellMaximumDistanceToCast(){
	}

	public void UpgradeForceField(){
		if (spellLevel == 2 || spellLevel == 3) {
			upgradeSpell();
		}
		if(spellLevel == 3){
			upgradeSpell();
		}
	}

	private void upgradeSpell(){
		Vector3 theScale = transform.localScale;
		int UpgradeDirection = transform.localScale.x > 0 ?  1 : -1;
		theScale.x += UpgradeDirection * spellScaleUpgradePerLevel;
		transform.localScale = theScale;
		timeToDeactivate += spellTimeToDeactivateUpgradePerLevel;
	}
	
	public void Damage(float amountOfDamage){}

	public int GetSpellLevel(){
		return spellLevel;
	}
	public void SetSpellLevel(int spellLevel){
		this.spellLevel = spellLevel;
	}
}
