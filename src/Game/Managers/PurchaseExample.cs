/*
 * A demo panel that wires buttons under BasePanel to purchase, restore, price, ad, share and
 * preference-reset actions and appends results to a Text field. Start finds the components, then
 * initializes the ad, preference, rating and purchase systems and requests prices. Price, restore
 * and reset all end in RefreshItems, which sets the second item's button from a saved purchase
 * flag.
 */
namespace Game.Managers
{
    using System.Collections;
    using System.IO;
    using UnityEngine;
    using UnityEngine.UI;
    using com.norriria.fenlera;
    using com.norriria.fenlera.webview;
    using UnityEngine.Events;

    public class PurchaseExample : MonoBehaviour
    {
        Button shareButton;
        Button showInstButton;
        Button showVideoAdButton;
        Button purchaseConsumableButton;
        Button purchaseNonConsumableButton;
        Button getPriceButton;
        Button getRestoreButton;
        Button deletePrefsButton;
        Text   outputMsgWindow;
        Text   purchaseConsumableButtonText;
        Text   purchaseNonConsumableButtonText;

        /// <summary>
        /// Product ids, also used as XPlayerPrefs keys for the purchased flag.
        /// </summary>
        string pay_item_0 = "com.pujiadev.sdprincess.item0";
        string pay_item_1 = "com.pujiadev.sdprincess.itemtest";


        /// <summary>
        /// 找到显示的资源
        /// </summary>
        private void InitComponents()
        {
            // Each Find path must exist under this transform, or GetComponent is called on null
            // and initialization stops.
            this.showInstButton = this.transform.Find("BasePanel/ButtonShowInst").GetComponent<Button>();
            this.showVideoAdButton = this.transform.Find("BasePanel/ButtonShowVideo").GetComponent<Button>();
            this.shareButton = this.transform.Find("BasePanel/ButtonShare").GetComponent<Button>();
            this.deletePrefsButton = this.transform.Find("BasePanel/ButtonDeletePrefs").GetComponent<Button>();

            this.purchaseConsumableButton = this.transform.Find("BasePanel/Items/UIItem_0/Button").GetComponent<Button>();
            this.purchaseNonConsumableButton = this.transform.Find("BasePanel/Items/UIItem_1/Button").GetComponent<Button>();

            this.purchaseConsumableButtonText = this.transform.Find("BasePanel/Items/UIItem_0/Button/Text").GetComponent<Text>();
            this.purchaseNonConsumableButtonText = this.transform.Find("BasePanel/Items/UIItem_1/Button/Text").GetComponent<Text>();

            this.getPriceButton = this.transform.Find("BasePanel/ButtonGetPrice").GetComponent<Button>();
            this.getRestoreButton = this.transform.Find("BasePanel/ButtonRestore").GetComponent<Button>();

            this.outputMsgWindow = this.transform.Find("BasePanel/OutputMessage").GetComponent<Text>();

            // 增加 Listener
            this.getPriceButton.onClick.AddListener(()=> OnGetPriceButton_Clicked() );
            this.purchaseConsumableButton.onClick.AddListener(() => OnPurchaseConsumableButton_Clicked());
            this.purchaseNonConsumableButton.onClick.AddListener(() => OnPurchaseNonConsumableButton_Clicked());
            this.deletePrefsButton.onClick.AddListener(() => RemoveAllPlayerPrefs(  )  );
            this.showInstButton.onClick.AddListener(() => OnShowInstButton_Clicked());
            this.showVideoAdButton.onClick.AddListener(() =>OnShowVideoAdButton_Clicked());
            this.shareButton.onClick.AddListener(()=>OnShareButton_Clicked() );
            this.getRestoreButton.onClick.AddListener(()=>OnGetRestoreButton_Clicked() );
        }

        // Use this for initialization
        void Start()
        {
            // Components come first because the price callback started at the end of InitAllSystem
            // writes to these button fields.
            this.InitComponents();
            this.InitAllSystem();
        }

        // 初始化所有系统
        void InitAllSystem()
        {

            FenleraSystem.InitAllSystem();
            FenleraAppRate.Init();
            XPlayerPrefsAppListener.Instance.Init();

            GameAdManager.Instance.Init();

            // Logs the value saved by the previous run ("null" on the first), then stores one for
            // the next.
            Debug.LogFormat("XPlayerPrefs test [{0}]", XPlayerPrefs.GetString("test", "null"));
            XPlayerPrefs.SetString("test", "test");

            Debug.LogWarning("测试读取本地化资源test.txt");

            GameIAPManager.Init();

            GetItemPriceTable();
        }

        public static void ShowWelletecAd()
        {
            // The trailing callback is empty, so nothing happens when the webview reports back.
            SimpleWebview.ShowWebviewInformation(GameConsts.BUNDLE_ID, FenleraTrackerMgr.Instance.GetChannelID(), Application.platform, () =>
            {
            });
        }

        void RateApp()
        {
            FenleraAppRate.ShowRateApp();
        }

        void GetItemPriceTable()
        {
            GameIAPManager.RequestNetworkPrice(()=>{

                // At most one button gets text here; the else branch runs only when the first
                // item's button is not interactable.
                if( purchaseConsumableButton.interactable )
                {
                    // Currency type and raw Price are concatenated with no separator.
                    purchaseConsumableButtonText.text = IAPProductstTable.GetItem(pay_item_0 ).CurrencyType+IAPProductstTable.GetItem(pay_item_0).Price;
                }
                else if( purchaseNonConsumableButton.interactable )
                {
                    purchaseNonConsumableButtonText.text = IAPProductstTable.GetItem(pay_item_1 ).CurrencyType+IAPProductstTable.GetItem(pay_item_1).Price;
                }
                // Runs last, so the second item's text always ends up as "Purchased" or its
                // LocalizedPrice, whatever the branch above wrote.
                RefreshItems();

            });  
        }     

        void OnPurchaseConsumableButton_Clicked()
        {
            // The success and failure callbacks receive a value that is formatted into the output
            // log.
            GameIAPManager.BuyItem(pay_item_0, (s) => { LogOutput(string.Format("Buy {0} Success!", s)); }, (e) => { LogOutput(string.Format("Buy {0} Fail!", e)); });
        }

        void OnPurchaseNonConsumableButton_Clicked()
        {
            GameIAPManager.BuyItem(pay_item_1, (s) => { LogOutput(string.Format("Buy {0} Success!", s)); }, (e) => { LogOutput(string.Format("Buy {0} Fail!", e)); });
        }

        void OnGetPriceButton_Clicked()
        {
            ClearOutput();
            GetItemPriceTable();
        }

        void OnGetRestoreButton_Clicked()
        {
            GameIAPManager.RestorePurchase((p) =>
            {
                ClearOutput();
                // The restored ids are joined with commas into one line.
                LogOutput(string.Format("Got RestorePurchase ID list {0}", string.Join(",", p)));
                RefreshItems();
            });
        }

        void OnShareButton_Clicked()
        {
            string dirPath = UnityEngine.Application.persistentDataPath + "/datas/";
            // The output is cleared only when the directory had to be created.
            if (!Directory.Exists(dirPath))
            {
                ClearOutput();
                Debug.Log("create temp directory");
                Directory.CreateDirectory(dirPath);
            }
            // Capture runs in a coroutine because the screenshot must wait for the frame to finish
            // rendering.
            StartCoroutine(shareScreenshot(dirPath));
        }

        void OnShowVideoAdButton_Clicked()
        {
            GameAdManager.Instance.ShowVideo(()=>{LogOutput("播放视频广告成功");},()=>{LogOutput("播放视频广告失败");});
        }

        void OnShowInstButton_Clicked()
        {
            GameAdManager.Instance.ShowInterstitial();
            LogOutput("尝试播放插屏广告");
        }

        IEnumerator shareScreenshot(string vpath)
        {
            // CaptureScreenshotAsTexture needs the rendered frame, which exists only at end of
            // frame.
            yield return new WaitForEndOfFrame();

            Texture2D screenTexture = UnityEngine.ScreenCapture.CaptureScreenshotAsTexture();
            byte[] dataToSave = screenTexture.EncodeToJPG();
            // The texture is destroyed once encoded; only the JPG bytes are kept.
            Destroy(screenTexture);
            string newfile = vpath + "/screencapture.jpg";
            File.WriteAllBytes(newfile, dataToSave);
            yield return new WaitForEndOfFrame();
            // Waits one more frame plus 0.2 seconds after writing before handing the file to the
            // share call.
            yield return new WaitForSeconds(0.2f);

            // Must resolve to the same file written above; both use the "datas" folder under
            // persistentDataPath and the name "screencapture.jpg".
            string imagePath = GetScreenShotPath("screencapture.jpg");
            string gameInfoUrl = GameConsts.GAME_INFO_URL;
            string title = "游戏标题";
            string content = "微博内容";
            FenleraNativeShare.Instance.Share(title, content,gameInfoUrl, imagePath);
        }

        static string GetScreenShotPath(string name)
        {
            string path = "";
            // Every branch builds the same path, so the result does not depend on the platform.
            switch (Application.platform)
            {
                case RuntimePlatform.IPhonePlayer:
                    path = UnityEngine.Application.persistentDataPath + "/datas/" + name;
                    break;
                case RuntimePlatform.Android:
                    path = UnityEngine.Application.persistentDataPath + "/datas/" + name;
                    break;
                default:
                    path = UnityEngine.Application.persistentDataPath + "/datas/" + name;
                    break;
            }
            return path;
        }

        void RefreshItems()
        {
            // A value of 1 marks the item as bought; any other value, including the default 0 for
            // a missing key, counts as not bought.
            int hasBought = XPlayerPrefs.GetInt(pay_item_1, 0);
            if (hasBought == 1)
            {
                purchaseNonConsumableButton.interactable = false;
                purchaseNonConsumableButtonText.text = "Purchased";
            }
            else
            {
                purchaseNonConsumableButton.interactable = true;
                IAPProdcutItem item = IAPProductstTable.GetItem(pay_item_1);
                // Unlike the price callback, this uses LocalizedPrice.
                purchaseNonConsumableButtonText.text = item.CurrencyType + item.LocalizedPrice;
            }
        }

        void RemoveAllPlayerPrefs()
        {
            // Clearing every key also clears the purchase flag, so the following refresh
            // re-enables the second item's button.
            XPlayerPrefs.DeleteAll();
            ClearOutput();
            RefreshItems();
        }

        void ClearOutput()
        {
            outputMsgWindow.text = "";
        }

        void LogOutput(string s)
        {
            // The newline is added before the message, so the output starts with an empty line
            // after a clear.
            outputMsgWindow.text += "\n";
            outputMsgWindow.text += s;
        }
    }
}
