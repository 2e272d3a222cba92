/*
 * Reports analytics through TalkingData. On Android player builds it reads TDConf.json for the app
 * and channel IDs, starts a session and registers an anonymous, device-based user ID. Purchase
 * hooks cache an order when a request is recorded and later report payment success against that
 * cached order. Ad hooks send one "adevent" event per ad type. In the editor, the init and
 * purchase hooks make no SDK calls, and on non-Android platforms init does nothing.
 */
using System.Collections.Generic;
using com.norriria.fenlera;
using UnityEngine;

namespace com.norriria.fenlera.plugin
{
    public class FenleraTrackerTD : FenleraTrackerTemplate
    {
        /// <summary>
        /// Created only during Android player init, so GetChannelID returns the fallback until
        /// then.
        /// </summary>
        private QTDConfig mConfig;
        private bool m_bInitialized = false;
        /// <summary>
        /// Gates all four purchase hooks; it starts enabled.
        /// </summary>
        private bool enableChargeRecord = true;

        /// <summary>
        /// Stays "0" until RecordUser runs, and purchase reports send whatever value is current.
        /// </summary>
        private string userId = "0";
        /// <summary>
        /// Orders are keyed by orderId; a second request with the same id replaces the earlier
        /// order.
        /// </summary>
        private Dictionary<string, TalkingDataOrder> orderCache = new Dictionary<string, TalkingDataOrder>();

        /// <summary>
        /// FenleraTrackerMgr may already have called Init; on Android the m_bInitialized flag makes
        /// this second call return at once.
        /// </summary>
        private void Start()
        {
            Init();
        }

        /// <summary>
        /// Returns the channel from TDConf.json once it is loaded, and otherwise the same fallback
        /// as the base class.
        /// </summary>
        public override string GetChannelID()
        {
            if (mConfig != null)
            {
                return mConfig.Config.AnalyticsChannelID;
            }

            return "dornerex";
        }

        void OnDestroy()
        {
        }

        public override void Init()
        {
            InitAndroid();
        }

        public override void SetChargeRecordEnabled(bool value)
        {
            enableChargeRecord = value;
        }

        public override void RecordUser()
        {
            RecordUser_Android();
        }

        public override void RecordServer(string subChannelID)
        {
            RecordServer_Android(subChannelID);
        }

        public override void OnRecordAdEvent(ADAnalyticsType adType, bool isSuccess)
        {
            // Banner and interstitial events send one key set to 1 or 0. Video events use separate
            // keys for success and failure, each set to 1. Any other ad type sends nothing.
            switch (adType)
            {
                case ADAnalyticsType.BANNER:
                {
                    var trackParams = new Dictionary<string, object>();
                    trackParams.Add("ad_banner_show_success", isSuccess ? 1 : 0);
                    TalkingDataPlugin.TrackEventWithParameters("adevent", "banner", trackParams);

                    break;
                }
                case ADAnalyticsType.INST:
                {
                    var trackParams = new Dictionary<string, object>();
                    trackParams.Add("ad_inst_show_success", isSuccess ? 1 : 0);
                    TalkingDataPlugin.TrackEventWithParameters("adevent", "inst", trackParams);

                    break;
                }
                case ADAnalyticsType.VIDEO:
                {
                    var trackParams = new Dictionary<string, object>();
                    if (isSuccess)
                    {
                        trackParams.Add("ad_video_show_success", 1);
                    }
                    else
                    {
                        trackParams.Add("ad_video_show_fail", 1);
                    }

                    TalkingDataPlugin.TrackEventWithParameters("adevent", "video", trackParams);

                    break;
                }
            }
        }

        /// <summary>
        /// Android 版Tracking 初始化
        /// </summary>
        void InitAndroid()
        {
            if (m_bInitialized)
            {
                return;
            }

            // The editor and non-Android platforms leave m_bInitialized false, so later calls
            // check again and still do nothing.
            if (Application.isEditor)
            {
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                m_bInitialized = true;

                mConfig = new QTDConfig();

                string json = GWCoreUtils.ReadTextFileFromAssets("TDConf.json");

                mConfig.ReadConfig(json);
                // Config text without braces gives an empty config, so the session would then
                // start with null IDs.
                TalkingDataPlugin.SessionStarted(mConfig.Config.AnalyticsAppID, mConfig.Config.AnalyticsChannelID);

                RecordUser();
                RecordServer(mConfig.Config.AnalyticsChannelID);
            }
        }

        void RecordUser_Android()
        {
            // The ID is "android" followed by the device CRC from GWCoreUtils.
            userId = "android" + GWCoreUtils.GetDeviceCRC();
            TalkingDataPlugin.OnRegister(userId, TalkingDataAccountType.ANONYMOUS, "anonymous");
        }

        void RecordServer_Android(string subChannelID)
        {
        }

        public override void OnRecordPurchaseRequest(string orderId, string productId, float price, string currencyType,
            string paymentMethod)
        {
            if (!enableChargeRecord)
            {
                return;
            }

            if (!Application.isEditor &&
                (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer))
            {
                // The price is converted to hundredths with rounding, for example 4.99 becomes 499
                // and 0.999 becomes 100; the single item uses the same amount with count 1.
                int amount = Mathf.RoundToInt(price * 100);
                var order = TalkingDataOrder.CreateOrder(orderId, amount, currencyType);
                order.AddItem(productId, "iap", productId, amount, 1);

                orderCache[orderId] = order;

                TalkingDataPlugin.OnPlaceOrder(userId, order);

                Debug.LogWarning("TD::OnRecordPurchaseRequest()");
            }
        }

        public override void OnRecordPurchaseSuccess(string orderId, string productId, float price, string currencyType,
            string paymentMethod)
        {
            if (!enableChargeRecord)
            {
                return;
            }

            if (!Application.isEditor &&
                (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer))
            {
                // Success is reported only when a matching request was cached earlier on this
                // object; otherwise only the log line is written.
                if (orderCache.ContainsKey(orderId))
                {
                    TalkingDataPlugin.OnOrderPaySucc(userId, paymentMethod, orderCache[orderId]);
                }

                Debug.LogWarning("TD::OnRecordPurchaseSuccsee()");
            }
        }

        public override void OnRecordPurchaseFail(string orderId, string productId)
        {
            if (!enableChargeRecord)
            {
                return;
            }

            if (!Application.isEditor &&
                (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer))
            {
                // Fail and SuccessOnly send nothing to TalkingData; they only write a log line.
                Debug.LogWarning("TD::OnRecordPurchaseFail()");
            }
        }

        public override void OnRecordPurchaseSuccessOnly(string orderId, string productId, float price,
            string currencyType, string paymentMethod)
        {
            if (!enableChargeRecord)
            {
                return;
            }

            if (!Application.isEditor &&
                (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer))
            {
                Debug.LogWarning("TD::OnRecordPurchaseSuccessOnly()");
            }
        }
    }
}
