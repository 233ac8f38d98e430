/*
 * Clears the equipped flag on a fixed set of shop items. The items are looked up by name through
 * GameControl on first use.
 */
using UnityEngine;

public class EquipedItemsController: MonoBehaviour
{

	public string[] ItemsListName;
	private ShopElementData[] ItemsList;

	public void SetAllToUnequiped()
	{
		if(ItemsList == null)
		{
			// The lookup waits until the first call and then keeps its results.
			Initiatlize();
		}
		
		foreach(ShopElementData element in ItemsList)
		{
			// Names that came back null from the lookup are skipped.
			if(element != null)
				element.equipped = false;
		}
	}

	private void Initiatlize()
	{
		ItemsList = new ShopElementData[ItemsListName.Length];
		
		for(int i=0; i<ItemsListName.Length; i++)
		{
			ItemsList[i] = GameControl.instance.FindShopElementData(ItemsListName[i]);
		}
	}

}
