/*
 * Builds the economy's scene objects and wires them together. Build first makes the popping-coin
 * template, then the shop and more-games popups, then the mode-panel buttons and the locked-games
 * popup, which both open the one shop popup. A button whose click handler is a component added to
 * that same button is created with no target and wired afterwards, because the component only
 * exists once the button does. The static poppingCoin is the only state the methods share, and
 * Coins reads it, so Build must set it before anything calls Coins.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The economy's part of the scene: the coin counter, the shop, more-games and watch-ad buttons on
/// the mode choice, the shop popup with its offers, the more-games popup and the locked-games popup
/// of the marathon results.
/// </summary>
public static class Shop
{
	static GameObject poppingCoin;

	public static void Build (Game game, Transform modePanel, MarathonResults results)
	{
		// Has to stay first: ShopPopup, MoreGamesPopup and the Coins call below each copy this
		// field into a CoinRotation, and before it is set they would get null.
		poppingCoin = SceneKit.Picture (SceneKit.Prefabs, "PoppingCoin", "Coin", 0, 0, 40, 40).gameObject;
		MonatizationManager shop = ShopPopup ();
		MoreGamesPopUp moreGames = MoreGamesPopup ();

		Coins (modePanel, 250, 850);
		// The MonatizationUI that handles the click is added to the button just made, so the next
		// two lines point it at the shop and wire the click by method name.
		MonatizationUI shopButton = SceneKit.Button (modePanel, "ShopButton", "SHOP", null, null, null, -300, -550, 400, 120).gameObject.AddComponent<MonatizationUI> ();
		shopButton.monatizationPoupUp = shop;
		shopButton.GetComponent<Button> ().onClick.AddPersistentListener (shopButton, "ShowMainPopUp");
		SceneKit.Button (modePanel, "MoreGamesButton", "MORE GAMES", moreGames, "ShowMGPopUp", null, 300, -550, 400, 120).gameObject.AddComponent<MoreGamesButton> ();
		Button watch = SceneKit.Button (modePanel, "FreeEnergyButton", "WATCH AD", null, null, null, 0, -750);
		watch.onClick.AddPersistentListener (watch.gameObject.AddComponent<WatchAdButton> (), "watchAd");
		Offline (watch);

		// A second MonatizationUI, on the locked-games popup, also points at the shared shop; its
		// two buttons call it, and the marathon results keep it as LockMgTemplate.
		GameObject locked = SceneKit.Template ("LockedGamesPopup");
		MonatizationUI lockedUI = locked.AddComponent<MonatizationUI> ();
		lockedUI.monatizationPoupUp = shop;
		SceneKit.Label (locked.transform, "LockedText", "MORE MINIGAMES ARE WAITING IN THE SHOP", 0, 300);
		SceneKit.Button (locked.transform, "LockedShop", "SHOP", lockedUI, "showMainUI", null, 0, 0);
		SceneKit.Button (locked.transform, "LockedFullGame", "FULL GAME", lockedUI, "showFullUI", null, 0, -200);
		results.LockMgTemplate = lockedUI;
		SceneKit.Button (results.transform, "MoreGamesButton", "MORE GAMES", results, "showPopUPMoreGames", null, 0, -850);
	}

	/// <summary>The coin counter, with a coin that pops when the balance changes.</summary>
	static void Coins (Transform parent, float x, float y)
	{
		// Called three times, for the mode panel, the shop and the more-games popup; each call
		// makes its own CurrencyText and CoinRotation with an empty label, and all of them share
		// the one poppingCoin.
		CurrencyText coins = SceneKit.Node ("Coins", parent, x, y, 400, 80).AddComponent<CurrencyText> ();
		coins.embededMessage = "COINS ";
		coins._currenyText = SceneKit.Label (coins.transform, "CoinsText", "", 0, 0, 400, 80);
		Image icon = SceneKit.Picture (coins.transform, "CoinIcon", "Coin", -250, 0, 60, 60);
		CoinRotation rotation = icon.gameObject.AddComponent<CoinRotation> ();
		icon.gameObject.AddComponent<AudioSource> ();
		rotation.coin = poppingCoin;
		rotation.PopCoin = icon.gameObject;
		rotation.popSound = SceneKit.Sound ("Coin");
		rotation.currency = coins;
		rotation.amount = 3;
		rotation.delay = 0.1f;
		rotation.DestroyTime = 0.5f;
		rotation.delayInSound = 0.3f;
		rotation.ShouldRepeat = true;
		rotation.stop = true;
	}

	/// <summary>Greys a watch-ad button while there is no connection.</summary>
	public static void Offline (Button button)
	{
		DisableIfNoNet net = button.gameObject.AddComponent<DisableIfNoNet> ();
		net.button = button;
		net.normalColor = Color.white;
		net.DisabledColor = Color.gray;
	}

	static MonatizationManager ShopPopup ()
	{
		GameObject go = SceneKit.Template ("ShopPopup");
		Transform t = go.transform;
		MonatizationManager popup = go.AddComponent<MonatizationManager> ();
		MonatizationUI ui = go.AddComponent<MonatizationUI> ();
		// One slot for each Offer call below, indexes 0 to 4. Offer writes pricesText[index], so
		// the array must exist before the first call, and a sixth offer would throw
		// IndexOutOfRangeException unless this length is raised.
		ui.pricesText = new Text[5];
		MonatizationPanels panels = go.AddComponent<MonatizationPanels> ();
		SceneKit.Label (t, "ShopTitle", "SHOP", 0, 850);
		Coins (t, 0, 750);
		// Overwritten by each Offer call; the flag set right after a call marks that row's lock
		// icon, and the unlock-a-minigame row sets none.
		SetLockOrUnlock lockIcon;
		panels.Ads_Panels = Offer (t, ui, 0, "REMOVE ADS: UNLIMITED ENERGY", "BuyRemoveAdsUI", 550, out lockIcon);
		lockIcon.isAdsRemove = true;
		// Finds the button by the name Offer gives it, as the full-game row does below; renaming
		// Buy in Offer would make Find return null and both lines throw.
		panels.Ads_Panels.AddComponent<InteractiveFalse> ().target = panels.Ads_Panels.transform.Find ("Buy").GetComponent<Button> ();
		panels.MG_UnlockPanels = Offer (t, ui, 1, "UNLOCK A MINIGAME", "BuyUnlockMGUI", 300, out lockIcon);
		CheckUnlockGames ticks = panels.MG_UnlockPanels.AddComponent<CheckUnlockGames> ();
		ticks.tickArray = new GameObject[16];
		// Sixteen ticks 50 apart in one row: x is -375 for i = 0 and 375 for i = 15, symmetric
		// about the panel's centre.
		for (int i = 0; i < 16; i++)
			ticks.tickArray [i] = SceneKit.Picture (panels.MG_UnlockPanels.transform, "Tick" + i, "Tick", -375 + 50 * i, -70, 40, 40).gameObject;
		panels.Hack_Panels = Offer (t, ui, 2, "SELECT ANY MINIGAME", "BuyHackUI", 50, out lockIcon);
		lockIcon.isSelectMg = true;
		panels.FullGame_Panels = Offer (t, ui, 3, "FULL GAME: ALL OF THE ABOVE", "BuyFullUI", -200, out lockIcon);
		lockIcon.isFullGame = true;
		FullGamePurchaseButton full = panels.FullGame_Panels.AddComponent<FullGamePurchaseButton> ();
		full.ShouldStayOnScreen = false;
		full.target = panels.FullGame_Panels.transform.Find ("Buy").gameObject;
		panels.MoreCoins_Panel = Offer (t, ui, 4, "MORE COINS", "BuyMoreCoinsUI", -450, out lockIcon);
		lockIcon.isMore = true;
		SceneKit.Button (t, "Restore", "RESTORE", ui, "Restore", null, -250, -700, 400, 120);
		SceneKit.Button (t, "CloseShop", "CLOSE", popup, "onClose", null, 250, -700, 400, 120);
		return popup;
	}

	static GameObject Offer (Transform parent, MonatizationUI ui, int index, string title, string buy, float y, out SetLockOrUnlock lockIcon)
	{
		// One row: a title, an empty price label stored at ui.pricesText[index], a Buy button
		// calling the method named by buy on ui, a ScaleRepeate between scale 1 and 1.1 that
		// starts disabled, and a lock icon handed back through lockIcon for the caller to flag.
		GameObject panel = SceneKit.Node ("Offer" + index, parent, 0, y, 1000, 220);
		SceneKit.Label (panel.transform, "OfferTitle", title, -150, 40, 650, 80);
		ui.pricesText [index] = SceneKit.Label (panel.transform, "Price", "", -150, -20, 650, 60);
		SceneKit.Button (panel.transform, "Buy", "BUY", ui, buy, null, 350, 0, 250, 120);
		ScaleRepeate pulse = panel.AddComponent<ScaleRepeate> ();
		pulse.scaleVectorUp = new Vector3 (1.1f, 1.1f, 1);
		pulse.scaleVectorDown = Vector3.one;
		pulse.enabled = false;
		Image icon = SceneKit.Picture (panel.transform, "Lock", "Locked", -450, 0, 60, 60);
		lockIcon = icon.gameObject.AddComponent<SetLockOrUnlock> ();
		lockIcon.unlock = SceneKit.Art ("Unlocked");
		return panel;
	}

	/// <summary>The eight games past the free ones, each unlocked in turn with coins.</summary>
	static MoreGamesPopUp MoreGamesPopup ()
	{
		GameObject go = SceneKit.Template ("MoreGamesPopup");
		Transform t = go.transform;
		MoreGamesPopUp popup = go.AddComponent<MoreGamesPopUp> ();
		popup.MoreGamesPrefab = popup;
		popup.startingPriceForCurrencyUnlocker = 100;
		SceneKit.Label (t, "MoreGamesTitle", "MORE MINIGAMES", 0, 850);
		Coins (t, 0, 750);
		popup.buyWithCoinsButton = SceneKit.Label (t, "UnlockPrice", "", 0, 650);
		// Both lock labels share one spot; MoreGamesPopUp holds the pair.
		popup.EnglishLock = SceneKit.Label (t, "LockedText", "LOCKED", 0, 570).gameObject;
		popup.BrazilLock = SceneKit.Label (t, "LockedTextPt", "BLOQUEADO", 0, 570).gameObject;
		// The eight games after the first eight, indexes 8 to 15 of Minigames.Names, which must
		// hold at least 16 names. Rows step down 140, from y = 450 for i = 0 to -530 for i = 7.
		// The buttons, ticks and buttonsMG lists are filled in step, so entry i of each belongs to
		// game i + 8, and every UNLOCK button calls the same buyWithCurrency.
		for (int i = 0; i < 8; i++) {
			float y = 450 - 140 * i;
			popup.buttons.Add (SceneKit.Button (t, "MoreGame" + (i + 8), Minigames.Names [i + 8], null, null, null, -150, y, 600, 120));
			popup.ticks.Add (SceneKit.Picture (t, "Unlocked" + (i + 8), "Tick", -500, y, 60, 60).gameObject);
			popup.buttonsMG.Add (SceneKit.Button (t, "UnlockGame" + (i + 8), "UNLOCK", popup, "buyWithCurrency", null, 350, y, 250, 120));
		}
		SceneKit.Button (t, "MoreGamesBack", "BACK", popup, "GoBack", null, 0, -800);
		return popup;
	}
}
