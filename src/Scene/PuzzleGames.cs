/*
 * Builds seven minigames into their slots, each through CreateSlot. Every builder adds the game
 * component and hooks its win and lose events with Slot.Wire. It then copies the slot's board,
 * timer, end effect and sounds, lays out the board content, and adds the matching tutorial
 * component with demo copies of the pieces. Helpers make the repeated pieces: rings, the power
 * bar, the maze cell and prisoner prefabs, jails and rows of points. Popups.ResultPopup must
 * already be built.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// The minigames PULSE, PATTERNS, POWER TAP, COUPLING, MAZE, PRISONERS and MATCH, each with its
/// tutorial demo.
/// </summary>
public static class PuzzleGames
{
	public static void Build (PlayerActions actions)
	{
		// The indices match Names: 0 PULSE, 2 PATTERNS, 8 POWER TAP, 11 COUPLING, 13 MAZE, 14
		// PRISONERS, 15 MATCH.
		Pulse (Minigames.CreateSlot (actions, 0, "Pulse"));
		Patterns (Minigames.CreateSlot (actions, 2, "Patterns"));
		PowerTap (Minigames.CreateSlot (actions, 8, "PowerTap"));
		Coupling (Minigames.CreateSlot (actions, 11, "Coupling"));
		Maze (Minigames.CreateSlot (actions, 13, "Maze"));
		Prisoners (Minigames.CreateSlot (actions, 14, "Prisoners"));
		Match (Minigames.CreateSlot (actions, 15, "Match"));
	}

	static Image Ring (Transform parent, string name, float size)
	{
		// The sprite has the same name as the object; size scales the 800-pixel ring, so 0.5 draws
		// it at 400.
		Image ring = SceneKit.Picture (parent, name, name, 0, 0, 800, 800);
		ring.raycastTarget = false;
		ring.transform.localScale = new Vector3 (size, size, 1);
		return ring;
	}

	static void Pulse (Minigames.Slot s)
	{
		SonarGame game = s.game.AddComponent<SonarGame> ();
		s.Wire (game.WinEvent, game.LoseEvent);
		game.gameContainer = s.board;
		game.countdownMarker = s.timer.transform;
		game.resultPopupTemplate = Popups.ResultPopup;
		game.endImageEffect = s.endEffect;
		game.winSound = s.winSound;
		// A pointer down anywhere on the board calls OnTap.
		SceneKit.OnPointer (s.board, EventTriggerType.PointerDown, game, "OnTap");
		game.innerRing = Ring (s.board.transform, "InnerRing", 0.5f).rectTransform;
		game.outerRing = Ring (s.board.transform, "OuterRing", 1f).rectTransform;
		game.scoreRings = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			// Three score rings at x -200, 0 and 200; they are hidden in the game and left visible
			// in the demo below.
			game.scoreRings [i] = SceneKit.Picture (s.board.transform, "WInRing" + i, "Score ring", -200 + 200 * i, 550, 120, 120).gameObject;
			game.scoreRings [i].SetActive (false);
		}

		SonarTutorial tutorial = s.tutorial.AddComponent<SonarTutorial> ();
		// The demo inner ring is only drawn; the tutorial keeps a reference to the outer ring
		// alone.
		Ring (s.tutorial.transform, "DemoInnerRing", 0.5f);
		tutorial.outerRing = Ring (s.tutorial.transform, "DemoOuterRing", 1f).rectTransform;
		tutorial.hand = (RectTransform)SceneKit.Picture (s.tutorial.transform, "Hand", "Hand", 0, -500).transform;
		tutorial.handTarget = new Vector3 (0.8f, 0.8f, 1);
		tutorial.scoreRings = new GameObject[3];
		for (int i = 0; i < 3; i++)
			tutorial.scoreRings [i] = SceneKit.Picture (s.tutorial.transform, "DemoScoreRing" + i, "Score ring", -200 + 200 * i, 550, 120, 120).gameObject;
		tutorial.CBPattern = SceneKit.Overlay (s.tutorial.transform, "Ring pattern").gameObject;
	}

	static void Patterns (Minigames.Slot s)
	{
		SimonGame game = s.game.AddComponent<SimonGame> ();
		s.Wire (game.WinEvent, game.LoseEvent);
		game.gameContainer = s.board;
		game.countdownMarker = s.timer.transform;
		game.resultPopupTemplate = Popups.ResultPopup;
		game.endImageEffect = s.endEffect;
		game.winSound = s.winSound;
		// LISTEN and REPEAT share one spot at y 550.
		game.ListenText = SceneKit.Label (s.board.transform, "ListenText", "LISTEN", 0, 550).gameObject;
		game.RepeatText = SceneKit.Label (s.board.transform, "RepeatText", "REPEAT", 0, 550).gameObject;
		game.pads = new SimonPad[4];
		for (int i = 0; i < 4; i++) {
			// The pads form a 2-by-2 grid: even i goes left and i below 2 goes up, so pad 0 is at
			// (-200, 200) and pad 3 at (200, -200). Each pad takes Palette[i].
			Button button = SceneKit.Button (s.board.transform, "SimonPad" + i, null, null, null, null, i % 2 == 0 ? -200 : 200, i < 2 ? 200 : -200, 300, 300);
			button.GetComponent<Image> ().color = SceneKit.Palette [i];
			game.pads [i] = SimonPadOn (button.gameObject);
			// Game pads get the game and a button; the demo pads below get neither.
			game.pads [i].game = game;
			button.onClick.AddPersistentListener (game.pads [i], "OnPressed");
		}

		SimonTutorial tutorial = s.tutorial.AddComponent<SimonTutorial> ();
		tutorial.ListenText = SceneKit.Label (s.tutorial.transform, "DemoListen", "LISTEN", 0, 550).gameObject;
		tutorial.RepeatText = SceneKit.Label (s.tutorial.transform, "DemoRepeat", "REPEAT", 0, 550).gameObject;
		tutorial.target = new SimonPad[4];
		for (int i = 0; i < 4; i++) {
			Image pad = SceneKit.Add<Image> ("DemoPad" + i, s.tutorial.transform, i % 2 == 0 ? -200 : 200, i < 2 ? 200 : -200, 300, 300);
			pad.color = SceneKit.Palette [i];
			tutorial.target [i] = SimonPadOn (pad.gameObject);
		}
		RectTransform hand, rest;
		ActionGamesHand (s.tutorial.transform, out hand, out rest);
		tutorial.hand = hand;
		tutorial.dummytarget = rest;
		tutorial.handTarget = new Vector3 (0.8f, 0.8f, 1);
	}

	static SimonPad SimonPadOn (GameObject go)
	{
		// Every pad plays the same tone clip.
		go.AddComponent<PlaySoundOnAnimate> ().sound = SceneKit.Sound ("Pad tone");
		return go.AddComponent<SimonPad> ();
	}

	static void ActionGamesHand (Transform parent, out RectTransform hand, out RectTransform rest)
	{
		// The hand starts at y -750 and, with raycasts off, does not catch taps.
		hand = (RectTransform)SceneKit.Picture (parent, "Hand", "Hand", 0, -750).transform;
		hand.GetComponent<Image> ().raycastTarget = false;
		rest = (RectTransform)SceneKit.Node ("HandRest", parent, 0, -750).transform;
	}

	/// <summary>A power bar with its hit zone, limits and moving marker.</summary>
	static SliderMovement PowerBar (Transform parent, string prefix, string hitName)
	{
		// The bar spans y -280 to 280. The hit zone covers 90 to 150, the limits sit at ±270, and
		// the marker starts at -189 with its targets at ±260.
		Image background = SceneKit.Add<Image> (prefix + "PowerBar", parent, 0, 0, 120, 560);
		background.raycastTarget = false;
		Image hit = SceneKit.Add<Image> (hitName, parent, 0, 120, 120, 60);
		hit.color = SceneKit.Palette [2];
		hit.raycastTarget = false;
		SceneKit.Collider (hit.gameObject, true);
		GameObject top = SceneKit.Node (prefix + "TopLimit", parent, 0, 270, 120, 20);
		top.tag = "TopLimit";
		SceneKit.Collider (top, true);
		GameObject bottom = SceneKit.Node (prefix + "BottomLimit", parent, 0, -270, 120, 20);
		bottom.tag = "BottomLimit";
		SceneKit.Collider (bottom, true);
		Image marker = SceneKit.Add<Image> (prefix + "Slider", parent, 0, -189, 140, 20);
		marker.raycastTarget = false;
		SliderMovement slider = marker.gameObject.AddComponent<SliderMovement> ();
		slider.sliderPos = marker.rectTransform;
		slider.powerBarBg = background.gameObject;
		slider.GreenBox = hit;
		slider.onReverse = SceneKit.Speaker ("ReverseSound", marker.transform);
		slider.greenColor = SceneKit.Palette [2];
		slider.goldColor = Color.yellow;
		slider.bgColor = Color.gray;
		slider.sliderUpTarget = (RectTransform)SceneKit.Node (prefix + "SliderTop", parent, 0, 260).transform;
		slider.sliderDownTarget = (RectTransform)SceneKit.Node (prefix + "SliderBottom", parent, 0, -260).transform;
		// The marker gets its own collider, with different flags from those of the hit zone and
		// the limits.
		SceneKit.Collider (marker.gameObject, false, true);
		return slider;
	}

	static void PowerTap (Minigames.Slot s)
	{
		PowerTapManager game = s.game.AddComponent<PowerTapManager> ();
		s.Wire (game.WinEvent, game.LoseEvent);
		game.gameContainer = s.board;
		game.resultPopupTemplate = Popups.ResultPopup;
		game.startButton = s.startButton.gameObject;
		game.endImageEffect = s.endEffect;
		game.win = s.winSound;
		game.lose = SceneKit.Speaker ("LoseSound", s.game.transform);
		game.correctTap = SceneKit.Speaker ("TapSound", s.game.transform);
		game.speedIncrease = 0.1f;
		game.easyPanel = SceneKit.Node ("EasyPanel", s.board.transform);
		game.medPanle = SceneKit.Node ("MediumPanel", s.board.transform);
		game.hardPanel = SceneKit.Node ("HardPanel", s.board.transform);
		game.tapObject = SceneKit.Label (s.board.transform, "TapText", "TAP!", 0, -450).gameObject;
		// The empty prefix gives plain names such as PowerBar and Slider; the hit zone's name is
		// looked up below.
		game.sliderMoverScript = PowerBar (s.board.transform, "", "PowerBarHit");
		game.sliderMoverScript.game = game;
		// Find searches the board's direct children, where PowerBar put the hit zone under the
		// name passed as hitName.
		GameObject hitBox = s.board.transform.Find ("PowerBarHit").gameObject;
		hitBox.AddComponent<SliderHitBoxMutate> ();
		SceneKit.Overlay (hitBox.transform, "Hit zone pattern");
		s.game.AddComponent<PowerTapScoreboard> ().scoreboard = Minigames.Scoreboard (s.board.transform, false);

		PowerTapTutorial tutorial = s.tutorial.AddComponent<PowerTapTutorial> ();
		// The demo bar uses the Demo prefix and its own hit name under the tutorial, and it also
		// points at the game.
		tutorial.slider = PowerBar (s.tutorial.transform, "Demo", "PowerBarHitTutorial");
		tutorial.slider.isTutorial = true;
		tutorial.slider.tutorial = tutorial;
		tutorial.slider.game = game;
		// The hand sits at (250, 120), level with the hit zone.
		tutorial.hand = (RectTransform)SceneKit.Picture (s.tutorial.transform, "Hand", "Hand", 250, 120).transform;
		tutorial.handTarget = new Vector3 (0.8f, 0.8f, 1);
	}

	/// <summary>
	/// Same order as the colours array in Coupling, so group g gets both coupleColours[g] and
	/// colours[g].
	/// </summary>
	static readonly CouplingGame.COLOR[] coupleColours = { CouplingGame.COLOR.RED, CouplingGame.COLOR.BLUE, CouplingGame.COLOR.GREEN, CouplingGame.COLOR.ORANGE, CouplingGame.COLOR.CYAN };

	static void Coupling (Minigames.Slot s)
	{
		CouplingGame game = s.game.AddComponent<CouplingGame> ();
		s.Wire (game.WinEvent, game.LoseEvent);
		game.gameContainer = s.board;
		game.resultPopupTemplate = Popups.ResultPopup;
		game.turnTime = 15;
		game.countdownMarker = s.timer.transform;
		game.startButton = s.startButton.gameObject;
		game.hookedSound = SceneKit.Speaker ("HookedSound", s.game.transform);
		game.endImageEffect = s.endEffect;
		game.winSound = s.winSound;
		game.heart = SceneKit.Picture (s.board.transform, "Heart", "Heart", 0, 600).gameObject;
		game.heart.SetActive (false);
		game.pointsParent = s.board.transform;
		// Sixteen points in a 4-by-4 grid: x is -375, -125, 125 or 375, and y is 450, 150, -150 or
		// -450.
		game.Points = new PointData[16];
		for (int i = 0; i < 16; i++)
			game.Points [i] = SceneKit.Add<PointData> ("Point" + i, s.board.transform, -375 + 250 * (i % 4), 450 - 300 * (i / 4), 10, 10);
		Image zone = SceneKit.Add<Image> ("DropZone", s.board.transform, 0, -600, 400, 150);
		zone.raycastTarget = false;
		SceneKit.Collider (zone.gameObject, true);
		// Six entries, filled by (g - 3) * 3 + k: the three pads of group 3 go to 0 to 2 and those
		// of group 4 to 3 to 5.
		game.setOffList = new GameObject[6];
		// Orange is written as (1, 0.5, 0); green comes from Palette[2].
		Color[] colours = { Color.red, Color.blue, SceneKit.Palette [2], new Color (1f, 0.5f, 0f, 1f), Color.cyan };
		string[] names = { "Left", "Right", "Centre" };
		for (int g = 0; g < 5; g++) {
			CouplePad[] group = new CouplePad[3];
			for (int k = 0; k < 3; k++) {
				// Pad k of group g takes grid cell g * 3 + k with the same formula as the points,
				// so the fifteen pads fill cells 0 to 14; g = 2, k = 1 is cell 7 at (375, 150).
				Image image = SceneKit.Add<Image> ("CouplePad" + g + names [k], s.board.transform, -375 + 250 * ((g * 3 + k) % 4), 450 - 300 * ((g * 3 + k) / 4), 120, 120);
				image.color = colours [g];
				image.gameObject.tag = "Single_Pads";
				CouplePad pad = image.gameObject.AddComponent<CouplePad> ();
				pad.color = coupleColours [g];
				pad.Game = game;
				pad.followTime = 3;
				pad.delayIfDragged = 2;
				Drag drag = image.gameObject.AddComponent<Drag> ();
				SceneKit.Collider (image.gameObject, false, true);
				SceneKit.Overlay (image.transform, "Couple pattern " + g);
				// Drag and EndDrag on the pad call DragMe and Drop on its Drag component.
				SceneKit.OnPointer (image.gameObject, EventTriggerType.Drag, drag, "DragMe");
				SceneKit.OnPointer (image.gameObject, EventTriggerType.EndDrag, drag, "Drop");
				group [k] = pad;
				if (g >= 3)
					game.setOffList [(g - 3) * 3 + k] = image.gameObject;
			}
			// Each pad lists all three pads of its group, itself included.
			foreach (CouplePad pad in group)
				pad.partners = group;
			// The left and right pads partner each other; the centre pad's Partner is the left
			// pad.
			group [0].Partner = group [1];
			group [1].Partner = group [0];
			group [2].Partner = group [0];
		}
		s.game.AddComponent<ScoreBoardCouple> ().scoreboard = Minigames.Scoreboard (s.board.transform, false);

		CouplingTutorial tutorial = s.tutorial.AddComponent<CouplingTutorial> ();
		RectTransform[] circles = new RectTransform[6];
		for (int i = 0; i < 6; i++) {
			// Six demo circles in two rows of three, at x -250, 0 and 250 and at y 300 and 0;
			// colours[i % 3] makes both rows red, blue and green.
			Image circle = SceneKit.Add<Image> ("DemoCircle" + i, s.tutorial.transform, -250 + 250 * (i % 3), i < 3 ? 300 : 0, 120, 120);
			circle.color = colours [i % 3];
			// The glow starts hidden.
			SceneKit.Picture (circle.transform, "Glow", "Glow", 0, 0, 140, 140).gameObject.SetActive (false);
			circles [i] = circle.rectTransform;
		}
		tutorial.RedCircle = circles [0];
		tutorial.yellowCircle = circles [1];
		tutorial.greenCircle = circles [2];
		tutorial.RedCircle1 = circles [3];
		tutorial.yellowCircle1 = circles [4];
		tutorial.greenCircle1 = circles [5];
		tutorial.DropCell = (RectTransform)SceneKit.Picture (s.tutorial.transform, "DemoDropZone", "Drop zone", 0, -600, 400, 150).transform;
		tutorial.heart = SceneKit.Picture (s.tutorial.transform, "DemoHeart", "Heart", 0, 600).gameObject;
		tutorial.red = Color.red;
		tutorial.yellow = Color.yellow;
		tutorial.green = SceneKit.Palette [2];
		tutorial.blue = Color.blue;
	}

	static void Maze (Minigames.Slot s)
	{
		// Replaces the MazeGame name that CreateSlot gave the object.
		s.game.name = "MazePanelParent";
		MazeGame game = s.game.AddComponent<MazeGame> ();
		s.Wire (game.winEvent, game.loseEvent);
		game.gameContainer = s.board;
		game.countdownMarker = s.timer.transform;
		game.resultPopupTemplate = Popups.ResultPopup;
		game.endImageEffect = s.endEffect;
		game.winSound = s.winSound;
		game.lineWinColor = SceneKit.Palette [2];
		game.LineFailColor = Color.red;
		game.timeLimit = 10;

		GameObject boardGo = SceneKit.Node ("MazeCellBoard", s.board.transform, 0, 0, 900, 900);
		Maze maze = boardGo.AddComponent<Maze> ();
		maze._game = game;
		MazeCellBoard board = boardGo.AddComponent<MazeCellBoard> ();
		board.maze = maze;
		GridLayoutGroup grid = SceneKit.Add<GridLayoutGroup> ("MazeCells", boardGo.transform, 0, 0, 900, 900);
		grid.cellSize = new Vector2 (150, 150);
		// Reads maze.width as it stands right after AddComponent; at 150 pixels a cell, six cells
		// fit across the 900-wide board.
		grid.constraintCount = maze.width;
		board.cellContainer = grid.transform;
		board.cellTemplate = MazeCellTemplate ();
		board.goalReachSound = SceneKit.Speaker ("GoalSound", boardGo.transform);
		board.lineDrawer = SceneKit.Node ("MazeLine", boardGo.transform).AddComponent<SwipeEffect> ();
		board.lineDrawer.lineMaterial = new Material ();
		board.lineDrawer.ShouldUseNewDraw = true;
		board.lineDrawer.circle = SceneKit.Picture (boardGo.transform, "MazeFinger", "Finger circle").gameObject;
		board.lineDrawer.circle.SetActive (false);
		// Reaching the target sends Win to the game object, which calls any Win method on its
		// components.
		board.onReachTarget.AddPersistentListener (s.game, "SendMessage", "Win");
		game._board = board;

		MazeTutorial tutorial = s.tutorial.AddComponent<MazeTutorial> ();
		// The Animator is added without a controller here.
		tutorial.anim = s.tutorial.AddComponent<Animator> ();
		// The three demo lines trace a path: across at the upper left, down the centre, and across
		// at the lower right.
		tutorial.line1 = SceneKit.Add<Image> ("DemoLine1", s.tutorial.transform, -150, 150, 300, 20).gameObject;
		tutorial.line2 = SceneKit.Add<Image> ("DemoLine2", s.tutorial.transform, 0, 0, 20, 300).gameObject;
		tutorial.line3 = SceneKit.Add<Image> ("DemoLine3", s.tutorial.transform, 150, -150, 300, 20).gameObject;
		tutorial.green = SceneKit.Palette [2];
		tutorial.gold = Color.yellow;
	}

	static MazeCell MazeCellTemplate ()
	{
		// The maze cell prefab, 150 square, with four walls and four hidden path stubs.
		GameObject go = SceneKit.Node ("MazeCell", SceneKit.Prefabs, 0, 0, 150, 150);
		go.AddComponent<Image> ();
		MazeCell cell = go.AddComponent<MazeCell> ();
		Transform t = go.transform;
		// Each wall is 10 thick and centred 70 from the middle, so it covers 65 to 75 on its side.
		cell.leftWall = Wall (t, "LeftWall", -70, 0, 10, 150);
		cell.topWall = Wall (t, "TopWall", 0, 70, 150, 10);
		cell.rightWall = Wall (t, "RightWall", 70, 0, 10, 150);
		cell.bottomWall = Wall (t, "BottomWall", 0, -70, 150, 10);
		// Each path stub is 80 long and centred 40 out, so it runs from the cell's centre 80
		// toward its side.
		cell.left = Path (t, "PathLeft", -40, 0, 80, 20);
		cell.up = Path (t, "PathUp", 0, 40, 20, 80);
		cell.right = Path (t, "PathRight", 40, 0, 80, 20);
		cell.down = Path (t, "PathDown", 0, -40, 20, 80);
		// Default and traversed cells share one sprite.
		cell.defaultSprite = cell.traversedSprite = SceneKit.Art ("Maze cell");
		cell.targetSprite = SceneKit.Art ("Maze target");
		cell.startingSprite = SceneKit.Art ("Maze start");

		Image signalImage = SceneKit.Add<Image> ("Signal", t, 0, 0, 60, 60);
		MazeSignal signal = signalImage.gameObject.AddComponent<MazeSignal> ();
		signal._cell = cell;
		signal.green = SceneKit.Palette [2];
		signal.red = Color.red;
		SceneKit.Picture (signalImage.transform, "SignalCross", "Cross", 0, 0, 50, 50).gameObject.SetActive (false);
		// PointerEnter on the signal calls onPointerEnter, so a finger passing over the cell
		// reaches it.
		SceneKit.OnPointer (signalImage.gameObject, EventTriggerType.PointerEnter, signal, "onPointerEnter");

		Image pattern = SceneKit.Add<Image> ("CellPattern", t, 0, 0, 80, 80);
		pattern.enabled = false;
		pattern.raycastTarget = false;
		MazeCellAccessibility accessibility = pattern.gameObject.AddComponent<MazeCellAccessibility> ();
		// The target pattern is entry 0 and the start pattern is entry 1.
		accessibility.spriteList = new System.Collections.Generic.List<Sprite> { SceneKit.Art ("Target pattern"), SceneKit.Art ("Start pattern") };
		accessibility.targetSize = accessibility.startSize = new Vector2 (80, 80);
		return cell;
	}

	static GameObject Wall (Transform parent, string name, float x, float y, float w, float h)
	{
		Image wall = SceneKit.Add<Image> (name, parent, x, y, w, h);
		wall.color = Color.black;
		wall.raycastTarget = false;
		return wall.gameObject;
	}

	static GameObject Path (Transform parent, string name, float x, float y, float w, float h)
	{
		Image path = SceneKit.Add<Image> (name, parent, x, y, w, h);
		path.raycastTarget = false;
		path.gameObject.tag = "MazeLines";
		path.gameObject.SetActive (false);
		return path.gameObject;
	}

	static void Prisoners (Minigames.Slot s)
	{
		PrisonerGameManager game = s.game.AddComponent<PrisonerGameManager> ();
		s.Wire (game.WinEvent, game.LoseEvent);
		game.gameContainer = s.board;
		game.countdownMarker = s.timer.gameObject;
		game.resultPopupTemplate = Popups.ResultPopup;
		game.startButton = s.startButton.gameObject;
		game.endImageEffect = s.endEffect;
		game.win = s.winSound;
		game.lose = SceneKit.Speaker ("LoseSound", s.game.transform);
		game.timeAllowed = 20;
		game.normalMoves = new int[] { 3, 4, 5 };
		game.expertMoves = new int[] { 4, 5, 6 };
		game.tweenType = LeanTweenType.linear;
		// The yard is 1000 by 1400, like the board, and holds the points, borders and jails.
		game.parent = SceneKit.Node ("Yard", s.board.transform, 0, 0, 1000, 1400);
		Transform yard = game.parent.transform;
		game.flash = SceneKit.Picture (s.board.transform, "Flash", "Flash", 0, 0, 1000, 1400).gameObject;
		game.flash.GetComponent<Image> ().raycastTarget = false;
		game.flash.SetActive (false);
		// Rows of seven points. The up and down rows run across at y ±450 with 60 between points,
		// the side rows run vertically at x ±350, and the centre row runs diagonally in steps of
		// 30.
		game.upPoints = Points (yard, "Up", 0, 450, 60, 0);
		game.DownPoints = Points (yard, "Down", 0, -450, 60, 0);
		game.LeftPoints = Points (yard, "Left", -350, 0, 0, 60);
		game.RightPoints = Points (yard, "Right", 350, 0, 0, 60);
		game.CentrePoints = Points (yard, "Middle", 0, 0, 30, 30);
		// The borders sit at y ±690 and x ±490 and are 20 thick, so they cover the yard's outer
		// edges from 680 to 700 and from 480 to 500.
		foreach (string side in new[] { "Top", "Bottom" })
			SceneKit.Collider (SceneKit.Node ("Border", yard, 0, side == "Top" ? 690 : -690, 1000, 20), true);
		foreach (string side in new[] { "Left", "Right" })
			SceneKit.Collider (SceneKit.Node ("Border", yard, side == "Left" ? -490 : 490, 0, 20, 1400), true);

		game.redJailColor = Color.red;
		game.greenJailColor = SceneKit.Palette [2];
		game.blueJailColor = Color.blue;
		game.yellowJailColor = Color.yellow;
		game.GreyColor = Color.gray;
		// The out arguments fill the game's pattern and mutation fields for each jail; the jails
		// are 250 square, in the four corners at x ±350 and y ±550.
		game.redJail = Jail (yard, "JailRed", -350, 550, out game.redPattern, out game.redMutation);
		game.blueJail = Jail (yard, "JailBlue", 350, 550, out game.bluePattern, out game.blueMutation);
		game.greenJail = Jail (yard, "JailGreen", 350, -550, out game.greenPattern, out game.greenMutation);
		game.yellowJail = Jail (yard, "JailYellow", -350, -550, out game.yellowPattern, out game.yellowMutation);
		game.glowEffects = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			game.glowEffects [i] = SceneKit.Picture (s.board.transform, "Glow" + i, "Glow", 0, 0, 10, 10).gameObject;
			game.glowEffects [i].SetActive (false);
		}
		game.prisoner = PrisonerTemplate (game);

		DropInCellTutorial tutorial = s.tutorial.AddComponent<DropInCellTutorial> ();
		// The demo prisoners start at x -100, 0 and 100, the same places as the start nodes below.
		tutorial.RedCircle = DemoPrisoner (s.tutorial.transform, "DemoRed", Color.red, -100);
		tutorial.greenCircle = DemoPrisoner (s.tutorial.transform, "DemoGreen", SceneKit.Palette [2], 0);
		tutorial.yellowCircle = DemoPrisoner (s.tutorial.transform, "DemoYellow", Color.yellow, 100);
		tutorial.RedCell = (RectTransform)SceneKit.Add<Image> ("DemoJailRed", s.tutorial.transform, -350, 550, 250, 250).transform;
		tutorial.blueCell = (RectTransform)SceneKit.Add<Image> ("DemoJailBlue", s.tutorial.transform, 350, 550, 250, 250).transform;
		tutorial.greenCell = (RectTransform)SceneKit.Add<Image> ("DemoJailGreen", s.tutorial.transform, 350, -550, 250, 250).transform;
		tutorial.yellowCell = (RectTransform)SceneKit.Add<Image> ("DemoJailYellow", s.tutorial.transform, -350, -550, 250, 250).transform;
		tutorial.glowEffects = new GameObject[] { SceneKit.Picture (s.tutorial.transform, "DemoGlow", "Glow", 0, 0, 10, 10).gameObject };
		tutorial.greenPos = SceneKit.Node ("DemoGreenStart", s.tutorial.transform, 0, 0).transform;
		tutorial.redPos = SceneKit.Node ("DemoRedStart", s.tutorial.transform, -100, 0).transform;
		tutorial.yelloPos = SceneKit.Node ("DemoYellowStart", s.tutorial.transform, 100, 0).transform;
		tutorial.animationPanel = SceneKit.Node ("DemoAnimation", s.tutorial.transform);
		tutorial.unactiveColours = new Color[] { Color.gray, Color.gray, Color.gray, Color.gray };
		tutorial.red = Color.red;
		tutorial.green = SceneKit.Palette [2];
		tutorial.yellow = Color.yellow;
		tutorial.blue = Color.blue;
	}

	static RectTransform[] Points (Transform parent, string name, float x, float y, float dx, float dy)
	{
		RectTransform[] points = new RectTransform[7];
		for (int i = 0; i < 7; i++)
			points [i] = (RectTransform)SceneKit.Node (name + "Point" + i, parent, x + dx * (i - 3), y + dy * (i - 3), 10, 10).transform;
		return points;
	}

	static RectTransform Jail (Transform parent, string name, float x, float y, out Image pattern, out GameObject mutation)
	{
		Image jail = SceneKit.Add<Image> (name, parent, x, y, 250, 250);
		SceneKit.Collider (jail.gameObject, true);
		// The overlay's Image and the hidden mutation picture are returned through the out
		// parameters.
		pattern = SceneKit.Overlay (jail.transform, name + " pattern").GetComponent<Image> ();
		mutation = SceneKit.Picture (jail.transform, name + "Mutation", "Mutated jail", 0, 0, 250, 250).gameObject;
		mutation.GetComponent<Image> ().raycastTarget = false;
		mutation.SetActive (false);
		return jail.rectTransform;
	}

	static GameObject PrisonerTemplate (PrisonerGameManager game)
	{
		GameObject go = SceneKit.Node ("Prisoner", SceneKit.Prefabs, 0, 0, 100, 100);
		go.AddComponent<Image> ();
		PrisonerLogic logic = go.AddComponent<PrisonerLogic> ();
		logic.rt = (RectTransform)go.transform;
		// The pick and drop sounds sit on the prefab itself.
		logic.onDrag = SceneKit.Speaker ("PickSound", go.transform);
		logic.onDropCell = SceneKit.Speaker ("DropSound", go.transform);
		logic.red = Color.red;
		logic.green = SceneKit.Palette [2];
		logic.blue = Color.blue;
		logic.yellow = Color.yellow;
		logic.unactiveColors = new Color[] { Color.gray, Color.gray, Color.gray, Color.gray };
		logic.minSpeed = 1;
		logic.maxSpeed = 2;
		SceneKit.Collider (go, false, true);
		// Drag and EndDrag call DragPrisoner and DropPrisoner.
		SceneKit.OnPointer (go, EventTriggerType.Drag, logic, "DragPrisoner");
		SceneKit.OnPointer (go, EventTriggerType.EndDrag, logic, "DropPrisoner");
		Image pattern = SceneKit.Add<Image> ("Pattern", go.transform, 0, 0, 60, 60);
		pattern.raycastTarget = false;
		PrisionerAccessibility accessibility = pattern.gameObject.AddComponent<PrisionerAccessibility> ();
		// Four pattern sprites with the "Prisoner pattern " prefix.
		accessibility.spriteList = new System.Collections.Generic.List<Sprite> (SceneKit.Arts ("Prisoner pattern ", 4));
		return go;
	}

	static RectTransform DemoPrisoner (Transform parent, string name, Color colour, float x)
	{
		Image prisoner = SceneKit.Add<Image> (name, parent, x, 0, 100, 100);
		prisoner.color = colour;
		// The shadow is shown; the glow starts hidden.
		SceneKit.Picture (prisoner.transform, "Shadow", "Shadow", 0, 0, 100, 100);
		SceneKit.Picture (prisoner.transform, "Glow", "Glow", 0, 0, 120, 120).gameObject.SetActive (false);
		return prisoner.rectTransform;
	}

	static void Match (Minigames.Slot s)
	{
		OnOffGame game = s.game.AddComponent<OnOffGame> ();
		s.Wire (game.WinEvent, game.LoseEvent);
		game.gameContainer = s.board;
		game.resultPopupTemplate = Popups.ResultPopup;
		game.turnTime = 10;
		game.countdownMarker = s.timer.transform;
		game.startButton = s.startButton.gameObject;
		game.turnSucessSound = SceneKit.Speaker ("TurnSound", s.game.transform);
		game.endImageEffect = s.endEffect;
		game.winSound = s.winSound;
		game.TextHandler = SceneKit.Label (s.board.transform, "Instruction", "", 0, 200);
		game.tapGood = SceneKit.Palette [2];
		game.tapBad = Color.red;
		game.normalColor = Color.white;
		// REPAIR is the Yes button at x -250 and DAMAGE the No button at 250, both at y -300, like
		// the demo buttons.
		game.YesButton = MatchButton (s.board.transform, game, "YesButton", "REPAIR", OnOffGame.buttonId.Yes, -250);
		game.NoButton = MatchButton (s.board.transform, game, "NoButton", "DAMAGE", OnOffGame.buttonId.No, 250);
		s.game.AddComponent<ScoreBoardOnOff> ().scoreboard = Minigames.Scoreboard (s.board.transform, false);

		OnOffTutorial tutorial = s.tutorial.AddComponent<OnOffTutorial> ();
		tutorial.TextHandler = SceneKit.Label (s.tutorial.transform, "DemoInstruction", "", 0, 200);
		tutorial.yesButton = (RectTransform)SceneKit.Picture (s.tutorial.transform, "DemoYes", "Repair button", -250, -300, 400, 200).transform;
		tutorial.NoButton = (RectTransform)SceneKit.Picture (s.tutorial.transform, "DemoNo", "Damage button", 250, -300, 400, 200).transform;
		tutorial.tapGood = SceneKit.Palette [2];
		tutorial.tapBad = Color.red;
		// normalColor and buttonNormal both take white.
		tutorial.normalColor = tutorial.buttonNormal = Color.white;
		tutorial.buttonTint = Color.gray;
		RectTransform hand, rest;
		ActionGamesHand (s.tutorial.transform, out hand, out rest);
		tutorial.hand = hand;
		tutorial.dummytarget = rest;
		tutorial.handTarget = new Vector3 (0.8f, 0.8f, 1);
	}

	static RectTransform MatchButton (Transform parent, OnOffGame game, string name, string label, OnOffGame.buttonId id, float x)
	{
		// The button has no target of its own; the OnOffButton added below carries the game and
		// the id to onTap.
		Button button = SceneKit.Button (parent, name, label, null, null, null, x, -300, 400, 200);
		OnOffButton onOff = button.gameObject.AddComponent<OnOffButton> ();
		onOff.game = game;
		onOff.myId = id;
		button.onClick.AddPersistentListener (onOff, "onTap");
		return (RectTransform)button.transform;
	}
}
