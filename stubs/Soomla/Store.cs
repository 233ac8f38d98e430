// Stand-in for the Soomla store plug-in (Soomla.Store), not the billing service: the market always
// answers unpaid, so no purchase happens unless a test's own call makes the next one pay.
using System;
using System.Linq;

namespace Soomla.Store
{
    public interface IStoreAssets
    {
        int GetVersion();
        VirtualCurrency[] GetCurrencies();
        VirtualGood[] GetGoods();
        VirtualCurrencyPack[] GetCurrencyPacks();
        VirtualCategory[] GetCategories();
    }

    public abstract class VirtualItem
    {
        protected VirtualItem(string name, string description, string itemId)
        {
            Name = name;
            Description = description;
            ItemId = itemId;
        }

        public string Name { get; }
        public string Description { get; }
        public string ItemId { get; }
    }

    public class VirtualCurrency : VirtualItem
    {
        public VirtualCurrency(string name, string description, string itemId) : base(name, description, itemId) { }
    }

    public abstract class PurchaseType { }

    public class PurchaseWithMarket : PurchaseType
    {
        public PurchaseWithMarket(string productId, double price)
        {
            ProductId = productId;
            Price = price;
        }

        public string ProductId { get; }
        public double Price { get; }
    }

    public abstract class PurchasableVirtualItem : VirtualItem
    {
        protected PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType)
            : base(name, description, itemId) => PurchaseType = purchaseType;

        public PurchaseType PurchaseType { get; }
    }

    public class VirtualCurrencyPack : PurchasableVirtualItem
    {
        public VirtualCurrencyPack(string name, string description, string itemId, int currencyAmount, string currencyItemId, PurchaseType purchaseType)
            : base(name, description, itemId, purchaseType)
        {
            CurrencyAmount = currencyAmount;
            CurrencyItemId = currencyItemId;
        }

        public int CurrencyAmount { get; }
        public string CurrencyItemId { get; }
    }

    public abstract class VirtualGood : PurchasableVirtualItem
    {
        protected VirtualGood(string name, string description, string itemId, PurchaseType purchaseType)
            : base(name, description, itemId, purchaseType) { }
    }

    public class VirtualCategory { }

    public class VirtualItemNotFoundException : Exception
    {
        public VirtualItemNotFoundException(string itemId) : base("Virtual item was not found: " + itemId) { }
    }

    public static class StoreInfo
    {
        public static VirtualCurrencyPack[] CurrencyPacks { get; internal set; } = new VirtualCurrencyPack[0];
        internal static VirtualGood[] Goods = new VirtualGood[0];
    }

    public static class StoreEvents
    {
        public static event Action<PurchasableVirtualItem, string> OnItemPurchased;
        internal static void ItemPurchased(PurchasableVirtualItem item) => OnItemPurchased?.Invoke(item, "");
    }

    public static class SoomlaStore
    {
        public static bool Initialized { get; private set; }

        public static void Initialize(IStoreAssets storeAssets)
        {
            StoreInfo.CurrencyPacks = storeAssets.GetCurrencyPacks();
            StoreInfo.Goods = storeAssets.GetGoods();
            Initialized = true;
        }
    }

    public static class StoreInventory
    {
        /// <summary>Finds the item (an unknown id throws) and asks the market to pay for it.</summary>
        public static void BuyItem(string itemId)
        {
            PurchasableVirtualItem item = StoreInfo.CurrencyPacks.Cast<PurchasableVirtualItem>().Concat(StoreInfo.Goods)
                .FirstOrDefault(i => i.ItemId == itemId) ?? throw new VirtualItemNotFoundException(itemId);
            // Unlike Soomla, where a market purchase completes later through the store's billing
            // flow, here the purchase event is raised at once inside this call, with an empty
            // payload, and only if the next payment was armed.
            if (Market.Pays()) StoreEvents.ItemPurchased(item);
        }
    }

    /// <summary>Test side, not Soomla API: the market, which answers unpaid.</summary>
    public static class Market
    {
        private static bool payNext;

        /// <summary>For a test only: the next purchase is paid.</summary>
        public static void PayNextPurchaseForTest() => payNext = true;

        internal static bool Pays()
        {
            bool paid = payNext;
            payNext = false;
            return paid;
        }
    }
}
