/*
 * Plays the action minigames with the Player's taps, drags and frame waits, and checks that each
 * one is won when played by its rule and lost, with the expected fail text, when the rule is
 * broken. Each test opens a round with TestKit.Round and takes the running game with
 * TestKit.Active. It reads the game's public state (the colour on the line, the target square, the
 * target order, pad directions, stick depth) to pick the next input, then ends with
 * TestKit.AssertWon or AssertLost. PressStack and Plug are internal so the match tests can reuse
 * them inside a multiplayer turn.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ActionGameTests
{
	/// <summary>
	/// Indexed by the integer value of StackColorGame.buttonId, so the button at index i must be
	/// the one for the id with value i.
	/// </summary>
	static readonly string[] stackButtons = { "RedButton", "GreenButton", "YellowButton" };

	/// <summary>Waits for a pad to land on the line and presses its colour, or another one.</summary>
	internal static void PressStack(Player p, StackColorGame g, bool right)
	{
		// Polls in 5-frame steps, at most 50 times (250 frames), while no pad sits on the line.
		for (int i = 0; i < 50 && g.currentId == StackColorGame.buttonId.blank; i++) p.Frames(5);
		p.Wait(0.1f);
		int colour = (int)g.currentId;
		// The wrong press takes the next colour modulo 3. For example, with currentId 2 it presses
		// index 0, RedButton, so it never matches the pad on the line.
		p.Tap(stackButtons[right ? colour : (colour + 1) % 3]);
		p.Wait(0.3f);
	}

	[Fact]
	public void StacksIsWonByPressingTheColourOfEachPadAtTheLine()
	{
		var p = TestKit.Round(1);
		var g = TestKit.Active<StackColorGame>();
		// A tap made before any pad has landed must not count as a move.
		p.Tap("RedButton");
		Assert.Equal(0, g.currentMoves);
		// One correct press for each target move. Once targetMoves presses have been made, the
		// round must be won.
		for (int i = 0; i < g.targetMoves; i++) PressStack(p, g, true);
		TestKit.AssertWon(p);
	}

	[Fact]
	public void StacksIsLostByPressingAnotherColour()
	{
		var p = TestKit.Round(1);
		var g = TestKit.Active<StackColorGame>();
		// One correct press followed by a wrong one, so the loss comes from the wrong colour and
		// not from an empty round.
		PressStack(p, g, true);
		PressStack(p, g, false);
		TestKit.AssertLost(p, "WRONG CHOICE");
	}

	/// <summary>Swipes from the target square onto a segment of the given colour as it passes.</summary>
	static void SwipeTrain(Player p, TrainGame g, bool matching)
	{
		// Scans up to 400 frames, one frame per pass. It looks for a visible segment (alpha above
		// 0) within 120 units horizontally of the target square whose colour equals the target's
		// exactly when matching is true. The first such segment gets a drag from the target
		// square; if 400 frames pass with no hit, the test fails.
		for (int k = 0; k < 400; k++)
		{
			// The target colour is read again on every pass and not cached.
			var target = g.targetSquare.GetComponent<Image>().color;
			var seg = g.train.GetComponentsInChildren<TrainSegment>().FirstOrDefault(x =>
				(x.GetComponent<Image>().color == target) == matching && x.GetComponent<Image>().color.a > 0 &&
				Mathf.Abs(x.transform.position.x - g.targetSquare.transform.position.x) < 120);
			if (seg != null) { p.Drag(g.targetSquare, seg.gameObject); return; }
			p.Frames(1);
		}
		Assert.Fail("no segment came by");
	}

	[Fact]
	public void TrainIsWonBySwipingTheTargetColourOnly()
	{
		var p = TestKit.Round(4);
		var g = TestKit.Active<TrainGame>();
		// Reads maxScore before the loop: one matching swipe for each point.
		int moves = g.maxScore;
		for (int i = 0; i < moves; i++) SwipeTrain(p, g, true);
		TestKit.AssertWon(p);
	}

	[Fact]
	public void TrainIsLostBySwipingAnotherColour()
	{
		var p = TestKit.Round(4);
		var g = TestKit.Active<TrainGame>();
		SwipeTrain(p, g, true);
		// After one matching swipe the score is 1, so the loss that follows comes from the
		// mismatched swipe.
		Assert.Equal(1, g.currentScore);
		SwipeTrain(p, g, false);
		TestKit.AssertLost(p, "FAILURE");
	}

	/// <summary>
	/// Searches every PlugsPad in the scene for the one whose MyID equals id. First throws if there
	/// is no match.
	/// </summary>
	internal static PlugsPad Plug(int id) { return Object.FindObjectsOfType(typeof(PlugsPad)).Cast<PlugsPad>().First(x => x.MyID == id); }

	[Fact]
	public void ConnectDotsIsWonInTheScoreboardsOrder()
	{
		var p = TestKit.Round(5);
		var g = TestKit.Active<CablePlugGame>();
		var board = g.score.scoreboard.indicators;
		for (int i = 0; i < g.targetMoves; i++)
		{
			// TargetNumber[i] is the plug id expected at step i. Its colour must equal the i-th
			// scoreboard indicator, which ties the required order to what the board shows.
			var next = Plug(g.TargetNumber[i]);
			Assert.Equal(board[i].targetImage.color, next.GetComponent<Image>().color);
			// Dragging a plug onto itself is enough to plug it in, as the win at the end confirms.
			p.Drag(next.gameObject, next.gameObject);
		}
		TestKit.AssertWon(p);
	}

	[Fact]
	public void ConnectDotsIsLostOnAPlugOutOfOrder()
	{
		var p = TestKit.Round(5);
		var g = TestKit.Active<CablePlugGame>();
		var first = Plug(g.TargetNumber[0]);
		var third = Plug(g.TargetNumber[2]);
		// Going from the first target to the third skips the second one, which must lose with
		// WRONG CHOICE.
		p.Drag(first.gameObject, third.gameObject);
		TestKit.AssertLost(p, "WRONG CHOICE");
	}

	static GuitarPad[] Pads() { return TestKit.Active<GuitarGame>().butonPads.Select(b => b.GetComponent<GuitarPad>()).ToArray(); }

	[Fact]
	public void GuitarIsWonByDraggingEachNumberToItsArrowInOrder()
	{
		var p = TestKit.Round(6);
		// Only pads with MyID above 0 take part, and they are played in ascending id order.
		foreach (var pad in Pads().Where(x => x.MyID > 0).OrderBy(x => x.MyID))
		{
			// An up pad is first dragged onto its arrowUp, which must turn its sprite
			// tapGoodColor, before it is dragged to its zone.
			if (pad.isUpDirection)
			{
				p.Drag(pad.gameObject, pad.arrowUp);
				Assert.Equal(pad.tapGoodColor, pad.buttonSprite.color);
			}
			p.Drag(pad.name, pad.isUpDirection ? "UpZone" : "DownZone");
			Assert.True(pad.isReached);
		}
		TestKit.AssertWon(p);
	}

	[Fact]
	public void GuitarIsLostOnTheWrongSideOrTheWrongNumber()
	{
		var p = TestKit.Round(6);
		var first = Pads().First(x => x.MyID == 1);
		// Sending pad 1 to the opposite zone must lose with WRONG SIDE!.
		p.Drag(first.name, first.isUpDirection ? "DownZone" : "UpZone");
		TestKit.AssertLost(p, "WRONG SIDE!");

		// A fresh round, so the second case starts clean. Tapping pad 2 before pad 1 must lose
		// with WRONG CHOICE.
		p = TestKit.Round(6);
		p.Tap(Pads().First(x => x.MyID == 2).name);
		TestKit.AssertLost(p, "WRONG CHOICE");
	}

	[Fact]
	public void SticksIsWonFromTheTopStickDown()
	{
		var p = TestKit.Round(12);
		// The stick count is the number of children in stickContainer. Depth runs from count-1
		// down to 0, and the object named NextStick must always hold the current depth.
		int sticks = TestKit.Active<SticksGame>().stickContainer.childCount;
		for (int depth = sticks - 1; depth >= 0; depth--)
		{
			Assert.Equal(depth, p.Find("NextStick").GetComponent<Stick>().stickDepth);
			p.Tap("NextStick");
		}
		TestKit.AssertWon(p);
	}

	[Fact]
	public void SticksIsLostByTappingAStickUnderTheTopOne()
	{
		var p = TestKit.Round(12);
		// Tapping Stick0 at the start, before the sticks above it are cleared, must lose with
		// FAILURE.
		p.Tap("Stick0");
		TestKit.AssertLost(p, "FAILURE");
	}
}
