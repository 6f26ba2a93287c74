/*
 * Drives the settings, pause, language, consent, back-key, rules and match-options screens through
 * the UI. It checks what each one changes, and checks through TestKit.Relaunch, which quits and
 * starts again on the same data, that the choices persist.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SettingsTests
{
	/// <summary>
	/// Shorthand for the game singleton read by the assertions.
	/// </summary>
	static Game G { get { return Game.instance; } }

	[Fact]
	public void SettingsAreKeptAcrossStartsAndResetClearsThem()
	{
		var p = TestKit.ToModeChoice();
		p.Tap("SETTINGS");
		// Music, notifications and performance are toggled once each; after the relaunch they must
		// read as music off and both flags set to 1.
		p.Tap("MusicToggle");
		p.Tap("NotificationsToggle");
		p.Tap("PerformanceToggle");
		p.Tap("RESUME");
		p = TestKit.Relaunch(p);
		Assert.False(G.GetComponent<AudioResources>().music);
		Assert.Equal(1, G.canSendNotifcation);
		Assert.Equal(1, G.hasImprovePerformanceEnabled);
		p.Tap("SETTINGS");
		// Reads the player's text dump of the screen and requires the line mentioning MusicToggle
		// to show it off.
		Assert.Contains("[toggle off]", p.Show().Split('\n').First(l => l.Contains("MusicToggle")));
		// Reset must go back to the start screen, turn music on again and clear notifications.
		p.Tap("RESET PROGRESS");
		p.Wait(0.1f);
		Assert.True(p.Shows("PRESS TO START"));
		Assert.True(G.GetComponent<AudioResources>().music);
		Assert.Equal(0, G.canSendNotifcation);
		TestKit.NoErrors();
	}

	/// <summary>PULSE's tutorial shows its pattern; TRAIN's demo squares each show the pattern of
	/// their own colour.</summary>
	[Theory]
	[InlineData(0)]
	[InlineData(4)]
	public void ColourBlindFromTheSettingsShowsThePatternsInTheMarathon(int game)
	{
		var p = TestKit.ToModeChoice();
		p.Tap("SETTINGS");
		p.Tap("ColourBlindToggle");
		p.Tap("RESUME");
		TestKit.NextDraw(game);
		TestKit.StartMarathon(p);
		if (game == 0)
			Assert.True(p.Find("PulseTut_Panel").transform.Find("Pattern").GetComponent<UnityEngine.UI.Image>().enabled);
		else
			for (int i = 0; i < 4; i++)
				Assert.Equal("Pattern " + (i + 1), p.Find("DemoSquare" + i).transform.Find("Pattern").GetComponent<UnityEngine.UI.Image>().sprite?.name);
		TestKit.NoErrors();
	}

	[Fact]
	public void PauseStopsTheMinigameCountdownUntilResumed()
	{
		var p = TestKit.Round(3);
		p.Tap("PauseButton");
		Assert.Equal(0, Time.timeScale);
		// Ten seconds paused must leave the numbers game in place with no revival popup; after
		// resuming, 8 s of play must bring the popup, so the countdown ran only while unpaused.
		p.Wait(10f);
		Assert.NotNull(TestKit.ActiveNumbers());
		Assert.False(p.Shows("RevivalPopup(Clone)"));
		p.Tap("RESUME");
		Assert.Equal(1, Time.timeScale);
		p.Wait(8f);
		Assert.True(p.Shows("RevivalPopup(Clone)"));
		TestKit.NoErrors();
	}

	[Fact]
	public void TheLanguageSwitchChangesTheShownTextsAndIsKept()
	{
		var p = TestKit.ToModeChoice();
		p.Tap("SETTINGS");
		p.Tap("LANGUAGE");
		p.Tap("Portuguese");
		Assert.True(p.Shows("MISSÃO SOLO") && p.Shows("PAUSADO"));
		// After the relaunch, the mode choice must still be in Portuguese.
		p = TestKit.Relaunch(p);
		Assert.True(p.Shows("GRUPO LOCAL"));
		TestKit.NoErrors();
	}

	[Fact]
	public void ConsentShowsOnceAndItsPolicyButtonOpensTheAddress()
	{
		// The consent popup is answered through its policy button rather than OK; it must be gone
		// then and after a relaunch.
		var p = TestKit.Start();
		p.Tap("Privacy Policy");
		Assert.Contains("http://brivirio.example/privacy-policy/", Application.OpenedUrls);
		Assert.False(p.Shows("MNPopup"));
		p = TestKit.Relaunch(p);
		Assert.False(p.Shows("MNPopup"));
		TestKit.NoErrors();
	}

	[Fact]
	public void TheBackKeyPausesAndResumesOrGoesBackToTheMenu()
	{
		var p = TestKit.Round(3);
		// The back key must ask before leaving and stop time. BackResume restores it, and BackMenu
		// returns to the mode choice rather than the start screen.
		p.Key("escape");
		Assert.True(p.Shows("DO YOU WANT TO LEAVE?"));
		Assert.Equal(0, Time.timeScale);
		p.Tap("BackResume");
		Assert.Equal(1, Time.timeScale);
		p.Key("escape");
		p.Tap("BackMenu");
		p.Wait(0.1f);
		Assert.True(p.Shows("SINGLE PLAYER"));
		Assert.False(p.Shows("PRESS TO START"));
		TestKit.NoErrors();
	}

	[Fact]
	public void RulesPagesTurnByButtonsAndSwipesAndTheLinksOpen()
	{
		var p = TestKit.ToModeChoice();
		// Reaching the mode choice must have logged the GameStart analytics event.
		Assert.Contains("GameStart", Kochava.Tracker.Events);
		p.Tap("SETTINGS");
		p.Tap("RULES");
		p.Tap(">");
		Assert.True(p.Shows("RulesPage1"));
		p.Swipe("left");
		Assert.True(p.Shows("RulesPage2"));
		p.Swipe("right");
		Assert.True(p.Shows("RulesPage1") && !p.Shows("RulesPage2"));
		p.Tap("RulesPagesBack");
		p.Tap("OUR GAMES");
		p.Tap("OUR OTHER GAME");
		Assert.Contains("http://games.example/android", Application.OpenedUrls);
		TestKit.NoErrors();
	}

	[Fact]
	public void MatchOptionsStepWithinTheirBoundsAndSetTheMatch()
	{
		var p = TestKit.ToModeChoice();
		p.Tap("SETTINGS");
		p.Tap("OPTIONS");
		var turns = p.Find("TurnsField").transform;
		for (int i = 0; i < 3; i++) p.Tap(turns.Find("Minus").gameObject);
		Assert.Equal(3, G.turns);
		Assert.False(turns.Find("Minus").GetComponent<UnityEngine.UI.Button>().interactable);
		// From 3, seven Plus taps reach 10; the eighth must leave 10 unchanged and the button
		// disabled.
		for (int i = 0; i < 8; i++) p.Tap(turns.Find("Plus").gameObject);
		Assert.Equal(10, G.turns);
		Assert.False(turns.Find("Plus").GetComponent<UnityEngine.UI.Button>().interactable);
		TestKit.NoErrors();
	}

	[Fact]
	public void TutorialStepsShowOnceAndTheRulesTopicsReopenThem()
	{
		var p = MatchTests.ToFirstRound();
		Assert.Equal(1, G.getTutorialObjectiveState);
		p = TestKit.Relaunch(p);
		// On the relaunch, MULTIPLAYER must not bring the rules page back up, since its tutorial
		// step was already seen.
		p.Tap("MULTIPLAYER");
		p.Wait(0.2f);
		Assert.False(p.Shows("BACK TO GAME"));
		p.Tap("RULES");
		p.Press("HoldForHint");
		Assert.True(p.Shows("RulesHint"));
		p.Release("HoldForHint");
		Assert.False(p.Shows("RulesHint"));
		p.Tap("MISSION");
		Assert.True(p.Shows("ObjectiveInfo"));
		p.Tap("GOT IT");
		p.Wait(1f);
		p.Tap("BACK TO GAME");
		p.Tap("NEXT");
		MatchTests.RevealSheets(p, 3);
		Assert.True(p.Shows("CHOOSE SPECIALIST"));
		Assert.False(p.Shows("ObjectiveInfo"));
		TestKit.NoErrors();
	}
}
