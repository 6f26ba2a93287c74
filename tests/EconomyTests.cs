/*
 * Checks the rules for energy lives, coins, ads, minigame unlocks and store purchases by going
 * through the menus. The tests read and set state directly on Game.instance (lifeManager,
 * _currencyManager, lifeTimer) and through PlayerPrefs. TestKit.Relaunch, Quit and Start show
 * which values carry over to the next launch. Ads and purchases are observed through shown
 * objects, counters and Social.Reports. UnityPurchasing.Approve switches whether purchases
 * succeed, so the test that turns it on turns it off again in a finally block.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Unity.Notifications.Android;
using Xunit;

public class EconomyTests
{
	static Game G { get { return Game.instance; } }

	/// <summary>
	/// Looks a child up under a named parent, because each store offer has its own child named Buy
	/// and looking up by name alone would be ambiguous.
	/// </summary>
	static GameObject In(Player p, string parent, string child) { return p.Find(parent).transform.Find(child).gameObject; }

	/// <summary>
	/// Counts how many of EnergyBar0 to EnergyBar2 are shown, from 0 to 3.
	/// </summary>
	static int BarsShown(Player p) { return Enumerable.Range(0, 3).Count(i => p.Shows("EnergyBar" + i)); }

	/// <summary>A later launch with the multiplayer lives already spent.</summary>
	static Player WithoutMpLives(Player p)
	{
		// Empties the multiplayer lives before relaunching, so the new launch starts with that
		// mode already spent.
		G.lifeManager.getMPLives = 0;
		return TestKit.Relaunch(p);
	}

	[Fact]
	public void EachStartSpendsALifeAndAtZeroTheRefillPopupOpens()
	{
		var p = TestKit.ToModeChoice();
		// Three starts from 3 lives. Before NEXT each start shows as many bars as there are lives,
		// and afterwards leaves one fewer life. The ad-removal offer appears only on the start
		// that goes from 1 life to 0.
		for (int lives = 3; lives > 0; lives--)
		{
			MatchTests.ToNames(p);
			Assert.Equal(lives, BarsShown(p));
			p.Tap("NEXT");
			p.Wait(0.5f);
			Assert.Equal(lives - 1, G.lifeManager.getMPLives);
			Assert.True(p.Shows("HOLD TO REVEAL"));
			Assert.Equal(lives == 1, p.Shows("REMOVE ADS FOR UNLIMITED ENERGY"));
			p = TestKit.Relaunch(p);
		}
		// Multiplayer starts leave the single-player lives at 3.
		Assert.Equal(3, G.lifeManager.getSPLives);
		p.Tap("MULTIPLAYER");
		Assert.True(p.Shows("NO LOCAL PARTY ENERGY LEFT"));
		Assert.True(p.Shows("WatchAd") && p.Shows("WAIT") && p.Shows("USE COINS"));
		TestKit.NoErrors();
	}

	[Fact]
	public void AWatchedAdRefillsTheEmptyModeAndStartsIt()
	{
		var p = WithoutMpLives(TestKit.ToModeChoice());
		p.Tap("MULTIPLAYER");
		p.Tap("WatchAd");
		// One second in, the ad is still playing and no life has been given yet.
		p.Wait(1f);
		Assert.True(p.Shows("Advertisement"));
		Assert.Equal(0, G.lifeManager.getMPLives);
		// After 4.5 more seconds the reward has landed: 1 to 3 lives, and RewardText reports that
		// exact count.
		p.Wait(4.5f);
		int lives = G.lifeManager.getMPLives;
		Assert.InRange(lives, 1, 3);
		Assert.Equal(lives + " LOCAL PARTY ENERGY TUBES", p.TextOf("RewardText"));
		Assert.True(p.Shows("MultiplayerRules"));
		TestKit.NoErrors();
	}

	[Fact]
	public void AdRewardsCoinsOrDoublesTheMarathonCoins()
	{
		var p = TestKit.ToModeChoice(9);
		p.Tap("WATCH AD");
		p.Tap("COINS");
		p.Wait(5.5f);
		// The watched ad pays 25 coins.
		Assert.Equal(25, G._currencyManager.getCurrentCurrency);
		p.Tap("CLOSE");
		TestKit.StartMarathon(p);
		TestKit.StartRound(p);
		// The 8-second wait lets the round time out; NO then declines the revival.
		p.Wait(8f);
		p.Tap("NO");
		// The lost round paid 10 coins: 25 + 10 = 35. DOUBLE COINS then adds those 10 again,
		// giving 45.
		Assert.Equal(35, G._currencyManager.getCurrentCurrency);
		p.Tap("DOUBLE COINS");
		p.Wait(5.5f);
		Assert.Equal(45, G._currencyManager.getCurrentCurrency);
		TestKit.NoErrors();
	}

	[Fact]
	public void OfflineNoAdPlaysAndTheWatchButtonGreys()
	{
		// When started offline, the ad cannot load. No ad plays, a message is shown, the watch
		// button is disabled and the coins stay at 0.
		var p = TestKit.ToModeChoice(online: false);
		p.Tap("WATCH AD");
		p.Tap("COINS");
		p.Wait(2.5f);
		Assert.False(p.Shows("Advertisement"));
		Assert.True(p.Shows("NO INTERNET CONNECTION"));
		Assert.True(G.shouldDisableWatchAd);
		Assert.False(p.Find("FreeEnergyButton").GetComponent<UnityEngine.UI.Button>().interactable);
		Assert.Equal(0, G._currencyManager.getCurrentCurrency);
		TestKit.NoErrors();
	}

	/// <summary>The refill comes after 25 minutes, or after a day and 2 minutes.</summary>
	[Theory]
	[InlineData(true, 25)]
	[InlineData(false, 24 * 60 + 2)]
	public void WaitingCountsDownFromTheSavedTimeAndThenRefillsBothModes(bool notifications, int absence)
	{
		var p = WithoutMpLives(TestKit.ToModeChoice());
		G.lifeManager.getSPLives = 1;
		// A value of 0 lets WAIT schedule a notification and 1 does not, as the change in the
		// scheduled count below shows.
		G.canSendNotifcation = notifications ? 0 : 1;
		int scheduled = AndroidNotificationCenter.Scheduled.Count;
		p.Tap("MULTIPLAYER");
		p.Tap("WAIT");
		Assert.False(p.Shows("LivesPopup(Clone)"));
		Assert.Equal(notifications ? 1 : 0, AndroidNotificationCenter.Scheduled.Count - scheduled);
		p.Tap("MULTIPLAYER");
		p.Wait(0.1f);
		// The countdown starts just under 25 minutes, so it reads 00:23 or 00:24 depending on how
		// many seconds have passed.
		Assert.Matches("^TIME LEFT 00:2[34]:", p.TextOf("TimeLeft"));
		p = TestKit.Relaunch(p);
		Assert.StartsWith("TIME LEFT 00:23:", p.TextOf("TimeLeft"));
		// getTime holds the start of the wait as a DateTime.ToBinary string. Moving it 10 minutes
		// back drops the display to 00:13 while the lives stay at 0.
		G.lifeTimer.getTime = DateTime.Now.AddMinutes(-10).ToBinary().ToString();
		p.Wait(0.1f);
		Assert.StartsWith("TIME LEFT 00:13:", p.TextOf("TimeLeft"));
		Assert.Equal(0, G.lifeManager.getMPLives);
		// Moving it back by the full absence (25 minutes, or a day and 2 minutes) completes the
		// wait. Multiplayer lives go from 0 to 1, single-player lives from 1 to 2, and the timer
		// is cleared.
		G.lifeTimer.getTime = DateTime.Now.AddMinutes(-absence).ToBinary().ToString();
		p.Wait(0.1f);
		Assert.Equal(1, G.lifeManager.getMPLives);
		Assert.Equal(2, G.lifeManager.getSPLives);
		Assert.Equal("1 ENERGY TUBE(s)", p.TextOf("RewardText"));
		Assert.Equal(0, G.lifeTimer.shouldAddLife);
		Assert.Equal("", p.TextOf("TimeLeft"));
		TestKit.NoErrors();
	}

	[Theory]
	[InlineData(1, true, 30)]
	[InlineData(3, false, 30)]
	[InlineData(1, true, 24 * 60 + 2)]
	public void ComingBackAfterLongEnoughAddsALifeOfEachModeUnlessBothAreFull(int mpLives, bool rewarded, int absence)
	{
		var p = TestKit.ToModeChoice();
		G.lifeManager.getMPLives = mpLives;
		p.Quit();
		// sysStringReward holds the last-seen time as a ToBinary string. It is written between
		// Quit and Start so that the next launch reads it. With 1 life and 30 minutes away, the
		// player is greeted and lives go to 2; with 3 lives nothing is added.
		PlayerPrefs.SetString("sysStringReward", DateTime.Now.AddMinutes(-absence).ToBinary().ToString());
		p = TestKit.Start(Application.persistentDataPath);
		Assert.Equal(rewarded, p.Shows("WELCOME BACK! +1 ENERGY TUBE FOR EACH MODE"));
		Assert.Equal(rewarded ? mpLives + 1 : mpLives, G.lifeManager.getMPLives);
		TestKit.NoErrors();
	}

	[Fact]
	public void CoinsBuyALifeOnlyWhenThereAreEnoughAndAreKeptAcrossStarts()
	{
		var p = TestKit.Start();
		p.Tap("PRESS TO START");
		p.Tap("CONTINUE");
		p.Wait(2.1f);
		// Watching the tutorial pays 5 coins.
		p.Tap("WATCH");
		Assert.Contains("http://tutorial.example/how-to-play", Application.OpenedUrls);
		Assert.Equal(5, G._currencyManager.getCurrentCurrency);
		p = WithoutMpLives(p);
		Assert.Equal("COINS 5", p.TextOf("CoinsText"));
		p.Tap("MULTIPLAYER");
		// Five coins are too few, so the popup stays open and lives stay at 0.
		p.Tap("USE COINS");
		Assert.True(p.Shows("NO LOCAL PARTY ENERGY LEFT"));
		Assert.Equal(0, G.lifeManager.getMPLives);
		// Coins go from 5 to 150. The purchase leaves 50, so a life costs 100, and the multiplayer
		// rules open straight away.
		G._currencyManager.addToCurrency(145);
		p.Tap("USE COINS");
		p.Wait(0.2f);
		Assert.Equal(50, G._currencyManager.getCurrentCurrency);
		Assert.Equal(1, G.lifeManager.getMPLives);
		Assert.True(p.Shows("MultiplayerRules"));
		TestKit.NoErrors();
	}

	[Fact]
	public void CoinsUnlockTheNextMinigameAtAPriceThatRisesByTen()
	{
		var p = TestKit.ToModeChoice();
		p.Tap("MORE GAMES");
		// With 8 minigames unlocked the price is 100, and 0 coins are not enough.
		Assert.Equal("UNLOCK 1 MG = 100", p.TextOf("UnlockPrice"));
		p.Tap("UnlockGame8");
		Assert.True(p.Shows("NOT ENOUGH COINS"));
		Assert.Equal(8, G.getUnlockedMGCount);
		p.Tap("CLOSE");
		p.Tap("BACK");
		// With 250 coins, the ninth unlock costs 100 and leaves 150. The price rises to 110, and
		// the tenth unlock leaves 40.
		TestKit.EarnCoins(p, 250);
		p.Tap("MORE GAMES");
		p.Tap("UnlockGame8");
		Assert.Equal(9, G.getUnlockedMGCount);
		Assert.Equal(150, G._currencyManager.getCurrentCurrency);
		Assert.True(p.Shows("NEW MINIGAME UNLOCKED") && p.Shows("UnlockedGame8"));
		Assert.Contains("achievement unlock_minigame_9 100", Social.Reports);
		Assert.Equal("UNLOCK 1 MG = 110", p.TextOf("UnlockPrice"));
		Assert.True(p.Shows("Unlocked8"));
		p.Tap("CLOSE");
		p.Tap("UnlockGame9");
		Assert.Equal(10, G.getUnlockedMGCount);
		Assert.Equal(40, G._currencyManager.getCurrentCurrency);
		TestKit.NoErrors();
	}

	[Fact]
	public void TheUnpaidStoreUnlocksNothing()
	{
		var p = TestKit.ToModeChoice();
		p.Tap("SHOP");
		// Purchases are not approved, so buying these offers changes no unlock, count or coin
		// total.
		foreach (var offer in new[] { "Offer0", "Offer2", "Offer3", "Offer4" })
			p.Tap(In(p, offer, "Buy"));
		Assert.Equal(0, AdsManager.isAdUnlock);
		Assert.Equal(0, G.getUnlockedMGSelectButton);
		Assert.Equal(8, G.getUnlockedMGCount);
		Assert.Equal(0, G._currencyManager.getCurrentCurrency);
		Assert.False(p.Shows("IapUnlockPanel"));
		TestKit.NoErrors();
	}

	[Fact]
	public void ApprovedPurchasesUnlockWhatEachProductGivesAndTheUnlocksStay()
	{
		var p = TestKit.ToModeChoice();
		// Approval is switched off in the finally block so that later tests see the unpaid store
		// even if an assertion here fails.
		UnityPurchasing.Approve(true);
		try
		{
			p.Tap("SHOP");
			// Offer4 adds 100 coins, Offer0 removes the ads, and Offer3 unlocks all 16 minigames
			// along with the select button.
			p.Tap(In(p, "Offer4", "Buy"));
			Assert.Equal(100, G._currencyManager.getCurrentCurrency);
			Assert.True(p.Shows("COINS ADDED"));
			p.Tap("ClosePopup");
			p.Tap(In(p, "Offer0", "Buy"));
			Assert.Equal(1, AdsManager.isAdUnlock);
			Assert.True(p.Shows("ADS REMOVED"));
			p.Tap("ClosePopup");
			p.Tap(In(p, "Offer3", "Buy"));
			Assert.Equal(16, G.getUnlockedMGCount);
			Assert.Equal(1, G.getUnlockedMGSelectButton);
		}
		finally { UnityPurchasing.Approve(false); }
		// After a relaunch the ad removal is still in place: MORE GAMES and the energy display are
		// hidden, and a multiplayer start leaves the lives at 3.
		p = TestKit.Relaunch(p);
		Assert.Equal(1, AdsManager.isAdUnlock);
		Assert.False(p.Shows("MORE GAMES"));
		MatchTests.ToNames(p);
		Assert.False(p.Shows("LocalPartyEnergy"));
		p.Tap("NEXT");
		Assert.Equal(3, G.lifeManager.getMPLives);
		TestKit.NoErrors();
	}
}
