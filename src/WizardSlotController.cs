/*
 * Shows one equipment slot's sprite on a wizard. On start, for player slots only, it finds the
 * first equipped shop item among the slot's names and applies that item's sprite and sorting
 * order. ShowItem previews an item without touching the remembered equipped sprite or side, and
 * BackToPreviousItem restores them. Enemy slots skip setup, so spriteRenderer is never assigned
 * for them.
 */
using UnityEngine;

public class WizardSlotController : MonoBehaviour {
	
	// all items in game
	public Sprite[] ItemsSprite;
	public string[] AllPossibleItemsOnSlot;
	public bool IsEnemy;

	private bool isBehindWizard;
	private SpriteRenderer spriteRenderer;
	private Sprite actualEquipedSprite;
	/// <summary>
	/// A higher sorting order draws on top, so an item uses 6 to draw in front and 4 to draw
	/// behind.
	/// </summary>
	private int orderInFrontOfWizard = 6;
	private int orderBehindWizard = 4;
	
	private void Start() {
		if (!IsEnemy) {
			
			// Uses the legacy renderer shortcut, and the cast needs a SpriteRenderer on this
			// object.
			spriteRenderer = (SpriteRenderer)renderer;
			actualEquipedSprite = spriteRenderer.sprite;
			ShopElementData itemToEquip = FindShopElementDataForSlot();
			
			if (itemToEquip != null) {
                EquipItem(itemToEquip);
			}
			else {
                // With no equipped item, the slot is cleared.
                spriteRenderer.sprite = null;
                actualEquipedSprite = null;
			}
		}
	}
	
	// method find shop element in given strings
	private ShopElementData FindShopElementDataForSlot() {
		
		// Returns the first name, in array order, that is found and equipped; any later equipped
		// names are ignored.
		foreach (string name in AllPossibleItemsOnSlot) {
            ShopElementData shopElementData = GameControl.instance.FindShopElementData(name);
            if (shopElementData != null && shopElementData.equipped)
            {
                return shopElementData;
			}
		}
		return null;
	}
	
	// method for equipping new items
	public void EquipItem(ShopElementData itemData) {
		Sprite spriteOfItem = FindSpriteOfItem(itemData.nameOfSpriteShopelement);
		
		// If no sprite matches the name, nothing changes, including the side and sorting order.
		if (spriteOfItem != null) {
			spriteRenderer.sprite = spriteOfItem;
			actualEquipedSprite = spriteOfItem;
			isBehindWizard = itemData.isBehindWizard;
			if (isBehindWizard) {
				spriteRenderer.sortingOrder = orderBehindWizard;
			}
			else {
				spriteRenderer.sortingOrder = orderInFrontOfWizard;
			}
		}
	}
	
	// method for widthraw eqiupped items
	public void UnequipItem() {
		// Clears the sprite but keeps isBehindWizard and the current sorting order.
		spriteRenderer.sprite =	null;
		actualEquipedSprite = null;
	}
	
	// method for hover above items on player in market place
	public void ShowItem(ShopElementData itemData) {
		Sprite spriteOfItem = FindSpriteOfItem(itemData.nameOfSpriteShopelement);
		// This is a preview only. actualEquipedSprite and isBehindWizard are left as they are so
		// BackToPreviousItem can restore them.
		if (spriteOfItem != null) {
            spriteRenderer.sprite = spriteOfItem;
			if (itemData.isBehindWizard) {
				spriteRenderer.sortingOrder = orderBehindWizard;
			}
			else {
				spriteRenderer.sortingOrder = orderInFrontOfWizard;
			}
		}
	}
	
	// method to back to previous items
	public  void BackToPreviousItem() {
		spriteRenderer.sprite = actualEquipedSprite;
		if (isBehindWizard) {
            spriteRenderer.sortingOrder = orderBehindWizard;
		}
		else {
			spriteRenderer.sortingOrder = orderInFrontOfWizard;
		}
	}
	
	// method finds sprite of Iconshopelement
	private Sprite FindSpriteOfItem(string nameOfIconShopelement) {
		foreach(Sprite sprite in ItemsSprite) {
			// Requires an exact match on the sprite asset name, and the first match wins.
			if (sprite.name == nameOfIconShopelement) {
				return sprite;
			}
		}
		return null;
	}
}
