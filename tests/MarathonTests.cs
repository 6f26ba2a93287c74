/*
 * Plays the single-player marathon of numbers rounds: winning and losing levels, revival and its
 * price, unlocks and the high score. TestKit.NextDraw sets which minigame the next level draws, so
 * each draw is queued before the win or loss that leads to that level. WrongTap loses a round on
 * purpose by tapping a value that the winning order rules out. Coins, lives and unlock counts are
 * read from Game.instance, and the results are read from shown texts.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MarathonTests
{
	static Game G { get { return Game.instance; } }

	/// <summary>Loses the round in play with a tap that breaks its order.</summary>
	static void WrongTap(Player p)
	{
		var g = TestKit.ActiveNumbers();
		var right = TestKit.WinningOrder(g);
		var values = g.numberContainer.GetComponentsInChildren<ClickableNumber>().Select(n => n.numberValue);
		// For the odd and even variants, any value missing from the winning order is wrong. For
		// the other variants, any value other than the first expected one is wrong.
		var wrong = g.isOdd || g.isEven ? values.First(v => !right.Contains(v)) : values.First(v => v != right[0]);
		p.Tap(wrong.ToString());
		p.Wait(0.3f);
	}

	[Fact]
	public void RunWinsALevelLosesOneDeclinesRevivalAndGoesBackToTheMenu()
	{
		var p = TestKit.ToModeChoice(9);
		TestKit.StartMarathon(p);
		// Starting the marathon leaves 2 single-player lives.
		Assert.Equal(2, G.lifeManager.getSPLives);
		Assert.NotNull(TestKit.ActiveNumbers());
		TestKit.StartRound(p);
		TestKit.WinNumbers(p);
		Assert.True(p.Shows("WELL DONE!"));
		p.Wait(1f);
		Assert.Equal("DECS. NUMBERS", p.TextOf("LastGame"));
		p.Tap("NEXT LEVEL");
		p.Wait(1.5f);
		TestKit.StartRound(p);
		WrongTap(p);
		Assert.True(p.Shows("RevivalPopup(Clone)"));
		p.Tap("NO");
		// One level won before the declined loss gives a score of 1 and 10 coins.
		Assert.Equal("1", p.TextOf("Score"));
		Assert.Equal("WRONG CHOICE", p.TextOf("FailReason"));
		Assert.Equal(10, G._currencyManager.getCurrentCurrency);
		p.Tap("MAIN MENU");
		p.Wait(0.5f);
		// MAIN MENU returns to the mode choice, not to the title screen.
		Assert.True(p.Shows("SINGLE PLAYER"));
		Assert.False(p.Shows("PRESS TO START"));
		TestKit.NoErrors();
	}

	[Fact]
	public void EachNumbersVariantIsWonInItsOwnOrderAndLostOnAWrongTap()
	{
		// Each variant is drawn in turn. The modulo wraps the queued draw back to the first
		// variant after the last one.
		int[] variants = { 7, 9, 10 };
		bool lastHolderUsed = false;
		var p = TestKit.Unlocked();
		TestKit.NextDraw(variants[0]);
		TestKit.StartMarathon(p);
		for (int i = 0; i < variants.Length; i++)
		{
			Assert.Equal(variants[i], G.singlePlayerScript.currentGame);
			TestKit.StartRound(p);
			var holders = TestKit.ActiveNumbers()._positionHolders;
			// Records whether any round used the last position holder, so the test as a whole
			// proves that every slot gets filled.
			lastHolderUsed |= !holders[holders.Length - 1].isAvailable;
			TestKit.NextDraw(variants[(i + 1) % variants.Length]);
			TestKit.WinNumbers(p);
			Assert.True(p.Shows("WELL DONE!"));
			p.Wait(1f);
			p.Tap("NEXT LEVEL");
			p.Wait(1.5f);
		}
		for (int i = 0; i < variants.Length; i++)
		{
			// From the second loss on, the previous revival is declined and PLAY AGAIN starts a
			// new run with the queued variant.
			if (i > 0)
			{
				p.Tap("NO");
				p.Tap("PLAY AGAIN");
				p.Wait(1.5f);
			}
			Assert.Equal(variants[i], G.singlePlayerScript.currentGame);
			TestKit.StartRound(p);
			var holders = TestKit.ActiveNumbers()._positionHolders;
			lastHolderUsed |= !holders[holders.Length - 1].isAvailable;
			WrongTap(p);
			Assert.True(p.Shows("RevivalPopup(Clone)"));
			TestKit.NextDraw(variants[(i + 1) % variants.Length]);
		}
		Assert.True(lastHolderUsed);
		TestKit.NoErrors();
	}

	[Fact]
	public void TimeRunningOutLosesWithTimesUpAndTheRevivalCountdownDeclines()
	{
		var p = TestKit.ToModeChoice();
		TestKit.NextDraw(3);
		TestKit.StartMarathon(p);
		TestKit.StartRound(p);
		// Waiting past the round time opens the revival popup. The further 3.5 seconds let its
		// countdown decline on its own, so the score stays 0.
		p.Wait(7.2f);
		Assert.True(p.Shows("RevivalPopup(Clone)"));
		p.Wait(3.5f);
		Assert.Equal("TIME'S UP", p.TextOf("FailReason"));
		Assert.Equal("0", p.TextOf("Score"));
		TestKit.NoErrors();
	}

	[Fact]
	public void RevivalCostsTheMultiplierTimesTheBasePriceAndShakesWhenShortOfCoins()
	{
		var p = TestKit.ToModeChoice();
		TestKit.NextDraw(3);
		TestKit.StartMarathon(p);
		TestKit.StartRound(p);
		WrongTap(p);
		// The first revival costs 50.
		Assert.Equal(" = 50", p.TextOf("RevivePrice"));
		var coin = p.Find("ReviveCoin").transform;
		var rest = coin.localPosition;
		// With 0 coins, YES keeps the popup open and shakes the coin until StopShaking returns it
		// to its resting position.
		p.Tap("YES");
		Assert.True(p.Shows("RevivalPopup(Clone)"));
		Assert.True(coin.GetComponent<shakeScript>().IsInvoking("StopShaking"));
		p.Wait(0.1f);
		p.Tap("YES");
		p.Wait(0.5f);
		Assert.Equal(rest, coin.localPosition);
		Assert.Equal(0, G._currencyManager.getCurrentCurrency);
		// With 70 coins the revival costs 50 and leaves 20. The multiplier rises to 2, so the next
		// price is 2 × 50 = 100.
		G._currencyManager.addToCurrency(70);
		TestKit.NextDraw(7);
		p.Tap("YES");
		Assert.Equal(20, G._currencyManager.getCurrentCurrency);
		Assert.Equal(2, G.multiplierForRevive);
		p.Wait(1f);
		Assert.True(p.Shows("YOU SURVIVED"));
		p.Tap("CONTINUE");
		p.Wait(1.5f);
		TestKit.StartRound(p);
		WrongTap(p);
		Assert.Equal(" = 100", p.TextOf("RevivePrice"));
		TestKit.NoErrors();
	}

	[Fact]
	public void ReachingTheTargetUnlocksTheNextMinigameAndTheHighScoreIsKept()
	{
		var p = TestKit.ToModeChoice();
		TestKit.NextDraw(3);
		TestKit.StartMarathon(p);
		// Three won levels, each with the following draw queued, give a score of 3. That unlocks
		// the ninth minigame.
		int[] draws = { 7, 3, 7 };
		foreach (int next in draws)
		{
			TestKit.StartRound(p);
			TestKit.NextDraw(next);
			TestKit.WinNumbers(p);
			p.Wait(1f);
			p.Tap("NEXT LEVEL");
			p.Wait(1.5f);
		}
		TestKit.StartRound(p);
		WrongTap(p);
		p.Tap("NO");
		Assert.Equal("3", p.TextOf("Score"));
		Assert.Equal(9, G.getUnlockedMGCount);
		Assert.True(p.Shows("NEW MINIGAME UNLOCKED"));
		Assert.True(p.Shows("POWER TAP"));
		Assert.Contains("achievement unlock_minigame_9 100", Social.Reports);

		p.Tap("MAIN MENU");
		p.Wait(0.5f);
		// A second run that scores 0 keeps the high score at 3 and shows no new high score.
		TestKit.NextDraw(3);
		TestKit.StartMarathon(p);
		TestKit.StartRound(p);
		WrongTap(p);
		p.Tap("NO");
		Assert.Equal("0", p.TextOf("Score"));
		Assert.Equal("3", p.TextOf("HighScore"));
		Assert.False(p.Shows("NEW HIGH SCORE!"));
		TestKit.NoErrors();
	}
}
