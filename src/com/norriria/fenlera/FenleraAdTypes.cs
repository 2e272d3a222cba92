/*
 * Declares the contract for an ad SDK wrapper that covers banner, interstitial and rewarded video
 * ads, plus the banner-position and ad-kind enums it uses.
 */
using System;

namespace com.norriria.fenlera
{
    /// <summary>
    /// An ad SDK as FenleraAdMgr drives it (banner, interstitial, rewarded video).
    /// </summary>
    public interface IFenleraAdTemplate
    {
        void Init();
        void SetBannerListener(IFenleraAdBannerListener adBannerListener);
        void SetBannerLayout(FenleraAdBannerGravity gravity, int width, int height);
        void RequestBanner();
        void RequestInterstitial();
        void RequestReward();
        bool IsVideoAdAvaliable();
        void ShowRewardAd(Action successCallback, Action failCallback);
        void ShowBanner();
        void HideBanner();
        void ShowInterstitial(Action successCallback, Action failCallback);
    }

    /// <summary>
    /// It carries no members, so any class that declares it can be passed to SetBannerListener.
    /// </summary>
    public interface IFenleraAdBannerListener
    {
    }

    public enum FenleraAdBannerGravity
    {
        TOP,
        BOTTOM,
    }

    public enum ADAnalyticsType
    {
        BANNER,
        INST,
        VIDEO,
    }
}
