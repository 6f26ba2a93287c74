/*
 * Plays the multiplayer match: name slots, character sheets, specialist choice, turns, elimination
 * votes, the wild card, alien invites and colour-blind patterns. ToFirstRound chains ToNames and
 * RevealSheets. Round then plays every turn of one scenario, forcing the minigame by marking every
 * other game as played, and loops while the PlayerAction component is enabled. The tests steer
 * outcomes through lambdas that decide, turn by turn, whether to win, and they read health, damage
 * and characters from Game.instance.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MatchTests
{
	static Game G { get { return Game.instance; } }

	/// <summary>From the mode choice to the name slots, the first visit's rules page and setup tutorial closed.</summary>
	public static void ToNames(Player p)
	{
		p.Tap("MULTIPLAYER");
		p.Wait(0.2f);
		// The rules page appears only on the first visit. Later visits land straight on the name
		// slots, so the helper returns early.
		if (!p.Shows("BACK TO GAME")) return;
		p.Tap("BACK TO GAME");
		p.Wait(1.1f);
		Assert.True(p.Shows("SetupInfo"));
		p.Tap("GOT IT");
		p.Wait(1f);
	}

	/// <summary>From the mode choice to the first scenario: names, every character sheet seen.</summary>
	public static Player ToFirstRound(int players = 3, int seed = 1)
	{
		var p = TestKit.ToModeChoice(seed);
		ToNames(p);
		// There are three slots to begin with, and each ADD PLAYER adds one more.
		for (int i = 3; i < players; i++) p.Tap("ADD PLAYER");
		p.Tap("NEXT");
		RevealSheets(p, players);
		return p;
	}

	/// <summary>Each player in turn holds their sheet open, then NEXT; the objective tutorial is closed.</summary>
	public static void RevealSheets(Player p, int players)
	{
		p.Wait(0.5f);
		for (int i = 0; i < players; i++)
		{
			// A sheet is read by holding RevealButton for two seconds.
			p.Press("RevealButton");
			p.Wait(2f);
			p.Release("RevealButton");
			p.Tap("SheetNext");
		}
		p.Wait(1.5f);
		if (p.Shows("GOT IT")) { p.Tap("GOT IT"); p.Wait(1f); }
	}

	/// <summary>Picks the specialist and plays the round with the given minigame drawn; returns who played, in turn.</summary>
	public static System.Collections.Generic.List<int> Round(Player p, System.Func<int, bool> wins, int game = 3, System.Action<int> atLock = null)
	{
		var order = new System.Collections.Generic.List<int>();
		p.Tap("CHOOSE SPECIALIST");
		var choices = p.Find("Choices").GetComponentsInChildren<PlayerChoice>();
		// Every candidate must be alive. The first one is picked.
		Assert.All(choices, c => Assert.True(c.player.isAlive));
		p.Tap(choices.First().gameObject);
		var played = G.singlePlayerScript.playerAction.playedGames;
		// Marks every game except the chosen one as played, so the chosen game is the only one
		// left unplayed.
		for (int i = 0; i < played.Length; i++) played[i] = i != game;
		p.Tap("PLAY");
		p.Wait(0.5f);
		int turn = 0;
		// One pass per turn. It records the current player index and swipes up, then runs the
		// atLock hook before the round starts. It then either wins or waits 7.5 seconds for the
		// round to time out, and finally dismisses the result.
		while (G.GetComponent<PlayerAction>().enabled)
		{
			order.Add(G.currentPlayerIndex);
			p.Swipe("up");
			p.Wait(1f);
			if (atLock != null) atLock(G.currentPlayerIndex);
			TestKit.StartRound(p);
			if (wins(turn++)) TestKit.WinNumbers(p);
			else p.Wait(7.5f);
			p.Wait(0.5f);
			p.Tap("Dismiss");
			p.Wait(0.5f);
		}
		p.Wait(1.5f);
		if (p.Shows("GOT IT")) { p.Tap("GOT IT"); p.Wait(1f); }
		return order;
	}

	/// <summary>ELIMINATE, the player's YES, then each vote reader held until it latches: a
	/// second of holding is not enough.</summary>
	static void Eliminate(Player p, int player)
	{
		p.Tap("ELIMINATE");
		p.Tap("EliminateYes" + player);
		p.Wait(0.5f);
		// Each reader that is shown, up to six, must not have latched after one second of holding.
		// It latches within the 3.2 seconds held in total.
		for (int i = 0; i < 6 && p.Shows("Reader" + i); i++)
		{
			p.Press("Reader" + i);
			p.Wait(1f);
			Assert.False(p.Find("Reader" + i).GetComponent<ToggleFingureReader>().ToggleFingure);
			p.Wait(2.2f);
			p.Release("Reader" + i);
		}
		p.Wait(5f);
	}

	/// <summary>
	/// Index of the first living human character, or -1 if there is none.
	/// </summary>
	static int Human() { return G.characters.FindIndex(c => !c.isAlien && c.isAlive); }

	[Fact]
	public void ThreePlayersPlayRoundsUntilTheShipIsDestroyedAndTheAliensWin()
	{
		var p = ToFirstRound();
		Assert.Equal(3, G.characters.Count);
		Assert.Equal(1, G.characters.Count(c => c.isAlien));
		// Every turn is lost, so health falls by 4 each round from 15: 11, 7, 3, then 0, floored
		// by Math.Max. The loop stops once there is no next round.
		for (int round = 1; G.currentHealth > 0 && round <= G.turns; round++)
		{
			Assert.Equal(round, G.currentTurn);
			Round(p, turn => false);
			Assert.Equal(System.Math.Max(0, 15 - 4 * round), G.currentHealth);
			if (!p.Shows("NEXT ROUND")) break;
			p.Tap("NEXT ROUND");
			p.Wait(1f);
			if (p.Shows("GOT IT")) { p.Tap("GOT IT"); p.Wait(1f); }
		}
		Assert.True(p.Shows("THE ALIENS WIN!"));
		Assert.Equal(G.currentAlien.playerName, p.TextOf("AlienName"));
		// The destroyed ship still pays 20 coins.
		Assert.Equal(20, G._currencyManager.getCurrentCurrency);
		p.Tap("PLAY AGAIN");
		p.Wait(0.5f);
		Assert.True(p.Shows("MULTIPLAYER"));
		TestKit.NoErrors();
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void VotingOutThePlayerEndsTheMatchByWhoTheyWere(bool alien)
	{
		var p = ToFirstRound();
		// Every turn is won, so health stays at 15 before the vote.
		Round(p, turn => true);
		Assert.Equal(15, G.currentHealth);
		var target = alien ? G.currentAlien : G.characters[Human()];
		Eliminate(p, G.characters.IndexOf(target));
		Assert.True(p.Shows(alien ? "MASTER ALIEN" : "INNOCENT"));
		p.Tap("Dismiss");
		p.Wait(1f);
		Assert.False(target.isAlive);
		Assert.True(p.Shows(alien ? "THE HUMANS WIN!" : "THE ALIENS WIN!"));
		TestKit.NoErrors();
	}

	[Fact]
	public void EveryPlayerUnlocksAConnectDotsTaskWithOneSwipe()
	{
		var p = ToFirstRound();
		// Connect dots is drawn and every plug is wrong, yet players 0, 1 and 2 each get their
		// turn in order and the round closes with NEXT ROUND.
		Assert.Equal(new[] { 0, 1, 2 }, Round(p, turn =>
		{
			var g = TestKit.Active<CablePlugGame>();
			var wrong = ActionGameTests.Plug(g.TargetNumber[1]);
			p.Drag(wrong.gameObject, wrong.gameObject);
			return false;
		}, 5));
		Assert.True(p.Shows("NEXT ROUND"));
		TestKit.NoErrors();
	}

	[Fact]
	public void ScoresSetTheDamageAndTheLastRoundWonSavesTheShip()
	{
		var p = ToFirstRound();
		int[] damage = { 3, 2, 0, 0, 0 };
		for (int round = 0; round < G.turns; round++)
		{
			bool generalLost = round != 1;
			// Round 0 wins only the turns whose task has a negative bonusSkill, so specialist
			// tasks fail and the damage is 3. In round 1, generalLost starts false: the first
			// general turn evaluates !(generalLost = true), loses, and sets the flag, so every
			// later turn wins and the damage is 2. From round 2 on, every turn wins. The result is
			// 15 - 3 - 2 = 10.
			Round(p, turn => round != 0 ? generalLost || G.currentPlayer.currentTask.bonusSkill >= 0 || !(generalLost = true) : G.currentPlayer.currentTask.bonusSkill < 0);
			Assert.Equal(damage[round], G.currentScenario.damage);
			if (round == 0) Assert.True(p.Shows("FailedSpecial"));
			if (round < G.turns - 1) { p.Tap("NEXT ROUND"); p.Wait(1f); if (p.Shows("GOT IT")) { p.Tap("GOT IT"); p.Wait(1f); } }
		}
		Assert.Equal(10, G.currentHealth);
		Assert.True(p.Shows("THE HUMANS WIN!"));
		TestKit.NoErrors();
	}

	[Fact]
	public void TheAliensDisruptionMakesTheNextLostRoundCostTheWildCardDamage()
	{
		var p = ToFirstRound();
		Round(p, turn => true);
		p.Tap("NEXT ROUND");
		p.Wait(1f);
		if (p.Shows("GOT IT")) { p.Tap("GOT IT"); p.Wait(1f); }
		bool used = false;
		// In the second round the wild card is used at the lock of whichever turn shows its panel.
		Round(p, turn => true, 3, player =>
		{
			if (p.Shows("WildCardPanel")) { p.Tap("UseWildCard"); used = true; }
		});
		Assert.True(used);
		p.Tap("NEXT ROUND");
		p.Wait(1f);
		if (p.Shows("GOT IT")) { p.Tap("GOT IT"); p.Wait(1f); }
		Round(p, turn => false);
		// The lost third round costs the wild card damage plus the regular damage.
		Assert.Equal(G._wildCard.wildCardDamage + G.regularDamage, G.currentScenario.damage);
		Assert.True(p.Shows("THE ALIEN DISRUPTED THIS ROUND"));
		TestKit.NoErrors();
	}

	[Fact]
	public void SticksTimedOutOneStickShortIsScoredBelowFullMarks()
	{
		var p = TestKit.Unlocked();
		ToNames(p);
		p.Tap("NEXT");
		RevealSheets(p, 3);
		Round(p, turn =>
		{
			int sticks = TestKit.Active<SticksGame>().stickContainer.childCount;
			// Taps all but one stick, then waits out the time.
			for (int i = 1; i < sticks; i++) p.Tap("NextStick");
			p.Wait(3f);
			return false;
		}, 12);
		Assert.InRange(G.currentScenario.scorePercentage, 0.5f, 0.9f);
		TestKit.NoErrors();
	}

	[Fact]
	public void NameSlotsHoldThreeToSixPlayersWithUpperCaseNames()
	{
		var p = TestKit.ToModeChoice();
		ToNames(p);
		// Slot 2 has no remove button, which keeps the minimum at three players. Three adds reach
		// six and hide ADD PLAYER.
		Assert.False(p.Shows("RemovePlayer2"));
		for (int i = 0; i < 3; i++) p.Tap("ADD PLAYER");
		Assert.False(p.Shows("ADD PLAYER"));
		p.Tap("RemovePlayer4");
		Assert.False(p.Shows("PlayerName4"));
		// Typed names are upper-cased. The empty slot 1 becomes PLAYER 2, numbered from its slot.
		// Removing slot 4 leaves five names, with BO last.
		p.Type("PlayerName0", "ana");
		p.Type("PlayerName1", "");
		p.Type("PlayerName5", "Bo");
		p.Tap("NEXT");
		p.Wait(0.5f);
		Assert.Equal(new[] { "ANA", "PLAYER 2", "PLAYER 3", "PLAYER 4", "BO" }, G.characters.Select(c => c.playerName));
		TestKit.NoErrors();
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void TheAlienInvitesAPlayerWhoJoinsOrRefuses(bool accept)
	{
		// Five players. One human is voted out first, then rounds are repeated until an invite has
		// been answered.
		var p = ToFirstRound(5);
		Round(p, turn => true);
		int eliminated = Human();
		Eliminate(p, eliminated);
		p.Tap("Dismiss");
		p.Wait(1f);
		Character invited = null;
		bool answered = false;
		while (!answered)
		{
			p.Tap("NEXT ROUND");
			p.Wait(1f);
			if (p.Shows("GOT IT")) { p.Tap("GOT IT"); p.Wait(1f); }
			var order = Round(p, turn => true, 3, player =>
			{
				if (invited == null && p.Shows("InviteButton"))
				{
					p.Tap("InviteButton");
					var choices = p.Find("Choices").GetComponentsInChildren<PlayerChoice>();
					// Prefers the first living player after the one whose turn it is, and
					// otherwise takes the first living player.
					var choice = choices.FirstOrDefault(c => G.characters.IndexOf(c.player) > player && c.player.isAlive) ?? choices.First(c => c.player.isAlive);
					invited = choice.player;
					p.Tap(choice.gameObject);
				}
				else if (p.Shows("AcceptInvite"))
				{
					p.Tap(accept ? "JOIN" : "REFUSE");
					answered = true;
				}
				p.Wait(0.5f);
			});
			// Every player except the eliminated one plays, in index order.
			Assert.Equal(Enumerable.Range(0, 5).Where(i => i != eliminated), order);
		}
		Assert.True(p.Shows(accept ? "A PLAYER HAS JOINED THE ALIENS" : "A PLAYER REFUSED TO JOIN THE ALIENS"));
		Assert.Equal(accept, invited.isAlien);
		// Voting out another human who was not invited ends the match with an alien win if the
		// invite was accepted; otherwise the match goes on.
		Eliminate(p, G.characters.FindIndex(c => !c.isAlien && c.isAlive && c != invited));
		p.Tap("Dismiss");
		p.Wait(1f);
		Assert.Equal(accept, p.Shows("THE ALIENS WIN!"));
		Assert.Equal(!accept, p.Shows("NEXT ROUND"));
		TestKit.NoErrors();
	}

	[Fact]
	public void ColourBlindPatternsShowOnlyInTheTurnOfAPlayerWhoTurnedThemOn()
	{
		var p = ToFirstRound();
		p.Tap("CHOOSE SPECIALIST");
		p.Tap(p.Find("Choices").GetComponentsInChildren<PlayerChoice>().First().gameObject);
		var played = G.singlePlayerScript.playerAction.playedGames;
		// Only game 1 is left unplayed, so this turn draws it. The toggle is switched on before
		// the first swipe.
		for (int i = 0; i < played.Length; i++) played[i] = i != 1;
		p.Tap("PLAY");
		p.Wait(0.5f);
		p.Tap("ColorBlindToggle");
		p.Swipe("up");
		p.Wait(1f);
		TestKit.StartRound(p);
		var patterns = Object.FindObjectsOfType(typeof(GeneralAccessibility)).Cast<GeneralAccessibility>();
		Assert.NotEmpty(patterns);
		Assert.All(patterns, a => Assert.True(a.GetComponent<Image>().enabled));
		// A wrong press ends the turn, so the next player takes over.
		ActionGameTests.PressStack(p, TestKit.Active<StackColorGame>(), false);
		p.Wait(1f);
		p.Tap("Dismiss");
		p.Wait(0.5f);
		Assert.Equal(1, G.currentPlayerIndex);
		Assert.False(G.currentPlayer.isColorBlind);
		// Marks game 1 as unplayed again, so the second player's turn draws the same game and its
		// patterns must now be hidden.
		played[1] = false;
		p.Swipe("up");
		p.Wait(1f);
		TestKit.StartRound(p);
		Assert.All(Object.FindObjectsOfType(typeof(GeneralAccessibility)).Cast<GeneralAccessibility>(), a => Assert.False(a.GetComponent<Image>().enabled));
		TestKit.NoErrors();
	}
}
