/*
 * Keeps health between 0 and 100 and shows it by sliding a mask RectTransform two units per point
 * across a 200-unit bar. Reaching zero sets the dead flag. The next Update while play is allowed
 * then ends the round: it shows the end-game object, records VictoryIfNoHealth as the result,
 * disables play and fires the defeat and win triggers.
 */
using UnityEngine;

public class HealthBarController : MonoBehaviour {

	public TowerController WizardTowerController;
	public GameObject healthDecreaseEffect;
	public GameObject EffectWin;
	public RectTransform healthBarMask;
	public GameObject endGameHandler;
	public bool VictoryIfNoHealth;

	private float lengthOfHealthBar = 200f;
    private bool dead = false;
	private float health = 100;
	private float maximumHealth = 100;

	public Animator wizardWinnerAnimator;
	private Animator wizardDefeatedAnimator;

	void Start(){
		wizardDefeatedAnimator = GetComponent<Animator> ();
	}

	void Update(){
		// Setting AllowedToPlay to false inside this block keeps it from repeating on later
		// frames.
		if (dead && GameControl.instance.AllowedToPlay) {
			if (VictoryIfNoHealth && endGameHandler == null) {
				// When no handler is assigned, a winning death loads the win effect from
				// Resources. It is placed at the Canvas origin at unit scale.
				endGameHandler = (GameObject)Instantiate (Resources.Load ("WinEndGameEffect"));
				endGameHandler.transform.SetParent (GameObject.Find ("Canvas").transform);
				endGameHandler.transform.localPosition = Vector3.zero;
				endGameHandler.transform.localScale = Vector3.one;
			}

            endGameHandler.SetActive(true);

			GameControl.instance.VictoryOfThePlayer = VictoryIfNoHealth;
			GameControl.instance.AllowedToPlay = false;
			
			WizardTowerController.AllowToSpawnExplosion ();

			// player animator
			wizardDefeatedAnimator.SetTrigger ("DeadOfWizard");

			// gui animator
			wizardWinnerAnimator.SetTrigger ("WinOfWizard");

		}
	}

	public void WizardWinEffectActive(){
		EffectWin.SetActive (true);
	}

	public void Damage(float damage){
		if (!dead) {
			// Damage past the remaining health is cut to what is left. For example, 30 damage at
			// 20 health removes only 20, so the mask never moves beyond empty.
			if(health - damage <= 0){
				damage = health;
				dead = true;
			}
			health -= damage;
			Vector3 position = healthBarMask.localPosition;
			position.x -= damage*2;
			healthBarMask.localPosition = position;
			CreateEffectDecrease (damage / maximumHealth);
		}
	}

	public void ShatterTower(){
		WizardTowerController.ShatterTower ();
	}

	private void CreateEffectDecrease(float scale){
		RectTransform effectParticlesTransform  = healthDecreaseEffect.GetComponent<RectTransform>();
		// The effect shifts left by the lost share of the bar and takes that share as its width.
		// For example, 10 damage gives a 20-unit strip.
		effectParticlesTransform.localPosition = new Vector2 (effectParticlesTransform.localPosition.x - lengthOfHealthBar * scale, effectParticlesTransform.localPosition.y);
		effectParticlesTransform.sizeDelta = new Vector2(lengthOfHealthBar * scale,effectParticlesTransform.sizeDelta.y);
		healthDecreaseEffect.GetComponent<Animation> ().Play ("HealthDecrease");
	}

	public void HealWizard(float amountOfHeal){
		health += amountOfHeal;
		// Overheal is taken off the amount. For example, healing 15 at 90 health moves the mask
		// only 10 points, which is 20 units.
		if(health >= maximumHealth){
			amountOfHeal-= (health - maximumHealth);
			health = maximumHealth;
		}

		Vector3 position = healthBarMask.localPosition;

		Debug.Log ("Healed : " + amountOfHeal);

		position.x += amountOfHeal*2;
		healthBarMask.localPosition = position;

		//HealthDecreaseEffect
		RectTransform effectParticlesTransform  = healthDecreaseEffect.GetComponent<RectTransform>();
		effectParticlesTransform.localPosition = new Vector2 (effectParticlesTransform.localPosition.x + lengthOfHealthBar * (amountOfHeal / maximumHealth), effectParticlesTransform.localPosition.y);
	}

	public float GetHealth(){
		return health;
	}

	public bool isDead(){
		return dead;
	}
}
