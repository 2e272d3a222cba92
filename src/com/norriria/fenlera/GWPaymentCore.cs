using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine;

namespace com.norriria.fenlera
{
    public class GamepayConst
    {
        public const int REQUEST_TYPE_ALIPAY = 0;
        public const int REQUEST_TYPE_WXPAY = 1;
        public const string RESULT_CODE_SUCCESS = "9000";
        public const string RESULT_CODE_PAYING = "8000";
        public const string RESULT_CODE_FAIL = "4000";
        public const string RESULT_CODE_CANCEL = "6001";
        public const string RESULT_CODE_NETWORK_ERR = "6002";
        public const string RESULT_CODE_UNKNOWN = "6004";
        public const string RESULT_CODE_ALLUNKNOWN = "0000";
        public const string UNKNOWN = "unknown";

        /* android 参数定义 */
        public const string REQUEST_STATE_PURCHASE = "dopurchase"; //请求购买
        public const string REQUEST_STATE_RESTORE = "restorepurchase"; //请求恢复

        public const string REQUEST_PAYMETHOD_ALIPAY = "alipay";
        public const string REQUEST_PAYMETHOD_WXPAY = "wxpay";
    }

    #region[Payment: android]
    [DisallowMultipleComponent]
    /// <summary>
    /// Android
    /// </summary>
    public class GameworkPaymentAndroidMgr : MonoBehaviour, IStoreCallback, IPaymentMgr
    {
        public class AndroidConfig
        {
            public static string MGR_CLASS_NAME = "com.norriria.unitybridge.UnityBridge";

            [Serializable]
            public class QAndroidConfigFile
            {
                public string WXPAY_APP_ID;

                public string ALIPAY_APP_ID;

                public string SUB_CHANNEL_ID;

                public string PRUCHASE_BASE_UR;

                public bool ACTIVE_ALIPAY = true;

                public bool ACTIVE_WXPAY = true;

                public bool USE_DEBUG_MODE = false;
            }

            public QAndroidConfigFile Config;

            public AndroidConfig()
            {
            }

            public void ReadConfig(string json)
            {
                var cfg = AndroidConfig.Load(json);
                Config = cfg;
            }

            public static QAndroidConfigFile Load(string json)
            {
                json = json.Trim('\uFEFF');
                if (json.Contains("{") && json.Contains("}"))
                {
                    UnityEngine.Debug.Log("Load QAndroidConfigFile... ok");
                    return FrameworkUtils.JsonDeserialize<QAndroidConfigFile>(json);
                }
                else
                {
                    UnityEngine.Debug.Log("Load QAndroidConfigFile... failed");
                    return new QAndroidConfigFile();
                }
            }
        }

        private static GameworkPaymentAndroidMgr s_instance = null;
        public static GameworkPaymentAndroidMgr Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new GameObject("GameworkPaymentAndroidMgr").AddComponent<GameworkPaymentAndroidMgr>();
                }
                return s_instance;
            }
        }

        /// <summary>
        /// 初始化状态
        /// </summary>
        /// <returns><c>true</c> if this instance is initialized; otherwise, <c>false</c>.</returns>
        public static bool Initialized
        {
            get { return Instance.m_bInitialized; }
        }

        private bool m_bInitialized = false;

        private Action onInitAction;

        private AndroidJavaObject mBridgeInstance;

        private void Awake()
        {
            if (s_instance != null)
            {
                Destroy(gameObject);
            }
            else
            {
                s_instance = this;
                DontDestroyOnLoad(gameObject);
                m_bInitialized = true;
            }
        }

        private void OnEnable()
        {
            if (s_instance == null)
            {
                s_instance = this;
            }
        }

        private void OnDestroy()
        {
            if (s_instance == this)
            {
                s_instance = null;
            }
        }

        /// <summary>
        /// 在Init中调用方法。注意在调用OnInitComplete之前所有操作都需要等待响应 [just once]
        /// 初始化成功回调在这个方法里面进行回调处理
        /// </summary>
        /// <param name="onInitCallback">On initialize callback.</param>
        public void Init(Action onInitCallback)
        {
            if (m_bInitialized) return;
            m_bInitialized = true;

            AndroidJavaObject player = new AndroidJavaObject(GameworkPaymentAndroidMgr.AndroidConfig.MGR_CLASS_NAME);

            /* Bridge对象 */
            mBridgeInstance = player.CallStatic<AndroidJavaObject>("GetInstance");

            /* 初始化支付插件相关内容 */
            mBridgeInstance.Call("InitPlugin");

            /* 设置回调方法 */
            onInitAction = onInitCallback;
            GWCoreUtils.GWSafeGuard guard = new GWCoreUtils.GWSafeGuard();
            var code = guard.VerifyAddon();
            if (code == 101 || code == 103)
            {
                GWCoreUtils.ExecApplicationQuit();
            }

            guard.Dispose();
        }

        /// <summary>
        /// 设置沙箱环境
        /// </summary>
        public void SetEnvironment()
        {
            UnityEngine.Debug.Log("mFenleraInstance.Call(SetEnvironment);");

            if (mBridgeInstance == null)
            {
                mBridgeInstance = new AndroidJavaObject(GameworkPaymentAndroidMgr.AndroidConfig.MGR_CLASS_NAME).CallStatic<AndroidJavaObject>("GetInstance");
            }

            mBridgeInstance.Call("SetEnvironment");
            UnityEngine.Debug.Log("onInitAction.Invoke();");
            if (onInitAction != null)
            {
                onInitAction.Invoke();
            }
        }

        private ILoginCallback _cachedLoginCallback = null;

        /// <summary>
        /// 游戏登陆接口
        /// </summary>
        /// <param name="pLoginCallback">登陆成功回调.</param>
        public void Login(ILoginCallback pLoginCallback)
        {
            _cachedLoginCallback = pLoginCallback;
            UnityEngine.Debug.Log("mFenleraInstance.Call(Login);");
            if (mBridgeInstance == null)
            {
                mBridgeInstance = new AndroidJavaObject(GameworkPaymentAndroidMgr.AndroidConfig.MGR_CLASS_NAME).CallStatic<AndroidJavaObject>("GetInstance");
            }
            mBridgeInstance.Call("Login");
        }

        /// <summary>
        /// 获取全部商品信息接口(本地dict)
        /// </summary>
        /// <returns>The product dictionary.</returns>
        public Dictionary<string, GameStoreProduct> GetProductDictionary()
        {
            return SingletonMono<GameworkPaymentMgr>.Instance.ProductDictionary;
        }

        /// <summary>
        /// 批量添加商品
        /// </summary>
        /// <param name="product"></param>
        public void AddProducts(GameStoreProduct product)
        {
            if (!SingletonMono<GameworkPaymentMgr>.Instance.ProductDictionary.ContainsKey(product.ProductID))
            {
                Debug.Log("[FenleraPaymentAndroidMgr]add product " + product.ProductID);
                SingletonMono<GameworkPaymentMgr>.Instance.ProductDictionary.Add(product.ProductID, product);
            }
        }

        /// <summary>
        /// CallPurchase Action
        /// </summary>
        /// <param name="options"></param>
        public void BuyConsumable(GameStorePurchaserOptions options)
        {
            this.consumableDelegate = options.consumableDelegate;
            this.nonconsumableDelegate = options.nonconsumableDelegate;
            this.failDelegate = options.failDelegate;
            BuyProduct(options.product);
        }

        /// <summary>
        /// 获取商品本地化价格信息(建议本地配置网页url或者json或者xml进行数据获取对接)
        /// 注意所有商品都为普通产品时,不会触发ANDROID价格回调事件
        /// </summary>
        /// <param name="onPriceTableGetcallback">回调返回 onPriceTableGet(jsonStr) </param>
        public void GetPriceTable(Action<string> onPriceTableGetcallback)
        {
            onPriceTableGet = onPriceTableGetcallback;
            Internal_GetPriceTable();
        }

        private Action<string> onPriceTableGet;

        /// <summary>
        /// 支付回调
        /// </summary>
        /// <value>The consumable delegate.</value>
        private Action<IPaymentCallbackMsg> consumableDelegate { get; set; }

        /// <summary>
        /// 支付回调
        /// </summary>
        /// <value>The nonconsumable delegate.</value>
        private Action<IPaymentCallbackMsg> nonconsumableDelegate { get; set; }
        /// <summary>
        /// 支付回调
        /// </summary>
        /// <value>The fail delegate.</value>
        private Action<IPaymentCallbackMsg> failDelegate { get; set; }

        private Action<string[]> restoreDelegate { get; set; }

        /// <summary>
        /// 防止重复购买标志位
        /// </summary>
        private bool isPurchasing = false;

        private string lastPaymentMethod = "";

        /// <summary>
        /// Android 执行购买
        /// </summary>
        /// <param name="curProductID"></param>
        private void BuyProduct(string curProductID)
        {
            if (isPurchasing)
            {
                return;
            }
            isPurchasing = true;

            /* 安卓执行购买动作 */
            if (Application.platform != RuntimePlatform.Android)
            {
                //非Android平台
                if (GetProductDictionary().ContainsKey(curProductID))
                {
                    Debug.Log("product found :" + curProductID);
                    var testProd = GetProductDictionary()[curProductID];
                    if (testProd.Consumable)
                    {
                        if (consumableDelegate != null) { consumableDelegate(new PaymentCallbackMsg(curProductID)); }
                    }
                    else
                    {
                        if (nonconsumableDelegate != null) { nonconsumableDelegate(new PaymentCallbackMsg(curProductID)); }
                    }

                }
                else
                {
                    Debug.LogError("not product found :" + curProductID);
                    if (failDelegate != null) { failDelegate(new PaymentCallbackMsg("Item not avaliable.")); }
                }
                consumableDelegate = null;
                nonconsumableDelegate = null;
                failDelegate = null;
                isPurchasing = false;

            }
            else if (!Internal_GetNetworkAndIMEI())
            {
                //无网络时提示
                ShowSystemAlert("错误", "当前网络不可用。\n请确认已开启网络或已获取网络权限");
                if (failDelegate != null) { failDelegate(new PaymentCallbackMsg("Network Error")); }
                consumableDelegate = null;
                nonconsumableDelegate = null;
                failDelegate = null;
                isPurchasing = false;
            }
            else
            {
                if (GetProductDictionary().ContainsKey(curProductID))
                {
                    var product = GetProductDictionary()[curProductID];
                    if (product != null)
                    {
                        Debug.Log("product=" + product);
                        Debug.Log("product.isConsumable=" + product.Consumable);
                        StringBuilder str2post = new StringBuilder();
                        str2post.Append(product.ProductID); str2post.Append(",");
                        str2post.Append(product.ProductName); str2post.Append(",");
                        str2post.Append(product.ProductDesc); str2post.Append(",");

                        if (product.Consumable)
                        {
                            str2post.Append("true");
                        }
                        else
                        {
                            str2post.Append("false");
                        }
                        str2post.Append(",");
                        Internal_PurchaseItem(str2post.ToString());
                        /* =====单个商品信息end===== */
                        return;
                    }
                }
                else
                {
                    ShowSystemAlert("错误", "暂时无法购买指定的商品");
                    if (failDelegate != null) { failDelegate(new PaymentCallbackMsg("Item not avaliable.")); }
                    consumableDelegate = null;
                    nonconsumableDelegate = null;
                    failDelegate = null;
                }
                consumableDelegate = null;
                nonconsumableDelegate = null;
                failDelegate = null;
                isPurchasing = false;
            }
        }

        /// <summary>
        /// Android 回调
        /// </summary>
        /// <param name="p">P.</param>
        public void RestorePurchases(Action<string[]> p)
        {
            restoreDelegate = null;
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                Debug.LogWarning("RestorePurchases ");
                restoreDelegate = p;
                Internal_RestorePurchase();
            }
        }

        /// <summary>
        /// 保存所有商品到本地json文件
        /// </summary>
        public void SavePaymentState()
        {
            Internal_SavePayState();
        }

        internal void Internal_PurchaseItem(string order)
        {
            AndroidJavaObject player = new AndroidJavaObject(GameworkPaymentAndroidMgr.AndroidConfig.MGR_CLASS_NAME);
            AndroidJavaObject javaObj = player.CallStatic<AndroidJavaObject>("GetInstance");
            javaObj.Call("PurchaseItem", order);
        }

        internal void Internal_RestorePurchase()
        {
            AndroidJavaObject player = new AndroidJavaObject(GameworkPaymentAndroidMgr.AndroidConfig.MGR_CLASS_NAME);
            AndroidJavaObject javaObj = player.CallStatic<AndroidJavaObject>("GetInstance");
            javaObj.Call("RestorePurchase");
        }

        internal bool Internal_GetNetworkAndIMEI()
        {
            AndroidJavaObject player = new AndroidJavaObject(GameworkPaymentAndroidMgr.AndroidConfig.MGR_CLASS_NAME);
            AndroidJavaObject javaObj = player.CallStatic<AndroidJavaObject>("GetInstance");
            return javaObj.Call<bool>("GetNetworkAndIMEI");
        }

        internal string Internal_ReadFromAssets(string configName)
        {
            //跨平台内容调用
            AndroidJavaObject player = new AndroidJavaObject(GameworkPaymentAndroidMgr.AndroidConfig.MGR_CLASS_NAME);
            AndroidJavaObject javaObj = player.CallStatic<AndroidJavaObject>("GetInstance");

            var parm = configName;
            Debug.Log("[PAYMENTMGR] Internal_ReadFromAssets:" + parm);
            var ret = javaObj.Call<string>("ReadTextFileFromAssets", parm);
            Debug.Log(ret);
            return ret;
        }

        internal void Internal_SavePayState()
        {
            AndroidJavaObject player = new AndroidJavaObject(GameworkPaymentAndroidMgr.AndroidConfig.MGR_CLASS_NAME);
            AndroidJavaObject javaObj = player.CallStatic<AndroidJavaObject>("GetInstance");
            javaObj.Call("SaveInventory");
        }

        internal void Internal_GetPriceTable()
        {
            AndroidJavaObject player = new AndroidJavaObject(GameworkPaymentAndroidMgr.AndroidConfig.MGR_CLASS_NAME);
            AndroidJavaObject javaObj = player.CallStatic<AndroidJavaObject>("GetInstance");
            javaObj.Call("GetPriceTable");
        }


        /// <summary>
        /// Android支付回调
        /// enum { 成功:9000;取消6001;处理中8000;验签失败3001;网络错误6002;失败7001;未登陆3002}
        /// </summary>
        /// <param name="callbackStr">逗号分隔的回调结果</param>
        public void OnProcessPurchaseCallback(string callbackStr)
        {
            isPurchasing = false;
            Debug.LogWarning("OnProcessPurchaseCallback"+ callbackStr);
            if (callbackStr.Contains(","))
            {
                string[] resList = callbackStr.Split(',');
                var productId = resList[0];
                var resultCode = resList[1];
                var orderId = resList[2];

                if (resultCode.Equals("9000") && GetProductDictionary().ContainsKey(productId))
                {
                    var testProd = GetProductDictionary()[productId];
                    var price = SingletonMono<GameworkPaymentMgr>.Instance.GetLocalPrice(productId);
                    if (GameworkPaymentMgr.PriceDict.ContainsKey(productId))
                    {
                        OnRecordPurchaseSuccsee(orderId, productId, price.Price, price.CurrencyType, lastPaymentMethod);
                    }
                    if (testProd.Consumable)
                    {
                        Debug.LogWarning("consumableDelegate" + callbackStr);
                        if (consumableDelegate != null)
                        {
                            consumableDelegate(new PaymentCallbackMsg(callbackStr));
                            consumableDelegate = null;
                            nonconsumableDelegate = null;
                            failDelegate = null;
                            return;
                        }
                    }
                    else
                    {
                        Debug.LogWarning("nonconsumableDelegate" + callbackStr);
                        if (nonconsumableDelegate != null)
                        {
                            nonconsumableDelegate(new PaymentCallbackMsg(callbackStr));
                            consumableDelegate = null;
                            nonconsumableDelegate = null;
                            failDelegate = null;
                            return;
                        }
                    }
                }
                else
                {
                    if (failDelegate != null) { failDelegate(new PaymentCallbackMsg(callbackStr)); }
                    return;
                }
            }
            else
            {
                if (failDelegate != null) { failDelegate(new PaymentCallbackMsg(callbackStr)); }
                return;
            }
            if (failDelegate != null) { failDelegate(new PaymentCallbackMsg(callbackStr)); }
        }

        /// <summary>
        /// 支付失败
        /// </summary>
        /// <param name="callbackStr"></param>
        public void OnPurchaseFailedCallback(string callbackStr)
        {
            isPurchasing = false;
            Debug.LogWarning("OnPurchaseFailedCallback");
            if (failDelegate != null) { failDelegate(new PaymentCallbackMsg(callbackStr)); }
        }

        /// <summary>
        /// 普通产品类型是不能恢复的，如果恢复支付回调返回是该商品是购买成功过
        /// </summary>
        /// <param name="callbackStr"></param>
        public void OnRestoreCallback(string callbackStr)
        {
            List<string> restoreStrList = new List<string>();
            Dictionary<string, string> TempDictionary = new Dictionary<string, string>();
            if (callbackStr.Contains("{") && callbackStr.Contains("}"))
            {
                try
                {
                    TempDictionary = FrameworkUtils.JsonDeserialize<Dictionary<string, string>>(callbackStr);
                }
                catch (Exception)
                {

                }
            }
            foreach (var key_productId in TempDictionary.Keys)
            {
                if (TempDictionary[key_productId].Equals("true"))
                {
                    restoreStrList.Add(key_productId);
                }
            }

            string[] restoreArray = restoreStrList.ToArray();
            if (restoreDelegate != null)
            {
                Debug.LogWarning("OnRestoreCallback:" + callbackStr);
                restoreDelegate(restoreArray);
                SavePaymentState();
            }
            else
            {
                Debug.LogWarning("OnRestoreCallback delegate is null");
                restoreDelegate = null;
            }
        }

        /// <summary>
        /// XXX,999999999,10,7,cm300081072502,311111111111111_100129181937296208169,alipay
        /// </summary>
        /// <param name="callback"></param>
        public void OnRequestPurchaseCallback(string callback)
        {
            Debug.LogWarning("OnRequestPurchaseCallback :" + callback);
            var productId = "";
            var orderId = "";
            var price_yuan = "";
            var paymentmethod = "";

            if (callback.Contains(","))
            {
                string[] resList = callback.Split(',');
                if (resList.Length >= 4)
                {
                    orderId = resList[0];
                    productId = resList[1];
                    price_yuan = resList[2];
                    paymentmethod = resList[3];
                    lastPaymentMethod = paymentmethod;
                    var price = SingletonMono<GameworkPaymentMgr>.Instance.GetLocalPrice(productId);
                    OnRecordPurchaseRequest(orderId, productId, price.Price, price.CurrencyType, paymentmethod);
                }
            }
        }

        /// <summary>
        /// 登陆失败
        /// </summary>
        /// <param name="callback"></param>
        public void OnLoginFailed(string callback)
        {
            if (_cachedLoginCallback != null)
            {
                _cachedLoginCallback.OnLoginFailed(callback);
            }
            _cachedLoginCallback = null;
        }

        /// <summary>
        /// 登陆成功
        /// </summary>
        /// <param name="callback"></param>
        public void OnLoginComplete(string callback)
        {
            if (_cachedLoginCallback != null)
            {
                _cachedLoginCallback.OnLoginComplete(callback);
            }
            _cachedLoginCallback = null;
        }

        /// <summary>
        /// 获取价格表
        /// </summary>
        /// <param name="callback"></param>
        public void OnPriceGetCallback(string callback)
        {
            Debug.LogWarning("OnPriceGetCallback :" + callback);
            if (callback.Contains("{") && callback.Contains("}"))
            {
                try
                {
                    GameworkPaymentMgr.PriceDict = FrameworkUtils.JsonDeserialize<Dictionary<string, GProductPrice>>(callback);
                }
                catch (Exception e)
                {
                    Debug.LogError(e.Message.ToString());
                }
            }
            if (onPriceTableGet != null)
            {
                onPriceTableGet(callback);
            }
        }


        /// <summary>
        /// 显示提示框
        /// </summary>
        /// <param name="title">Title.</param>
        /// <param name="desc">Desc.</param>
        public void ShowSystemAlert(string title, string desc)
        {
            Debug.LogWarning(title + ":" + desc);
            if (mBridgeInstance == null)
            {
                mBridgeInstance = new AndroidJavaObject(GameworkPaymentAndroidMgr.AndroidConfig.MGR_CLASS_NAME).CallStatic<AndroidJavaObject>("GetInstance");
            }
            mBridgeInstance.Call("ShowAlartDialog", title, desc);
        }

        public void EnablePaymentSandbox(bool actived)
        {
            Debug.LogFormat("Sandbox enabled :{0}", actived);
            if (mBridgeInstance == null)
            {
                mBridgeInstance = new AndroidJavaObject(GameworkPaymentAndroidMgr.AndroidConfig.MGR_CLASS_NAME).CallStatic<AndroidJavaObject>("GetInstance");
            }
            mBridgeInstance.Call("EnablePaymentSandbox", actived);
        }

        public void OnRecordPurchaseRequest(string orderId, string productId, string price_yuan, string currencyType, string paymentMethod)
        {
            float _price_yuan = 0f;
            float.TryParse(price_yuan, out _price_yuan);
            SingletonMono<FenleraTrackerMgr>.Instance.GetPlugin().OnRecordPurchaseRequest(orderId, productId, _price_yuan, currencyType, paymentMethod);
        }

        public void OnRecordPurchaseSuccsee(string orderId, string productId, string price_yuan, string currencyType, string paymentMethod)
        {
            float _price_yuan = 0f;
            float.TryParse(price_yuan, out _price_yuan);
            SingletonMono<FenleraTrackerMgr>.Instance.GetPlugin().OnRecordPurchaseSuccess(orderId, productId, _price_yuan, currencyType, paymentMethod);
        }

        public void OnRecordPurchaseFail(string orderId, string productId)
        {
        }

        public void OnRecordPurchaseSuccessOnly(string tradeNo, string productId, string price_yuan, string currencyType, string tradeType)
        {
            float _price_yuan = 0f;
            float.TryParse(price_yuan, out _price_yuan);
            SingletonMono<FenleraTrackerMgr>.Instance.GetPlugin().OnRecordPurchaseRequest(tradeNo, productId, _price_yuan, currencyType, tradeType);
            SingletonMono<FenleraTrackerMgr>.Instance.GetPlugin().OnRecordPurchaseSuccess(tradeNo, productId, _price_yuan, currencyType, tradeType);
        }
    }
    #endregion


    #region[Utils: GameStore]
    /// <summary>
    /// 统一支付入口,使用Bridge中的intent
    /// 还是转换为字典传回本界面中(Json);
    /// </summary>
    public class GameworkPaymentMgr : SingletonMono<GameworkPaymentMgr>, IPaymentMgr
    {
        private IPaymentMgr platformPayMgr;

        private bool isInit = false;

        private bool bIsEnvSet = false;

        internal Dictionary<string, GameStoreProduct> ProductDictionary = new Dictionary<string, GameStoreProduct>();
        internal static Dictionary<string, GProductPrice> PriceDict = new Dictionary<string, GProductPrice>();

        /// <summary>
        /// 初始化入口: 逻辑上是只能被调用一次.
        /// 调用时机：在游戏初始化之后直接调用,或者放置于SDK登陆、账号系统之前调用；
        /// Init()是在游戏开始的时候就调,如果参数设置给渠道(支付宝/微信)SDK的API,
        /// 就调一次.如果没有什么权限设置的话支付宝/微信也没有AppKey这东西.
        /// 在调用任何支付接口之前必须先完成支付平台初始化
        /// Intialize the payment plugin.Please invoke before any other function
        /// </summary>
        public void Init(Action onInitAction)
        {
            if (isInit) { return;}
            isInit = true;

        #if UNITY_ANDROID && !UNITY_EDITOR
                GameworkPaymentAndroidMgr.Instance.Init(onInitAction);
                platformPayMgr = GameworkPaymentAndroidMgr.Instance;
        #else
                Debug.LogError("GameworkPaymentMgr : PLATFORM NOT SURPORTED");
        #endif
        }

        /// <summary>
        /// 批量添加商品
        /// </summary>
        /// <param name="product"></param>
        public void AddProducts(GameStoreProduct product)
        {
            if (platformPayMgr != null)
            {
                platformPayMgr.AddProducts(product);
            }
            else if (!SingletonMono<GameworkPaymentMgr>.Instance.ProductDictionary.ContainsKey(product.ProductID))
            {
                Debug.Log("[FenleraPaymentAndroidMgr]add product " + product.ProductID);
                SingletonMono<GameworkPaymentMgr>.Instance.ProductDictionary.Add(product.ProductID, product);
            }
        }

        /// <summary>
        /// 设置支付环境参数：沙箱/正式
        /// Android独有,原来比如用ChannelId-渠道号来区分支付环境这里变成0/1: 沙箱/正式
        /// </summary>
        public void SetEnvironment()
        {
            bIsEnvSet = true;
            platformPayMgr.SetEnvironment();
        }

        /// <summary>
        /// 显示用户登陆界面
        ///  在支付前必须确保用户完成sdk登陆操作,未登录支付SDK的情况下无法完成支付
        /// </summary>
        public void Login(ILoginCallback pLoginCallback)
        {
            platformPayMgr.Login(pLoginCallback);
        }


        /// <summary>
        /// 异步获取商品列表
        /// </summary>
        /// <param name="onPriceTableGetcallback"></param>
        public void GetPriceTable(Action<string> onPriceTableGetcallback)
        {
            platformPayMgr.GetPriceTable(onPriceTableGetcallback);
        }

        /// <summary>
        /// 购买商品入口(注意单个商品应分开调用购买)
        /// 消耗品这个参数object list的上限是999可消耗，1不可消耗，订阅商品只支持苹果，订阅只支持一个
        /// optionStr本来是一个键值对，这里封装成Class;
        /// </summary>
        public void BuyProduct(string productID, Action<IPaymentCallbackMsg> successCallback, Action<IPaymentCallbackMsg> failCallback)
        {
            if (!bIsEnvSet)
            {
                UnityEngine.Debug.LogError("[FenleraPaymentMgr] ERROR : Please SetEnvironment first.");
            }

            if (!Instance.GetProductDictionary().ContainsKey(productID))
            {
                UnityEngine.Debug.LogErrorFormat("[FenleraPaymentMgr] product_id: [{0}] not exist, please try AddProducts()", productID);
                return;
            }
            var prod = Instance.GetProductDictionary()[productID];


            GameStorePurchaserOptions opt;
            if (prod.Consumable)
            {
                opt = new GameStorePurchaserOptions()
                {
                    product = productID,
                    consumableDelegate = successCallback,
                    nonconsumableDelegate = null,
                    failDelegate = failCallback
                };
            }
            else
            {
                opt = new GameStorePurchaserOptions()
                {
                    product = productID,
                    consumableDelegate = null,
                    nonconsumableDelegate = successCallback,
                    failDelegate = failCallback
                };
            }

            BuyProduct(opt);
        }

        /// <summary>
        /// 购买商品
        /// </summary>
        /// <param name="option"></param>
        public void BuyProduct(GameStorePurchaserOptions option)
        {
            StartCoroutine(CBuyItemAsync(option, 0.5f));
        }

        IEnumerator CBuyItemAsync(GameStorePurchaserOptions option, float time)
        {
            yield return new WaitForSeconds(time);

            if (platformPayMgr != null)
            {
                platformPayMgr.BuyConsumable(option);
            }
        }

        [Obsolete]
        public void BuyConsumable(GameStorePurchaserOptions option)
        {
            if (platformPayMgr != null)
            {
                platformPayMgr.BuyConsumable(option);
            }
        }

        /// <summary>
        /// 获取全部商品信息
        /// </summary>
        /// <returns>The product dictionary.</returns>
        public Dictionary<string, GameStoreProduct> GetProductDictionary()
        {
            if (platformPayMgr != null)
            {
                return platformPayMgr.GetProductDictionary();
            }
            return new Dictionary<string, GameStoreProduct>();
        }


        /// <summary>
        /// 恢复购买/登录时,应调用RestorePurchases在游戏启动时查询是否有未首发的漏单
        /// Android下载的时候发送请求
        /// Android普通产品类型是不能恢复的，只有消耗类型可以
        /// </summary>
        /// <param name="p"></param>
        public void RestorePurchases(Action<string[]> p)
        {
            StartCoroutine(
                CallOnDelay(0.5f, () =>
                {
                    if (platformPayMgr != null)
                    {
                        platformPayMgr.RestorePurchases(p);
                    }
                })
            );
        }

        /// <summary>
        /// 开启沙箱环境
        /// </summary>
        /// <param name="value"></param>
        public void EnablePaymentSandbox(bool value)
        {
            if (platformPayMgr != null)
            {
                platformPayMgr.EnablePaymentSandbox(value);
            }
        }

        /// <summary>
        /// 获取本地化价格
        /// </summary>
        /// <param name="productId"></param>
        /// <returns></returns>
        public GProductPrice GetLocalPrice(string productId)
        {
            if (PriceDict.ContainsKey(productId))
            {
                return PriceDict[productId];
            }
            else
            {
                return GProductPrice.GetDefaultPrice();
            }
        }

        public static string GetCurrencyTag(string CurrencyType)
        {
            if (CurrencyType.ToUpper().Equals("CNY"))
            {
                return "￥";
            }
            else if (CurrencyType.ToUpper().Equals("JPY"))
            {
                return "￥";
            }
            else if (CurrencyType.ToUpper().Equals("EUR"))
            {
                return "€";
            }
            else if (CurrencyType.ToUpper().Equals("EUR"))
            {
                // 欧元符号
                return "€";
            }
            else
            {
                return "$";
            }
        }

        IEnumerator CallOnDelay(float time, Action evt)
        {
            yield return new WaitForSeconds(time);
            if (evt != null)
            {
                evt.Invoke();
            }
        }
    }

    #endregion
}
