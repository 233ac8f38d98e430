/*
 * Handles one bolt's hit. On its first collision the bolt freezes, damages what it struck by 7 and
 * removes its collider so that no second hit counts. It then shows the explosion, plays its sound
 * and destroys itself two seconds later. The struck object is identified by its name, and score
 * popups appear only for bolts flagged as the player's.
 */
using UnityEngine;

public class ArcaneSingleShotController : MonoBehaviour
{	
	private const string spellName = "ArcaneSingleShot";
	
	public GameObject ExplosionEffect;
	public GameObject FloatingPointsPrefab;
	
	public Animator SpellAnimator;
	
	public bool playerSpellSpawn;
	
	private AudioController audioController;
	
	private float spellDamage = 7f;
	
	void Start () {
		this.audioController = this.GetComponent<AudioController>();
		// Renaming drops Unity's "(Clone)" suffix, so once Start has run, this bolt is never
		// matched by the "(Clone)" branch of the damage checks.
		this.name = spellName;
	}
	
	void OnCollisionEnter2D (Collision2D col)
	{
		this.rigidbody2D.isKinematic = true;
		this.DamageCollidedObject(col);
		Destroy(this.gameObject.collider2D);
		
		this.ExplosionEffect.SetActive(true);
		this.audioController.PlayAudio(1);
		
		this.SpellAnimator.enabled = false;
		
		Destroy(this.gameObject, 2f);
	}
	
	
	private void DamageCollidedObject(Collision2D col){
		GameObject gameObjectCollied = col.gameObject;
		if (gameObjectCollied.name.StartsWith("wizardEnemy")){
			gameObjectCollied.GetComponent<WizardEnemyController>().DamageWizard(spellDamage);
			this.InitFloatingPoints(col.contacts[0].point);
		} else if (gameObjectCollied.name.StartsWith("wizardPlayer")){
			gameObjectCollied.GetComponent<WizardPlayerController>().DamageWizard(spellDamage);
		} else if (gameObjectCollied.name.StartsWith("TowerWizard")){
			gameObjectCollied.GetComponent<TowerController>().DamageTowerWizard(spellDamage);
			this.InitFloatingPoints(col.contacts[0].point);
		} else if (gameObjectCollied.name.Contains("(Clone)")) {
			SpellController collidedSpellController = (SpellController)gameObjectCollied.GetComponent(gameObjectCollied.name.Replace("(Clone)","Controller"));
			collidedSpellController.Damage(spellDamage);
			this.InitFloatingPoints(col.contacts[0].point);
		}
	}
	
	private void InitFloatingPoints(Vector2 position){
		if (this.playerSpellSpawn){
			GameObject newFloatingPoints = (GameObject) Instantiate(
						this.FloatingPointsPrefab, 
						position,
						Quaternion.identity);
			
			newFloatingPoints.GetComponent<FloatingPointsController>().SetProperPointsToAdd(this.spellDamage);
		}
	}
}
