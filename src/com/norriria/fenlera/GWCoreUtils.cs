using System;
using System.Text;
using UnityEngine;

namespace com.norriria.fenlera
{
    /// <summary>
    /// Calls into the Android side of the SDK.
    /// </summary>
    public class GWCoreUtils
    {
        private static AndroidJavaObject GetBridge()
        {
            var player = new AndroidJavaObject(GameworkPaymentAndroidMgr.AndroidConfig.MGR_CLASS_NAME);
            return player.CallStatic<AndroidJavaObject>("GetInstance");
        }

        /// <summary>
        /// The text of a file packed in the APK's assets, or "" when there is none.
        /// </summary>
        public static string ReadTextFileFromAssets(string fileName)
        {
            return GetBridge().Call<string>("ReadTextFileFromAssets", fileName);
        }

        public static void ShowAlertDialog(string title, string message)
        {
            GetBridge().Call("ShowAlartDialog", title, message);
        }

        public static void SocialShare(string title, string desc, string url, string imagePath)
        {
            GetBridge().Call("SocialShare", title, desc, url, imagePath);
        }

        /// <summary>
        /// A number for this device: the CRC32 of its unique identifier.
        /// </summary>
        public static uint GetDeviceCRC()
        {
            return (uint)CRC32.GetCrc32(Encoding.UTF8.GetBytes(SystemInfo.deviceUniqueIdentifier));
        }

        public static void ExecApplicationQuit()
        {
            Application.Quit();
        }

        /// <summary>
        /// The tamper check of the payment add-on. VerifyAddon answers the Android side's code:
        /// 101 or 103 mean the package is not the publisher's signed build.
        /// </summary>
        public class GWSafeGuard : IDisposable
        {
            private AndroidJavaObject bridge = GetBridge();

            public int VerifyAddon()
            {
                return bridge.Call<int>("VerifyAddon");
            }

            public void Dispose()
            {
                bridge?.Dispose();
                bridge = null;
            }
        }
    }
}
