/*
 * Turns a summoned imp into an imp lord. prepareSpell spawns the spell near the wizard with its
 * level, and cast stores the touch point and starts the "Casted" animation, whose event calls
 * CastSpellOnChosenPlace. That method upgrades a summoned imp found around the point and moves the
 * spell object to the chosen spot.
 */
using UnityEngine;

public class ImpLordController : MonoBehaviour, SpellController {
	private const string spellName = "ImpLord";
	public Animator SpellAnimator;
	public ParticleSystem ParticlesEffect;
	public LayerMask ImpSpellLayer;
	
	private int spellLevel;
	private Vector3 placeToCastSpell;

	private AudioController audioController;

	private float shiftXSpellFromWizardPosition = 2f;
	private float shiftYSpellFromWizardPosition = 0.8f;
	private float radiusOfEffect = 2f;

	// Use this for initialization
	void Start () {
		audioController = GetComponent<AudioController> ();
	}

	public void cast (Vector3 touchPositionInWorld)
	{
		// The touch point is stored as given, with no distance limit.
		placeToCastSpell = touchPositionInWorld;
		SpellAnimator.SetTrigger ("Casted");
		audioController.PlayAudio (1);
		Debug.Log ("Imp Lord! Come and destroy my enemies !");
	}

	public void CastSpellOnChosenPlace(){
		Collider2D[] collidersInRange = Physics2D.OverlapCircleAll (placeToCastSpell, radiusOfEffect, ImpSpellLayer);
		foreach (Collider2D colliderInRange in collidersInRange) {
			// Only colliders on ImpSpellLayer with exactly this name count. The first match is
			// upgraded and the loop stops, so at most one imp changes per cast.
			if(colliderInRange.gameObject.name.Equals("SummonImp(Clone)")){
				colliderInRange.gameObject.GetComponent<SummonImpController>().ChangeImpIntoLord(spellLevel);
				placeToCastSpell.x = colliderInRange.gameObject.transform.position.x;
				placeToCastSpell.y = colliderInRange.gameObject.transform.position.y;
				// The effect follows the imp by becoming a child of the imp's fourth child, so the
				// imp needs at least four children.
				transform.SetParent(colliderInRange.gameObject.transform.GetChild(3));
				break;
			}
		}
		// If no imp is found, the spell still moves to the touch point but nothing is upgraded.
		Vector3 castingPos = transform.position;
		castingPos.x = placeToCastSpell.x;
		castingPos.y = placeToCastSpell.y;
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
		spellInstance.GetComponent<ImpLordController> ().SetSpellLevel (wizard.GetAvaibleSpells () [spellName].spellLevel);
		if (moveSpellDirection != 1) {
			Vector3 theScale = spellInstance.transform.localScale;
			theScale.x *= moveSpellDirection;
			spellInstance.transform.localScale = theScale;
		}
		return spellInstance;
	}

	public void Damage(float amountOfDamage){}

	public int GetSpellLevel(){
		return spellLevel;
	}
	public void SetSpellLevel(int spellLevel){
		this.spellLevel = spellLevel;
	}
}
