// Stand-in for the GWADSDK ad SDK (an ad service, not rebuilt): it shows nothing. An interstitial or
// video pauses the game and reports itself shown on the next frame, as the SDK does when the ad
// closes; with no network it reports a failure. It keeps the banner's state.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GWADSDK
{
    public enum GWADBannerGravity { TOP, BOTTOM }

    const string Receiver = "FenleraAdMgr";
    static GWADSDK instance;
    public static GWADSDK Instance => instance ?? (instance = new GWADSDK());

    public bool Initialized { get; private set; }
    public bool BannerShown { get; private set; }
    public GWADBannerGravity BannerGravity { get; private set; } = GWADBannerGravity.BOTTOM;
    /// <summary>Every ad shown, "interstitial" or "video".</summary>
    public readonly List<string> Shown = new List<string>();

    public static void Reset() => instance = null;

    public void Initialize() { Initialized = true; Debug.Log("[GWADSDK] Initialize"); }
    public void SetBannerLayoutGravity(GWADBannerGravity gravity) => BannerGravity = gravity;
    public void ShowBannerAd() => BannerShown = true;
    public void HideBannerAd() => BannerShown = false;
    public void ShowInterstitialAd(Action success, Action fail) => Show("interstitial", success, fail);
    public void ShowVideoAd(Action success, Action fail) => Show("video", success, fail);

    void Show(string kind, Action success, Action fail)
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Engine.Later(() => fail?.Invoke());
            return;
        }
        Engine.UnitySendMessage(Receiver, "SEND_GAME_PAUSE", "");
        Engine.Later(() =>
        {
            Shown.Add(kind);
            Debug.Log("[GWADSDK] " + kind + " shown");
            Engine.UnitySendMessage(Receiver, "SEND_GAME_LIVE", "");
            success?.Invoke();
        });
    }
}
