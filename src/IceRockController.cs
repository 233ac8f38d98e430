/*
 * Handles a thrown ice rock. prepareSpell spawns it beside the wizard and scales up its force and
 * size by level, and cast turns physics on and pushes it toward the touch point. On contact it
 * freezes, swaps the crystal for explosion particles, damages everything within the radius by
 * name, and destroys itself after a delay. An animation event routed through IceRocEventHandler
 * calls SetUpCrystal to show the crystal.
 */
using UnityEngine;
using System.Collections.Generic;

public class IceRockController : MonoBehaviour, SpellController {

	private const string spellName = "IceRock";
	public GameObject FloatingPoints;
	public GameObject IceExplodeParticles;
	public GameObject Crystal;
	private int spellLevel;
	/// <summary>
	/// The list lives as long as the rock, so collisions during the destroy delay never damage the
	/// same object twice.
	/// </summary>
	private List<GameObject> gameObjectsInAreaAlreadyDamaged;
	private AudioController audioController;
	
	private float spellStartForce = 1400f;
	private float spellScaleUpgradePerLevel = 0.25f;
	private float spellUpgradeForce = 800f;
	private float spellDamage = 50f;
	private float radiusOfEffect = 3.5f;
	private float shiftSpellFromWizardPosition = 2f;
	private float timeOfDestroyEffect = 3f;
	
	// Use this for initialization
	void Start () {
		audioController = GetComponent<AudioController> ();
		gameObjectsInAreaAlreadyDamaged = new List<GameObject> ();
	}

	/// <summary>
	/// Every collision runs this again, because the rock is destroyed only after
	/// timeOfDestroyEffect seconds.
	/// </summary>
	void OnCollisionEnter2D (Collision2D col){
		audioController.AudioToPlay [1].Stop ();
		rigidbody2D.isKinematic = true;
		Crystal.SetActive (false);
		IceExplodeParticles.SetActive (true);
		DamageObjectsInArea ();
		Destroy (gameObject, timeOfDestroyEffect);
	}

	public void SetUpCrystal(){
		Crystal.SetActive (true);
		Crystal.GetComponent<MeshRenderer> ().sortingLayerName = "UserLayer";
		Crystal.GetComponent<MeshRenderer> ().sortingOrder = 6;
	}

	private void DamageObjectsInArea(){
		Collider2D[] collidersInRange = Physics2D.OverlapCircleAll (transform.position, radiusOfEffect);
		for (int i=0; i<collidersInRange.Length; i++) {
			// Points spawn once per explosion, at the rock's local position, and only when at
			// least one collider is in range.
			if (i == 0) {
				InitFloatingPoints (transform.localPosition);
			}
			GameObject collidedGameObject = collidersInRange[i].gameObject;
			if (!gameObjectsInAreaAlreadyDamaged.Contains(collidedGameObject)){
				DamageCollidedObject(collidedGameObject);
				gameObjectsInAreaAlreadyDamaged.Add(collidedGameObject);
			}
		}
	}

	private void InitFloatingPoints(Vector2 position){
		// Only rocks with positive x scale, meaning cast while facing right, spawn points, and the
		// points show spellDamage once however many objects are hit.
		if (transform.localScale.x > 0) {
			GameObject floatingPoints = (GameObject)Instantiate(FloatingPoints, position, Quaternion.identity);
			floatingPoints.GetComponent<FloatingPointsController>().SetProperPointsToAdd(spellDamage);
		} 
	}

	private void DamageCollidedObject(GameObject collidedGameObject){
		// The tests run in order and the first match wins, so a name that contains "(Clone)" and
		// also starts with "Shattred" takes the clone branch.
		if (collidedGameObject.name.StartsWith ("wizardEnemy")) {
			collidedGameObject.GetComponent<WizardEnemyController> ().DamageWizard (spellDamage);
		} else if (collidedGameObject.name.StartsWith ("wizardPlayer")) {
			collidedGameObject.GetComponent<WizardPlayerController> ().DamageWizard (spellDamage);
		} else if (collidedGameObject.name.StartsWith ("TowerWizard")) {
			collidedGameObject.GetComponent<TowerController> ().DamageTowerWizard (spellDamage);
		} else if (collidedGameObject.name.Contains ("(Clone)")) {
			// The component is looked up by name, so "IceRock(Clone)" resolves to
			// "IceRockController", and the cast expects that component to implement
			// SpellController.
			SpellController controllerSpell = (SpellController) collidedGameObject.GetComponent(collidedGameObject.name.Replace("(Clone)", "Controller"));
			controllerSpell.Damage (spellDamage);
		} else if (collidedGameObject.name.StartsWith ("Shattred")) {
			ShatteredObjectController shattred = collidedGameObject.GetComponent<ShatteredObjectController> ();
			shattred.ShatterObject (transform.lossyScale.x > 0);
		}
	}

	public void cast (Vector3 touchPositionInWorld)
	{
		rigidbody2D.isKinematic = false;
		float startForceX = touchPositionInWorld.x - transform.position.x;
		float startForeY = touchPositionInWorld.y - transform.position.y;
		
		// sinus and cosinus are the y and x parts of a force of size spellStartForce aimed at the
		// touch point. For dx=3, dy=4 and a force of 1400 they are 1120 and 840, and the next line
		// restores the signs of dx and dy.
		float sinus = Mathf.Sqrt (spellStartForce * spellStartForce * startForeY * startForeY / (startForeY * startForeY + startForceX * startForceX));
		float cosinus = Mathf.Sqrt (spellStartForce * spellStartForce - sinus * sinus);

		rigidbody2D.AddForce (new Vector2 ((startForceX < 0 ? -1 : 1)*cosinus, (startForeY < 0 ? -1 : 1)*sinus));
		audioController.PlayAudio (2);
		
		Debug.Log ("Heavy ice is bad for our allies");
	}

	public GameObject prepareSpell (GameObject gameObjectSpell, Wizard wizard)
	{
		int moveSpellDirection = 1;
		if (!wizard.IsFacingRight ()) {
			moveSpellDirection = -1;
		}
		
		GameObject spellInstance = (GameObject)Instantiate (gameObjectSpell, new Vector3 (wizard.GetPosition ().x + moveSpellDirection * shiftSpellFromWizardPosition, wizard.GetPosition ().y, wizard.GetPosition ().z), Quaternion.identity);
		spellInstance.GetComponent<IceRockController> ().SetSpellLevel (wizard.GetAvaibleSpells () [spellName].spellLevel);

		// The upgrades run before the left-facing flip, so the scale grows from its positive size
		// and x is negated afterward.
		spellInstance.GetComponent<IceRockController> ().SetSpellUpgradeToCast ();
		if (moveSpellDirection != 1) {
			Vector3 theScale = spellInstance.transform.localScale;
			theScale.x *= moveSpellDirection;
			spellInstance.transform.localScale = theScale;
		}
		return spellInstance;
	}

	public void SetSpellLevel(int spellLevel){
		this.spellLevel = spellLevel;
	}

	public int GetSpellLevel(){
		return spellLevel;
	}

	private void SetSpellUpgradeToCast(){
		// Level 2 applies one upgrade and level 3 applies two. Level 3 gives a force of
		// 1400+2*800=3000 and adds 0.5 to both x and y scale; other levels keep the base values.
		if (spellLevel == 2 || spellLevel == 3) {
			upgradeSpell();
		}
		if(spellLevel == 3){
			upgradeSpell();
		}
	}
	
	private void upgradeSpell(){
		spellStartForce += spellUpgradeForce;
		Vector3 theScale = transform.localScale;
		int UpgradeDirection = transform.localScale.x > 0 ?  1 : -1;
		theScale.x += UpgradeDirection * spellScaleUpgradePerLevel;
		theScale.y += UpgradeDirection * spellScaleUpgradePerLevel;
		transform.localScale = theScale;
	}

	public void DestroySpellContainer(){
		Destroy (gameObject);
	}

	public void Damage(float amountOfDamage){}
}
