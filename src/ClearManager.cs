/*
 * Drives the clear screen: on activation it logs a Clear analytics event and removes the banner
 * ad. Its button handlers open TitleScene or URLs built by URL, and some of them play the pyoko
 * sound or log analytics events.
 */
using System.Collections;

using com.norriria.fenlera;

// クラスはここに。継承は【LayoutController】に
public class ClearManager : LayoutController
{
    // レイアウトがアクティブになった時の処理
    public override IEnumerator OnActiveLayout()
	{
        // 【クリア】
		UnityEngine.Analytics.Analytics.CustomEvent("Clear");

        // バナー終了
		GameAdManager.Instance.RemoveBanner();

		// The single yield makes OnActiveLayout a coroutine, and all the work above runs on its
		// first step.
		yield return null;
    }

    // トップ
    public void OnClickButtonTop()
    {
        Sound.PlaySE("pyoko");
        ChangeScene("TitleScene");
    }

    // 評価
    public void OnClickButtonReview()
    {
        Sound.PlaySE("pyoko");
        UnityEngine.Analytics.Analytics.CustomEvent("OnClickButtonReview");
        UnityEngine.Application.OpenURL(URL.GetStoreURL());
    }

    // 次に猫が目覚めた時は
    public void OnClickOtherApp()
    {
        Sound.PlaySE("pyoko");
        UnityEngine.Application.OpenURL(URL.OtherAppURL());
    }

    // お気に入り猫チェックバナー
    public void OnClickBanner()
    {
        UnityEngine.Analytics.Analytics.CustomEvent("OnClickBanner");
        UnityEngine.Application.OpenURL(URL.HelpTheCat1URL());
    }

    // ツイッター
    public void OnClickButtonTwitter()
    {
        UnityEngine.Application.OpenURL(URL.GetTwitterURL());
    }
}
