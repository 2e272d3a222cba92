/*
 * Wraps the ad SDK in one game-facing singleton that gates banner, interstitial and rewarded-video
 * calls on an ad-removal flag stored in XPlayerPrefs. Init reads that flag, initialises
 * FenleraAdMgr and then calls RequestAds, which starts a remote ad-config fetch and asks each
 * plugin to load. Show calls go through the plugin FenleraAdMgr picks, and successful displays are
 * recorded with the tracker. Interstitial pacing uses InstCounter, which remote config can change,
 * and CheckInterstitialTime, which compares unscaled time with an interval kept in XPlayerPrefs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.norriria.fenlera;
using UnityEngine;

public class GameAdManager : SingletonMono<GameAdManager>
{
    private bool isInit = false;
    private bool isAdRemoved = false;

    private static int defaultInstCounter = 5; // 每五次开始出插屏
    private static int inst_interval = 180; // default inst interval seconds

    public static int inst_count = 0;
    public static bool watchVideo = false;

    /// <summary>
    /// Unscaled time of the last interstitial slot granted by CheckInterstitialTime; because it
    /// starts at 0, the first slot opens one interval after startup.
    /// </summary>
    private float mTimeLock = 0;

    #region API

    public bool IsAdRemoved()
    {
        // Re-reads the stored flag on every call and caches it in isAdRemoved, so a value written
        // by SetAdRemove is picked up.
        var num = XPlayerPrefs.GetInt("gw_ad_remove", 0);
        isAdRemoved = num == 1;
        return isAdRemoved;
    }

    public void Init()
    {
        var num = XPlayerPrefs.GetInt("gw_ad_remove", 0);
        isAdRemoved = num == 1;

        // Returning here leaves isInit false, so the SDK is never initialised for users who
        // removed ads, and later RequestAds calls log an error and stop.
        if (isAdRemoved)
        {
            return;
        }

        Debug.Log("GameAdManager init");

        isInit = true;
        FenleraAdMgr.Instance.Init();
        this.RequestAds();
    }

    /// <summary>
    /// call when user buy ad remove product
    /// </summary>
    public void SetAdRemove(bool removed)
    {
        // Stored as 1 or 0 under the same key that Init and IsAdRemoved read; Save flushes it so
        // the choice survives a restart.
        var num = removed ? 1 : 0;
        XPlayerPrefs.SetInt("gw_ad_remove", num);
        XPlayerPrefs.Save();
        isAdRemoved = removed;
    }

    /// <summary>
    /// 请求广告
    /// </summary>
    public void RequestAds()
    {
        if (!isInit)
        {
            Debug.LogError("GameAdManager is not init, return");
            return;
        }

        if (isAdRemoved)
        {
            return;
        }

        FetchAdConfig();

        Debug.Log("GameAdManager RequestAds");
        // The layout is set before the banner request; the Android plugin forwards only the
        // gravity.
        FenleraAdMgr.Instance.GetBannerPlugin().SetBannerLayout(FenleraAdBannerGravity.BOTTOM, 320, 50);
        FenleraAdMgr.Instance.GetBannerPlugin().RequestBanner();
        FenleraAdMgr.Instance.GetInstPlugin().RequestInterstitial();
        FenleraAdMgr.Instance.GetRewardPlugin().RequestReward();
    }

    //广告显示调用
    public void ShowBanner()
    {
        if (isAdRemoved)
        {
            return;
        }

        Debug.Log("[GameAdManager]Show Banner ad");
        FenleraAdMgr.Instance.GetBannerPlugin().ShowBanner();
        FenleraTrackerMgr.Instance.GetPlugin().OnRecordAdEvent(ADAnalyticsType.BANNER, true);
    }

    public void RemoveBanner()
    {
        // Unlike ShowBanner, this is not gated on the removal flag, so it can still hide a banner
        // after ads are removed.
        Debug.Log("[GameAdManager]Remove Banner ad");
        FenleraAdMgr.Instance.GetBannerPlugin().HideBanner();
    }

    //游戏时间过去了一定时间再恢复显示，避免广告和游戏结束广告相撞，以及相关场景遮挡
    public void HideBannerForSeconds(int seconds)
    {
        if (isAdRemoved)
        {
            return;
        }

        Debug.Log("Hide Banner ad");
        StartCoroutine(doHide(seconds));
    }
    IEnumerator doHide(int seconds)
    {
        // The hide is deferred by one frame, and the banner then stays hidden for seconds plus one
        // more, so an argument of 5 keeps it away for about 6 seconds.
        yield return null;

        FenleraAdMgr.Instance.GetBannerPlugin().HideBanner();
        yield return new WaitForSeconds(seconds);
        yield return new WaitForSeconds(1);
        FenleraAdMgr.Instance.GetBannerPlugin().ShowBanner();
    }

    /// <summary>
    /// Shows the interstitial ad.
    /// </summary>
    public void ShowInterstitial()
    {
        if (!isInit)
        {
            Debug.Log("GameAdManager is not init, return");
            return;
        }

        if (isAdRemoved)
        {
            return;
        }

        Debug.Log("Show Interstitial ad");
        FenleraAdMgr.Instance.GetInstPlugin().ShowInterstitial(delegate
        {
            FenleraTrackerMgr.Instance.GetPlugin().OnRecordAdEvent(ADAnalyticsType.INST, true);
        }, delegate
        {
            
        });
    }

    /// 插屏广告计数器
    public static int InstCounter
    {
        get
        {
            return defaultInstCounter;
        }
    }

    /// <summary>
    /// 插屏广告冷却时间
    /// </summary>
    /// <returns><c>true</c>, if interstitial time was checked, <c>false</c> otherwise.</returns>
    public bool CheckInterstitialTime()
    {
        // With an interval of 60 and a lock at 0, a call at 45 s returns false and a call at 61 s
        // returns true and moves the lock to 61. The test is strict, so exactly 60 s elapsed still
        // returns false.
        float dueTime = XPlayerPrefs.GetInt("inst_interval", 60);
        float time = Time.unscaledTime;
        if (time - mTimeLock > dueTime)
        {
            mTimeLock = time;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Shows the video ad.
    /// </summary>
    public void ShowVideo(Action tempSuccessAction, Action failAction)
    {
        // This wrapper adds a switch to portrait, and only the ad-removed path below uses it.
        Action successAction = delegate
        {
            tempSuccessAction();
            Screen.orientation = ScreenOrientation.Portrait;
        };

        //if video ad is removed, regard as rewarded success
        if (isAdRemoved)
        {
            Debug.Log("video ad is removed, pass");
            successAction.Invoke();
            return;
        }

        Debug.Log("Show video ad");
        // When the plugin reports no video, the player sees a network-error alert and the failure
        // action still runs.
        if (FenleraAdMgr.Instance.GetRewardPlugin().IsVideoAdAvaliable())
        {
            FenleraAdMgr.Instance.GetRewardPlugin().ShowRewardAd(delegate
            {
                FenleraTrackerMgr.Instance.GetPlugin().OnRecordAdEvent(ADAnalyticsType.VIDEO, true);
                // The reward path records the view and calls the caller's action directly, without
                // the portrait reset.
                tempSuccessAction();
            }, delegate
            {
                var infoDict = new Dictionary<string, object>();
                infoDict.Add("ad_video_show_fail", 1);
                failAction();
            });
        }
        else
        {
            GWCoreUtils.ShowAlertDialog("网络错误", "暂时无法显示广告，请稍后重试");
            failAction();
        }
    }

    public bool getRewardOK()
    {
        return FenleraAdMgr.Instance.GetRewardPlugin().IsVideoAdAvaliable();
    }

    #endregion API

    #region private methods

    private void FetchAdConfig()
    {
        string channelID = FenleraTrackerMgr.Instance.GetChannelID();
        string bundleName = GameConsts.BUNDLE_ID;

        // The callback can run after RequestAds returns. TryParse turns unparsable text into 0, so
        // only positive numbers replace the current settings; for example "3" sets the counter to
        // 3, while "abc" leaves it unchanged.
        WelletecAdAdc.FetchWelletecAdcInfo(bundleName, channelID, (info) =>
        {
            if (info != null)
            {
                int instCounter = -1;
                int instInterval = -1;
                int.TryParse(info.cfg_show_rate, out instCounter);
                int.TryParse(info.inst_interval, out instInterval);

                if (instCounter > 0)
                {
                    UnityEngine.Debug.LogFormat("[FetchAdConfig] fetch adc info, inst count :{0}, inst interval :{1}, bundleID:{2}, channelID:{3}",
                    instCounter, instInterval, bundleName, channelID);
                    defaultInstCounter = instCounter;
                }

                if (instInterval > 0)
                {
                    // Writing the interval to XPlayerPrefs makes it the value
                    // CheckInterstitialTime reads, and keeps it for later sessions.
                    XPlayerPrefs.SetInt("inst_interval", instInterval);
                    inst_interval = instInterval;
                }
            }
        }, (err) =>
        {
            UnityEngine.Debug.LogErrorFormat("[FetchAdConfig] ERROR {0}", err);
        });
    }

    #endregion
}
