using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the main scene in the player, as Player/Program.cs does.</summary>
static class TestKit
{
	public static string NewDataFolder()
	{
		return Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
	}

	public static Player Start(string data = null, int seed = 1, bool online = true)
	{
		return new Player(MainScene.Build, seed, data ?? NewDataFolder(), online);
	}

	/// <summary>A later launch of the same install: the app quits, then starts on the same data.</summary>
	public static Player Relaunch(Player player, int seed = 1)
	{
		player.Quit();
		return Start(Application.persistentDataPath, seed);
	}

	public static bool Shows(this Player player, string target) { return player.Find(target) != null; }

	public static string TextOf(this Player player, string target) { return player.Find(target).GetComponent<UnityEngine.UI.Text>().text; }

	/// <summary>A first launch taken through the intro to the mode choice, tutorial popup closed.</summary>
	public static Player ToModeChoice(int seed = 1, string data = null, bool online = true)
	{
		var p = Start(data, seed, online);
		p.Tap("OK");
		p.Tap("PRESS TO START");
		p.Tap("CONTINUE");
		p.Wait(2.1f);
		p.Tap("CLOSE");
		return p;
	}

	/// <summary>Single player from the mode choice: rules page closed, NEXT, until the first
	/// game's tutorial is in.</summary>
	public static void StartMarathon(Player p)
	{
		p.Tap("SINGLE PLAYER");
		p.Wait(1.2f);
		if (p.Shows("BACK TO GAME")) p.Tap("BACK TO GAME");
		p.Tap("NEXT");
		p.Wait(1.5f);
	}

	/// <summary>Makes the next draw of the marathon pick this minigame, as if every other one had
	/// been played.</summary>
	public static void NextDraw(int game)
	{
		var played = Game.instance.singlePlayerScript.playedGames;
		for (int i = 0; i < played.Length; i++) played[i] = i != game;
	}

	static string unlockedInstall;

	/// <summary>A later launch of an install on which every minigame was unlocked as a player
	/// unlocks them: coins from rewarded ads, spent in MORE GAMES one game after another. The
	/// install is made once; each call starts on a copy of it.</summary>
	public static Player Unlocked(int seed = 1)
	{
		if (unlockedInstall == null)
		{
			var p = ToModeChoice();
			for (int game = 8; game < 16; game++)
			{
				p.Tap("MORE GAMES");
				int price = int.Parse(p.TextOf("UnlockPrice").Split('=')[1]);
				p.Tap("BACK");
				EarnCoins(p, price);
				p.Tap("MORE GAMES");
				p.Tap("UnlockGame" + game);
				p.Tap("CLOSE");
				p.Tap("BACK");
			}
			Assert.Equal(16, Game.instance.getUnlockedMGCount);
			p.Quit();
			unlockedInstall = Application.persistentDataPath;
		}
		var data = NewDataFolder();
		Directory.CreateDirectory(data);
		File.Copy(Path.Combine(unlockedInstall, "PlayerPrefs.json"), Path.Combine(data, "PlayerPrefs.json"));
		return Start(data, seed);
	}

	/// <summary>Watches rewarded ads for coins at the mode choice until the player has this many.</summary>
	public static void EarnCoins(Player p, int coins)
	{
		while (Game.instance._currencyManager.getCurrentCurrency < coins)
		{
			p.Tap("WATCH AD");
			p.Tap("COINS");
			p.Wait(5.5f);
			p.Tap("CLOSE");
		}
	}

	/// <summary>A marathon whose first level is this minigame, started and in play; games 8 to 15
	/// are played on the unlocked install.</summary>
	public static Player Round(int game, int seed = 1)
	{
		var p = game < 8 ? ToModeChoice(seed) : Unlocked(seed);
		NextDraw(game);
		StartMarathon(p);
		StartRound(p);
		return p;
	}

	/// <summary>The level was lost: the revival is declined and the results give the reason.</summary>
	public static void AssertLost(Player p, string reason)
	{
		p.Wait(0.2f);
		Assert.True(p.Shows("RevivalPopup(Clone)"));
		p.Tap("NO");
		Assert.Equal(reason, p.TextOf("FailReason"));
		NoErrors();
	}

	public static void AssertWon(Player p)
	{
		Assert.True(p.Shows("WELL DONE!"));
		NoErrors();
	}

	public static T Active<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

	public static NumbersGame ActiveNumbers() { return UnityEngine.Object.FindObjectOfType<NumbersGame>(); }

	/// <summary>Taps START on the drawn game's tutorial and waits for it to slide away.</summary>
	public static void StartRound(Player p)
	{
		p.Tap("START");
		p.Wait(0.6f);
	}

	/// <summary>The values of the round's numbers in the order that wins it.</summary>
	public static int[] WinningOrder(NumbersGame g)
	{
		var values = g.numberContainer.GetComponentsInChildren<ClickableNumber>().Select(n => n.numberValue).ToList();
		if (g.isOdd) return values.Where(v => v % 2 == 1).ToArray();
		if (g.isEven) return values.Where(v => v % 2 == 0).ToArray();
		return g.isDecending ? values.OrderByDescending(v => v).ToArray() : values.OrderBy(v => v).ToArray();
	}

	public static void WinNumbers(Player p)
	{
		foreach (var v in WinningOrder(ActiveNumbers())) p.Tap(v.ToString());
	}

	public static void NoErrors()
	{
		Assert.Empty(Runtime.Exceptions);
	}
}
