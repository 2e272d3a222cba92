/*
 * Shows a full-screen panel of recommended games fetched from an ad server. ShowWebviewInformation
 * builds the request URL and reads a bundled config that can switch the panel off. It then creates
 * a root object that survives scene loads and instantiates a landscape or portrait panel prefab
 * under it. The panel fetches the listing, clones one button per item from a template and starts
 * the canvas animation, and after a short delay it enables clicks and runs a countdown that closes
 * it. Closing invokes the caller's callback once and destroys the root, and the offline,
 * unreachable and empty-listing paths close at once so the callback still runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = System.Random;

namespace com.norriria.fenlera.webview
{
    public class SimpleWebview : MonoBehaviour
    {
        /// <summary>
        /// Sent as the v parameter of the ad request URL.
        /// </summary>
        public const int CurrentVersionCode = 2;

        [Header("WebViewUrl")]
        public string Url;
        /// <summary>
        /// Deserialized from a bundled asset. IsShowable starts true, so a missing, null or
        /// unparseable config leaves the panel enabled.
        /// </summary>
        public class WelletecGameAdConf
        {
            public bool IsShowable = true;
        }

        [Header("UI Items")]
        public Text TitleText;
        public Button CloseButton;
        public Text CloseButtonText;
        public Text ContentText;
        public Transform WebViewPanel;
        public Canvas WebviewCanvas;
        public Camera WebviewCamera;
        public Transform LoadingIndicator;
        public GViewButton ItemSample;
        public Transform ItemContents;
        public Text CountDownText;

        /// <summary>
        /// isClickable opens the close path only once the panel is ready, or when a failure forces
        /// a close. isClicked makes sure the close sequence runs at most once.
        /// </summary>
        private bool isClickable = false;
        private Action onCloseEvent = null;
        private List<GViewButton> viewButtons = new List<GViewButton>();
        private bool isClicked = false;

        /// <summary>
        /// The canvas starts fully transparent so nothing shows before the listing loads. The
        /// canvas must carry a CanvasGroup, both here and in ShowWebview.
        /// </summary>
        private void Awake()
        {
            CloseButton.onClick.AddListener(OnCloseButton_Clicked);
            WebviewCanvas.GetComponent<CanvasGroup>().alpha = 0.0f;
            OnLocalize();
        }

        public void SetOnCloseListener(Action closeEvent)
        {
            onCloseEvent = closeEvent;
        }

        /// <summary>
        /// Runs only when both flags allow it. The callback runs before destruction, and clearing
        /// isClickable makes the countdown's later check do nothing.
        /// </summary>
        private void OnCloseButton_Clicked()
        {
            if (isClickable && !isClicked)
            {
                isClicked = true;
                onCloseEvent?.Invoke();
                isClickable = false;
                if (transform != null)
                {
                    // The root holds the panel (ShowWebviewInformation), so both go.
                    DestroyImmediate(transform.root.gameObject);
                }
            }
        }

        /// <summary>
        /// Only IPhonePlayer maps to ios, and any other platform maps to android. For example,
        /// Android yields p=android&amp;b=&lt;package&gt;&amp;f=json&amp;v=2&amp;c=&lt;channel&gt;.
        /// </summary>
        public static void ShowWebviewInformation(string packageName, string channelName, RuntimePlatform platform, 
            Action onClose
            )
        {
            var platformStr = "android";
            if (platform == RuntimePlatform.Android)
            {
                platformStr = "android";
            }
            else if (platform == RuntimePlatform.IPhonePlayer)
            {
                platformStr = "ios";
            }
            ShowWebviewInformation(string.Format("https://www.adserver.example/ads/?p={0}&b={1}&f=json&v={2}&c={3}", 
                platformStr, packageName, CurrentVersionCode, channelName),
                onClose
                );
        }

        /// <summary>
        /// If the config sets IsShowable to false, onClose runs right away and no objects are
        /// created.
        /// </summary>
        private static void ShowWebviewInformation(string url, Action onClose)
        {
            var adConfigContent = GWCoreUtils.ReadTextFileFromAssets("welletec_game_ad.json");
            
            var welletecAdConf = new WelletecGameAdConf();
            
            // Any parse error is swallowed, and the default config is kept.
            try
            {
                var conf = FrameworkUtils.JsonDeserialize<WelletecGameAdConf>(adConfigContent);
                if (conf != null)
                {
                    welletecAdConf = conf;
                }
            }
            catch (Exception)
            {
                
            }
        
            if (!welletecAdConf.IsShowable)
            {
                onClose.Invoke();
                return;
            }
        
            
            var isLandscape = IsLandscape();
            var gameObject = new GameObject("GWWebviewInformation");
            // The root survives scene loads, so the panel and its countdown continue across a
            // scene change until the panel closes itself.
            DontDestroyOnLoad(gameObject);
            gameObject.transform.position = Vector3.zero;
            // Loads GWWebview/WebviewPanel_landscape when the screen is wider than tall, and
            // GWWebview/WebviewPanel_portrait otherwise.
            var webviewName = "GWWebview/WebviewPanel";
            if (isLandscape)
            {
                webviewName += "_landscape";
            }
            else
            {
                webviewName += "_portrait";
            }
            var panel_binding = Instantiate(Resources.Load(webviewName) as GameObject, gameObject.transform, false);
            // The listener must be set before ShowWebview, because the offline path closes and
            // invokes onClose within that call.
            panel_binding.GetComponent<SimpleWebview>().SetOnCloseListener(onClose);
            panel_binding.GetComponent<SimpleWebview>().ShowWebview(url, isLandscape);

        }

        public static void TestWebviewInformation()
        {
            ShowWebviewInformation(
                "https://www.adserver.example/ads/?p=ios&b=com.android.test&f=json&v=2&c=adchannel",
                () => { }
                );
        }

        /// <summary>
        /// The error text from the HTTP call is ignored. Both a transport error and a failed parse
        /// end in onFail.
        /// </summary>
        public void TryReachUrl(string url, Action onSuccess, Action onFail)
        {
            WelletecAdAdc.HTTPReqJson(
                url,
                (msg) => {
                    tryParseData(msg, onSuccess, onFail);
                },
                (s) => {
                    onFail.Invoke();
                }
            );
        }

        /// <summary>
        /// Succeeds only when the listing has at least one item. Each item gets an inactive clone
        /// of ItemSample under ItemContents, named after its link, which then fetches its own
        /// content. Zero items or a logged exception fall through to onFail, and buttons created
        /// before an exception stay in viewButtons.
        /// </summary>
        private void tryParseData(string msg, Action onSuccess, Action onFail)
        {
            try
            {
                var webAdInfo = WelletecAdMsgParser.ParseJson(msg);
                if (webAdInfo.Items.Count > 0)
                {
                    for (var i = 0; i < webAdInfo.Items.Count; i++)
                    {
                        var item = webAdInfo.Items[i];
                        var viewButton = Instantiate(ItemSample, ItemContents, false);
                        viewButton.gameObject.name = "[WebBtn]" + item.Link;
                        viewButton.gameObject.SetActive(false);
                        viewButton.HttpFetch(item);
                        viewButtons.Add(viewButton);
                    }

                    onSuccess.Invoke();
                    return;
                }
            }
            catch (Exception ex)
            {
                Debug.LogError(ex.Message);
            }

            onFail.Invoke();
        }


        /// <summary>
        /// Old buttons are cleared before a new fetch. When the device is offline, isClickable is
        /// forced true so that OnCloseButton_Clicked passes its guard and closes at once.
        /// </summary>
        public void ShowWebview(string pUrl, bool isLandScape)
        {
            RemoveChildren();
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                Debug.LogError("Application NetworkReachability.NotReachable " + pUrl + " skip loading");
                isClickable = true;
                OnCloseButton_Clicked();
                return;
            }

            TryReachUrl(
                pUrl,
                () =>
                {
                    // Clicks stay off during the 0.2 second wait in coroShowWebview.
                    isClickable = false;
                    Url = pUrl;
                    WebviewCanvas.GetComponent<CanvasGroup>().alpha = 0.0f;
                    WebviewCanvas.GetComponent<Animator>().SetBool("createDialog", true);
                    StartCoroutine(coroShowWebview(Url, isLandScape));
                    ContentText.text = "";

                },
                () =>
                {
                    Debug.LogError("Url is not reachable " + pUrl + " skip loading");
                    isClickable = true;
                    OnCloseButton_Clicked();
                }
            );
        }

        private IEnumerator coroShowWebview(string url, bool isLandscape)
        {
            yield return new WaitForSeconds(0.2f);
            // After the wait, the close button and every item button become clickable, then the
            // countdown runs inside this same coroutine.
            isClickable = true;
            foreach (var viewButton in viewButtons)
            {
                viewButton.IsClickable = true;
            }
            yield return selfClose();
        }

        /// <summary>
        /// Counts from 5 down to 0, one second per number, so the text shows 5, 4, 3, 2, 1, 0. The
        /// panel therefore closes about six seconds after becoming clickable, unless the close
        /// button was pressed first.
        /// </summary>
        IEnumerator selfClose()
        {
            for (var i = 5; i >= 0; i--)
            {
                CountDownText.text = "" + i;
                yield return new WaitForSeconds(1.0f);
            }

            CountDownText.text = "0";
            if (isClickable)
            {
                OnCloseButton_Clicked();
            }
        }

        private void OnLocalize()
        {
            // Chinese and ChineseSimplified get the same strings, and any other language falls
            // back to English.
            if (Application.systemLanguage == SystemLanguage.Chinese)
            {
                TitleText.text = "游戏推荐";
                CloseButtonText.text = "关闭";
            }
            else if (Application.systemLanguage == SystemLanguage.ChineseTraditional)
            {
                TitleText.text = "遊戲推荐";
                CloseButtonText.text = "關閉";
            }
            else if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
            {
                TitleText.text = "游戏推荐";
                CloseButtonText.text = "关闭";
            }
            else if (Application.systemLanguage == SystemLanguage.Japanese)
            {
                TitleText.text = "おすすめ人気ゲーム";
                CloseButtonText.text = "閉じる";
            }
            else
            {
                TitleText.text = "Recommended\nGames";
                CloseButtonText.text = "Close";
            }
        }

        /// <summary>
        /// Unlike the URL builder above, any platform other than Android reports ios here.
        /// </summary>
        public static string GetRuntimePlatform()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                return "android";
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                return "ios";
            }
            
            return "ios";
        }

        /// <summary>
        /// In the editor the URL opens through Unity. On a device it goes to a static Java method
        /// through JNI, and a failure there is logged rather than thrown.
        /// </summary>
        public static void openHPLink(string url)
        {
            if (Application.isEditor)
            {
                Application.OpenURL(url);
            }
            else
            {
                try
                {
                    var jcls = new AndroidJavaClass("com.norriria.fenlera_payment_java.Elysium");
                    jcls.CallStatic("OpenHpLink", url);
                }
                catch (Exception ex)
                {
                    Debug.Log("[SimpleWebview] openHPLink: call method error.");
                    Debug.LogError(ex.StackTrace);
                }
            }
        }

        /// <summary>
        /// Destroy is deferred to the end of the frame, so childCount stays constant during the
        /// loop and every index still refers to a child.
        /// </summary>
        private void RemoveChildren()
        {
            viewButtons.Clear();
            for (var i = 0; i < ItemContents.childCount; i++)
                Destroy(ItemContents.GetChild(i).gameObject);
        }
        
        /// <summary>
        /// A square screen counts as portrait.
        /// </summary>
        public static bool IsLandscape()
        {
            return Screen.height < Screen.width;
        }

        /// <summary>
        /// Describes the shape of the JSON listing. A field that is absent from the response keeps
        /// the initial value shown, so a response with no Items still yields an empty list.
        /// </summary>
        [System.Serializable]
        public class WebAdInfo
        {
            [Serializable]
            public class AdItem
            {
                public string Link;
                public string Image;
            }

            public List<AdItem> Items = new List<AdItem>();
            public string Layout = "layout_normal";
            public string cfg_show_rate = "0";
            public string inst_interval = "180";
        }
    }
}
