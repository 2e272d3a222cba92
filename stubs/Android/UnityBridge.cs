// Stand-in for the publisher's Java payment bridge (com.norriria.unitybridge.UnityBridge) on the
// Android side. It is a billing stand-in: every purchase answers "cancelled", restore finds nothing
// owned and the price table is empty. Only a test's own call (PaidProducts, PriceTableJson) makes it
// answer otherwise. Answers go back to the game as UnitySendMessage does: by GameObject name, on a
// later frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine.Android
{
    public class UnityBridge
    {
        const string Receiver = "GameworkPaymentAndroidMgr";
        const string Cancel = "6001";
        static UnityBridge instance;

        /// <summary>Products a test has declared bought; empty unless a test sets it.</summary>
        public static readonly HashSet<string> PaidProducts = new HashSet<string>();
        /// <summary>The store's price table; empty unless a test sets it.</summary>
        public static string PriceTableJson = "{}";
        /// <summary>Every call the game made, "Method(args)".</summary>
        public static readonly List<string> Calls = new List<string>();
        /// <summary>Folder that ReadTextFileFromAssets reads (the APK's assets).</summary>
        public static string AssetsFolder;

        public static void Reset()
        {
            AssetsFolder = Path.Combine(AppContext.BaseDirectory, "Plugins", "Android", "assets");
            instance = null;
            PaidProducts.Clear();
            PriceTableJson = "{}";
            Calls.Clear();
        }

        public static UnityBridge GetInstance() => instance ?? (instance = new UnityBridge());

        void Record(string call, params object[] args) => Calls.Add(call + "(" + string.Join(",", args) + ")");

        public void InitPlugin() => Record("InitPlugin");
        public void SetEnvironment() => Record("SetEnvironment");
        public void EnablePaymentSandbox(bool actived) => Record("EnablePaymentSandbox", actived);
        public void SaveInventory() => Record("SaveInventory");
        public void Login()
        {
            Record("Login");
            Engine.UnitySendMessage(Receiver, "OnLoginFailed", "login is not available");
        }

        public bool GetNetworkAndIMEI() => Application.internetReachability != NetworkReachability.NotReachable;

        /// <summary>order: "productId,name,description,consumable,".</summary>
        public void PurchaseItem(string order)
        {
            Record("PurchaseItem", order);
            string productId = order.Split(',')[0];
            string orderId = "order" + Calls.Count;
            if (PaidProducts.Contains(productId))
                Engine.UnitySendMessage(Receiver, "OnProcessPurchaseCallback", productId + ",9000," + orderId);
            else
                Engine.UnitySendMessage(Receiver, "OnPurchaseFailedCallback", productId + "," + Cancel + "," + orderId);
        }

        public void RestorePurchase()
        {
            Record("RestorePurchase");
            string owned = "{" + string.Join(",", PaidProducts.Select(p => "\"" + p + "\":\"true\"")) + "}";
            Engine.UnitySendMessage(Receiver, "OnRestoreCallback", owned);
        }

        public void GetPriceTable()
        {
            Record("GetPriceTable");
            Engine.UnitySendMessage(Receiver, "OnPriceGetCallback", PriceTableJson);
        }

        public string ReadTextFileFromAssets(string fileName)
        {
            string path = Path.Combine(AssetsFolder, fileName);
            return File.Exists(path) ? File.ReadAllText(path) : "";
        }

        public void ShowAlartDialog(string title, string desc)
        {
            Record("ShowAlartDialog", title, desc);
            Debug.Log("[Android] alert: " + title + " / " + desc);
        }

        public void SocialShare(string title, string desc, string url, string imagePath)
        {
            Record("SocialShare", title, desc, url, imagePath);
            Debug.Log("[Android] share: " + title + " " + url + " " + imagePath);
        }

        /// <summary>The APK signature check: this is not the publisher's signed build, so it always answers 101 (tampered).</summary>
        public int VerifyAddon()
        {
            Record("VerifyAddon");
            return 101;
        }
    }
}
