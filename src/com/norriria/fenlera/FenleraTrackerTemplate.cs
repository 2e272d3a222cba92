/*
 * Base for analytics trackers. Every hook is a virtual no-op and GetChannelID returns a fixed
 * fallback, so a subclass overrides only what its backend supports. Callers may invoke any hook on
 * any tracker without checking its type.
 */
using UnityEngine;

namespace com.norriria.fenlera
{
    public abstract class FenleraTrackerTemplate : MonoBehaviour
    {
        public virtual void Init()
        {
        }

        public virtual string GetChannelID()
        {
            // FenleraTrackerTD returns this same fallback when it has no loaded config.
            return "dornerex";
        }

        public virtual void SetChargeRecordEnabled(bool value)
        {
        }

        public virtual void RecordUser()
        {
        }

        public virtual void RecordServer(string serverName)
        {
        }

        /// <summary>
        /// FenleraTrackerTD multiplies price by 100 and rounds it before building an order.
        /// </summary>
        public virtual void OnRecordPurchaseRequest(string orderId, string productId, float price, string currencyType,
            string paymentMethod)
        {
        }

        public virtual void OnRecordPurchaseSuccess(string orderId, string productId, float price, string currencyType,
            string paymentMethod)
        {
        }

        public virtual void OnRecordPurchaseFail(string orderId, string productId)
        {
        }

        public virtual void OnRecordPurchaseSuccessOnly(string orderId, string productId, float price,
            string currencyType, string paymentMethod)
        {
        }

        public virtual void OnRecordAdEvent(ADAnalyticsType adType, bool isSuccess)
        {
        }
    }
}
