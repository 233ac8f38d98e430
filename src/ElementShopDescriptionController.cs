using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Description of the chosen shop item, with its buy, equip and unequip buttons.
/// </summary>
public class ElementShopDescriptionController: MonoBehaviour
{
	public Text ItemName;
	public Text ItemPrice;

	private ItemController itemController;
	private ShopElementData shopElementData;

	public void ShowDescription(ItemController itemController, string shopElementName)
	{
		this.itemController = itemController;
		shopElementData = GameControl.instance.FindShopElementData(shopElementName);
		ItemName.text = shopElementData.nameOfShopElement;
		ItemPrice.text = shopElementData.requiredGold.ToString();
	}

	/// <summary>
	/// Buys an item not bought yet when the wizard has enough gold; otherwise nothing changes.
	/// </summary>
	public void BuyItem()
	{
		if(!shopElementData.bought && GameControl.instance.WizardGold >= shopElementData.requiredGold)
		{
			GameControl.instance.WizardGold -= shopElementData.requiredGold;
			shopElementData.bought = true;
			itemController.EffectOnBuy();
			GameControl.instance.SaveWizardGameData();
		}
	}

	public void EquipItem()
	{
		if(shopElementData.bought)
		{
			itemController.EquipItem();
			GameControl.instance.SaveWizardGameData();
		}
	}

	public void UnequipItem()
	{
		itemController.UnequipUtem();
		GameControl.instance.SaveWizardGameData();
	}
}
