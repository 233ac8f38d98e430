/*
 * Ties a shop button to its ShopElementData. On Start it shows the price or a bought colour, and
 * reapplies a saved equipped state. Equipping moves one shared Equiped marker onto this button,
 * clears the flag across the group, and passes the item to WizardSlotController.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemController: MonoBehaviour
{

	public GameObject EffectOnGain;
	public GameObject Equiped;
	public GameObject PrizeText;
	public WizardSlotController wizardSlotController;
	private EquipedItemsController equipedItemsController;
	private Image ButtonBackgroundImage;
	private ShopElementData shopElementData;

	private void Start()
	{
		ButtonBackgroundImage = GetComponent<Image>();
		// This needs a ButtonShopElementController on the same object, and it uses that
		// controller's ShopElementName.
		shopElementData = GameControl.instance.FindShopElementData(GetComponent<ButtonShopElementController>().ShopElementName);
		equipedItemsController = Equiped.GetComponent<EquipedItemsController>();
		PrizeText.GetComponent<Text>().text = shopElementData.requiredGold.ToString();
		
		if(shopElementData.bought)
		{
			PrizeText.SetActive(false);
			ButtonBackgroundImage.color = new Color32(255, 69, 250, 255);
		}

		if(shopElementData.equipped)
		{
			// This relies on equipedItemsController having been set a few lines above.
			EquipItem();
		}

	}

	public void EffectOnBuy()
	{
		PrizeText.SetActive(false);
		if(EffectOnGain != null)
		{
			// The effect is reset to zero position and unit scale in this button's space after it
			// is parented.
			Transform effect =  ((GameObject)Instantiate(EffectOnGain)).transform;
			effect.SetParent(transform);
			effect.localPosition = Vector3.zero;
			effect.localScale = Vector3.one;
		}
		ButtonBackgroundImage.color = new Color32(255, 69, 250, 255);
	}

	public void EquipItem()
	{

		// There is one marker, so reparenting it moves it away from whichever item held it before.
		Equiped.transform.SetParent(transform);
		Equiped.transform.localPosition = Vector3.zero;
		Equiped.SetActive(true);
		// The group is cleared before this item's flag is set. In the reverse order, this item's
		// flag would also be cleared if it is in the list.
		equipedItemsController.SetAllToUnequiped();
		shopElementData.equipped = true;
		wizardSlotController.EquipItem(shopElementData);
	}

	public void UnequipUtem()
	{
		// This clears the flags of every item in the group, not only this one.
		equipedItemsController.SetAllToUnequiped();
		Equiped.SetActive(false);
		wizardSlotController.UnequipItem();
	}

	public void ShowItem()
	{
		wizardSlotController.ShowItem(shopElementData);
	}

	public void BackToPreviousItem()
	{
		wizardSlotController.BackToPreviousItem();
	}
}
