/*
 * Plays each minigame of the single-player marathon through a simulated player, with one winning
 * path and one losing path per game, reading the live game components to decide when to tap or
 * where to drag. Each test starts from TestKit.Round, which marks every other game as played so
 * the marathon draws the given index, then taps START. Until advances frames until a game
 * condition holds, and the other helpers build on it. MazePath searches the maze cells
 * breadth-first. Answer picks the yes or no button. AssertWon and AssertLost also require that no
 * runtime exception was logged.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PuzzleGameTests
{
	/// <summary>
	/// Steps one frame at a time until the condition holds or the frame budget is spent, then
	/// checks the condition once more, so a state that never arrives fails the test instead of
	/// looping forever.
	/// </summary>
	static void Until(Player p, System.Func<bool> ready, int frames = 2000)
	{
		for (int i = 0; i < frames && !ready(); i++) p.Frames(1);
		Assert.True(ready());
	}

	static void TapPulse(Player p, SonarGame g)
	{
		// Rings count as meeting when the outer ring's x scale is within 0.03 of innerSize; only
		// the x axis is compared.
		Until(p, () => Mathf.Abs(g.outerRing.localScale.x - g.innerSize) < 0.03f);
		p.Tap("PulseBoard");
	}

	[Fact]
	public void PulseIsWonByTappingAsTheRingsMeetThreeTimesAndAPauseIsNoTap()
	{
		var p = TestKit.Round(0);
		var g = TestKit.Active<SonarGame>();
		// Pausing and resuming first checks that the pause tap does not count as a pulse tap, and
		// that the game is still running afterwards.
		p.Tap("PauseButton");
		p.Tap("RESUME");
		Assert.True(g.running);
		for (int i = 0; i < 3; i++) TapPulse(p, g);
		Assert.True(g.scoreRings.All(r => r.activeSelf));
		TestKit.AssertWon(p);
	}

	[Fact]
	public void PulseIsLostByTappingEarlyOrLettingTheRingPass()
	{
		var p = TestKit.Round(0);
		// Tapping at once, before the rings can meet, must fail with MISSED.
		p.Tap("PulseBoard");
		TestKit.AssertLost(p, "MISSED");
		p = TestKit.Round(0);
		// With no tap at all, the round must have ended by time within 3 seconds.
		p.Wait(3f);
		TestKit.AssertLost(p, "TIME'S UP");
	}

	[Fact]
	public void PatternsIsWonByRepeatingTheFlashedSequence()
	{
		var p = TestKit.Round(2);
		var g = TestKit.Active<SimonGame>();
		Until(p, () => g.running);
		// Iterates a ToList copy, so any change the taps make to g.sequence cannot disturb the
		// loop.
		foreach (var pad in g.sequence.ToList()) p.Tap(pad.name);
		TestKit.AssertWon(p);
	}

	[Fact]
	public void PatternsIsLostOnAPadOutOfTurn()
	{
		var p = TestKit.Round(2);
		var g = TestKit.Active<SimonGame>();
		Until(p, () => g.running);
		// Taps the first pad that differs from the expected first pad, so the very first answer is
		// wrong.
		p.Tap(g.pads.First(x => x != g.sequence[0]).name);
		TestKit.AssertLost(p, "WRONG CHOICE");
	}

	[Fact]
	public void PowerTapIsWonByTappingWhileTheMarkerIsInTheZone()
	{
		var p = TestKit.Round(8);
		var g = TestKit.Active<PowerTapManager>();
		// One hit per rangeDifficulty; waiting for the marker to leave and then re-enter the zone
		// makes each tap land on a fresh pass.
		for (int i = 0; i < g.rangeDifficulty; i++)
		{
			Until(p, () => !g.sliderMoverScript.hittingSpot);
			Until(p, () => g.sliderMoverScript.hittingSpot);
			p.Tap("PowerTapBoard");
		}
		TestKit.AssertWon(p);
	}

	[Fact]
	public void PowerTapIsLostByTappingOutsideTheZone()
	{
		var p = TestKit.Round(8);
		var g = TestKit.Active<PowerTapManager>();
		Until(p, () => !g.sliderMoverScript.hittingSpot);
		p.Tap("PowerTapBoard");
		TestKit.AssertLost(p, "FAILURE");
	}

	[Fact]
	public void CouplingIsWonByBringingEachPairIntoTheZone()
	{
		var p = TestKit.Round(11);
		var g = TestKit.Active<CouplingGame>();
		// Only the pads whose names end in Left are walked, each followed by its Partner. A pad
		// already matched is skipped, and the loop stops once the game is no longer running.
		foreach (var pad in GameObject.FindGameObjectsWithTag("Single_Pads").Select(x => x.GetComponent<CouplePad>()).Where(x => x.name.EndsWith("Left")).ToList())
		{
			if (!g.running) break;
			if (pad.hasMatched) continue;
			p.Drag(pad.gameObject, GameObject.Find("DropZone"));
			p.Drag(pad.Partner.gameObject, GameObject.Find("DropZone"));
			Assert.True(pad.hasMatched);
		}
		Assert.True(g.currentMoves >= g.targetMoves);
		TestKit.AssertWon(p);
	}

	[Fact]
	public void CouplingTutorialStoppedMidMoveLeavesItsCircleHome()
	{
		var p = TestKit.Unlocked();
		TestKit.NextDraw(11);
		TestKit.StartMarathon(p);
		var demo = TestKit.Active<CouplingTutorial>();
		var home = demo.RedCircle.anchoredPosition;
		// Waits up to 200 frames for the demo's red circle to start tweening, then lets it move
		// for 0.2 s so START interrupts it mid-move. One second later it must be back at the
		// position recorded before.
		for (int i = 0; i < 200 && !LeanTween.isTweening(demo.RedCircle.gameObject); i++) p.Frames(1);
		p.Wait(0.2f);
		TestKit.StartRound(p);
		p.Wait(1f);
		Assert.Equal(home, demo.RedCircle.anchoredPosition);
		TestKit.NoErrors();
	}

	[Fact]
	public void CouplingIsLostWhenTheTimeRunsOut()
	{
		var p = TestKit.Round(11);
		var points = TestKit.Active<CouplingGame>().Points;
		bool lastPointTaken = false;
		// 155 waits of 0.1 s is 15.5 s; the loop records whether the last point was ever taken, so
		// the countdown reached its final point before TIME'S UP.
		for (int i = 0; i < 155; i++)
		{
			p.Wait(0.1f);
			lastPointTaken |= points[points.Length - 1].isTaken;
		}
		Assert.True(lastPointTaken);
		TestKit.AssertLost(p, "TIME'S UP");
	}

	/// <summary>The cells from the start corner to the centre, through the open sides.</summary>
	static List<GameObject> MazePath()
	{
		var maze = TestKit.Active<Maze>();
		var cells = TestKit.Active<MazeCellBoard>().cellContainer.GetComponentsInChildren<MazeCell>();
		MazeCell At(int x, int y) { return cells.First(c => c.x == x && c.y == y); }
		var from = new Dictionary<MazeCell, MazeCell>();
		var queue = new Queue<MazeCell>();
		var start = At(0, 0);
		queue.Enqueue(start);
		from[start] = null;
		// Each move pairs a step with the wall bit on the current cell that blocks it; y grows
		// downward, so +1 in y is checked against DOWN_WALL.
		var moves = new[] { (1, 0, Maze.RIGHT_WALL), (-1, 0, Maze.LEFT_WALL), (0, 1, Maze.DOWN_WALL), (0, -1, Maze.TOP_WALL) };
		while (queue.Count > 0)
		{
			var c = queue.Dequeue();
			foreach (var (dx, dy, wall) in moves)
			{
				int nx = c.x + dx, ny = c.y + dy;
				if (nx < 0 || ny < 0 || nx >= maze.width || ny >= maze.height || (c.val & wall) != 0) continue;
				var n = At(nx, ny);
				// The first visit is kept, so from holds a shortest route back to the start.
				if (from.ContainsKey(n)) continue;
				from[n] = c;
				queue.Enqueue(n);
			}
		}
		var path = new List<GameObject>();
		// Walks back from the centre cell, for example (4, 4) on a 9-by-9 maze, through the from
		// links to the start, whose link is null. Inserting at the front puts the path in order
		// from start to centre; an unreached centre throws KeyNotFoundException.
		for (var c = At(maze.width / 2, maze.height / 2); c != null; c = from[c]) path.Insert(0, c.gameObject);
		return path;
	}

	[Fact]
	public void MazeIsWonByTracingFromTheStartToTheCentre()
	{
		var p = TestKit.Round(13);
		p.Frames(2);
		p.Drag(MazePath().ToArray());
		TestKit.AssertWon(p);
	}

	[Fact]
	public void MazeIsLostOnARedSignalOrWhenTheTimeRunsOut()
	{
		var p = TestKit.Round(13);
		p.Wait(10.5f);
		TestKit.AssertLost(p, "TIME'S UP");

		p = TestKit.Unlocked();
		TestKit.NextDraw(13);
		TestKit.StartMarathon(p);
		// isMutated is set after the tutorial comes up but before START, so the round is played as
		// the mutated variant that carries a signal.
		Game.instance._difficultyManager.isMutated = true;
		TestKit.StartRound(p);
		p.Frames(2);
		var signal = Object.FindObjectsOfType(typeof(MazeSignal)).Cast<MazeSignal>().First();
		Until(p, () => !signal.isGreen);
		var path = MazePath();
		// Drags from the start cell onto the signal while it is red, which must fail the level.
		p.Drag(path[0], signal.gameObject);
		TestKit.AssertLost(p, "FAILURE");
	}

	[Fact]
	public void MazeGenerationEndsForEveryDifficulty()
	{
		var p = TestKit.Round(13);
		var maze = TestKit.Active<Maze>();
		foreach (var d in new[] { MiniGame.Difficulty.EASY, MiniGame.Difficulty.MEDIUM, MiniGame.Difficulty.HARD })
		{
			maze.difficulty = d;
			// Generation runs on a worker task with a 10-second limit, so a generator that never
			// ends fails with the difficulty in the message instead of hanging the run.
			Assert.True(System.Threading.Tasks.Task.Run(() => maze.GenerateMaze()).Wait(10000), d + " never ends");
		}
	}

	static PrisonerLogic[] Prisoners() { return Object.FindObjectsOfType(typeof(PrisonerLogic)).Cast<PrisonerLogic>().Where(x => !x.isJailed).ToArray(); }

	[Fact]
	public void PrisonersIsWonBySortingEachIntoTheCellOfItsColour()
	{
		var p = TestKit.Round(14);
		var g = TestKit.Active<PrisonerGameManager>();
		// difficultyNumber gives the number of prisoners to sort.
		int count = (int)g.difficultyNumber;
		p.Wait(1.5f);
		var yard = ((RectTransform)g.parent.transform);
		// After 1.5 s of wandering, every free prisoner must still be within 700 units of the
		// yard's position.
		foreach (var wanderer in Prisoners())
			Assert.InRange(Vector2.Distance(wanderer.transform.position, yard.position), 0, 700);
		for (int i = 0; i < count; i++)
		{
			// The list is taken again each turn because a jailed prisoner drops out of Prisoners.
			var prisoner = Prisoners().First();
			p.Drag(prisoner.gameObject, GameObject.Find("Jail" + prisoner.colour));
			Assert.Equal("Jail" + prisoner.colour, prisoner.transform.parent.name);
		}
		TestKit.AssertWon(p);
	}

	[Fact]
	public void PrisonersIsLostInAnotherColoursCell()
	{
		var p = TestKit.Round(14);
		var prisoner = Prisoners().First();
		// The first of the four colours that is not the prisoner's own.
		var wrong = new[] { "Red", "Green", "Blue", "Yellow" }.First(c => c != prisoner.colour);
		p.Drag(prisoner.gameObject, GameObject.Find("Jail" + wrong));
		TestKit.AssertLost(p, "WRONG CELL");
	}

	static void Answer(Player p, OnOffGame g, bool right)
	{
		// Waits until a prompt is shown. A REPAIR prompt is right with YES, and any other prompt
		// is right with NO; for example, a REPAIR prompt with right false taps NoButton.
		Until(p, () => g.currentId != OnOffGame.buttonId.blank);
		bool repair = g.TextHandler.text == "REPAIR";
		p.Tap(repair == right ? "YesButton" : "NoButton");
	}

	[Fact]
	public void MatchIsWonByAnsweringEachPrompt()
	{
		var p = TestKit.Round(15);
		var g = TestKit.Active<OnOffGame>();
		for (int i = 0; i < g.targetMoves; i++) Answer(p, g, true);
		TestKit.AssertWon(p);
	}

	[Fact]
	public void MatchIsLostOnTheWrongAnswer()
	{
		var p = TestKit.Round(15);
		var g = TestKit.Active<OnOffGame>();
		Answer(p, g, true);
		Answer(p, g, false);
		TestKit.AssertLost(p, "WRONG CHOICE");
	}
}
