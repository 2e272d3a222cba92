/*
 * Holds ad callback handlers that write log lines for several events. It stops all sound when an
 * interstitial opens and restarts the game BGM when a rewarded video or interstitial closes.
 */
using UnityEngine;

using TMPro;

public class VideoScript : MonoBehaviour
{
	void Start()
	{
		Debug.Log("Tester VideoStart");
	}

	private void RewardedVideoAdOpenedEvent()
	{
		Debug.Log("Tester 開いた");
	}

	private void RewardedVideoAdClosedEvent()
	{
		// BGM再開
		Sound.PlayBGM("game");
	}

	private void RewardedVideoAvailabilityChangedEvent(bool canShowAd)
	{
		Debug.Log("Tester 広告在庫の有無, value = " + canShowAd);
	}

	private void RewardedVideoAdStartedEvent() { Debug.Log("Tester 開始"); }
	private void RewardedVideoAdEndedEvent() { }

	private void InterstitialAdReadyEvent()
	{
		Debug.Log("Tester インステ表示可能");
	}
	private void InterstitialAdShowSucceededEvent()
	{
	}
	private void InterstitialAdClickedEvent() { }

	private void InterstitialAdOpenedEvent()
	{
		// Stopping all sound here pairs with the PlayBGM call in InterstitialAdClosedEvent, which
		// starts the game track again.
		Sound.StopAllSound();
		Debug.Log("Tester インステ表示");
	}

	private void InterstitialAdClosedEvent()
	{
		// BGM再開
		Sound.PlayBGM("game");
	}

	private void InterstitialAdRewardedEvent() { }

	private void BannerAdLoadedEvent()
	{
	}

	private void BannerAdClickedEvent()
	{
		// Each banner click lowers the stored PausedCount by one with no lower limit, so 0 becomes
		// -1.
		int pausedCount = UserData.GetInt("PausedCount");
		pausedCount--;
		UserData.SetInt("PausedCount", pausedCount);
	}

	private void BannerAdScreenPresentedEvent() { }
	private void BannerAdScreenDismissedEvent() { }
	private void BannerAdLeftApplicationEvent() { }

}
