using UnityEngine;

/// <summary>
/// Paid status for ads, kept in PlayerPrefs, and the rewarded video.
/// </summary>
public static class AdsManager
{
	public static int isAdUnlock {
		get { return PlayerPrefs.GetInt ("ADS_UNLOCKED", 0); }
		set { PlayerPrefs.SetInt ("ADS_UNLOCKED", value); }
	}

	public static void Show_Ads ()
	{
		Debug.Log ("No rewarded video is available");
	}
}
