/*
 * Keeps one shared list of spell book buttons, created on first use, so that raising one button
 * can fade the rest. FadeDownAllExceptFor sets FadeUp off and FadeDown on in every other listed
 * button's Animator. Buttons are added but never removed one at a time, so
 * ClearListButtonSpellBookController has to empty the list before a new set registers, or old
 * buttons stay in it.
 */
using System.Collections.Generic;

/// <summary>
/// The spell book's buttons, so that raising one fades the others down.
/// </summary>
public class ButtonSpellBookGroup {

	private static ButtonSpellBookGroup instance;

	private List<ButtonSpellBookController> buttonsSpellBook = new List<ButtonSpellBookController> ();

	public static ButtonSpellBookGroup GetInstance(){
		if (instance == null) {
			instance = new ButtonSpellBookGroup ();
		}
		return instance;
	}

	public void AddButtonSpellBook(ButtonSpellBookController buttonSpellBook){
		buttonsSpellBook.Add (buttonSpellBook);
	}

	public void FadeDownAllExceptFor(ButtonSpellBookController buttonSpellBook){
		foreach (ButtonSpellBookController element in buttonsSpellBook) {
			// This compares references, so passing null or an unlisted button fades every listed
			// button.
			if (element != buttonSpellBook) {
				element.GetAnimator ().SetBool ("FadeUp", false);
				element.GetAnimator ().SetBool ("FadeDown", true);
			}
		}
	}

	public void ClearListButtonSpellBookController(){
		buttonsSpellBook.Clear ();
	}
}
