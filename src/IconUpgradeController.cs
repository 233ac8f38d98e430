using UnityEngine;

public class IconUpgradeController : MonoBehaviour {

	public GameObject EffectOnGain;

	public UnityEngine.UI.Text SpellName;

	public int UpgradeLevel;
	public bool OnSceneIcon = false;
	//Sets colour white if the spell has reached this upgrade level
	void Start () {
		// The icon lights up once the stored spell level reaches this icon's UpgradeLevel.
		int wizardSpellLevel = GameControl.instance.GetSpellData(SpellName.text).spellLevel;
		if(UpgradeLevel <= wizardSpellLevel){
			GetComponent<UnityEngine.UI.Image>().color = new Color32(255,255,255,255);
		}
	}
	//Updates colour when user learns new things in run time
	void Update(){
		// Only icons marked OnSceneIcon poll each frame, and the polling stops once the icon
		// lights up.
		if(OnSceneIcon){
			int wizardSpellLevel = GameControl.instance.GetSpellData(SpellName.text).spellLevel;
			if(UpgradeLevel <= wizardSpellLevel){
				GetComponent<UnityEngine.UI.Image>().color = new Color32(255,255,255,255);
				OnSceneIcon = false;
			}
		}
	}
	// If user has upgrades his spells to new level
	public void StartEffectOnGain(int level){
		// Only the icon for exactly the new level plays the gain effect; lower icons are already
		// lit.
		if(level == UpgradeLevel){
			EffectOnGain.SetActive(true);
			GetComponent<UnityEngine.UI.Image>().color = new Color32(255,255,255,255);
		}
	}
}
