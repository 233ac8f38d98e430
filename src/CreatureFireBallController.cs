/*
 * Drives a creature's fireball. While the ball moves, it turns to face its velocity. On its first
 * collision it switches the animator to its hit state, freezes, damages the struck object by 5 and
 * removes its collider. Targets are recognised by name prefix, and score popups appear only when
 * the owner flag is set. DestroySpellObject removes the ball two seconds after it is called.
 */
using UnityEngine;

public class CreatureFireBallController : MonoBehaviour
{
	private const string nameSpell = "CreatureFireBall";
	
	public GameObject FloatingPointsPrefab;
	
	public bool playerMinionSpawn;
	
	private float spellDamage = 5f;
	
	private Animator creatureFireBallAnim;
	
	void Start () {
		this.creatureFireBallAnim = this.GetComponent<Animator>();
		this.name = CreatureFireBallController.nameSpell;
	}
	
	void OnCollisionEnter2D (Collision2D col)
	{
		this.creatureFireBallAnim.SetBool("isCollided",true);
		this.rigidbody2D.isKinematic = true;
		this.DamageCollidedObject(col);
		Destroy(this.gameObject.collider2D);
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
	}
		
	private void InitFloatingPoints(Vector2 position){
		if (this.playerMinionSpawn){
			GameObject newFloatingPoints = (GameObject) Instantiate(
						this.FloatingPointsPrefab, 
						position,
						Quaternion.identity);
			
			newFloatingPoints.GetComponent<FloatingPointsController>().SetProperPointsToAdd(this.spellDamage);
		}
	}

	void Update () {
		// Skipped when the velocity is zero, where the heading would be undefined, so the ball
		// keeps its last rotation.
		if (!this.rigidbody2D.velocity.Equals(Vector2.zero)){
			// Atan2(x, y) measures clockwise from the +y axis, so 90 - angle is the usual
			// counterclockwise angle from +x. Velocity (1, 0) gives 0 degrees and (0, 1) gives 90.
			float angle = Mathf.Atan2(this.rigidbody2D.velocity.x, this.rigidbody2D.velocity.y) * Mathf.Rad2Deg;
			this.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 90 - angle));
		}		
	}
	
	public void DestroySpellObject(){
		Destroy(this.gameObject, 2f);
	}
}
