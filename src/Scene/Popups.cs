/*
 * Builds two popup templates and hands them to the game's popup and life managers. TextPopup lays
 * out a result popup with a score panel and a hidden elimination panel. LivesPopup stacks many
 * hidden panels on one ShowAdManager; Panel names and titles each of them, and RefillPanel and
 * WatchAdChoiceButton add their buttons. ResultPopup is also kept in a static field that the
 * minigame builders copy, so Build must run before them or they copy null.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The popup templates shared by many states: the result popup (SimpleTextPopup) and the lives,
/// ads and unlocks popup (ShowAdManager) with one panel for each of its uses.
/// </summary>
public static class Popups
{
	public static SimpleTextPopup ResultPopup;

	public static void Build (Game game)
	{
		// Stored first, so the popup manager and the minigames point at the same template.
		ResultPopup = TextPopup ();
		// Requires a PopupManager on the game's object; otherwise GetComponent returns null and
		// the assignment throws.
		game.GetComponent<PopupManager> ().simpleTextPopupTemplate = ResultPopup;
		game.lifeManager.simpleTextPopupTemplate = LivesPopup ();
	}

	static SimpleTextPopup TextPopup ()
	{
		GameObject go = SceneKit.Template ("ResultPopup");
		SimpleTextPopup popup = go.AddComponent<SimpleTextPopup> ();
		Transform t = go.transform;

		popup.scorePanel = SceneKit.Node ("ScorePanel", t);
		Transform score = popup.scorePanel.transform;
		// These labels start with empty text.
		popup.playerName = SceneKit.Label (score, "PlayerName", "", 0, 600);
		popup.gameName = SceneKit.Label (score, "GameName", "", 0, 500);
		popup.wellDoneText = SceneKit.Label (score, "WellDone", "", 0, 350);
		// Gradient components sit on the well-done and percentage labels.
		popup.winTextGradient = popup.wellDoneText.gameObject.AddComponent<Gradient> ();
		popup.textContainer = SceneKit.Label (score, "Points", "", 0, 200);
		popup.scorePercentage = SceneKit.Label (score, "Percentage", "", 0, 100);
		popup.percentageGradient = popup.scorePercentage.gameObject.AddComponent<Gradient> ();
		popup.ProgressBar = SceneKit.Add<Image> ("ProgressBar", score, 0, 0, 800, 40);
		popup.specialistText = SceneKit.Label (score, "SpecialistText", "SPECIALIST", 0, -100).gameObject;
		popup.UpLight = SceneKit.Add<Image> ("UpLight", t, 0, 900, Screen.width, 40);
		popup.DownLight = SceneKit.Add<Image> ("DownLight", t, 0, -900, Screen.width, 40);

		popup.eliminatedPanel = SceneKit.Node ("EliminatedPanel", t);
		Transform elim = popup.eliminatedPanel.transform;
		popup.eliminatedTitle = SceneKit.Label (elim, "EliminatedName", "", 0, 500);
		popup.eliminatedText = SceneKit.Label (elim, "EliminatedWas", "", 0, 400);
		popup.findMaster = SceneKit.Label (elim, "FindMaster", "", 0, 300);
		popup.eliminated2ndTitle = SceneKit.Label (elim, "SecondAlienName", "", 0, 200);
		popup.eliminated2ndText = SceneKit.Label (elim, "SecondAlienWas", "", 0, 100);
		// Placed at y 150, between the second alien lines, and starts hidden.
		popup.corruptAlienWasText = SceneKit.Label (elim, "CorruptAlienWas", "THE CORRUPTED ALIEN WAS", 0, 150).gameObject;
		popup.corruptAlienWasText.SetActive (false);
		popup.Avatar = SceneKit.Add<Image> ("Avatar", elim, 0, -200, 300, 300);
		PanelsAnimations avatarAnimation = popup.Avatar.gameObject.AddComponent<PanelsAnimations> ();
		avatarAnimation.targetTransform = popup.Avatar.rectTransform;
		// The avatar animation starts disabled.
		avatarAnimation.enabled = false;
		popup.Skills = SceneKit.Add<Image> ("Skill", elim, 200, -200, 100, 100);
		popup.alienAvatar = SceneKit.Picture (elim, "AlienAvatar", "Alien", 0, -200, 300, 300).gameObject;
		// Only the score panel is active in the template.
		popup.eliminatedPanel.SetActive (false);

		// OK calls Dismiss; its Image is kept in popup.button, and the colours set below belong to
		// the same popup.
		popup.clickable = SceneKit.Button (t, "Dismiss", "OK", popup, "Dismiss", null, 0, -700);
		// RULES and SETTINGS sit side by side at y -850 and call Get_Rules and Get_Settings on the
		// popup.
		SceneKit.Button (t, "PopupRules", "RULES", popup, "Get_Rules", null, -300, -850, 400, 100);
		SceneKit.Button (t, "PopupSettings", "SETTINGS", popup, "Get_Settings", null, 300, -850, 400, 100);
		popup.button = popup.clickable.GetComponent<Image> ();
		popup.loseColor = Color.red;
		popup.alienTitleColor = Color.red;
		popup.innocentColor = Color.white;
		return popup;
	}

	/// <summary>
	/// One popup for lives, ads and unlocks; the caller turns on the panel it needs.
	/// </summary>
	static ShowAdManager LivesPopup ()
	{
		GameObject go = SceneKit.Template ("LivesPopup");
		ShowAdManager popup = go.AddComponent<ShowAdManager> ();
		Transform t = go.transform;
		popup.timeString = SceneKit.Label (t, "TimeLeft", "", 0, 800);
		popup.isTimer = popup.isPopup = true;

		// The int is the ad type given to watchAd: 0 for local party energy, 1 for single player
		// energy and 2 for coins, the same numbers the WatchAdChoice buttons use.
		popup.RefillPanelMp = RefillPanel (popup, t, "RefillPanelMp", "NO LOCAL PARTY ENERGY LEFT", 0, false);
		popup.RefillPanelSp = RefillPanel (popup, t, "RefillPanelSp", "NO SINGLE PLAYER ENERGY LEFT", 1, true);
		popup.RefillPanelCoins = Panel (popup, t, "RefillPanelCoins", "NOT ENOUGH COINS");
		WatchAdChoiceButton (popup.RefillPanelCoins.transform, "WatchAdForCoins", "WATCH AD FOR COINS", 2, 0);

		popup.RewardsPanel = Panel (popup, t, "RewardsPanel", "REWARD");
		popup.videoAdsRewardText = SceneKit.Label (popup.RewardsPanel.transform, "RewardText", "", 0, 300);
		GameObject arm = SceneKit.Picture (popup.RewardsPanel.transform, "GaugeArm", "Gauge arm", 0, 0, 40, 200).gameObject;
		popup._arm = arm.AddComponent<GuageArm> ();
		popup._arm.timeToTween = 0.5f;
		popup._arm._Text = SceneKit.Label (popup.RewardsPanel.transform, "GaugeText", "", 0, -150).gameObject;

		popup.NoAdsPanel = Panel (popup, t, "NoAdsPanel", "");
		popup.NoAdsText = SceneKit.Label (popup.NoAdsPanel.transform, "NoAdsText", "NO VIDEO AVAILABLE, TRY AGAIN LATER", 0, 300).gameObject;
		popup.NoInternetText = SceneKit.Label (popup.NoAdsPanel.transform, "NoInternetText", "NO INTERNET CONNECTION", 0, 200).gameObject;

		popup.UnlockMG = Panel (popup, t, "UnlockMG", "NEW MINIGAME UNLOCKED");
		SceneKit.Label (popup.UnlockMG.transform, "ScoreLevelTitle", "YOU REACHED LEVEL", 0, 500);
		popup.ScoreLevel = SceneKit.Label (popup.UnlockMG.transform, "ScoreLevel", "", 0, 400);
		// Eight labels for Names[8] to Names[15], all hidden. With i = 0 the label is named
		// UnlockedGame8 and shows POWER TAP, so each name's suffix is its Names index.
		popup.MgArray = new GameObject[8];
		for (int i = 0; i < popup.MgArray.Length; i++) {
			popup.MgArray [i] = SceneKit.Label (popup.UnlockMG.transform, "UnlockedGame" + (i + 8), Minigames.Names [i + 8], 0, 200).gameObject;
			popup.MgArray [i].SetActive (false);
		}

		popup.UnlockMGMaxLimit = Panel (popup, t, "UnlockMGMaxLimit", "100% Unlocked");
		// Find relies on Panel naming the title name + "Title". That child exists only because
		// this title is not empty; otherwise Find returns null and this line throws.
		popup.UnlockMGMaxLimit.transform.Find ("UnlockMGMaxLimitTitle").gameObject.AddComponent<AllMGunlockedTranslation> ();
		popup.TubesFullPanel = Panel (popup, t, "TubesFullPanel", "YOUR ENERGY TUBES ARE FULL");
		popup.IapUnlockPanel = Panel (popup, t, "IapUnlockPanel", "UNLOCKED");
		popup.ComeBackReward = Panel (popup, t, "ComeBackReward", "WELCOME BACK! +1 ENERGY TUBE FOR EACH MODE");
		popup.BuyRemoveAdsPanel = Panel (popup, t, "BuyRemoveAdsPanel", "REMOVE ADS FOR UNLIMITED ENERGY");
		// The remove-ads button calls BuyRemoveAdsUI on this panel's MonatizationUI.
		MonatizationUI removeAds = popup.BuyRemoveAdsPanel.AddComponent<MonatizationUI> ();
		SceneKit.Button (popup.BuyRemoveAdsPanel.transform, "BuyRemoveAds", "REMOVE ADS", removeAds, "BuyRemoveAdsUI", null, 0, -300);
		popup.FreeRemoveAds = Panel (popup, t, "FreeRemoveAds", "ADS REMOVED FOR FREE");
		popup.WatchAdChoice = Panel (popup, t, "WatchAdChoice", "WATCH AN AD FOR");
		WatchAdChoiceButton (popup.WatchAdChoice.transform, "WatchAdForMp", "LOCAL PARTY ENERGY", 0, 100);
		WatchAdChoiceButton (popup.WatchAdChoice.transform, "WatchAdForSp", "SINGLE PLAYER ENERGY", 1, -100);
		WatchAdChoiceButton (popup.WatchAdChoice.transform, "WatchAdForCoinsChoice", "COINS", 2, -300);
		// Four purchase labels on the IapUnlockPanel, stacked at y 200, 100, 0 and -100, all
		// hidden.
		popup.IapArray = new GameObject[4];
		string[] bought = { "ADS REMOVED", "SELECT MINIGAME UNLOCKED", "FULL GAME UNLOCKED", "COINS ADDED" };
		for (int i = 0; i < popup.IapArray.Length; i++) {
			popup.IapArray [i] = SceneKit.Label (popup.IapUnlockPanel.transform, "Bought" + i, bought [i], 0, 200 - 100 * i).gameObject;
			popup.IapArray [i].SetActive (false);
		}
		// CLOSE calls onClose and sits on the popup's root rather than on a panel, so it stays on
		// screen whichever panel is active.
		SceneKit.Button (t, "ClosePopup", "CLOSE", popup, "onClose", null, 0, -800);
		return popup;
	}

	static GameObject Panel (ShowAdManager popup, Transform parent, string name, string title)
	{
		// Full-screen and inactive; a title label is added only for a non-empty title, which
		// leaves NoAdsPanel without one.
		GameObject panel = SceneKit.Node (name, parent, 0, 0, Screen.width, Screen.height);
		if (title != "")
			SceneKit.Label (panel.transform, name + "Title", title, 0, 600);
		panel.SetActive (false);
		return panel;
	}

	/// <summary>
	/// The three ways to refill a mode: watch an ad, wait for the timer, or trade coins.
	/// </summary>
	static GameObject RefillPanel (ShowAdManager popup, Transform parent, string name, string title, int adType, bool isSP)
	{
		GameObject panel = Panel (popup, parent, name, title);
		WatchAdChoiceButton (panel.transform, "WatchAd", "WATCH AD", adType, 200);
		// WAIT calls waitForRefill and then onClose, both on the popup.
		SceneKit.Button (panel.transform, "WaitForRefill", "WAIT", popup, "waitForRefill", null, 0, 0).onClick.AddPersistentListener (popup, "onClose");
		// isSP is passed to tradeWithCoins, telling the single player panel from the local party
		// one.
		SceneKit.Button (panel.transform, "TradeCoins", "USE COINS", popup, "tradeWithCoins", isSP, 0, -200);
		return panel;
	}

	static void WatchAdChoiceButton (Transform parent, string name, string label, int type, float y)
	{
		Button button = SceneKit.Button (parent, name, label, null, null, null, 0, y);
		WatchAdButton watch = button.gameObject.AddComponent<WatchAdButton> ();
		// The ad type is stored as the persistent listener's argument for watchAd.
		button.onClick.AddPersistentListener (watch, "watchAd", type);
		Shop.Offline (button);
	}
}
