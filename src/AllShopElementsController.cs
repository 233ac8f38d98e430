/*
 * Switches between a shop sub-panel and the main shop menu. It saves the scroll controller's
 * target when a panel opens and restores it on the way back.
 */
using UnityEngine;

public class AllShopElementsController: MonoBehaviour
{

	public GameObject FirstButtonShopElement;
	public Animator MainShopElementAnimator;
	public TouchHandlerForScrolling TouchScrollController;
	public float ScrollBackValue;
	public GameObject[] AllButtonsContent;




	public void BackToMainShopMenu()
	{
		GetComponent<Animator>().SetTrigger("Back");
		MainShopElementAnimator.SetTrigger("Show");
		// This restores the value saved in ActivateButtonElement, so the main menu reopens at its
		// earlier scroll position.
		TouchScrollController.targetValue = ScrollBackValue;
	}

	public void DeactivateAllContent()
	{
		foreach(GameObject Content in AllButtonsContent)
		{
			Content.SetActive(false);
		}
		// The content children are hidden before the panel itself, so none stay active on the next
		// open.
		gameObject.SetActive(false);
	}

	public void ActivateButtonElement()
	{
		// This must be saved before it is zeroed. Calling this twice without going back would save
		// 0 and lose the real position.
		ScrollBackValue = TouchScrollController.targetValue;
		TouchScrollController.targetValue = 0.0f;
		FirstButtonShopElement.SetActive(true);
	}
}
