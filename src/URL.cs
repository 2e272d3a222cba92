/*
 * Returns fixed web addresses for store pages and a few other pages. Most methods branch on the
 * global Initializer.platformMode: the iOS mode gets an App Store address, the Android mode gets a
 * Google Play address, and any other mode falls back to the Google Play address. GetTwitterURL and
 * PrivacyPolicyURL skip the check and return one address on every platform. No method keeps state,
 * so each result depends only on platformMode at the moment of the call.
 */
using UnityEngine;

/// <summary>
/// Every member is static and the class has no fields, so callers use the methods directly without
/// creating an instance.
/// </summary>
public class URL {
    /// <summary>
    /// Returns the store page for this app. Example: platformMode iOS gives the App Store address,
    /// while Android or any other mode gives the Google Play address.
    /// </summary>
    public static string GetStoreURL() {
        string url;
        // The checks compare enum values with ==, and a mode can match at most one branch, so
        // swapping the iOS and Android tests would not change any result.
        if (Initializer.platformMode == Initializer.PlatformMode.iOS) {
            url = "https://itunes.apple.com/jp/app/-/id1473736087?mt=8";
        } else if (Initializer.platformMode == Initializer.PlatformMode.Android) {
            url = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeHelpTheCatUFO";
        }
        else {
            // Reuses the Android address so a mode that is neither iOS nor Android still gets a
            // page. It also means url is assigned on every path, which C# definite assignment
            // requires before the return below.
            url = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeHelpTheCatUFO";
        }
        return url;
    }

    /// <summary>
    /// Same three-way switch as GetStoreURL, with its own iOS address and an else branch that again
    /// matches Android.
    /// </summary>
    public static string OtherAppURL()
    {
        string url;
        if (Initializer.platformMode == Initializer.PlatformMode.iOS) {
            url = "https://apps.example/developer/catgames-ios";
        }
        else if (Initializer.platformMode == Initializer.PlatformMode.Android) {
            url = "https://apps.example/developer/catgames";
        }
        else {
            url = "https://apps.example/developer/catgames";
        }
        return url;
    }

    /// <summary>
    /// Reads no platform setting, so every platform receives this same address.
    /// </summary>
    public static string GetTwitterURL() {
        string url = "https://social.example/catgames";
        return url;
    }

    //脱出11
    public static string HelpTheCat11URL() {
     
        // Left unassigned here; each branch below sets it, so the method cannot return without a
        // value.
        string url;

        if (Initializer.platformMode == Initializer.PlatformMode.iOS) {
            url = "https://itunes.apple.com/jp/app/-/id1464459204?mt=8";
        }
        else if (Initializer.platformMode == Initializer.PlatformMode.Android) {
            url = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeHelpTheCatOldSicknessHall";
        }
        else {
            // Holds the same text as the Android line above. If one is edited and the other is
            // not, Android and other platforms will open different pages.
            url = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeHelpTheCatOldSicknessHall";
        }

        return url;
    }

    //脱出10
    public static string HelpTheCat10URL() {

        string url;

        if (Initializer.platformMode == Initializer.PlatformMode.iOS) {
            url = "https://itunes.apple.com/jp/app/-/id1457547058?mt=8";
        }
        else if (Initializer.platformMode == Initializer.PlatformMode.Android) {
            // Same pattern as the method above: iOS first, then Android, with the final else
            // repeating the Android address.
            url = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeHelpTheCatStrangeMuseum";
        }
        else {
            url = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeHelpTheCatStrangeMuseum";
        }

        return url;
    }

    //脱出9
    public static string HelpTheCat9URL() {

        string url;

        // Only the exact iOS enum value takes the App Store branch; every other value, listed or
        // not, ends on a Google Play address.
        if (Initializer.platformMode == Initializer.PlatformMode.iOS) {
            url = "https://itunes.apple.com/jp/app/-/id1455724847?mt=8";
        }
        else if (Initializer.platformMode == Initializer.PlatformMode.Android) {
            url = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeHelpTheCatDragonCastle";
        }
        else {
            url = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeHelpTheCatDragonCastle";
        }

        return url;
    }

    //脱出8
    public static string HelpTheCat8URL() {

        string url;

        if (Initializer.platformMode == Initializer.PlatformMode.iOS) {
            url = "https://itunes.apple.com/jp/app/-/id1450659328?mt=8";
        }
        else if (Initializer.platformMode == Initializer.PlatformMode.Android) {
            url = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeHelpTheCatIceCastle";
        }
        else {
            url = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeHelpTheCatIceCastle";
        }

        return url;
    }

    //脱出7
    public static string HelpTheCat7URL() {

        string url;

        if (Initializer.platformMode == Initializer.PlatformMode.iOS) {
            url = "https://itunes.apple.com/jp/app/-/id1447952734?mt=8";
        }
        else if (Initializer.platformMode == Initializer.PlatformMode.Android) {
            url = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeHelpTheCatNyanderella";
        }
        else {
            url = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeHelpTheCatNyanderella";
        }

        return url;
    }

    //脱出6
    public static string HelpTheCat6URL() {

        string url;

        // The address depends only on platformMode, so repeated calls in one session return equal
        // strings unless that setting changes in between.
        if (Initializer.platformMode == Initializer.PlatformMode.iOS) {
            url = "https://itunes.apple.com/jp/app/-/id1443689679?mt=8";
        }
        else if (Initializer.platformMode == Initializer.PlatformMode.Android) {
            url = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeHelpTheCatNyalice";
        }
        else {
            url = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeHelpTheCatNyalice";
        }

        return url;
    }

    //脱出5
    public static string HelpTheCat5URL() {
   
        string url;

        if (Initializer.platformMode == Initializer.PlatformMode.iOS) {
            url = "https://itunes.apple.com/jp/app/-/id1440705182?mt=8";
        }
        else if (Initializer.platformMode == Initializer.PlatformMode.Android) {
            url = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeHelpTheCatMysteriousHouse";
        }
        else {
            url = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeHelpTheCatMysteriousHouse";
        }

        return url;
    }





    //脱出ベーカリー
    public static string EscapeBakeryURL() {

        string url;

        // Follows the same shape as the numbered HelpTheCat methods: an iOS test, then an Android
        // test, then a fallback to the Android address.
        if (Initializer.platformMode == Initializer.PlatformMode.iOS) {
            url = "https://itunes.apple.com/jp/app/-/id1435426893?mt=8";
        }
        else if (Initializer.platformMode == Initializer.PlatformMode.Android) {
            url = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeCatsBakery";
        }
        else {
            url = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeCatsBakery";
        }

        return url;
    }

    //脱出4
    public static string HelpTheCat4URL() {

        string url;

        if (Initializer.platformMode == Initializer.PlatformMode.iOS) {
            url = "https://itunes.apple.com/jp/app/-/id1423408500?mt=8";
        }
        else if (Initializer.platformMode == Initializer.PlatformMode.Android) {
            url = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeHelpTheCatPyramid";
        }
        else {
            url = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeHelpTheCatPyramid";
        }

        return url;
    }

    //脱出3
    public static string HelpTheCat3URL() {

        string url;

        if (Initializer.platformMode == Initializer.PlatformMode.iOS) {
            url = "https://itunes.apple.com/jp/app/-/id1414699512?mt=8";
        }
        else if (Initializer.platformMode == Initializer.PlatformMode.Android) {
            url = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeHelpTheCatForest";
        }
        else {
            url = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeHelpTheCatForest";
        }

        return url;
    }

    //脱出2
    public static string HelpTheCat2URL() {

        string url;

        // The else branch keeps a Google Play address, so a build whose platformMode is neither
        // iOS nor Android still gets a page.
        if (Initializer.platformMode == Initializer.PlatformMode.iOS) {
            url = "https://itunes.apple.com/jp/app/-/id1410559618?mt=8";
        }
        else if (Initializer.platformMode == Initializer.PlatformMode.Android) {
            url = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeHelpTheCatPirate";
        }
        else {
            url = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeHelpTheCatPirate";
        }

        return url;
    }

    //脱出1
    public static string HelpTheCat1URL() {
     
        string url;

        if (Initializer.platformMode == Initializer.PlatformMode.iOS) {
            url = "https://itunes.apple.com/jp/app/-/id1396907693?mt=8";
        }
        else if (Initializer.platformMode == Initializer.PlatformMode.Android) {
            url = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeHelpTheCat";
        }
        else {
            url = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeHelpTheCat";
        }

        return url;
    }

    //脱出
    //[Nyan!] Huyện thoát hiểm mèo bí mật
    //"Escape from secret cat house"
    public static string CatHouseURL() {

        string url;

        // Does not read Initializer.language, so every language setting gets the same address;
        // only platformMode chooses the branch.
        if (Initializer.platformMode == Initializer.PlatformMode.iOS) {
            url = "https://itunes.apple.com/jp/app/-/id1387701678?mt=8";
        }
        else if (Initializer.platformMode == Initializer.PlatformMode.Android) {
            url = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeFromSecretCatHouse";
        }
        else {
            url = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeFromSecretCatHouse";
        }

        return url;
    }

    //病み脱2
    public static string YandereURL() {

        string url;

        // Last of the platform-switched methods, using the same order: iOS, then Android, then the
        // fallback.
        if (Initializer.platformMode == Initializer.PlatformMode.iOS) {
            url = "https://itunes.apple.com/jp/app/-/id1366842082?mt=8";
        }
        else if (Initializer.platformMode == Initializer.PlatformMode.Android) {
            url = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeFromCrazyGirl2";
        }
        else {
            url = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeFromCrazyGirl2";
        }

        return url;
    }








    //個人情報サイト
    public static string PrivacyPolicyURL() {
        // Returns one address regardless of platformMode or language.
        string url = "https://www.publisher.example/static/PrivacyPolicy.html";
        return url;
    }
}
