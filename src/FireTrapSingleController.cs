/*
 * Keeps one thrown fire trap burning. About once a second it finds colliders within radius 1 on
 * SpellLayers and damages each object by SpellDamage. After TimeToEnd seconds it stops its
 * particle loop and destroys itself once the particles can finish. Targets are matched by name,
 * and a player's trap shows a score popup and plays a sound at most once per tick.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class FireTrapSingleController : MonoBehaviour {

	private const string spellName = "FireTrapSingle";
			
	public ParticleSystem coreParticleSystem;
		
	public GameObject FloatingPoints;
		
	public LayerMask SpellLayers;
		
	public bool IsPlayerSpell;
		
	private List<GameObject> gameObjectsInAreaAlreadyDamaged;
		
	private float period;
		
	private AudioController audioController;
		
	public float SpellDamage = 10f;
	public float TimeToDealDmg = 1.5f;
		
		
	public float TimeToEnd = 10f;
			
	private float radiusOfEffect = 1f;			
	private float timeInterval = 1f;
			
	// Use this for initialization
	void Start () {
		this.name = spellName;
		gameObjectsInAreaAlreadyDamaged = new List<GameObject>();
		this.audioController = this.GetComponent<AudioController>();
	}
		
	// Update is called once per frame
	void Update () {
		// period keeps counting while timeInterval steps up by one after each hit, so damage
		// happens as period passes 1, 2, 3 and so on. The frame that deals damage adds no time.
		if (this.period > this.timeInterval) {
			this.DamageObjectsInArea();
			this.timeInterval += 1f;
		} else {
			this.period += Time.deltaTime;
		}
			
		// From 10 seconds on this runs every frame, each time scheduling destruction for two
		// seconds after the particle duration.
		if (this.period >= this.TimeToEnd) {
			this.coreParticleSystem.loop = false;
			Destroy(this.gameObject, this.coreParticleSystem.duration+2);
		}
	}
		
	private void DamageObjectsInArea() {
		Collider2D[] collidersInRangeOfAction = Physics2D.OverlapCircleAll(this.transform.position, this.radiusOfEffect, this.SpellLayers);
		bool effectCreated = false;
		for (int iter = 0; iter < collidersInRangeOfAction.Length; iter++) {
			GameObject gameObjectCollider = collidersInRangeOfAction[iter].gameObject;
			// The popup needs a target with a negative world x scale and a trap owned by the
			// player.
			if ((gameObjectCollider.transform.lossyScale.x < 0) && (!effectCreated) && this.IsPlayerSpell){
				this.InitFloatingPoints(this.transform.localPosition);
				this.audioController.PlayAudio(0);
				effectCreated = !effectCreated;
			}
			// Stops an object with several colliders in the circle from being damaged twice in one
			// tick. The list is cleared afterwards, so the next tick hits the object again.
			if (!this.gameObjectsInAreaAlreadyDamaged.Contains(gameObjectCollider)) {
				this.DamageCollidedObject(gameObjectCollider);
				this.gameObjectsInAreaAlreadyDamaged.Add(gameObjectCollider);
			}
		}
			
		this.gameObjectsInAreaAlreadyDamaged.Clear();
	}
	
	private void InitFloatingPoints(Vector2 position){
		if (this.transform.localScale.x > 0){
			GameObject newFloatingPoints = (GameObject) Instantiate(
						this.FloatingPoints, 
						position,
						Quaternion.identity);
			
			newFloatingPoints.GetComponent<FloatingPointsController>().SetProperPointsToAdd(this.SpellDamage);
		}
	}
	
	private void DamageCollidedObject(GameObject collidedGameObject){
		if (collidedGameObject.name.StartsWith("wizardEnemy")){
			collidedGameObject.GetComponent<WizardEnemyController>().DamageWizard(this.SpellDamage);
		} else if (collidedGameObject.name.StartsWith("wizardPlayer")){
			collidedGameObject.GetComponent<WizardPlayerController>().DamageWizard(this.SpellDamage);
		} else if (collidedGameObject.name.StartsWith("TowerWizard")){
			collidedGameObject.GetComponent<TowerController>().DamageTowerWizard(this.SpellDamage);
		} else if (collidedGameObject.name.Contains("(Clone)")) {
			SpellController collidedSpellController = (SpellController)collidedGameObject.GetComponent(collidedGameObject.name.Replace("(Clone)","Controller"));
			collidedSpellController.Damage(this.SpellDamage);
		}
	}
}
