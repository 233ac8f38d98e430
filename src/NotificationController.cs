/*
 * Builds a level-up notification that lists every spell whose requiredExperienceToNextLevel array
 * contains the current wizard level. Each match fills the next title slot with the spell name and
 * a copy of the icon named after the spell plus "Icon". Matches beyond the slot count are dropped.
 * With no match at all, the notification destroys itself. The public methods close it through an
 * animator trigger, can freeze time, reset its scale and destroy it.
 */
using UnityEngine;
using UnityEngine.UI;

public class NotificationController : MonoBehaviour {

	public bool PauseOnNotification;

	public RectTransform[] TransformForSpellNotification;
	public GameObject[] SpellsIcons;
	public Text DescriptionText;

	private Animator notificationAnimator;
	private int numberOfSpellNotification;

	// Use this for initialization
	void Start () {
		notificationAnimator = GetComponent<Animator>();
		setupSpellsNotification();
		// The level is appended to whatever text the description already holds.
		DescriptionText.text += GameControl.instance.WizardLevel.ToString ();
	}

	public void SetScaleToOne(){
		transform.localScale = Vector3.one;
	}

	private void setupSpellsNotification(){
		//search all spells that will be unlocked after this levelup
		WizardSpellData[] wizardSpellsData = GameControl.instance.WizardSpellTree;
		int actualLevel = GameControl.instance.WizardLevel;

		foreach(WizardSpellData wizardSpellData in wizardSpellsData){
			// A spell whose array holds the current level at several indexes fills several slots.
			for(int a = 0; a < wizardSpellData.requiredExperienceToNextLevel.Length; a++){
				if(wizardSpellData.requiredExperienceToNextLevel[a] == actualLevel){
					setupSpellNotification(wizardSpellData);
				}
			}
		}

		if (numberOfSpellNotification == 0) {
			Destroy(gameObject);
		}
	}

	private void setupSpellNotification(WizardSpellData spellData){
		if(numberOfSpellNotification < TransformForSpellNotification.Length){
			// Slots are used in array order, so numberOfSpellNotification is both the next free
			// slot and the count of spells shown.
			RectTransform rectTransform_notificationTitle = TransformForSpellNotification[numberOfSpellNotification];
			
			rectTransform_notificationTitle.gameObject.SetActive(true);
			//spell name
			rectTransform_notificationTitle.GetChild(0).GetComponent<Text>().text = spellData.spellName;
			// spellicon
			GameObject spellIcon = findIcon(spellData.spellName + "Icon" );
			
			// When no icon matches the name, the slot shows only the spell name.
			if(spellIcon!= null){
				GameObject createdImage = (GameObject)GameObject.Instantiate(spellIcon);
				Transform iconTransform = createdImage.transform;
				iconTransform.SetParent(rectTransform_notificationTitle);
				iconTransform.localScale = Vector3.one;
				iconTransform.localPosition = Vector3.zero;
			}
			
			numberOfSpellNotification++;
		}
	}

	private GameObject findIcon(string spellIconName){
		foreach(GameObject icon in SpellsIcons){
			if(icon.name.Equals(spellIconName)){
				return icon;
			}
		}
		return null;
	}
	
	public void CloseNotification(){
		notificationAnimator.SetTrigger("CloseTutorial");
	}

	public void PauseGame(){
		if (PauseOnNotification) {
			// Time stays frozen until other code resets Time.timeScale.
			Time.timeScale = 0;
		}
	}
	
	public void DestroGameObject(){
		Destroy(gameObject);
	}
}
