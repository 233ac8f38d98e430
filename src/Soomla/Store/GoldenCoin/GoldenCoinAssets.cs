using UnityEngine;
using Soomla.Store;

namespace Soomla.Store.GoldenCoin
{
	public class GoldenCoinAssets : IStoreAssets {
		/**CURRENCIES**/
		/*GOLDEN COIN*/
		public const string GOLDEN_COIN_ITEM_ID = "currency_golden_coin";
		/// <summary>
		/// This id must equal GOLDEN_COIN_ITEM_ID and the currency id given to every pack below, or
		/// packs credit an unknown currency.
		/// </summary>
		public static VirtualCurrency GOLDEN_COIN_CURRENCY = new VirtualCurrency(
			"Golden Coin",
			"Coin that u can buy item",
			"currency_golden_coin"
		);

	//PACK id	
		public const string TENCOIN_PACK_PRODUCT_ID = "10_coin_pack";
		/// <summary>
		/// Each product id is repeated as the pack id and the market id below; all three copies
		/// must stay equal.
		/// </summary>
		public const string FIFTYCOIN_PACK_PRODUCT_ID = "50_coin_pack";
		public const string TWOHUNDCOIN_PACK_PRODUCT_ID = "200_coin_pack";
		public const string FIVEHUNDCOIN_PACK_PRODUCT_ID = "500_coin_pack";
		
	//PACK DEFINITION
		public static VirtualCurrencyPack TENCOIN_PACK = new VirtualCurrencyPack(
			"10 Golden Coin", 										// item definition name
			"Test refund of an item",                              // item definition description
			"10_coin_pack",                          				// id: must be unique!!!
			10,  													// number of currencies in the pack
			"currency_golden_coin", // the currency associated with this pack
			new PurchaseWithMarket("10_coin_pack", 0.99));			// purchase with market item

		/// <summary>
		/// Each pack pairs a coin amount with a market price, e.g. 50 coins for 1.99.
		/// </summary>
		public static VirtualCurrencyPack FIFTYCOIN_PACK = new VirtualCurrencyPack(
			"50 Golden Coin", 														// item definition name
			"Test cancellation of an item",                      // item definition description
			"50_coin_pack",                          				// id: must be unique!!!
			50,  													// number of currencies in the pack
			"currency_golden_coin", // the currency associated with this pack
			new PurchaseWithMarket("50_coin_pack", 1.99));			// purchase with market item
		
		public static VirtualCurrencyPack TWOHUNDCOIN_PACK = new VirtualCurrencyPack(
			"200 Golden Coin", 										// item definition name
			"Test purchase of an item",                              // item definition description
			"200_coin_pack",                          				// id: must be unique!!!
			200,  													// number of currencies in the pack
			"currency_golden_coin", // the currency associated with this pack
			new PurchaseWithMarket("200_coin_pack", 4.99));			// purchase with market item

		public static VirtualCurrencyPack FIVEHUNDREDCOIN_PACK = new VirtualCurrencyPack(
			"500 Golden Coins", 														// item definition name
			"Test item unavailable",                      // item definition description
			"500_coin_pack",                          				// id: must be unique!!!
			500,  													// number of currencies in the pack
			"currency_golden_coin", // the currency associated with this pack
			new PurchaseWithMarket("500_coin_pack", 9.99));	// purchase with market item
		//----------------------------------------------------------------------------------------------
		
		public int GetVersion() {
			// SOOMLA compares this number with stored metadata; raise it when the asset
			// definitions change.
			return 0;
		}

		public VirtualCurrency[] GetCurrencies() {
			return new VirtualCurrency[]{GOLDEN_COIN_CURRENCY};
		}
		
		public VirtualGood[] GetGoods() {
			// No virtual goods are sold; coins are the only thing bought.
			return new VirtualGood[]{};
		}
		
		public VirtualCurrencyPack[] GetCurrencyPacks() {
			// Only packs listed here are known to StoreInfo, so StoreController can only buy these
			// four.
			return new VirtualCurrencyPack[] {TENCOIN_PACK,FIFTYCOIN_PACK,TWOHUNDCOIN_PACK,FIVEHUNDREDCOIN_PACK};
		}
		
		public VirtualCategory[] GetCategories() {
			// Empty arrays rather than null are returned for unused kinds.
			return new VirtualCategory[] {};
		}
	}
}
