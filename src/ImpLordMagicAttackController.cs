/*
 * Handles a projectile that damages what it hits first. On collision it stops, damages the target
 * by name, removes its collider so no later hit registers, shows the explosion and sound, and is
 * destroyed two seconds later. UpgradeAttack adds 5 damage per call, so two calls give 20.
 */
using UnityEngine;
using System.Linq;
using System;

public class ImpLordMagicAttackController : MonoBehaviour {

	private const string spellName = "ImpLordMagicAttack";
	public bool playerSpellSpawn;
	public GameObject ExplosionEffect;
	public GameObject FloatingPointsPrefab;
	
	private float spellDamage = 10f;
	private float upgradeSpellDamage = 5f;
	
	private AudioController audioController;
	
	// Use this for initialization
	void Start () {
		audioController = GetComponent<AudioController> ();
		// Renaming drops the "(Clone)" suffix, so the clone branch of the name checks here and in
		// other spells never matches this projectile.
		name = spellName;
	}

	void OnCollisionEnter2D (Collision2D col){
		rigidbody2D.isKinematic = true;
		DamageCollidedObject (col);
		Destroy (gameObject.collider2D);
		ExplosionEffect.SetActive (true);
		audioController.PlayAudio (1);
		Destroy (gameObject, 2f);
	}

	private void DamageCollidedObject(Collision2D col){
		GameObject collidedGameObject = col.gameObject;
		if (collidedGameObject.name.StartsWith ("wizardEnemy")) {
			collidedGameObject.GetComponent<WizardEnemyController> ().DamageWizard (spellDamage);
			// Floating points use the first contact point and appear for enemies, towers and
			// spells, but not for the player wizard.
			InitFloatingPoints(col.contacts[0].point);
		} else if (collidedGameObject.name.StartsWith ("wizardPlayer")) {
			collidedGameObject.GetComponent<WizardPlayerController> ().DamageWizard (spellDamage);
		} else if (collidedGameObject.name.StartsWith ("TowerWizard")) {
			collidedGameObject.GetComponent<TowerController> ().DamageTowerWizard (spellDamage);
			InitFloatingPoints(col.contacts[0].point);
		} else if (collidedGameObject.name.Contains ("(Clone)")) {
			SpellController controllerSpell = (SpellController) collidedGameObject.GetComponent(collidedGameObject.name.Replace("(Clone)", "Controller"));
			controllerSpell.Damage (spellDamage);
			InitFloatingPoints(col.contacts[0].point);
		}
	}
	
	private void InitFloatingPoints(Vector2 position){
		if (playerSpellSpawn) {
			GameObject floatingPoints = (GameObject)Instantiate(FloatingPointsPrefab, position, Quaternion.identity);
			floatingPoints.GetComponent<FloatingPointsController>().SetProperPointsToAdd(spellDamage);
		}
	}

	public void UpgradeAttack(){
		spellDamage += upgradeSpellDamage;
	}
}
