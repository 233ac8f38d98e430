using UnityEngine;

public class SpellBookAnimController : MonoBehaviour {
	public Animator SpellBookAnimator;
	/*
		Sets the trigger Close (opens again spell book), and calls the function that 
		cleans up the ButtonSpellBook list of buttons that uses the function SwitchButton
	*/
	public void SpellBookEnd(){
		SpellBookAnimator.SetTrigger("Close");
		ButtonSpellBookGroup.GetInstance().ClearListButtonSpellBookController();
	}
}
