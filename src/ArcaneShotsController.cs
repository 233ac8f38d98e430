/*
 * Fires a timed volley of bolts toward a stored touch position. prepareSpell, called on one
 * instance, clones the spell beside a wizard, copies the wizard's level into the clone, mirrors it
 * for a left-facing wizard and then adds the extra shots for that level. cast only stores the
 * target and arms Update, which spawns one bolt each time the timer passes its interval. After the
 * last bolt, Update fires the animator's End trigger. Each bolt gets a little less force than the
 * one before.
 */
using UnityEngine;

public class ArcaneShotsController : MonoBehaviour, SpellController {
		
	private const string spellName = "ArcaneShots";
		
	public Animator SpellAnimator;
		
	public Transform PointToInitShots;
	public GameObject BoltPrefab;
		
	private int spellLevel;
		
	private Vector3 touchPositionInWorld;
		
	private AudioController audioController;

		
	private float shiftXSpellFromWizardPosition = 2;
	private float shiftYSpellFromWizardPosition = 0.8f;
		
	/// <summary>
	/// Update keeps firing while this is zero or more, so the base value of 6 gives 7 bolts, and
	/// the upgrades raise that to 10 or 13.
	/// </summary>
	private int numberOfShots = 6;
	private int numberOfShotsOnUpgrade = 3;
		
	/// <summary>
	/// Lowered by spellFallForce after every bolt, giving pushes of 300, 290, 280 and so on.
	/// </summary>
	private float spellStartForce = 300;
	private float spellFallForce = 10;
		
	private float timeToInitiateBolt = 0.3f;
		
	private bool spellCasted;
	private float period;
		
	void Start () {
		this.audioController = this.GetComponent<AudioController>();
	}
		
	void Update () {
		if (this.spellCasted && this.numberOfShots >= 0) {
			// The frame that fires adds no deltaTime, and period restarts from zero, so bolts come
			// at least 0.3 seconds apart.
			if (period > this.timeToInitiateBolt) {
				this.castPrefab();
				this.numberOfShots--;
				if (this.numberOfShots < 0){
					this.SpellAnimator.SetTrigger("End");
					this.audioController.PlayAudio(1);
				}
				period = 0;
			} else {
				period += Time.deltaTime;
			}
		}
	}
		
	private void castPrefab() {
		GameObject boltGameObject = (GameObject) Instantiate(
				BoltPrefab, this.PointToInitShots.position,
				Quaternion.identity);
		
		if (this.transform.lossyScale.x < 0){
			Vector3 scaleTemp = boltGameObject.transform.localScale;
			scaleTemp.x *= -1;
			boltGameObject.transform.localScale = scaleTemp;
		}
		
		float xDif = this.touchPositionInWorld.x - this.transform.position.x;
		float yDif = this.touchPositionInWorld.y - this.transform.position.y;

		// Splits spellStartForce along the line to the touch point, so the push always has that
		// size. With force 300, xDif 3 and yDif 4, yForce is 240 and xForce is 180, and the signs
		// are put back in AddForce.
		float yForce = Mathf.Sqrt(this.spellStartForce*this.spellStartForce*yDif*yDif/(yDif*yDif+xDif*xDif));
		float xForce = Mathf.Sqrt(this.spellStartForce*this.spellStartForce - yForce*yForce);
		boltGameObject.rigidbody2D.AddForce(new Vector2((xDif < 0 ? -1 : 1)*xForce, (yDif < 0 ? -1 : 1)*yForce));
		boltGameObject.GetComponent<ArcaneSingleShotController>().playerSpellSpawn = (base.transform.localScale.x > 0);
		this.spellStartForce -= this.spellFallForce;
	}
		
	public void cast (Vector3 touchPositionInWorld) {
		this.touchPositionInWorld = touchPositionInWorld;
		this.spellCasted = true;
	}
		
	public GameObject prepareSpell(GameObject gameObjectSpell, Wizard wizard) {
		int factor = 1;
		if (wizard.IsFacingRight() == false) {
			factor = -1;
		}
		GameObject spellObject = (GameObject)Instantiate (gameObjectSpell, new Vector3 (
			wizard.GetPosition ().x + factor * this.shiftXSpellFromWizardPosition,
			wizard.GetPosition ().y + this.shiftYSpellFromWizardPosition,
				wizard.GetPosition ().z
		), Quaternion.identity);
		spellObject.GetComponent<ArcaneShotsController>().SetSpellLevel(wizard.GetAvaibleSpells()[spellName].spellLevel);
		
		if (factor != 1) {
			Vector3 scaleTemp = spellObject.transform.localScale;
			scaleTemp.x *= factor;
			spellObject.transform.localScale = scaleTemp;
		}
		
		// This must come after SetSpellLevel, because the number of added shots depends on the
		// level, and every further call adds the shots again.
		spellObject.GetComponent<ArcaneShotsController>().UpdateArcaneShots();
		
		return spellObject;
	}
		
	public void UpdateArcaneShots(){
		if (this.spellLevel == 2 || this.spellLevel == 3){
			this.upgradeSpell();
		}
		
		if (this.spellLevel == 3){
			this.upgradeSpell();
		}
	}
		
	private void upgradeSpell(){
		this.numberOfShots += this.numberOfShotsOnUpgrade;
	}
		
	public void Damage(float amountOfDamage){}
		
	public int GetSpellLevel(){
		return this.spellLevel;
	}
	
	public void SetSpellLevel(int spellLevel){
		this.spellLevel = spellLevel;
	}
}
