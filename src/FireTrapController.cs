/*
 * Places a fire trap spell that moves to the touched point and throws single traps outward.
 * prepareSpell, called on one instance, clones the spell 4 units ahead of the wizard, copies the
 * wizard's level and mirrors the clone when the wizard faces left. cast stores the target and
 * fires the Casted trigger. CastOnTarget and ThrowTraps, which FireTrapAnimatorEventHandler
 * forwards to, do the moving and throwing, and the stored level decides how many traps are thrown.
 */
using UnityEngine;

public class FireTrapController : MonoBehaviour, SpellController {
		
	private const string spellName = "FireTrap";
		
	public GameObject SingleFireTrapPrefab;
		
	public Animator SpellAnimator;
		
	public Vector2 explosionSource;
	public Vector2 explosionForce;
		
	public Transform[] PositionsOfSpawnSingleFireTrap;
		
	private Vector3 touchPositionInWorld;

		
	private int spellLevel = 0;
		
	private AudioController audioController;
		
	private float spellMaximumDistanceToCast = 7;
	private float shiftXSpellFromWizardPosition = 4;
	private float shiftYSpellFromWizardPosition = 0.8f;
		
	void Start () {
		this.audioController = this.GetComponent<AudioController>();
	}
		
	public void CastOnTarget(){
		this.audioController.PlayAudio(1);
		// Only the horizontal distance is limited, to 7 units, while y and z come from the stored
		// touch. Facing right from x = 0 with a touch at x = 10, the distance is 10, so the target
		// moves back by 3 to x = 7.
		float distance = Mathf.Abs(this.touchPositionInWorld.x - this.transform.position.x);
		if (distance > this.spellMaximumDistanceToCast) {
			this.touchPositionInWorld.x -= (this.transform.localScale.x > 0 ? 1 : -1 )*(distance - this.spellMaximumDistanceToCast);
		}
		this.transform.position = this.touchPositionInWorld;
	}
		
	public void ThrowTraps(){
		int iter = 0;
		foreach (Transform position in this.PositionsOfSpawnSingleFireTrap) {
			// Spawns at most spellLevel + 1 traps, one per spawn point in array order; level 2
			// gives 3, capped by the array's length.
			if (iter > this.spellLevel){
				break;
			}
			
			GameObject singleTrapGameObject = (GameObject) Instantiate(this.SingleFireTrapPrefab, 
				position.position, 
				Quaternion.identity);
			singleTrapGameObject.GetComponent<FireTrapSingleController>().IsPlayerSpell = (this.transform.lossyScale.x > 0);
				
				Vector2 positionExplosion = new Vector2(
					position.localPosition.x - this.explosionSource.x,
					position.localPosition.y - this.explosionSource.y);
			
				// Each trap flies away from explosionSource, with the unit direction scaled per
				// axis. A spawn point at (1, 1) from the source with explosionForce (5, 8) gets a
				// velocity of about (3.54, 5.66).
				Vector2 explosionForceVector = positionExplosion.normalized;
				singleTrapGameObject.rigidbody2D.velocity = new Vector2(
					explosionForceVector.x*this.explosionForce.x,
					explosionForceVector.y*this.explosionForce.y);
			
			singleTrapGameObject.transform.parent = null;
			
			iter++;
		}
	}
		
	public void cast(Vector3 touchPositionInWorld){
		this.touchPositionInWorld = touchPositionInWorld;
			
		this.SpellAnimator.SetTrigger("Casted");			
	}
		
	public GameObject prepareSpell(GameObject gameObjectSpell, Wizard wizard) {
		int factor = 1;
		if (wizard.IsFacingRight() == false) {
			factor = -1;
		}
			
		shiftXSpellFromWizardPosition = 4f;
		GameObject spellObject = (GameObject)Instantiate (gameObjectSpell, new Vector3 (
			wizard.GetPosition ().x + factor * this.shiftXSpellFromWizardPosition,
			wizard.GetPosition ().y + this.shiftYSpellFromWizardPosition,
			wizard.GetPosition ().z
		), Quaternion.identity);
			
		spellObject.GetComponent<FireTrapController>().SetSpellLevel(wizard.GetAvaibleSpells()[spellName].spellLevel);
			
		if (factor != 1) {
			Vector3 scaleTemp = spellObject.transform.localScale;
			scaleTemp.x *= factor;
			spellObject.transform.localScale = scaleTemp;
		}
			
		return spellObject;
	}
		
	public void Damage(float amountOfDamage){}
		
	public int GetSpellLevel(){
		return this.spellLevel;
	}
	
	public void SetSpellLevel(int spellLevel){
		this.spellLevel = spellLevel;
	}
		
}
