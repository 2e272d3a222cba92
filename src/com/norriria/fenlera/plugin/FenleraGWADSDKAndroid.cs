/*
 * Android ad platform that forwards banner, interstitial and video calls to GWADSDK.Instance.
 * FenleraAdMgr reuses one component of each type on its GameObject, so one instance can serve
 * several ad slots. The initialisation guard keeps the SDK from being initialised more than once.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;

namespace com.norriria.fenlera.plugin
{
    /// <summary>
    /// Fenlera for android use
    /// </summary>
    [DisallowMultipleComponent]
    public class FenleraGWADSDKAndroid : FenleraAdTemplate
    {
        private bool m_bInitialized = false;

        public override void Init()
        {
            InitAndroid();
        }

        #region BannerAPI
        public override void SetBannerLayout(FenleraAdBannerGravity gravity, int width, int height)
        {
            // Only gravity reaches the SDK; width and height are not used, and any gravity other
            // than TOP ends up as BOTTOM.
            GWADSDK.GWADBannerGravity androidGravity = GWADSDK.GWADBannerGravity.BOTTOM;
            if (gravity == FenleraAdBannerGravity.BOTTOM)
            {
                androidGravity = GWADSDK.GWADBannerGravity.BOTTOM;
            }
            else if (gravity == FenleraAdBannerGravity.TOP)
            {
                androidGravity = GWADSDK.GWADBannerGravity.TOP;
            }
            GWADSDK.Instance.SetBannerLayoutGravity(androidGravity);
        }

        public override void SetBannerListener(IFenleraAdBannerListener adBannerListener)
        {

        }
        #endregion

        /// <summary>
        /// The request methods have empty bodies, so RequestAds in GameAdManager does nothing
        /// through this class.
        /// </summary>
        public override void RequestInterstitial()
        {

        }

        public override void RequestBanner()
        {

        }

        public override void RequestReward()
        {

        }

        public override void ShowBanner()
        {
            GWADSDK.Instance.ShowBannerAd();
        }

        public override void HideBanner()
        {
            GWADSDK.Instance.HideBannerAd();
        }

        public override void ShowInterstitial(System.Action successCallback, System.Action failCallback)
        {
            // Both callbacks are passed straight to the SDK, so GWADSDK decides when they run.
            GWADSDK.Instance.ShowInterstitialAd(
                successCallback,
                failCallback
            );
        }

        public override void ShowRewardAd(System.Action successCallback, System.Action failCallback)
        {
            GWADSDK.Instance.ShowVideoAd(
                successCallback,
                failCallback
            );
        }

        private void InitAndroid()
        {
            if (m_bInitialized)
            {
                return;
            }

            // The flag is set before Initialize, so a failing Initialize is not retried on later
            // Init calls.
            m_bInitialized = true;
            GWADSDK.Instance.Initialize();
        }

        public override bool IsVideoAdAvaliable()
        {
            // Reports availability without asking the SDK, so GameAdManager always goes on to
            // ShowVideoAd.
            return true;
        }

        /// <summary>
        /// Pauses the game through FenleraSystem; SEND_GAME_LIVE lifts the pause.
        /// </summary>
        public void SEND_GAME_PAUSE()
        {
            FenleraSystem.SetGamePauseActive(true);
        }

        public void SEND_GAME_LIVE()
        {
            FenleraSystem.SetGamePauseActive(false);
        }
    }
}
