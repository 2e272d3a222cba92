/*
 * No-op ad platform that FenleraAdMgr uses in the editor, and when the ad config is missing or
 * selects no SDK for a slot; it displays nothing.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;

namespace com.norriria.fenlera.plugin
{
    /// <summary>
    /// Fenlera ad PC platform ad stub.
    /// </summary>
    [DisallowMultipleComponent]
    public class FenleraAdPCStub : FenleraAdTemplate
    {
        public override void Init()
        {
            Debug.LogWarning("[FenleraAdPCStub::Init] Init FenleraAdPCStub");
        }

        public override void RequestBanner()
        {
        }

        public override void RequestInterstitial()
        {
        }

        public override void RequestReward()
        {

        }

        public override void ShowRewardAd(System.Action successCallback, System.Action failCallback)
        {
            // Reporting success at once lets rewarded flows complete without an ad, so callers
            // grant the reward immediately.
            successCallback?.Invoke();
        }

        public override void ShowBanner()
        {
            
        }

        public override void HideBanner()
        {
            
        }

        public override void ShowInterstitial(System.Action successCallback, System.Action failCallback)
        {
            // Interstitials also succeed at once, so GameAdManager records an interstitial event
            // each time.
            successCallback?.Invoke();
        }

        public override void SetBannerListener(IFenleraAdBannerListener adBannerListener)
        {

        }

        public override void SetBannerLayout(FenleraAdBannerGravity gravity, int width, int height)
        {

        }

        /// <summary>
        /// Always true, so GameAdManager never reaches its no-video alert with this component.
        /// </summary>
        public override bool IsVideoAdAvaliable()
        {
            return true;
        }
    }
}
