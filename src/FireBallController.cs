/*
 * Controls one fireball in a group of one to three balls that share a RegisteredFireBalls
 * registry. prepareSpell, called on one instance, clones the first ball beside the wizard and, at
 * level 2 or 3, adds balls below and above it. Each ball gets a position number from 1 to 3, is
 * mirrored for a left-facing wizard and is registered; only the first ball is returned. A ball
 * waits until cast launches it, which the registry must allow. On impact it damages the target,
 * swaps its ball effect for the explosion and is destroyed three seconds later.
 */
using UnityEngine;
using System.Collections.Generic;

public class FireBallController : MonoBehaviour, SpellController {
		
	private const string spellName = "FireBall";
		
	public Animator animatorFireball;
		
	public List<ParticleSystem> listOfEffectsToSortLayer;
		
	public EffectSettings settingsEffect;
		
	public GameObject FloatingPoints;
		
	private int spellLevel;
	/// <summary>
	/// Shared by all balls from one prepareSpell call. It decides whether a ball may launch and is
	/// told when a ball should leave it.
	/// </summary>
	private RegisteredFireBalls registeredFireBalls;
		
		
	private float period;
		
	/// <summary>
	/// Set by cast, after which period grows until it passes timeToRemoveFireBallFromRegister.
	/// </summary>
	private bool allowToCountTime;
		
	private AudioController audioController;
		
	private float spellDamage = 15;
		
	private float spellStartForce = 400;
		
	private float shiftXSpellFromWizardPosition = 2;
	private float shiftNextLevelSpellFromWizardPosition = 1.5f;
	private float shiftYSpellFromWizardPosition = 0.8f;
		
	private float timeToRemoveFireBallFromRegister = 0.3f;
		
	void OnCollisionEnter2D (Collision2D col)
	{		
		this.DamageCollidedObject(col);			

		this.rigidbody2D.isKinematic = true;
		this.gameObject.collider2D.enabled = false;
			
		// Particle systems are recognised by object name. The explosion and its first child are
		// shown on UserLayer at order 6, and the flying ball effect is hidden.
		foreach (ParticleSystem part in listOfEffectsToSortLayer) {		
			if (part.gameObject.name.Equals("Explosion")){
				part.gameObject.SetActive (true);
				part.renderer.sortingLayerName = "UserLayer";
				part.renderer.sortingOrder = 6;
					
				part.gameObject.transform.GetChild(0).particleSystem.renderer.sortingLayerName = "UserLayer";
				part.gameObject.transform.GetChild(0).particleSystem.renderer.sortingOrder = 6;
			} else if (part.gameObject.name.Equals("Ball")){
				part.gameObject.SetActive(false);
			}
		}

		this.audioController.PlayAudio(2);
		Destroy(this.gameObject, 3f);
	}
		
	private void DamageCollidedObject(Collision2D col){
		GameObject gameObjectCollied = col.gameObject;
		if (gameObjectCollied.name.StartsWith("wizardEnemy")){
			gameObjectCollied.GetComponent<WizardEnemyController>().DamageWizard(this.spellDamage);
			this.InitFloatingPoints(col.contacts[0].point);
		} else if (gameObjectCollied.name.StartsWith("wizardPlayer")){
			gameObjectCollied.GetComponent<WizardPlayerController>().DamageWizard(this.spellDamage);
		} else if (gameObjectCollied.name.StartsWith("TowerWizard")){
			gameObjectCollied.GetComponent<TowerController>().DamageTowerWizard(this.spellDamage);
			this.InitFloatingPoints(col.contacts[0].point);
		} else if (gameObjectCollied.name.Contains("(Clone)")) {
			SpellController collidedSpellController = (SpellController)gameObjectCollied.GetComponent(gameObjectCollied.name.Replace("(Clone)","Controller"));
			collidedSpellController.Damage(this.spellDamage);
			this.InitFloatingPoints(col.contacts[0].point);
		}
		
		// Runs after every collision, whether or not the struck object matched one of the
		// branches.
		this.registeredFireBalls.RemoveFireball(this.gameObject);
	}
		
	private void InitFloatingPoints(Vector2 position){
		// Popups appear only for balls with a positive x scale, meaning balls that were not
		// mirrored for a left-facing wizard.
		if (this.transform.localScale.x > 0){
			GameObject newFloatingPoints = (GameObject) Instantiate(
						this.FloatingPoints, 
						position,
						Quaternion.identity);
			
			newFloatingPoints.GetComponent<FloatingPointsController>().SetProperPointsToAdd(this.spellDamage);
		}
	}
		
	void Start () {
		this.audioController = this.GetComponent<AudioController>();	
		foreach (ParticleSystem part in listOfEffectsToSortLayer) {		
			part.renderer.sortingLayerName = "UserLayer";
			part.renderer.sortingOrder = 6;
		}
	}
		
	void Update () {
		if (!this.rigidbody2D.velocity.Equals(Vector2.zero)){
			float angle = Mathf.Atan2(this.rigidbody2D.velocity.x, this.rigidbody2D.velocity.y) * Mathf.Rad2Deg;
			this.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 90 - angle));
		}
			
		// Reacts only to a single touch, in the frame that touch begins. Balls numbered 1 and
		// mirrored balls ignore it. The z of 1 is the distance from the camera used by
		// ScreenToWorldPoint.
		if (Input.touchCount == 1){
			if (Input.GetTouch(0).phase == TouchPhase.Began && this.spellLevel != 1)
			{
				//if wizard is facing right
				if (transform.localScale.x > 0){
					cast(Camera.main.ScreenToWorldPoint(new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 1)));
				}
			}
		}
			
		// Once more than 0.3 seconds have passed since launch, the ball asks the registry to drop
		// it on every later frame, and period stops growing.
		if (this.period > this.timeToRemoveFireBallFromRegister){
			this.registeredFireBalls.RemoveFireball(this.gameObject);
		} else if (this.allowToCountTime){
			this.period += Time.deltaTime;
		}
	}
		
	public void cast (Vector3 touchPositionInWorld) {
		// A ball already in flight, or one the registry refuses, is not launched again.
		if (!this.rigidbody2D.velocity.Equals(Vector2.zero) || !this.registeredFireBalls.CheckIsAllowedToCast(this.gameObject)){
			return;
		}
			
		this.audioController.PlayAudio(0);
			
		this.gameObject.collider2D.enabled = true;
		this.rigidbody2D.isKinematic = false;
			
		this.AddForceVectorToPointedPosition(touchPositionInWorld);		
			
		this.allowToCountTime = true;
			
		Debug.Log("Fire will burn us all");
	}
		
	private void AddForceVectorToPointedPosition(Vector3 touchPositionInWorld){
		float xDif = touchPositionInWorld.x - this.transform.position.x;
		float yDif = touchPositionInWorld.y - this.transform.position.y;
		int signX = (xDif < 0 ? -1 : 1);
		int signY = (yDif < 0 ? -1 : 1);
		// Sets the ball's starting rotation. With xDif 3 and yDif 4 both signs are positive, so
		// the angle is Atan2(4, 3), about 53 degrees, and Update then follows the velocity.
		float angle = Mathf.Atan2 (signX*yDif, signY*xDif) * Mathf.Rad2Deg;
			
		this.transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
		
		// The push has a fixed size and points toward the touch. With force 400, xDif 3 and yDif
		// 4, yForce is 320 and xForce is 240, and the signs are reapplied afterwards.
		float yForce = Mathf.Sqrt(this.spellStartForce*this.spellStartForce*yDif*yDif/(yDif*yDif+xDif*xDif));
		float xForce = Mathf.Sqrt(this.spellStartForce*this.spellStartForce - yForce*yForce);
		rigidbody2D.AddForce(new Vector2(signX*xForce, signY*yForce));
	}
		
	public GameObject prepareSpell(GameObject gameObjectSpell, Wizard wizard) {
		int factor = 1;
		if (wizard.IsFacingRight() == false) {
			factor = -1;
		}
		GameObject fireBallLeftLvlOne = (GameObject)Instantiate (gameObjectSpell, new Vector3 (
				wizard.GetPosition ().x + factor * this.shiftXSpellFromWizardPosition,
				wizard.GetPosition ().y + this.shiftYSpellFromWizardPosition,
				this.transform.position.z
			), Quaternion.identity);
			
			// The wizard's level for this spell decides how many balls are made. Each ball's own
			// spellLevel is then its position number, not this level.
			int spellLevel = wizard.GetAvaibleSpells()[spellName].spellLevel;
			RegisteredFireBalls registeredFireBalls = new RegisteredFireBalls();
			// The registry must be set before SetProperTransformToWizard, which reads it back from
			// the ball to register it.
			fireBallLeftLvlOne.GetComponent<FireBallController>().SetRegisteredFireBalls(registeredFireBalls);
			this.SetProperTransformToWizard(factor, 1, fireBallLeftLvlOne);
			
			if (spellLevel == 3){
				// Level 3 only: a third ball at an x offset of 1.5, placed 2.8 above the wizard
				// because the x shift of 2 is reused vertically.
				GameObject fireBallCenterLvlThree = (GameObject)Instantiate (gameObjectSpell, new Vector3 (
					wizard.GetPosition ().x + factor*this.shiftNextLevelSpellFromWizardPosition,
					wizard.GetPosition ().y + this.shiftYSpellFromWizardPosition + this.shiftXSpellFromWizardPosition,
					this.transform.position.z
				), Quaternion.identity);
				fireBallCenterLvlThree.GetComponent<FireBallController>().SetRegisteredFireBalls(registeredFireBalls);
				this.SetProperTransformToWizard(factor, 3, fireBallCenterLvlThree);
			}
			
			if (spellLevel > 1){
				// Levels 2 and 3: a ball at an x offset of 1.5, placed 1.2 below the wizard (0.8 -
				// 2).
				GameObject fireBallRightLvlTwo = (GameObject)Instantiate (gameObjectSpell, new Vector3 (
				wizard.GetPosition ().x + factor*this.shiftNextLevelSpellFromWizardPosition,
				wizard.GetPosition ().y + this.shiftYSpellFromWizardPosition - this.shiftXSpellFromWizardPosition,
				this.transform.position.z
			), Quaternion.identity);
			fireBallRightLvlTwo.GetComponent<FireBallController>().SetRegisteredFireBalls(registeredFireBalls);
			this.SetProperTransformToWizard(factor, 2, fireBallRightLvlTwo);
			}
			
			
			return fireBallLeftLvlOne;
	}
		
	public void SetProperTransformToWizard(int factor, int spellLevel, GameObject spellObject) {
		spellObject.GetComponent<FireBallController>().SetSpellLevel(spellLevel);
			
		if (factor != 1){
			Vector3 tempScale = spellObject.transform.localScale;
			tempScale.x *= factor;
			spellObject.transform.localScale = tempScale;
		}
			
		spellObject.GetComponent<FireBallController>().GetRegisteredFireBalls().RegisterFireball(spellObject);
	}
		
	public void SetRegisteredFireBalls(RegisteredFireBalls registeredFireBalls){
		this.registeredFireBalls = registeredFireBalls;
	}
		
	public RegisteredFireBalls GetRegisteredFireBalls(){
		return this.registeredFireBalls;
	}
		
	public void SetSpellLevel(int spellLevel){
		this.spellLevel = spellLevel;
	}
		
	public int GetSpellLevel(){
		return this.spellLevel;
	}
		
	public void DestroySpellContainer(){
		Destroy(this.gameObject);
	}
		
	public void Damage(float amountOfDamage){}
}
