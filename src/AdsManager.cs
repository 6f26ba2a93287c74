using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Paid status for ads, kept in PlayerPrefs, and the rewarded video: a finished video gives the
/// reward of Game.currentAdWatchType; with no video ready the lives popup says why.
/// </summary>
public static class AdsManager
{
	public const string placement = "rewardedVideo";

	public static int isAdUnlock {
		get { return PlayerPrefs.GetInt ("ADS_UNLOCKED", 0); }
		set { PlayerPrefs.SetInt ("ADS_UNLOCKED", value); }
	}

	public static void Show_Ads ()
	{
		if (Advertisement.IsReady (placement)) {
			Advertisement.Show (placement, new ShowOptions { resultCallback = OnAdFinished });
			return;
		}
		Game.instance.shouldDisableWatchAd = true;
		bool online = ConnectivityChecker.HasValidConnection ();
		ShowAdManager popup = Game.instance.lifeManager.showPopUP ();
		popup.NoAdsPanel.SetActive (true);
		popup.NoAdsText.SetActive (online);
		popup.NoInternetText.SetActive (!online);
		popup.transform.SetParent (Game.instance.lifeManager.popupContainer, false);
	}

	static void OnAdFinished (ShowResult result)
	{
		if (result == ShowResult.Finished)
			Game.instance.lifeManager.giveVideoReward ();
	}
}
