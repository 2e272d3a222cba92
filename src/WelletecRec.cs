/*
 * Keeps one persistent object that starts the shared systems at launch, counts launches to decide
 * when to ask for a rating, and opens the webview ad on launch and on the second refocus. Instance
 * finds the scene object lazily, and Awake destroys any copy that is not that object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.norriria.fenlera;
using com.norriria.fenlera.webview;
using UnityEngine.Events;
using Game.Managers;

public class WelletecRec : MonoBehaviour
{
    private static WelletecRec _rec;

    public static WelletecRec Instance
    {
        get
        {
            if (_rec == null)
            {
                // Searches the scene only while the cache is null; when nothing is found an error
                // is logged and null is returned.
                _rec = (WelletecRec)FindObjectOfType(typeof(WelletecRec));
                if (_rec == null)
                {
                    Debug.LogError(typeof(WelletecRec) + "is nothing");
                }
            }

            return _rec;
        }
    }

    private void Awake()
    {
        // The first object found survives; any later copy is destroyed along with its GameObject,
        // so setup runs once.
        if (this != WelletecRec.Instance)
        {
            Destroy(this.gameObject);
            return;
        }
        DontDestroyOnLoad(this.gameObject);
        // XPlayerPrefs.Init runs before TryRateStars, which reads and writes XPlayerPrefs.
        FenleraSystem.InitAllSystem();
        XPlayerPrefs.Init();
        FenleraAppRate.Init();
        StartCoroutine(TryRateStars());
        GWAppState.Instance.Initialize();
        GWAppState.Instance.BindEvent_OnGameIsFocused(this.OnGameRefocused, "WelletecRec->OnGameRefocused");
        GameConsts.CheckJailBroken();
        GameAdManager.Instance.Init();
        GameIAPManager.Init();
    }

    IEnumerator TryRateStars()
    {
        // Offline launches are not counted and show neither the ad nor the rating prompt.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            yield return new WaitForSeconds(2f);
            app_start_times = XPlayerPrefs.GetInt("APPSTART_TIMES", 0);
            app_start_times += 1;
            ShowWelletecAd();
            // The rating prompt appears on counted launches 4 through 7: the 3rd shows nothing,
            // the 4th and 7th prompt, the 8th does not.
            if (app_start_times >= 4)
            {
                if (app_start_times < 8)
                {
                    FenleraAppRate.ShowRateApp();
                }
            }
            // Capping at 100 keeps the stored count from growing without bound; counts past 7
            // never prompt anyway.
            if (app_start_times > 100)
            {
                app_start_times = 100;
            }
            XPlayerPrefs.SetInt("APPSTART_TIMES", app_start_times);
            XPlayerPrefs.Save();
            Debug.Log("app start times" + app_start_times);
        }
    }
    //Welletec Ad
    public static void ShowWelletecAd()
    {
        SimpleWebview.ShowWebviewInformation(GameConsts.BUNDLE_ID, FenleraTrackerMgr.Instance.GetChannelID(), Application.platform, () =>
        {
        });
    }

    private void OnGameRefocused()
    {
        ++count;
        // The ad opens once per object lifetime, on the second refocus event, and never in the
        // editor.
        if(!isShownAd && count >= 2 && !Application.isEditor)
        {
            Debug.Log("OnGameRefocused");
            ShowWelletecAd();
            isShownAd = true;
        }
    }
    
    /// <summary>
    /// Static, so it holds the last count read or written.
    /// </summary>
    private static int app_start_times = 0;

    private bool isShownAd = false;
    private int count = 0;
}
