using UnityEngine;
using System;
using UnityEngine.UI;
using Soomla.Store;

namespace Soomla.Store.GoldenCoin
{
	public class StoreController : MonoBehaviour {

		private Animator storeAnimator;
		
		// Use this for initialization
		void Start () {	
			storeAnimator=GetComponent<Animator>();
			// A store opened while the game is slowed (tales and tutorials use 0.0001) has its
			// animator sped up 10000 times so it still plays at normal speed.
			if (Time.timeScale <1) {
				storeAnimator.speed*=10000f;
			}
			// IMPORTANT:
			// You MUST initialize SoomlaStore before you use it. This is required!
			if (!SoomlaStore.Initialized) {
				// Initialization runs only once per session, so reopening the store reuses the
				// first assets.
				SoomlaStore.Initialize(new GoldenCoinAssets());
			}
			
			// IMPORTANT:
			// You MUST register an event handler to catch the store's events.
			// Do not forget to remove the handler when you are done with the store usage.
			StoreEvents.OnItemPurchased += onItemPurchased;
		}

		void OnDestroy () {
			// Removing the handler keeps a destroyed store from receiving purchases through the
			// static event.
			StoreEvents.OnItemPurchased -= onItemPurchased;
		}
		
		/// <summary>
		/// Unknown pack ids are ignored silently; store exceptions are logged, not rethrown.
		/// </summary>
		public void BuyCoinsOfBag(string currencyPackId) {
			VirtualCurrencyPack currency = getVirtualCurrencyFromTheStore(currencyPackId);
			if (currency != null){
				Debug.Log("SOOMLA/UNITY wants to buy: " + currency.Name);
				try{
					StoreInventory.BuyItem(currency.ItemId);
				}
				catch(Exception e) {
					Debug.LogError("ERROR SOOMLA/UNITY " + e.Message);
				}
			}
		}
		
		private VirtualCurrencyPack getVirtualCurrencyFromTheStore(string goodId)
		{
			// Linear search by item id; null means no pack matches.
			foreach( VirtualCurrencyPack currency in StoreInfo.CurrencyPacks){
				if(currency.ItemId.Equals(goodId)){
					return currency;
				}
			}
			return null;
		}
		

		/// <summary>
		/// Raises the item purchased event.
		/// PurchasableVirtualItem is the Object which stores all relevant infos about the bought item.
		/// Here the coins of the bought pack are added to the wizard's gold.
		/// </summary>
		public void onItemPurchased(PurchasableVirtualItem pvi, string payload)
		{ 
			// The cast assumes every purchasable item is a currency pack, which holds while
			// GetGoods returns none.
			GameControl.instance.WizardGold += ((VirtualCurrencyPack)pvi).CurrencyAmount;
			GameControl.instance.SaveWizardGameData();
			Debug.Log(GameControl.instance.WizardGold);
			// Requires an object named Gold with a Text component in the scene.
			GameObject.Find("Gold").GetComponent<Text>().text=""+GameControl.instance.WizardGold;
		}

		public void CancelStore()
		{
			storeAnimator.SetTrigger("Cancel");
		}

		public void DestroyGameObject()
		{
			Destroy(this.gameObject);
		}
	}
}
