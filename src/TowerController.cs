/*
 * Runs one tower's damage and destruction visuals and forwards damage to its wizard. Start picks
 * the player or enemy controller by the wizard object's name and splits the 100 defense into
 * thirds. DamageTowerWizard applies each hit, adds burning effects as thresholds are crossed and
 * plays sound 0. After AllowToSpawnExplosion, Update scatters random explosions while play is
 * disallowed, until ShatterTower stops them and breaks the tower apart.
 */
using UnityEngine;
using SpriteShatter;

public class TowerController : MonoBehaviour
{
	private float towerDefense=100;
	public GameObject wizard;
	private WizardPlayerController wizardPlayerController;
	private WizardEnemyController wizardEnemyController;
	public Transform [] pointsOfSpawns;
	public GameObject BurningEffect;
	public GameObject towerDamageEffect;
	private int timesOfSpawnFireEffect = 2;
	private float factorOfSpawn;
	private float radiusOfSpawn=1.5f; 

	public GameObject ExplosionEffect;
	public GameObject ExplosionEffectOnShatterTower;
	private float frequntOfSpawningExplosionEffect=0.95f;
	private bool allowedToSpawnExplosion;
	private float minSizeOfExplosionEffect=3;
	private float maxSizeOfExplosionEffect=5;

	public Shatter TowerShatterController;
	public Shatter[] TowerShatterElements;
	public GameObject TowerBackground;

	private AudioController audioController;

	private int iterationToSpawn=0;
	// Use this for initialization
	void Start ()
	{audioController=GetComponent<AudioController>();
		if (wizard.name.Equals("wizardPlayer"))
		{
			wizardPlayerController=wizard.GetComponent<WizardPlayerController>();			
		}else
		{
					wizardEnemyController=wizard.GetComponent<WizardEnemyController>();			
		}
		// 100 / 3 = 33.3, so burning first starts below 66.7 defense and again below 33.3.
		factorOfSpawn = towerDefense/(timesOfSpawnFireEffect+1);
	}
	
	// Update is called once per frame
	void Update ()
	{
		// This runs every frame, so each spawn point has about a 5% chance per frame of getting an
		// explosion.
		if (!GameControl.instance.AllowedToPlay && allowedToSpawnExplosion){
			spawnExplosion();
		}
	}

	public void AllowToSpawnExplosion()
	{			
		allowedToSpawnExplosion=true;
			audioController.PlayAudio(1);
	}

	private void spawnExplosion()
	{
		foreach (Transform child in pointsOfSpawns) {
			if (Random.Range(0f,1f)>frequntOfSpawningExplosionEffect)
			{
				// Explosions sit 1.5 units from the spawn point at a random angle and are scaled
				// uniformly between 3 and 5 in x and y.
				Vector2 pnt=RandomOnUnitCircle2(radiusOfSpawn);
				GameObject newEffect=Instantiate(ExplosionEffect) as GameObject;
				newEffect.transform.SetParent(child.transform);
				Vector3 temp=newEffect.transform.localPosition;
				temp.x=pnt.x;
				temp.y=pnt.y;
				newEffect.transform.localPosition=temp;
				Vector3 newScale=newEffect.transform.localScale;
				float scale=Random.Range(minSizeOfExplosionEffect,maxSizeOfExplosionEffect);
				newScale.x=scale;
				newScale.y=scale;
				newEffect.transform.localScale=newScale;
			}
		}
	}


	public void DamageTowerWizard(float damage)
	{
		// Hits landing while play is disallowed change nothing, including visuals and sound.
		if (!GameControl.instance.AllowedToPlay)
		{
			return;
		}

		
		if (wizardPlayerController!=null)
		{
			wizardPlayerController.DamageWizard(damage);
		}else if (wizardEnemyController != null){
			
					
			wizardEnemyController.DamageWizard( damage);
		}
		TowerShatterController.shatterPartial();


		GameObject dmgEffect=Instantiate (towerDamageEffect) as GameObject;
		dmgEffect.transform.SetParent(this.transform);
		dmgEffect.transform.localPosition=Vector3.zero;
		Vector3 tmpScaleEffect = dmgEffect.transform.localScale;
		// Only x is forced to 1; y and z keep the prefab's scale.
		tmpScaleEffect.x=1;
		dmgEffect.transform.localScale=tmpScaleEffect;

		towerDefense -= damage;
		

		// The threshold drops by 33.3 with each spawn. From 100, a 40 hit leaves 60, below 66.7,
		// and burns point 0; a second hit leaves 20, below 33.3, and burns point 1. Each call
		// spawns at most one effect, and spawning stops once spawn points run out.
		if ((towerDefense-timesOfSpawnFireEffect*factorOfSpawn)<0 && iterationToSpawn<pointsOfSpawns.Length){
			Transform spawnPoint = pointsOfSpawns[iterationToSpawn]; 
			Vector2 pnt=RandomOnUnitCircle2(radiusOfSpawn);
			GameObject newEffect=Instantiate(BurningEffect) as GameObject;
			newEffect.transform.SetParent(spawnPoint.transform);
			Vector3 temp=newEffect.transform.localPosition;
			temp.x=pnt.x;
			temp.y=pnt.y;
			newEffect.transform.localPosition=temp;

			iterationToSpawn++;
			timesOfSpawnFireEffect-=1;
		}
		audioController.PlayAudio(0);
	}

	public void ShatterTower()
	{
		allowedToSpawnExplosion=false;
		shutdownFireParticles();
		ExplosionEffectOnShatterTower.SetActive(true);
		TowerBackground.SetActive(false);
		TowerShatterController.shatter();
		foreach (Shatter element in TowerShatterElements ) {
			element.shatter();
		}
	}

	private void shutdownFireParticles()
	{
		foreach (Transform parent in pointsOfSpawns) {
			for (int i=0;i<parent.childCount;i++){
				// Only children whose names start with TowerUnderFireEffect are stopped, and each
				// must carry FireTowerParticles.
				if (parent.GetChild(i).name.StartsWith("TowerUnderFireEffect")){
					parent.GetChild(i).gameObject.GetComponent<FireTowerParticles>().EndEffects();//shutdown particle system for smoke
				}
			}
		}
	}

	public Vector2 RandomOnUnitCircle2(float radius) {
		// The sample is normalised onto the circle edge so the point lies exactly radius away; a
		// zero sample stays at the origin.
		Vector2 pnt=Random.insideUnitCircle;

		pnt.Normalize();
		
		pnt*=radius;

		return pnt;
	}

}
