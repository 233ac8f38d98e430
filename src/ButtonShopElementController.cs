/*
 * Drives one button in a chain of shop buttons. Each button can activate the next, hide or reshow
 * it through that button's Animator, and open its own description panel. The buttonPressed flag
 * decides whether HideNextButtonShopElement shows this button's element or hides the next button.
 * The Animator is cached in Start, so Start must run before the hide and show methods are called.
 */
using UnityEngine;

public class ButtonShopElementController: MonoBehaviour
{
	public GameObject NextButtonShopElement;
	public GameObject ShopElement;
	private Animator ButtonShopElementAnimator;
	public string ShopElementName = string.Empty;

	private bool buttonPressed;


	private void Start()
	{
		// The cached Animator belongs to the next button, not to this one.
		ButtonShopElementAnimator = NextButtonShopElement.GetComponent<Animator>();
	}

	public void ShowAllElements()
	{
		// Set first, so this button's own element stays shown and the next one is not hidden.
		buttonPressed = true;
		HideNextButtonShopElement();
	}

	public void ShowElement()
	{
		ElementShopDescriptionController elementShopDescriptionController = ShopElement.GetComponent<ElementShopDescriptionController>();
		ItemController itemController = GetComponent<ItemController>();

		elementShopDescriptionController.ShowDescription(itemController, ShopElementName);
	}

	public void ActivateNextButtonShopElement()
	{
		NextButtonShopElement.SetActive(true);
	}

	public void HideNextButtonShopElement()
	{
		if(!buttonPressed)
			ButtonShopElementAnimator.SetTrigger("Hide");
		// The element is shown after ShowAllElements and hidden after ShowNextButtonShopElement,
		// since it follows the flag.
		ShopElement.SetActive(buttonPressed);
	}

	public void ShowNextButtonShopElement()
	{
		buttonPressed = false;
		// The Show trigger is fired only from the hide state, so an already visible button gets no
		// stray trigger.
		if(ButtonShopElementAnimator.GetCurrentAnimatorStateInfo(0).IsName("ButtonShopElementHide"))
			ButtonShopElementAnimator.SetTrigger("Show");
	}
}
