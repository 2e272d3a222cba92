/*
 * Static facade over the payment manager. Init registers every product from IAPProductstTable, and
 * each purchase is looked up in that table before it is handed to GameworkPaymentMgr with
 * callbacks matched to the product's consumable kind. Prices fetched from the store are written
 * back into the table, which GetPriceLabelByIndex later formats.
 */
using System;
using Game.Managers;
using com.norriria.fenlera;
using UnityEngine;

public class GameIAPManager
{
    static bool IsInitialized = false;

    public static void Init()
    {
        // The static flag turns repeated Init calls into no-ops, so products are registered only
        // once per process.
        if (IsInitialized)
        {
            return;
        }

        IsInitialized = true;
        InitAllProducts();
    }

    private static void InitAllProducts()
    {
        // The init callback fetches store prices and then runs UpdateItems, which has an empty
        // body.
        SingletonMono<GameworkPaymentMgr>.Instance.Init(()=>{
            RequestNetworkPrice(UpdateItems);
        });

        // Each table entry is registered as consumable or non-consumable from its IsConsumable
        // flag, and SetEnvironment is called afterwards.
        foreach (var item in IAPProductstTable.Data)
        {
            if (item.IsConsumable)
            {
                SingletonMono<GameworkPaymentMgr>.Instance.AddProducts(new GameStoreProduct(item.PurchaseID, E_GameStoreConsumable.Consumable));
            }
            else
            {
                SingletonMono<GameworkPaymentMgr>.Instance.AddProducts(new GameStoreProduct(item.PurchaseID, E_GameStoreConsumable.NonConsumable));
            }
        }

        SingletonMono<GameworkPaymentMgr>.Instance.SetEnvironment();
    }

    public static void RequestNetworkPrice(System.Action onDoneAction)
    {
        SingletonMono<GameworkPaymentMgr>.Instance.GetPriceTable((p) =>
        {
            // The callback argument is ignored; prices are read from the static
            // GameworkPaymentMgr.PriceDict.
            IAPProductstTable.UpdatePrice(GameworkPaymentMgr.PriceDict);
            onDoneAction();
        });
    }

    private static void UpdateItems()
    {
    }

    public static void BuyItem(E_ITEMIAPType type, Action<string> onSuccess, Action<string> onFail)
    {
        var item = IAPProductstTable.GetItem(type);
        if (item != null)
        {
            BuyItem(item.PurchaseID, onSuccess, onFail);
        }
        else
        {
            // An unknown type fails at once with a user-facing message, without contacting the
            // store.
            onFail?.Invoke("[6001]错误的参数，当前商品已下架，请稍后重试。");
        }
    }

    public static void BuyItem(string productId, Action<string> onSuccess, Action<string> onFail)
    {
        Debug.LogFormat("GameIAPManager::BuyItem(),{0}", productId);

        IAPProdcutItem item = IAPProductstTable.GetItem(productId);
        if (item == null)
        {
            onFail?.Invoke("IAPProdcutItem is null, check your productId: " + productId);
            return;
        }

        Buyinternal(item, (msg) =>
        {
            // Success reports the product id rather than the payment message, while failure passes
            // on the text from GetMsg.
            onSuccess?.Invoke(productId);
        },
        (msg) =>
        {
            onFail?.Invoke(msg.GetMsg());
        });
    }

    private static void Buyinternal(IAPProdcutItem item, Action<IPaymentCallbackMsg> successCallback, Action<IPaymentCallbackMsg> failCallback)
    {
        // Only one of the two success delegates is set, matching the kind the product was
        // registered with in InitAllProducts.
        if (item.IsConsumable)
        {
            SingletonMono<GameworkPaymentMgr>.Instance.BuyProduct(new GameStorePurchaserOptions
            {
                product=item.PurchaseID,
                consumableDelegate=successCallback,
                nonconsumableDelegate=null,
                failDelegate=failCallback,
            });
        }
        else
        {
            SingletonMono<GameworkPaymentMgr>.Instance.BuyProduct(new GameStorePurchaserOptions
            {
                product=item.PurchaseID,
                consumableDelegate=null,
                nonconsumableDelegate=successCallback,
                failDelegate=failCallback,
            });
        }
    }

    public static void RestorePurchase(System.Action<string[]> onDoneAction)
    {
        SingletonMono<GameworkPaymentMgr>.Instance.RestorePurchases(onDoneAction);
    }

    public static string GetCurrencyTag(string tag)
    {
        return GameworkPaymentMgr.GetCurrencyTag(tag);
    }

    /// <summary>
    /// 文字：格式为  {货币符号}{价格} {货币ISO符号}，如 ￥12 CNY， 由于iOS商店的ISO码都是一样的，故必须这么显示
    /// </summary>
    /// <returns>The price label by index.</returns>
    /// <param name="no">No.</param>
    public static string GetPriceLabelByIndex(int no)
    {
        // no must be a valid index into IAPProductstTable.Data; the currency type is used both to
        // look up the symbol and as the trailing ISO code.
        return string.Format("{0}{1} {2}", GetCurrencyTag(IAPProductstTable.Data[no].CurrencyType), IAPProductstTable.Data[no].Price, IAPProductstTable.Data[no].CurrencyType);
    }
}
