using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MatchTests
{
	static Game G { get { return Game.instance; } }

	/// <summary>From the mode choice to the first scenario: names, every character sheet seen.</summary>
	public static Player ToFirstRound(int players = 3, int seed = 1)
	{
		var p = TestKit.ToModeChoice(seed);
		p.Tap("MULTIPLAYER");
		p.Wait(0.2f);
		if (p.Shows("BACK TO GAME")) p.Tap("BACK TO GAME");
		for (int i = 3; i < players; i++) p.Tap("ADD PLAYER");
		p.Tap("NEXT");
		p.Wait(0.5f);
		for (int i = 0; i < players; i++)
		{
			p.Press("RevealButton");
			p.Wait(2f);
			p.Release("RevealButton");
			p.Tap("SheetNext");
		}
		p.Wait(1.5f);
		if (p.Shows("GOT IT")) { p.Tap("GOT IT"); p.Wait(1f); }
		return p;
	}

	/// <summary>Picks the specialist and plays the round with the given minigame drawn.</summary>
	public static void Round(Player p, System.Func<int, bool> wins, int game = 3)
	{
		p.Tap("CHOOSE SPECIALIST");
		p.Tap(p.Find("Choices").transform.GetChild(0).gameObject);
		var played = G.singlePlayerScript.playerAction.playedGames;
		for (int i = 0; i < played.Length; i++) played[i] = i != game;
		p.Tap("PLAY");
		p.Wait(0.5f);
		int turn = 0;
		while (G.GetComponent<PlayerAction>().enabled)
		{
			p.Swipe("up");
			p.Wait(1f);
			TestKit.StartRound(p);
			if (wins(turn++)) TestKit.WinNumbers(p);
			else p.Wait(7.5f);
			p.Wait(0.5f);
			p.Tap("Dismiss");
			p.Wait(0.5f);
		}
		p.Wait(1.5f);
		if (p.Shows("GOT IT")) { p.Tap("GOT IT"); p.Wait(1f); }
	}

	[Fact]
	public void ThreePlayersPlayRoundsUntilTheShipIsDestroyedAndTheAliensWin()
	{
		var p = ToFirstRound();
		Assert.Equal(3, G.characters.Count);
		Assert.Equal(1, G.characters.Count(c => c.isAlien));
		for (int round = 1; G.currentHealth > 0 && round <= G.turns; round++)
		{
			Assert.Equal(round, G.currentTurn);
			Round(p, turn => false);
			if (!p.Shows("NEXT ROUND")) break;
			p.Tap("NEXT ROUND");
			p.Wait(1f);
			if (p.Shows("GOT IT")) { p.Tap("GOT IT"); p.Wait(1f); }
		}
		Assert.True(p.Shows("THE ALIENS WIN!"));
		Assert.Equal(G.currentAlien.playerName, p.TextOf("AlienName"));
		Assert.Equal(20, G._currencyManager.getCurrentCurrency);
		p.Tap("PLAY AGAIN");
		p.Wait(0.5f);
		Assert.True(p.Shows("MULTIPLAYER"));
		TestKit.NoErrors();
	}
}
