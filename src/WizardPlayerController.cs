/*
 * Runs the player wizard's touch-driven casting cycle. Three fingers start an incantation, a spell
 * recognized by SpellBook is prepared, a one-finger tap picks the target, and ThrowSpell releases
 * it. Update advances castingState every frame. CreateSpell checks the Wizard's available spells
 * and CounterCooldownSpell, and ThrowSpell sets allowedToEnd so that END can reset the cycle.
 * Everything relies on the objects that Start looks up and builds.
 */
using UnityEngine;

/// <summary>
/// Phases of one cast: NOTCASTING, then PREPARE, CASTING, END and back to NOTCASTING. A failed
/// recognition in PREPARE jumps straight to END.
/// </summary>
public enum CastingState{
	NOTCASTING,
	PREPARE,
	CASTING,
	END
}

public class WizardPlayerController : MonoBehaviour {
	
	private BackgroundController blackLayerController;
	private Animator anim;
	private Wizard wizard;
	private SpellBook spellBook;
	private string spellNameToCast;
	private GameObject spellToCast;
	private CounterCooldownSpell counterCooldownSpell;
	private HealthBarController healthBarController;
	public CastingState castingState;
	private Vector3 touchPositionInWorld;
	/// <summary>
	/// Set by ThrowSpell or by a failed recognition; the END state waits for it before resetting.
	/// </summary>
	private bool allowedToEnd;
	private bool grounded;
	private AudioController audioController;
	

	public float jumpForce = 120f;
	public float maxSpeed = 10f;
	public Transform groundCheck;
	private float groundRadius = 0.2f;
	public GameObject[] spellsGameObject;
	public LayerMask whatIsGround;
	public LayerMask spellLayer;
	public GameObject incantationeffect;
	public GameObject buttonMagicBarier;
	public Animator MacinCameraContainer;
	public GameObject FloatingPointsPrefab;

	void Start () {

		GameControl.instance.AllowedToPlay = true;
		anim = GetComponent<Animator>();
		audioController = GetComponent<AudioController> ();
		spellBook = new SpellBook (spellsGameObject);
		blackLayerController = GameObject.Find("BlackLayer").GetComponent<BackgroundController>();
		healthBarController = GetComponent<HealthBarController> ();
	
		wizard = new Wizard ();
		wizard.SetPosition (transform.position);
		wizard.ConfigureSpellForPlayer ();
		wizard.SetFacingRight(transform.localScale.x > 0);
		counterCooldownSpell = GameObject.Find ("PlayerCounterCooldownSpell").GetComponent<CounterCooldownSpell>();
		
	}
	
	void FixedUpdate () {
		
		 // Grounded when any whatIsGround collider lies within 0.2 units of groundCheck.
		 grounded = Physics2D.OverlapCircle (groundCheck.position, groundRadius, whatIsGround);		
		
		anim.SetBool ("Ground", grounded);
	}
	
	void Update () {
		
		if (GameControl.instance.AllowedToPlay == true) {
			switch (castingState) {
			case CastingState.END:
				// The cycle stays in END until allowedToEnd is set. Clearing the registered spell
				// positions means the next incantation starts empty.
				if (allowedToEnd) {
					anim.SetBool ("castingState", false);
					spellNameToCast = null;
					SceneEffectScript.registerSpellPositions.Clear ();
					castingState = CastingState.NOTCASTING;
					allowedToEnd = false;
				}
				break;
			case CastingState.CASTING:
				if (Input.touchCount == 1) {
					if (Input.GetTouch (0).phase == TouchPhase.Began) {
						// A z of 1 gives a world point one unit in front of the main camera;
						// ThrowSpell later uses it as the target.
						touchPositionInWorld = Camera.main.ScreenToWorldPoint (new Vector3 (Input.GetTouch (0).position.x, Input.GetTouch (0).position.y, 1));
						castingState = CastingState.END;
						SwicthIncantationEffect (false);
						anim.SetBool ("throw", true);
					}
				}
				break;
			
			case CastingState.PREPARE:
				spellToCast = CreateSpell ();
				if (spellToCast != null) {
					// Float Random.Range includes both ends, so the sound plays on about 40% of
					// successful preparations.
					float random = Random.Range(0f, 1f);
					if(random > 0.6f){
						audioController.PlayAudio(0);
					}
					castingState = CastingState.CASTING;
					anim.SetBool ("casted", true);
				}
				break;
			case CastingState.NOTCASTING:
				// The barrier button appears only when a spell-layer collider within 15 units has
				// a negative x scale and MagicBarrier is off cooldown.
				if (Physics2D.OverlapCircle (transform.position, 15, spellLayer)) {
					if(Physics2D.OverlapCircle (transform.position, 15, spellLayer).transform.localScale.x < 0 && 
					   !counterCooldownSpell.CheckIsSpellOnCooldown("MagicBarrier")){
						buttonMagicBarier.SetActive(true);
					}
				}
				break;
			default:
				Debug.Log ("No action for state!");
				break;
			}

			// Checked after the switch, so a new cast can begin in the same frame that END returns
			// to NOTCASTING.
			if (Input.touchCount == 3 && castingState == CastingState.NOTCASTING) {
				anim.SetBool ("castingState", true);
				castingState = CastingState.PREPARE;
				SwicthIncantationEffect (true);
			}
		}
	}
	
	/// <summary>
	/// Releases the prepared spell at the stored touch point. Setting allowedToEnd lets END finish
	/// the cycle.
	/// </summary>
	public void ThrowSpell (){
		allowedToEnd = true;
		anim.SetBool ("throw", false);
		anim.SetBool ("casted", false);
		spellBook.CastSpell (spellToCast, spellNameToCast, touchPositionInWorld);

	}
	
	/// <summary>
	/// Starts the barrier's cooldown and hides the button, which only the NOTCASTING check shows
	/// again.
	/// </summary>
	public void CastMagicBarier(){
		anim.SetTrigger ("MagicBarierBlock");
		spellBook.PrepareSpell("MagicBarrier", wizard);
		counterCooldownSpell.CreateSpellOnCooldown ("MagicBarrier", wizard.GetAvaibleSpells () ["MagicBarrier"].spellCooldown);
		buttonMagicBarier.SetActive (false);
		addPointsForCorrectSpell (50);

	}
	
	private void SwicthIncantationEffect(bool enable){
		incantationeffect.SetActive (enable);
	}
	
	public void DamageWizard(float damage){
		MacinCameraContainer.SetTrigger ("Shake");
		healthBarController.Damage (damage);
	}
	
	/// <summary>
	/// Runs on every PREPARE frame. A recognized, available name that is off cooldown starts its
	/// cooldown, awards 100 points and returns the prepared spell. Otherwise it returns null; if a
	/// single touch has ended or been cancelled while the black layer is active, the cast ends as
	/// failed.
	/// </summary>
	private GameObject CreateSpell(){

		spellNameToCast = spellBook.FindSpell ();
		
		if (spellNameToCast != null && wizard.GetAvaibleSpells().ContainsKey(spellNameToCast) &&
		    !counterCooldownSpell.CheckIsSpellOnCooldown (spellNameToCast)) {
			counterCooldownSpell.CreateSpellOnCooldown (spellNameToCast, wizard.GetAvaibleSpells () [spellNameToCast].spellCooldown);
			addPointsForCorrectSpell(100);
			return spellBook.PrepareSpell (spellNameToCast, wizard);
		} else {
			
			if(Input.touchCount == 1){
				if(Input.GetTouch (0).phase == TouchPhase.Canceled || Input.GetTouch (0).phase == TouchPhase.Ended) {
					if(blackLayerController.BlackLayerActive){
						counterCooldownSpell.CreateSpellTextFailed();
						Debug.Log("Spell Casting Failed!!!");
						castingState = CastingState.END;
						allowedToEnd = true;
						SwicthIncantationEffect(false);
					}
				}
			}
		}
		return null;
	}
	
	private void addPointsForCorrectSpell(float pointsToAdd){
		// Spawns a floating score showing pointsToAdd at the wizard's position.
		GameObject clone = (GameObject)Instantiate (FloatingPointsPrefab, transform.position , Quaternion.identity);
		clone.GetComponent<FloatingPointsController>().SetProperPointsToAdd(pointsToAdd);
	}
	
	public void SetWizard(Wizard wizard){
		this.wizard = wizard;
	}
	
	public Wizard GetWizard(){
		return wizard;
	}
	
	/// <summary>
	/// Mirrors the sprite by negating its x scale (1 becomes -1) and keeps the Wizard's facing flag
	/// in step.
	/// </summary>
	private void Flip(){
		wizard.SetFacingRight (!wizard.IsFacingRight());
		Vector3 scale = transform.localScale;
		scale.x *= -1;
		transform.localScale= scale;
	}
}
