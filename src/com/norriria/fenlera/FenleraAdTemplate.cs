/*
 * Abstract base for each ad platform component. FenleraAdMgr attaches one subclass per ad type to
 * its GameObject, and GameAdManager drives banner, interstitial and rewarded video only through
 * these members.
 */
using System;
using UnityEngine;

namespace com.norriria.fenlera
{
    /// <summary>
    /// 广告SDK模板(插屏,banner,激励视频)
    /// </summary>
    public abstract class FenleraAdTemplate : MonoBehaviour, IFenleraAdTemplate
    {
        /// <summary>
        /// 初始化SDK
        /// 系统中SDK只会被调用且只会被调用一次
        /// </summary>
        public abstract void Init();
        /// <summary>
        /// 设置或者更新横幅回调监听
        /// </summary>
        /// <param name="adBannerListener">横幅监听</param>
        public abstract void SetBannerListener(IFenleraAdBannerListener adBannerListener);
        /// <summary>
        /// Each platform class overrides these; GameAdManager calls them through FenleraAdMgr.
        /// </summary>
        public abstract void SetBannerLayout(FenleraAdBannerGravity gravity, int width, int height);
        public abstract void RequestBanner();
        public abstract void RequestInterstitial();
        public abstract void RequestReward();
        /// <summary>
        /// GameAdManager checks this before ShowRewardAd; when it returns false, it shows an alert
        /// and calls its failure action.
        /// </summary>
        public abstract bool IsVideoAdAvaliable();
        /// <summary>
        /// GameAdManager grants the reward and records the view only from successCallback.
        /// </summary>
        public abstract void ShowRewardAd(Action successCallback, Action failCallback);
        public abstract void ShowBanner();
        public abstract void HideBanner();
        public abstract void ShowInterstitial(Action successCallback, Action failCallback);

        /// <summary>
        /// Both flags start true and change only through the setters below; the properties just
        /// report them.
        /// </summary>
        private bool couldShowBanner = true;
        private bool couldShowInterstitial = true;

        public void SetBannerAvaliable(bool couldShow)
        {
            this.couldShowBanner = couldShow;
        }

        public void SetInterstitialAvaliable(bool couldShow)
        {
            this.couldShowInterstitial = couldShow;
        }

        public bool CouldShowBanner
        {
            get
            {
                return couldShowBanner;
            }
        }

        public bool CouldShowInterstitial
        {
            get
            {
                return couldShowInterstitial;
            }
        }
    }
}
