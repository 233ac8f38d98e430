using UnityEngine.UI;
using UnityEngine;

public class ButtonSpellBookController : MonoBehaviour {
	public string spellName;
	public SpellBookController spellBookController;
	public Image SpellImage;

	private Animator buttonSpellBookAnim;
	private bool isSpellAvailable;

	void Start () {
		buttonSpellBookAnim = GetComponent<Animator>();
		// Each button registers with the shared group so SwitchButton can fade down the others.
		ButtonSpellBookGroup.GetInstance().AddButtonSpellBook(this);
		//Find if the player has purchased this spell
		isSpellAvailable = (GameControl.instance.GetSpellData(spellName).spellLevel != 0)? true : false;
		//Buttons gets disabled if the player hasn't the spell
		if(!isSpellAvailable){
			buttonSpellBookAnim.enabled = false;
			GetComponent<Image>().color = new Color32(35,35,35,255);
			SpellImage.color = new Color32(60,60,60,255);
		}
	}
	/*
		Plays animation FadeUp and deactivates the others spell buttons if not for this one
		the action is only valid if the spell is available
	*/
	public void SwitchButton(){

		if(!isSpellAvailable)
			return;

		spellBookController.SetSpellName(spellName);
		buttonSpellBookAnim.SetBool("FadeUp" , true);
		buttonSpellBookAnim.SetBool("FadeDown" , false);
		
		// The other buttons are faded down last, so only this button stays raised.
		ButtonSpellBookGroup.GetInstance().FadeDownAllExceptFor(this);
	}
	
	public Animator GetAnimator(){ return buttonSpellBookAnim;}
}
