/*
 * Handles a shield spawned on the wizard. prepareSpell sets its duration from the wizard's spell
 * data and then its level, which can enlarge it, extend its duration and raise its defence; cast
 * does nothing. Hits play a wave effect, Damage lowers defence, and Update ends the barrier once
 * duration or defence falls below zero or play is no longer allowed.
 */
using UnityEngine;
using System;

public class MagicBarrierController : MonoBehaviour, SpellController{

	private const string spellName = "MagicBarrier";
	public Animator magicBarierAnimator;
	private int spellLevel;
	private float duration;

	private AudioController audioController;

	private float spellYScaleUpgradePerLevel = 1.5f;
	private float spellXScaleUpgradePerLevel = 0.25f;
	private float spellDurationUpgradePerLevel = 2f;
	private float spellDefensiveUpgradePerLevel = 15f;
	private float defensive = 15f;

	public Vector3 AngleFix;
	public GameObject EffectOnHit;
	public GameObject Shield;
	public float ScaleWave = 0.89f;
	
	/// <summary>
	/// Hit waves use this value minus 1000 as their render queue, 2001 by default.
	/// </summary>
	public int currentQueue = 3001;
	
	void OnCollisionEnter2D(Collision2D col){
		audioController.PlayAudio(0);
		GameObject obj = col.gameObject;
		// Tower wizards still trigger the hit sound but get no wave.
		if(!obj.name.Equals("towerWizardPlayer") && !obj.name.Equals("towerWizardEnemy")){
			magicBarierAnimator.SetBool("collisionEffect", true);
			
			GameObject wave = Instantiate(EffectOnHit) as GameObject;
			Transform wt = wave.transform;
			wt.parent = Shield.renderer.transform;
			wt.localPosition = Vector3.zero;
			wt.localScale = Shield.transform.localScale * ScaleWave;
			// The wave is turned to face the colliding object, and AngleFix is then applied on
			// top.
			wt.LookAt(col.transform.position);
			wt.Rotate(AngleFix);
			wave.renderer.material.renderQueue = currentQueue - 1000;
		}
	}

	// Use this for initialization
	void Start () {
		audioController = GetComponent<AudioController> ();
		Shield.renderer.sortingLayerName = "UserLayer";
		Shield.renderer.sortingOrder = 5;
		EffectOnHit.renderer.sortingLayerName = "UserLayer";
		EffectOnHit.renderer.sortingOrder = 5;
	}
	
	// Update is called once per frame
	void Update () {
		// Both checks are strict, so a defence of exactly 0 keeps the barrier up. Setting duration
		// to 0 stops the countdown below.
		if (duration < 0f || defensive < 0f) {
			magicBarierAnimator.SetBool("endCasting", true);
			collider2D.enabled = false;
			Destroy (gameObject, 1f);
			duration = 0;
		}
		if (duration > 0) {
			duration -= Time.deltaTime;
		}
		// This path leaves the collider enabled.
		if(!GameControl.instance.AllowedToPlay){
			magicBarierAnimator.SetBool("endCasting", true);
			Destroy (gameObject, 1f);
		}
	}

	public void SetDuration(float duration){
		this.duration = duration;
	}

	public void cast (Vector3 touchPositionInWorld)
	{}

	public GameObject prepareSpell (GameObject gameObjectSpell, Wizard wizard)
	{
		int moveSpellDirection = 1;
		if (!wizard.IsFacingRight ()) {
			moveSpellDirection = -1;
		}
		GameObject spellInstance = (GameObject)Instantiate (gameObjectSpell,  new Vector3 (wizard.GetPosition ().x, wizard.GetPosition ().y, transform.position.z), Quaternion.identity);
		// Duration is set before the upgrades, so upgradeSpell adds to it instead of being
		// overwritten.
		spellInstance.GetComponent<MagicBarrierController> ().SetDuration (wizard.GetAvaibleSpells () [spellName].spellEffectOverTime);

		spellInstance.GetComponent<MagicBarrierController> ().SetSpellLevel (wizard.GetAvaibleSpells () [spellName].spellLevel);
		spellInstance.GetComponent<MagicBarrierController> ().SetSpellUpgradeToCast ();
		if (moveSpellDirection != 1) {
			Vector3 theScale = spellInstance.transform.localScale;
			theScale.x *= moveSpellDirection;
			spellInstance.transform.localScale = theScale;
		}
		return spellInstance;
	}

	private void SetSpellUpgradeToCast(){
		// Each upgrade also lowers the barrier by one unit. Level 3 applies two upgrades, giving
		// +4 duration, defence from 15 to 45, +3 y scale and +0.5 x scale.
		if(spellLevel == 2 || spellLevel == 3){
			Vector3 pos = transform.position;
			pos.y--;
			transform.position = pos;
			upgradeSpell();
		}
		if(spellLevel == 3){
			Vector3 pos = transform.position;
			pos.y--;
			transform.position = pos;
			upgradeSpell();
		}
	}
	
	private void upgradeSpell(){
		duration += spellDurationUpgradePerLevel;
		defensive += spellDefensiveUpgradePerLevel;
		Vector3 theScale = transform.localScale;
		theScale.y += spellYScaleUpgradePerLevel;
		theScale.x += spellXScaleUpgradePerLevel;
		transform.localScale = theScale;
	}
	
	public void SetSpellLevel(int spellLevel){
		this.spellLevel = spellLevel;
	}

	public int GetSpellLevel(){
		return spellLevel;
	}

	public void Damage(float amountOfDamage){
		// Example: a level 1 barrier hit for 20 drops from 15 to -5 and ends on the next frame.
		defensive -= amountOfDamage;
	}
}
