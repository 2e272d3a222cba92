/*
 * Holds the static catalogue of purchasable products, looked up by enum type or by store purchase
 * ID. UpdatePrice overwrites their price fields in place.
 */
namespace Game.Managers
{
    using System.Collections.Generic;
    using com.norriria.fenlera;

    public enum E_ITEMIAPType
    {
        ITEM0,
        ITEMTEST,
    }

    public class IAPProdcutItem
    {
        public E_ITEMIAPType Type;
        public string PurchaseID;
        public bool IsConsumable;
        public string Price;
        public string LocalizedPrice;
        public string CurrencyType;
    }

    /// <summary>
    /// The products on sale. Prices start at the store's default and are replaced by the store's
    /// price table when it arrives.
    /// </summary>
    public class IAPProductstTable
    {
        /// <summary>
        /// Data is shared, mutable state: the items GetItem returns are the same objects
        /// UpdatePrice changes, so callers holding one see the new prices.
        /// </summary>
        public static List<IAPProdcutItem> Data = new List<IAPProdcutItem>
        {
            new IAPProdcutItem { Type = E_ITEMIAPType.ITEM0, PurchaseID = "com.pujiadev.sdprincess.item0", IsConsumable = true, Price = "0", LocalizedPrice = "0", CurrencyType = "CNY" },
            new IAPProdcutItem { Type = E_ITEMIAPType.ITEMTEST, PurchaseID = "com.pujiadev.sdprincess.itemtest", IsConsumable = false, Price = "0", LocalizedPrice = "0", CurrencyType = "CNY" },
        };

        public static IAPProdcutItem GetItem(E_ITEMIAPType type)
        {
            // List.Find returns the first match, or null when no item has the type.
            return Data.Find(item => item.Type == type);
        }

        public static IAPProdcutItem GetItem(string productId)
        {
            // Same lookup by purchase ID; an unknown ID gives null.
            return Data.Find(item => item.PurchaseID == productId);
        }

        public static void UpdatePrice(Dictionary<string, GProductPrice> priceDict)
        {
            foreach (var item in Data)
            {
                // Items missing from the table keep their current prices, and table keys that
                // match no item are ignored.
                if (priceDict.ContainsKey(item.PurchaseID))
                {
                    var price = priceDict[item.PurchaseID];
                    item.Price = price.Price;
                    item.LocalizedPrice = price.LocalizedPrice;
                    item.CurrencyType = price.CurrencyType;
                }
            }
        }
    }
}
