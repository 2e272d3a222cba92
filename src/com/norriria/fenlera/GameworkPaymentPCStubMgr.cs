/*
 * Imitates a store with no real payment. A persistent manager answers init, login, restore and
 * price requests at once with empty results. A purchase request becomes a FakeStoreDialog whose
 * buttons fire the caller's success or fail callback. BuyConsumable stores the caller's delegates,
 * and BuyProduct looks the product up in the dictionary owned by GameworkPaymentMgr, hands the
 * matching delegates to the dialog, then clears its own copies. Products must be registered with
 * AddProducts before they can be bought.
 */
namespace com.norriria.fenlera
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    [DisallowMultipleComponent]
    public class GameworkPaymentPCStubMgr : MonoBehaviour, IStoreCallback, IPaymentMgr
    {
        private static GameworkPaymentPCStubMgr s_instance;
        private bool m_bInitialized;

        private Action onInitAction;
        private Action<string> onPriceTableGet;
        private Action<IPaymentCallbackMsg> consumableDelegate;
        private Action<IPaymentCallbackMsg> nonconsumableDelegate;

        private Action<IPaymentCallbackMsg> failDelegate;

        private Action<string[]> restoreDelegate;

        public static GameworkPaymentPCStubMgr Instance
        {
            get
            {
                // If no instance exists, a new GameObject is made and the component is added. Its
                // Awake runs during AddComponent and registers it in s_instance, so later reads
                // return the same object.
                var mgr = s_instance == null ? new GameObject("GameworkPaymentAndroidMgr").AddComponent<GameworkPaymentPCStubMgr>() : s_instance;
                return mgr;
            }
        }

        public static bool Initialized
        {
            get { return Instance.m_bInitialized; }
        }

        private void Awake()
        {
            // A second manager destroys its own GameObject, keeping the first one as the
            // registered instance.
            if (s_instance != null)
            {
                Destroy(gameObject);
            }
            else
            {
                s_instance = this;
                // Kept across scene loads, together with any dialogs parented under it.
                DontDestroyOnLoad(gameObject);

                m_bInitialized = true;
            }
        }

        private void OnEnable()
        {
            // Reclaims the slot when re-enabled after the registered instance was cleared.
            if (s_instance == null)
            {
                s_instance = this;
            }
        }

        private void OnDestroy()
        {
            // A destroyed duplicate must not clear the slot held by the live instance.
            if (s_instance != this)
            {
                return;
            }
            s_instance = null;
        }

        private void Update()
        {
        }

        #region IPaymentMgr implementation

        public void OnProcessPurchaseCallback(string callback)
        {
        }

        public void OnPurchaseFailedCallback(string callback)
        {
        }


        public void OnRestoreCallback(string callback)
        {
        }

        public void OnRequestPurchaseCallback(string callback)
        {
        }

        public void OnPriceGetCallback(string callback)
        {
        }

        public void Init(Action onInitCallback)
        {
            // Only a call that finds the flag unset stores and runs the callback; any later call
            // returns without calling back.
            if (m_bInitialized) return;
            m_bInitialized = true;
            onInitAction = onInitCallback;
            Debug.LogWarning("GameworkPaymentPCStubMgr::Init()");

            if (onInitAction != null) onInitAction();
        }

        public void Login(ILoginCallback pLoginCallback)
        {
            // Reports login complete at once with an empty string.
            if (pLoginCallback != null) pLoginCallback.OnLoginComplete("");
        }

        public void AddProducts(GameStoreProduct product)
        {
            // The first registration of a ProductID wins; a duplicate ID is ignored without
            // replacing the stored product.
            if (!GameworkPaymentMgr.Instance.ProductDictionary.ContainsKey(product.ProductID)) {
                    Debug.Log("[GameworkPaymentPCStubMgr]add product " + product.ProductID);
                    GameworkPaymentMgr.Instance.ProductDictionary.Add(product.ProductID, product);
		}
        }

        public void SetEnvironment()
        {
            
        }

        public void BuyConsumable(GameStorePurchaserOptions options)
        {
            // Stored in fields because BuyProduct reads them; all three are cleared again before
            // BuyProduct returns.
            consumableDelegate = options.consumableDelegate;
            nonconsumableDelegate = options.nonconsumableDelegate;
            failDelegate = options.failDelegate;
            BuyProduct(options.product);
        }

        #endregion

        #region IPaymentMgr implementation

        private void BuyProduct(string curProductID)
        {
            if (GetProductDictionary().ContainsKey(curProductID))
            {
                Debug.Log("product found :" + curProductID);
                GameStoreProduct curProduct = GetProductDictionary()[curProductID];
                // The Consumable flag picks which success delegate the dialog gets. If that
                // delegate is null, no dialog opens and no callback fires.
                if (curProduct.Consumable) {
                    if (consumableDelegate != null) {
                        Debug.Log("consumableDelegate found :" + curProductID);
                        // The prefab is loaded from Resources and parented under this manager.
                        var dialog = UnityEngine.Object.Instantiate(Resources.Load<FakeStoreDialog>("UI/_Fenlera_FakeStoreDialog"));
                        dialog.gameObject.transform.SetParent(gameObject.transform);

                        // The dialog receives its own references to the delegates, so clearing the
                        // fields below does not affect the pending purchase.
                        dialog.ButItem(curProductID, consumableDelegate, failDelegate);
                    }
                }
                else
                {
                    if (nonconsumableDelegate != null)
                    {
                        Debug.Log("nonconsumableDelegate found :" + curProductID);

                        var dialog = UnityEngine.Object.Instantiate(Resources.Load<FakeStoreDialog>("UI/_Fenlera_FakeStoreDialog"));
                        dialog.gameObject.transform.SetParent(gameObject.transform);

                        dialog.ButItem(curProductID, nonconsumableDelegate, failDelegate);
                    }
                }
            }
            else
            {
                String vResponse = "product not found";
                ShowSystemAlert("错误", "暂时无法购买指定的商品");
                // An unknown product fails at once with the message product not found.
                if (failDelegate != null) failDelegate(new PaymentCallbackMsg(vResponse));
                
                consumableDelegate = null;
                nonconsumableDelegate = null;
                failDelegate = null;
            }
            // Runs on every path, so one purchase's delegates never carry over to the next
            // BuyConsumable call.
            consumableDelegate = null;
            nonconsumableDelegate = null;
            failDelegate = null;
        }

        public void RestorePurchases(Action<string[]> p)
        {
            restoreDelegate=null;
            Debug.LogWarning("RestorePurchasesore ");
            restoreDelegate = p;
            // Completes at once with no restored product IDs.
            restoreDelegate(new string[]{});
            
        }

        public void GetPriceTable(Action<string> onPriceTableGetcallback)
        {
            // Answers at once with an empty JSON object as the price table.
            onPriceTableGetcallback("{}");
        }

        public void ShowSystemAlert(string title, string desc)
        {
            // Only logs, as title:desc; no UI is shown.
            Debug.Log(title + ":" + desc);
        }

        public void EnablePaymentSandbox(bool actived)
        {
            Debug.LogFormat("Sandbox enabled :{0}",actived);
        }

        #endregion

        public Dictionary<string, GameStoreProduct> GetProductDictionary()
        {
            return GameworkPaymentMgr.Instance.ProductDictionary;
        }
    }


    public class GProductPrice
    {
        public String ProductID;

        public String Price;
        public String LocalizedPrice;
        public String CurrencyType;

        public GProductPrice()
        {
        }

        /// <summary>
        /// LocalizedPrice is set to the same string as Price.
        /// </summary>
        public GProductPrice(string productId, string price, string currencyType)
        {
            ProductID = productId;
            Price = price;
            LocalizedPrice = price;
            CurrencyType = currencyType;
        }

        /// <summary>
        /// 缺省值
        /// </summary>
        /// <returns></returns>
        public static GProductPrice GetDefaultPrice()
        {
            // The product ID is the literal text null, not a null reference.
            return new GProductPrice("null", "0", "CNY");
        }

        public static Dictionary<string, GProductPrice> ParseJsonData(String value)
        {
            Dictionary<string, GProductPrice> vResponse = new Dictionary<string, GProductPrice>();
            try
            {
                // If deserialization throws, the stack trace is logged and the empty dictionary
                // created above is returned.
                vResponse = FrameworkUtils.JsonDeserialize<Dictionary<string, GProductPrice>>(value);
            }
            catch (Exception e)
            {
                Debug.LogError(e.StackTrace);
            }

            return vResponse;
        }
    }

    public class PaymentCallbackMsg : IPaymentCallbackMsg
    {
        /// <summary>
        /// Starts empty so the parameterless constructor yields an empty message.
        /// </summary>
        private string tMsg = string.Empty;

        public PaymentCallbackMsg()
        {
        }

        public PaymentCallbackMsg(string msg)
        {
            this.tMsg = msg;
        }

        public string GetMsg()
        {
            return tMsg;
        }
    }
}
