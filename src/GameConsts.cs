/*
 * Holds store and platform constants, plus a check for whether known jailbreak files are present
 * on the device.
 */
using System.IO;
using System.Linq;
using UnityEngine;

public class GameConsts
{
    // AppStore only
    public const string IOS_APPSTORE_APP_ID = "1122334455";

    /// <summary>
    /// Picks a store link by runtime platform: Android uses the package id from BUNDLE_ID, iOS uses
    /// the App Store id above, and every other platform falls back to a fixed website.
    /// </summary>
    public static string GAME_INFO_URL
    {
        get
        {
            string url;

            if (Application.platform == RuntimePlatform.Android)
            {
                url = "market://details?id=" + BUNDLE_ID;
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                url = string.Format("itms-apps://itunes.apple.com/app/id{0}", IOS_APPSTORE_APP_ID);
            }
            else
            {
                url = "https://www.gamesite.example/";
            }

            return url;
        }
    }

    /// <summary>
    /// Uses the same platform split as GAME_INFO_URL; on Android both properties return the
    /// identical store link, while iOS opens the review listing.
    /// </summary>
    public static string GAME_REVIEW_URL
    {
        get
        {
            string url;

            if (Application.platform == RuntimePlatform.Android)
            {
                url = "market://details?id=" + BUNDLE_ID;
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                url = string.Format("https://itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?id={0}&pageNumber=0&sortOrdering=2&mt=8", IOS_APPSTORE_APP_ID);
            }
            else
            {
                url = "https://www.gamesite.example/";
            }

            return url;
        }
    }

    /// <summary>
    /// Set from Application.identifier when the class is first used, so it holds the built app's
    /// package id.
    /// </summary>
    public static string BUNDLE_ID = Application.identifier;

    /// <summary>
    /// Stays false until CheckJailBroken runs.
    /// </summary>
    public static bool IsJailBroken = false;

    /// <summary>
    /// 检查是否越狱的函数
    /// </summary>
    public static void CheckJailBroken()
    {
        try
        {
            string[] paths = new string[] {
                "/Applications/Cydia.app",
                "/private/var/lib/cydia",
                "/private/var/tmp/cydia.log",
                "/System/Library/LaunchDaemons/com.saurik.Cydia.Startup.plist",
                "/usr/libexec/sftp-server",
                "/usr/bin/sshd",
                "/usr/sbin/sshd",
                "/Applications/FakeCarrier.app",
                "/Applications/SBSettings.app",
                "/Applications/WinterBoard.app",
                "/Library/MobileSubstrate/MobileSubstrate.dylib",
                "/etc/apt",
                "/bin/hash",
                "/private/var/lib/apt/"
            };
            // Any stops at the first path that exists, and an exception from the probe sets the
            // flag to false instead of propagating.
            IsJailBroken = paths.Any(File.Exists);
            Debug.Log("JailBroken: " + IsJailBroken);
        }
        catch (System.Exception)
        {
            IsJailBroken = false;
            Debug.Log("JailBroken false");
        }
    }
}
