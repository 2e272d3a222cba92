/*
 * Tests the game's platform layer, one area per class: the XPlayerPrefs save file and its backup,
 * ad plugin choice and ad gating, purchases through UnityBridge, analytics events, HTTP fetches
 * and the promotion panel, screenshot sharing and launch counting. Each class inherits World, so
 * every test begins on a fresh device, and Restart keeps the persistent files, which is how the
 * tests check persistence. LocalServer answers HTTP on the loopback address, and Routed points the
 * game's requests at it through an environment variable until it is disposed. Results are read
 * from the records the code keeps: UnityBridge.Calls, TalkingDataPlugin.Sent,
 * Application.OpenedURLs and Engine.Log.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using com.norriria.fenlera;
using com.norriria.fenlera.plugin;
using com.norriria.fenlera.webview;
using Game.Managers;
using UnityEngine;
using UnityEngine.Android;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class SaveDataTests : World
    {
        /// <summary>
        /// The path of the save file; the tests delete, damage or replace it to see how
        /// XPlayerPrefs saves and loads.
        /// </summary>
        static string SaveFile => Path.Combine(XPlayerPrefs.GetSaveDirectory(), "xplayerprefs.sav");

        [Fact]
        public void ValuesSurviveARestart()
        {
            XPlayerPrefs.SetInt("coins", 5);
            XPlayerPrefs.SetString("name", "ship");
            XPlayerPrefs.SetVector2("pos", new Vector2(1, 2));
            // Keys match without regard to case: "COINS" finds the value stored under "coins".
            Assert.Equal(5, XPlayerPrefs.GetInt("COINS"));
            // The file exists after Save, and Restart below shows that these values come back from
            // it.
            XPlayerPrefs.Save();
            Assert.True(File.Exists(SaveFile));

            Restart();
            Assert.Equal(5, XPlayerPrefs.GetInt("coins"));
            Assert.Equal("ship", XPlayerPrefs.GetString("name"));
            Assert.Equal(new Vector2(1, 2), XPlayerPrefs.GetVector2("pos"));

            var model = new XPlayerPrefsSaveModel();
            model.LoadFromData(XPlayerPrefs.GetSaveDirectory(), "xplayerprefs.sav");
            Assert.True(model.IsLoaded);
            model = new XPlayerPrefsSaveModel();
            // A missing file still leaves the model loaded, so no file reads as an empty store and
            // not as a failure.
            model.LoadFromData(XPlayerPrefs.GetSaveDirectory(), "missing.sav");
            Assert.True(model.IsLoaded);
        }

        [Fact]
        public void AFailedWriteIsWrittenOnTheNextSave()
        {
            XPlayerPrefs.SetInt("coins", 6);
            // Putting a directory where the file goes makes the first Save fail without throwing
            // to the caller; once the directory is removed, the next Save writes the file.
            File.Delete(SaveFile);
            Directory.CreateDirectory(SaveFile);
            XPlayerPrefs.Save();
            Directory.Delete(SaveFile);
            XPlayerPrefs.Save();
            Assert.True(File.Exists(SaveFile));
        }

        [Fact]
        public void ADamagedFileIsRestoredFromTheBackup()
        {
            XPlayerPrefs.SetInt("coins", 7);
            XPlayerPrefs.Save();
            var bytes = File.ReadAllBytes(SaveFile);
            // Flipping bits in the third-from-last byte damages the file without changing its
            // length.
            bytes[bytes.Length - 3] ^= 0x5A;
            File.WriteAllBytes(SaveFile, bytes);

            Restart();
            // The value still comes back after the damage; clearing PlayerPrefs below removes that
            // recovery, so the backup copy lives there.
            Assert.Equal(7, XPlayerPrefs.GetInt("coins"));

            // With the backup gone too, nothing is read back.
            File.WriteAllBytes(SaveFile, bytes);
            // With the backup gone and the file damaged, the read falls back to the default 0.
            PlayerPrefs.DeleteAll();
            PlayerPrefs.Save();
            Restart();
            Assert.Equal(0, XPlayerPrefs.GetInt("coins"));
        }

        [Fact]
        public void DeleteAllWritesAtOnceAndPauseSaves()
        {
            XPlayerPrefs.SetInt("coins", 3);
            // DeleteAll writes at once: after Restart with no Save call the key is gone.
            XPlayerPrefs.DeleteAll();
            Restart();
            Assert.False(XPlayerPrefs.HasKey("coins"));

            XPlayerPrefs.SetInt("coins", 4);
            // Pausing the app saves, so 4 survives the Restart without an explicit Save.
            Engine.Pause(true);
            Restart();
            Assert.Equal(4, XPlayerPrefs.GetInt("coins"));
        }

        [Fact]
        public void CrcIsTheStandardOne()
        {
            // 0xCBF43926 is the well-known CRC-32 check value for the ASCII digits 1 to 9; it
            // needs unchecked because it exceeds int.MaxValue.
            Assert.Equal(unchecked((int)0xCBF43926), CRC32.GetCrc32(Encoding.ASCII.GetBytes("123456789")));
        }
    }

    public class AdTests : World
    {
        static GameAdManager Ads => SingletonMono<GameAdManager>.Instance;

        [Fact]
        public void InitPicksTheConfiguredSdkAndShowsAds()
        {
            Ads.Init();
            // Outside the editor, the banner and reward plugins are both the Android SDK plugin,
            // and Init starts that SDK.
            Assert.IsType<FenleraGWADSDKAndroid>(SingletonMono<FenleraAdMgr>.Instance.GetBannerPlugin());
            Assert.IsType<FenleraGWADSDKAndroid>(SingletonMono<FenleraAdMgr>.Instance.GetRewardPlugin());
            Assert.True(GWADSDK.Instance.Initialized);

            Ads.ShowBanner();
            Assert.True(GWADSDK.Instance.BannerShown);
            // Each successful show sends an analytics event that carries a success field set to 1.
            Assert.Contains(TalkingDataPlugin.Sent, s => s.Contains("ad_banner_show_success=1"));
            Ads.RemoveBanner();
            Assert.False(GWADSDK.Instance.BannerShown);

            Ads.ShowInterstitial();
            Engine.Step();
            // The interstitial sets timeScale to 0 while it is shown; two frames later it is
            // closed and timeScale is back at 1.
            Assert.Equal(0f, Time.timeScale);
            Engine.Run(2);
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal(new[] { "interstitial" }, GWADSDK.Instance.Shown);
            Assert.Contains(TalkingDataPlugin.Sent, s => s.Contains("ad_inst_show_success=1"));
        }

        [Fact]
        public void TheEditorGetsThePcStub()
        {
            // In the editor, Init picks the PC stub and never starts the SDK.
            Application.isEditor = true;
            Ads.Init();
            Assert.IsType<FenleraAdPCStub>(SingletonMono<FenleraAdMgr>.Instance.GetInstPlugin());
            Assert.False(GWADSDK.Instance.Initialized);
        }

        [Fact]
        public void RemovedAdsStopBannerAndInterstitialButVideoPasses()
        {
            // The ad-removed setting survives Restart; banner and interstitial are then skipped,
            // while ShowVideo calls the reward callback at once without showing anything.
            Ads.SetAdRemove(true);
            Restart();
            Ads.Init();
            Assert.True(Ads.IsAdRemoved());
            Ads.ShowBanner();
            Ads.ShowInterstitial();
            Engine.Run(3);
            Assert.False(GWADSDK.Instance.BannerShown);
            Assert.Empty(GWADSDK.Instance.Shown);
            bool rewarded = false;
            Ads.ShowVideo(() => rewarded = true, () => { });
            Assert.True(rewarded);
        }

        [Fact]
        public void VideoRewardsWhenShownAndFailsOffline()
        {
            Ads.Init();
            string result = null;
            Ads.ShowVideo(() => result = "ok", () => result = "fail");
            // The video result arrives only after frames run, not inside the ShowVideo call.
            Assert.Null(result);
            Engine.Run(2);
            Assert.Equal("ok", result);
            Assert.Contains(TalkingDataPlugin.Sent, s => s.Contains("ad_video_show_success=1"));

            // With no network, the same call ends in the fail callback.
            Application.internetReachability = NetworkReachability.NotReachable;
            Ads.ShowVideo(() => result = "ok", () => result = "fail");
            Engine.Run(2);
            Assert.Equal("fail", result);
        }

        [Fact]
        public void TheGameAppliesAndSavesTheFetchedAdConfig()
        {
            using var server = new LocalServer().Routed();
            // Only the ads path gets a config; every other path gets an empty JSON object.
            server.Answer = path => ("application/json", Encoding.UTF8.GetBytes(path == "/www.ads-portal.example/ads/"
                ? "{\"cfg_show_rate\": \"3\", \"inst_interval\": \"120\"}" : "{}"));
            BootToTitle();
            // WaitFor gives the HTTP reply real time; cfg_show_rate "3" becomes InstCounter 3, and
            // inst_interval "120" is stored as the int 120.
            Assert.True(WaitFor(() => GameAdManager.InstCounter == 3));
            Assert.Equal(120, XPlayerPrefs.GetInt("inst_interval"));
            Application.Quit();
            Restart();
            // The fetched interval is stored, so it is still there after Quit and Restart.
            Assert.Equal(120, XPlayerPrefs.GetInt("inst_interval"));
        }

        [Fact]
        public void InterstitialCooldownNeedsMoreThanTheInterval()
        {
            // The cooldown starts at load, so the first check is false; after 61 s it passes once,
            // and the next check is false because a passing check restarts the timer.
            Assert.False(Ads.CheckInterstitialTime());
            Engine.RunSeconds(61);
            Assert.True(Ads.CheckInterstitialTime());
            Assert.False(Ads.CheckInterstitialTime());
            // Lowering the interval to 5 lets a check pass after 6 s, since more than the interval
            // must have gone by.
            XPlayerPrefs.SetInt("inst_interval", 5);
            Engine.RunSeconds(6);
            Assert.True(Ads.CheckInterstitialTime());
        }
    }

    public class PurchaseTests : World
    {
        const string Consumable = "com.pujiadev.sdprincess.item0";
        const string NonConsumable = "com.pujiadev.sdprincess.itemtest";

        [Fact]
        public void BuyingEndsUnpaidThroughTheBridge()
        {
            GameIAPManager.Init();
            var products = SingletonMono<GameworkPaymentMgr>.Instance.GetProductDictionary();
            // The product table marks item0 as consumable and itemtest as not.
            Assert.True(products[Consumable].Consumable);
            Assert.False(products[NonConsumable].Consumable);

            string ok = null, fail = null;
            GameIAPManager.BuyItem(E_ITEMIAPType.ITEMTEST, s => ok = s, e => fail = e);
            // Without a paid answer from the bridge the purchase ends in the fail callback, and
            // the message begins with the product id and code 6001.
            Assert.True(Engine.RunUntil(() => fail != null, 120));
            Assert.Null(ok);
            Assert.StartsWith(NonConsumable + ",6001", fail);
            // The bridge call starts with the product id, and for this non-consumable it ends with
            // false and an empty last argument.
            Assert.Contains(UnityBridge.Calls, c => c.StartsWith("PurchaseItem(" + NonConsumable + ",") && c.EndsWith(",false,)"));
        }

        [Fact]
        public void UnknownProductsFailAtOnceAndRestoreFindsNothing()
        {
            GameIAPManager.Init();
            string fail = null;
            // An id that is not in the product table fails during the call, before any frame runs.
            GameIAPManager.BuyItem("no.such.item", s => { }, e => fail = e);
            Assert.Contains("no.such.item", fail);

            string[] restored = null;
            GameIAPManager.RestorePurchase(list => restored = list);
            Assert.True(Engine.RunUntil(() => restored != null, 120));
            // With nothing paid, restore returns an empty array and not null.
            Assert.Empty(restored);
        }

        [Fact]
        public void APaidAnswerReachesSuccessWithTheProductId()
        {
            // Listing the consumable as paid makes the bridge answer success, and restore then
            // returns that one id.
            UnityBridge.PaidProducts.Add(Consumable);
            GameIAPManager.Init();
            string ok = null;
            GameIAPManager.BuyItem(E_ITEMIAPType.ITEM0, s => ok = s, e => { });
            Assert.True(Engine.RunUntil(() => ok != null, 120));
            Assert.Equal(Consumable, ok);

            string[] restored = null;
            GameIAPManager.RestorePurchase(list => restored = list);
            Assert.True(Engine.RunUntil(() => restored != null, 120));
            Assert.Equal(new[] { Consumable }, restored);
        }

        [Fact]
        public void StorePricesReachTheTable()
        {
            // The store answer covers only the consumable, so the test item keeps its default
            // price.
            UnityBridge.PriceTableJson = "{\"" + Consumable + "\":{\"ProductID\":\"" + Consumable + "\",\"Price\":\"6\",\"LocalizedPrice\":\"6.00\",\"CurrencyType\":\"JPY\"}}";
            GameIAPManager.Init();
            bool done = false;
            GameIAPManager.RequestNetworkPrice(() => done = true);
            Assert.True(Engine.RunUntil(() => done, 10));
            Assert.Equal("6", IAPProductstTable.GetItem(Consumable).Price);
            // Index 0 is the consumable; its label joins the currency sign, the price and the
            // code, so "6" in JPY reads "￥6 JPY".
            Assert.Equal("￥6 JPY", GameIAPManager.GetPriceLabelByIndex(0));
            Assert.Equal("0", IAPProductstTable.GetItem(NonConsumable).Price);
            // The currency code is matched in lower case too: "usd" gives "$".
            Assert.Equal("$", GameIAPManager.GetCurrencyTag("usd"));
        }
    }

    public class AnalyticsTests : World
    {
        [Fact]
        public void TrackerReadsItsConfigAndSendsEvents()
        {
            // InitAllSystem reads the tracker config; the first event starts a session with the
            // app id and channel, and the second registers the device.
            FenleraSystem.InitAllSystem();
            var tracker = SingletonMono<FenleraTrackerMgr>.Instance;
            Assert.Equal("norriria", tracker.GetChannelID());
            Assert.Equal("SessionStarted TD-ESCAPE-APP norriria", TalkingDataPlugin.Sent[0]);
            Assert.StartsWith("OnRegister android", TalkingDataPlugin.Sent[1]);

            tracker.GetPlugin().OnRecordAdEvent(ADAnalyticsType.VIDEO, false);
            Assert.EndsWith("video ad_video_show_fail=1", TalkingDataPlugin.Sent.Last());
            tracker.GetPlugin().OnRecordPurchaseSuccess("o1", "p", 1.5f, "CNY", "alipay");
            // A success for an order with no earlier request sends no payment event.
            Assert.DoesNotContain(TalkingDataPlugin.Sent, s => s.StartsWith("OnOrderPaySucc"));
            tracker.GetPlugin().OnRecordPurchaseRequest("o1", "p", 1.5f, "CNY", "alipay");
            tracker.GetPlugin().OnRecordPurchaseSuccess("o1", "p", 1.5f, "CNY", "alipay");
            // After the request, the order event carries the amount 1.5 as 150, then the payment
            // event follows.
            Assert.Contains(TalkingDataPlugin.Sent, s => s.StartsWith("OnPlaceOrder") && s.Contains("o1 150 CNY"));
            Assert.StartsWith("OnOrderPaySucc", TalkingDataPlugin.Sent.Last());
        }

        [Fact]
        public void TheEditorKeepsTheFallbackChannel()
        {
            Application.isEditor = true;
            // Without InitAllSystem, running in the editor leaves the fallback channel and sends
            // no events.
            Assert.Equal("dornerex", SingletonMono<FenleraTrackerMgr>.Instance.GetChannelID());
            Assert.Empty(TalkingDataPlugin.Sent);
        }
    }

    /// <summary>A small HTTP server on 127.0.0.1 that answers every path with one body.</summary>
    sealed class LocalServer : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        public readonly string Url;
        public Func<string, (string type, byte[] body)> Answer;
        public int Status = 200;

        public LocalServer()
        {
            // FreePort gives a port with no listener, so each server gets its own address.
            int port = FreePort();
            Url = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(Url);
            listener.Start();
            // A background thread keeps a server that was never disposed from holding the test
            // process open.
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public static int FreePort()
        {
            // Binding to port 0 lets the OS choose a free port; the listener is stopped at once so
            // the port can be taken again.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                // GetContext throws once Dispose closes the listener, and the catch ends the loop.
                try { ctx = listener.GetContext(); } catch { return; }
                // Answer and Status are read on each request, so a test can change them after the
                // server has started.
                var (type, body) = Answer(ctx.Request.Url.AbsolutePath);
                ctx.Response.StatusCode = Status;
                ctx.Response.ContentType = type;
                ctx.Response.OutputStream.Write(body, 0, body.Length);
                ctx.Response.Close();
            }
        }

        /// <summary>Points the game's HTTP requests at this server (BESTHTTP_SERVER) until disposed.</summary>
        public LocalServer Routed()
        {
            // The game's HTTP requests go to this URL while the variable is set.
            Environment.SetEnvironmentVariable("BESTHTTP_SERVER", Url);
            return this;
        }

        public void Dispose()
        {
            listener.Close();
            // Clearing the variable stops later tests from being sent to a closed server.
            Environment.SetEnvironmentVariable("BESTHTTP_SERVER", null);
        }
    }

    public class WebPromotionTests : World
    {
        /// <summary>
        /// Steps frames until either callback fires and returns the text together with the callback
        /// that fired, true for success.
        /// </summary>
        static (string, bool) Fetch(string url)
        {
            string result = null; bool? ok = null;
            WelletecAdAdc.HTTPReqJson(url, s => { result = s; ok = true; }, e => { result = e; ok = false; });
            Assert.True(WaitFor(() => ok != null));
            return (result, ok.Value);
        }

        [Fact]
        public void JsonRepliesPassAndOthersFail()
        {
            using var server = new LocalServer();
            // The /json body ends in ";\r\n", which HTTPReqJson strips to leave the bare object;
            // any body that is not JSON fails with "not a valid json".
            server.Answer = path => ("text/plain", Encoding.UTF8.GetBytes(path == "/json" ? "{\"Items\":[]};\r\n" : "hello"));
            Assert.Equal(("{\"Items\":[]}", true), Fetch(server.Url + "json"));
            Assert.Equal(("not a valid json", false), Fetch(server.Url + "text"));
            // A fresh free port has no server, so the request fails with a connection error.
            var (error, ok) = Fetch("http://127.0.0.1:" + LocalServer.FreePort() + "/");
            Assert.False(ok);
            Assert.StartsWith("Request Finished with Error!", error);

            server.Status = 404;
            // A non-200 status fails with its code even when the body is valid JSON; the texture
            // fetch below fails with the same text.
            Assert.Equal(("Request Finished with Status 404", false), Fetch(server.Url + "json"));
            string imageError = null;
            WelletecAdAdc.HTTPFetchTexture(null, server.Url + "blank.png", (parent, texture) => imageError = "loaded", e => imageError = e);
            Assert.True(WaitFor(() => imageError != null));
            Assert.Equal("Request Finished with Status 404", imageError);
        }

        [Fact]
        public void ParserReadsJsonAndAnchors()
        {
            var info = WelletecAdMsgParser.ParseJson("{\"Items\":[{\"Link\":\"https://a\",\"Image\":\"https://b\"}],\"cfg_show_rate\":\"3\"}");
            Assert.Equal("https://a", info.Items.Single().Link);
            Assert.Equal("3", info.cfg_show_rate);
            // An item with no Link or Image is dropped, and the leading space before the JSON is
            // accepted.
            Assert.Empty(WelletecAdMsgParser.ParseJson(" {\"Items\":[{}]}").Items);
            // Only an anchor with an href becomes an item, so the second anchor is skipped, and
            // the relative src gets the ad server's host put in front.
            var html = WelletecAdMsgParser.ParseHtml("<a href=\"https://x\">\n<img src=\"/p.png\"></a><a class=\"c\"><img src=\"/q.png\"></a>");
            Assert.Equal("https://www.adserver.example/p.png", html.Items.Single().Image);
        }

        SimpleWebview OpenPanel(Action onClose)
        {
            // RegisterWebview makes the panel prefab loadable, and Build instantiates it inside
            // the engine so the component's callbacks run.
            Host.Scenes.RegisterWebview();
            SimpleWebview view = null;
            Engine.Build(() => view = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("GWWebview/WebviewPanel_portrait"))).GetComponent<SimpleWebview>());
            view.SetOnCloseListener(onClose);
            return view;
        }

        [Fact]
        public void PanelClosesAtOnceOffline()
        {
            Application.internetReachability = NetworkReachability.NotReachable;
            bool closed = false;
            var view = OpenPanel(() => closed = true);
            // Offline, ShowWebview calls the close listener during the call and destroys the
            // panel; the == null check uses Unity's test for destroyed objects.
            view.ShowWebview("http://127.0.0.1:1/", false);
            Assert.True(closed);
            Assert.True(view == null);
        }
    }

    public class ShareTests : World
    {
        [Fact]
        public void ScreenshotIsWrittenAndShared()
        {
            // Sharing captures the screen to a file; 0.5 s gives the capture time to be written
            // before the bridge call carries the file path.
            SingletonMono<FenleraNativeShare>.Instance.ShareTexture("title", "desc", "market://x", null);
            Engine.RunSeconds(0.5f);
            string file = Path.Combine(Application.persistentDataPath, "datas", "screencapture.jpg");
            Assert.True(File.Exists(file));
            Assert.Contains(UnityBridge.Calls, c => c == "SocialShare(title,desc,market://x," + Application.persistentDataPath + "/datas/screencapture.jpg)");
        }
    }

    public class PurchaseExampleTests : World
    {
        PurchaseExample screen;

        void Open()
        {
            // Builds the hierarchy PurchaseExample looks up by path, then adds the component last
            // so its setup finds every child; three frames let it start.
            Engine.Build(() =>
            {
                var root = Make("PurchaseExample");
                var panel = Make("BasePanel", root.transform).transform;
                foreach (var name in new[] { "ButtonShowInst", "ButtonShowVideo", "ButtonShare", "ButtonDeletePrefs", "ButtonGetPrice", "ButtonRestore" })
                    Make(name, panel, typeof(Button));
                var items = Make("Items", panel).transform;
                foreach (var name in new[] { "UIItem_0", "UIItem_1" })
                    Make("Text", Make("Button", Make(name, items).transform, typeof(Button)).transform, typeof(Text));
                Make("OutputMessage", panel, typeof(Text));
                screen = root.AddComponent<PurchaseExample>();
            });
            Engine.Run(3);
        }

        Text Label(int item) => screen.transform.Find("BasePanel/Items/UIItem_" + item + "/Button/Text").GetComponent<Text>();
        Button Buy(int item) => screen.transform.Find("BasePanel/Items/UIItem_" + item + "/Button").GetComponent<Button>();
        string Output => screen.transform.Find("BasePanel/OutputMessage").GetComponent<Text>().text;
        void Press(string button) => Engine.Tap(screen.transform.Find("BasePanel/" + button).gameObject);

        [Fact]
        public void TheTestScreenBuysRestoresAndResets()
        {
            Open();
            // Before any store prices arrive, both labels show "CNY0".
            Assert.Equal("CNY0", Label(0).text);
            Assert.Equal("CNY0", Label(1).text);
            // Opening the screen writes the string "test" under the key "test".
            Assert.Equal("test", XPlayerPrefs.GetString("test"));

            Engine.Tap(Buy(1).gameObject);
            Assert.True(Engine.RunUntil(() => Output.Contains("Fail!"), 120));
            // Buying the test item fails as in PurchaseTests, and the output shows the message
            // after a leading newline.
            Assert.StartsWith("\nBuy com.pujiadev.sdprincess.itemtest,6001,", Output);

            Press("ButtonRestore");
            Assert.True(Engine.RunUntil(() => Output == "\nGot RestorePurchase ID list ", 120));

            // Marking the test item as owned and refreshing shows "Purchased" and disables its
            // button; DeletePrefs undoes both and empties the output.
            XPlayerPrefs.SetInt("com.pujiadev.sdprincess.itemtest", 1);
            Press("ButtonGetPrice");
            Engine.Run(2);
            Assert.False(Buy(1).interactable);
            Assert.Equal("Purchased", Label(1).text);
            Press("ButtonDeletePrefs");
            Assert.True(Buy(1).interactable);
            Assert.Equal("CNY0", Label(1).text);
            Assert.Equal("", Output);
        }
    }

    public class WelletecRecTests : World
    {
        static void Launch()
        {
            // Launch creates the object, then waits 2.1 s for its start-up work to run.
            Engine.Build(() => Make("WelletecRec", null, typeof(WelletecRec)));
            Engine.RunSeconds(2.1f);
        }

        [Fact]
        public void LaunchesAreCountedAndTheRatePromptComesOnTheFourthToSeventh()
        {
            string assets = Path.Combine(Application.persistentDataPath, "assets");
            Directory.CreateDirectory(assets);
            // A local config with IsShowable false keeps the promotion panel from showing, so only
            // launch counting and the rate prompt act.
            File.WriteAllText(Path.Combine(assets, "welletec_game_ad.json"), "{\"IsShowable\": false}");
            var prompted = new System.Collections.Generic.List<int>();
            // Each of the eight launches follows a Restart; the count rises by one per launch, and
            // the review URL is opened only on launches 4 to 7.
            for (int launch = 1; launch <= 8; launch++)
            {
                Restart();
                UnityBridge.AssetsFolder = assets;
                Launch();
                if (Application.OpenedURLs.Contains(GameConsts.GAME_REVIEW_URL)) prompted.Add(launch);
                Assert.Equal(launch, XPlayerPrefs.GetInt("APPSTART_TIMES"));
                Application.Quit();
            }
            Assert.Equal(new[] { 4, 5, 6, 7 }, prompted);
        }

        [Fact]
        public void AnOnlineLaunchShowsThePanelWithOneButtonPerItemUntilItsCountdownEnds()
        {
            using var server = new LocalServer().Routed();
            // A PNG signature and IHDR chunk of a 600x250 image.
            var png = new byte[] { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, 2, 88, 0, 0, 0, 250, 8, 6, 0, 0, 0 };
            // Image paths get the PNG bytes, and every other path gets a list of two items.
            server.Answer = path => path.EndsWith(".png") ? ("image/png", png)
                : ("application/json", Encoding.UTF8.GetBytes("{\"Items\":[{\"Link\":\"market://one\",\"Image\":\"https://www.adserver.example/1.png\"},{\"Link\":\"https://two\",\"Image\":\"https://www.adserver.example/2.png\"}]}"));
            Host.Scenes.RegisterWebview();
            Launch();
            var view = UnityEngine.Object.FindObjectOfType<SimpleWebview>();
            Assert.Equal("おすすめ人気ゲーム", view.TitleText.text);

            // Waits until both item buttons exist and are active, which happens only after their
            // images have loaded.
            Assert.True(WaitFor(() => view.ItemContents.childCount == 2 && view.ItemContents.Cast<Transform>().All(t => t.gameObject.activeSelf)));
            var first = view.ItemContents.GetChild(0).GetComponent<GViewButton>();
            // Each button is named "[WebBtn]" followed by its link.
            Assert.Equal("[WebBtn]market://one", first.name);
            // Re-encoding the loaded texture gives back the server's PNG bytes.
            Assert.Equal(png, ((Texture2D)first.GetComponent<RawImage>().texture).EncodeToPNG());
            // The 600x250 image is scaled to width 800: 250 × 800 / 600 = 333.3, which gives 333.
            Assert.Equal(new Vector2(800, 333), ((RectTransform)first.transform).sizeDelta);
            Engine.RunSeconds(0.6f);
            Engine.Tap(first.gameObject);
            // Tapping the first button opens its link.
            Assert.Equal(new[] { "market://one" }, Application.OpenedURLs);

            // The panel is still open at 4.5 s but gone by 6 s, when its countdown has ended.
            Engine.RunSeconds(4.5f);
            Assert.False(view == null);
            Engine.RunSeconds(1.5f);
            Assert.True(view == null);
        }

        [Fact]
        public void OfflineLaunchesAreNotCountedAndThePanelComesOnTheSecondRefocus()
        {
            Host.Scenes.RegisterWebview();
            Application.internetReachability = NetworkReachability.NotReachable;
            Launch();
            // An offline launch is not counted, yet it still creates one WelletecRec and the ad
            // manager.
            Assert.Equal(0, XPlayerPrefs.GetInt("APPSTART_TIMES"));
            Assert.Equal(1, Count("WelletecRec"));
            Assert.NotNull(SingletonMono<GameAdManager>.Instance);

            // The first refocus does not log "skip loading"; the second one does.
            Engine.Focus(true);
            Assert.False(Logged("skip loading"));
            Engine.Focus(true);
            Assert.True(Logged("skip loading"));

            // A second copy that comes with a later scene removes itself.
            Engine.Build(() => Make("WelletecRec", null, typeof(WelletecRec)));
            // A second WelletecRec removes itself within a frame, so only one remains.
            Engine.Step();
            Assert.Equal(1, Count("WelletecRec"));
        }
    }
}
