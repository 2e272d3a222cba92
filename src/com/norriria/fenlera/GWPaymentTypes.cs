/*
 * Declares the payment contracts: a platform payment manager, the store and login callbacks it
 * reports through, and the product and purchase-option data passed between them. Each callback
 * method receives its reply as one string.
 */
using System;
using System.Collections.Generic;

namespace com.norriria.fenlera
{
    /// <summary>
    /// What GameworkPaymentMgr asks of a platform's payment manager.
    /// </summary>
    public interface IPaymentMgr
    {
        void Init(Action onInitCallback);
        void Login(ILoginCallback pLoginCallback);
        void AddProducts(GameStoreProduct product);
        void SetEnvironment();
        /// <summary>
        /// The price table arrives as a single string through the callback rather than as a return
        /// value.
        /// </summary>
        void GetPriceTable(Action<string> onPriceTableGetcallback);
        void BuyConsumable(GameStorePurchaserOptions options);
        void RestorePurchases(Action<string[]> p);
        void EnablePaymentSandbox(bool actived);
        Dictionary<string, GameStoreProduct> GetProductDictionary();
    }

    /// <summary>
    /// The store's answers, sent back by name from the native side.
    /// </summary>
    public interface IStoreCallback
    {
        void OnProcessPurchaseCallback(string callback);
        void OnPurchaseFailedCallback(string callback);
        void OnRestoreCallback(string callback);
        void OnRequestPurchaseCallback(string callback);
        void OnPriceGetCallback(string callback);
    }

    public interface IPaymentCallbackMsg
    {
        string GetMsg();
    }

    public interface ILoginCallback
    {
        void OnLoginFailed(string callback);
        void OnLoginComplete(string callback);
    }

    public enum E_GameStoreConsumable
    {
        Consumable,
        NonConsumable,
    }

    public class GameStoreProduct
    {
        public string ProductID;
        public string ProductName;
        public string ProductDesc;
        public bool Consumable;

        /// <summary>
        /// Name and description default to the product ID.
        /// </summary>
        public GameStoreProduct(string productId, E_GameStoreConsumable consumable)
        {
            ProductID = productId;
            ProductName = productId;
            ProductDesc = productId;
            // The two-valued enum is collapsed to a bool, and only Consumable gives true.
            Consumable = consumable == E_GameStoreConsumable.Consumable;
        }

        /// <summary>
        /// Returning the ID makes a product print and format as its ID.
        /// </summary>
        public override string ToString()
        {
            return ProductID;
        }
    }

    public class GameStorePurchaserOptions
    {
        public string product;
        /// <summary>
        /// Each delegate receives an IPaymentCallbackMsg for one outcome: a consumable purchase, a
        /// non-consumable purchase or a failure.
        /// </summary>
        public Action<IPaymentCallbackMsg> consumableDelegate;
        public Action<IPaymentCallbackMsg> nonconsumableDelegate;
        public Action<IPaymentCallbackMsg> failDelegate;
    }
}
