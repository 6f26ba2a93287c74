/*
 * Builds five minigames at runtime, each in a slot from Minigames.CreateSlot. Every builder adds
 * the game component to the slot's game object and hooks its win and lose events through Wire. It
 * fills the game's fields with the slot's board, timer, start button, end effect and sounds, and
 * lays out its pieces as SceneKit nodes on the board. It then adds the matching tutorial component
 * to the slot's tutorial object and gives it its own demo pieces. Pieces the games spawn
 * repeatedly are built once as templates under SceneKit.Prefabs and handed over by reference.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// The minigames STACKS, TRAIN, CONNECT DOTS, GUITAR and STICKS, each with its tutorial demo.
/// </summary>
public static class ActionGames
{
	public static void Build (PlayerActions actions)
	{
		// Each slot gets its id and name here; the builder it is passed to then fills that slot.
		Stacks (Minigames.CreateSlot (actions, 1, "Stacks"));
		Train (Minigames.CreateSlot (actions, 4, "Train"));
		ConnectDots (Minigames.CreateSlot (actions, 5, "ConnectDots"));
		Guitar (Minigames.CreateSlot (actions, 6, "Guitar"));
		Sticks (Minigames.CreateSlot (actions, 12, "Sticks"));
	}

	/// <summary>
	/// Index order matters: button i, the PressColour argument i, the Red, Green and Yellow fields
	/// and the pad sprites all follow it.
	/// </summary>
	static readonly string[] stackColours = { "Red", "Green", "Yellow" };

	static void Stacks (Minigames.Slot s)
	{
		StackColorGame game = s.game.AddComponent<StackColorGame> ();
		s.Wire (game.WinEvent, game.LoseEvent);
		game.gameContainer = s.board;
		game.resultPopupTemplate = Popups.ResultPopup;
		game.countdownMarker = s.timer.transform;
		game.endImageEffect = s.endEffect;
		game.winSound = s.winSound;
		game.startButton = s.startButton.gameObject;
		game.turnSucessSound = SceneKit.Speaker ("TurnSound", s.game.transform);
		game.turnTime = 15;
		// The game gets a template pad under SceneKit.Prefabs, not one placed on the board.
		game._stackPadRefrence = StackPadTemplate ();
		game.StackParent = SceneKit.Node ("StackParent", s.board.transform, 0, 700, 300, 150).transform;
		SceneKit.Collider (SceneKit.Add<Image> ("StackLine", s.board.transform, 0, -300, 500, 20).gameObject, false);
		RectTransform[] buttons = new RectTransform[3];
		for (int i = 0; i < 3; i++) {
			// Button i calls PressColour on the game with i; x = -320 + 320i puts the three at
			// -320, 0 and 320, each 280 wide.
			Button button = SceneKit.Button (s.board.transform, stackColours [i] + "Button", stackColours [i].ToUpper (), game, "PressColour", i, -320 + 320 * i, -550, 280, 150);
			// The palette index is remapped per button: Red takes 0, Green 2 (the green also used
			// by the tutorial) and Yellow 1.
			button.GetComponent<Image> ().color = SceneKit.Palette [new int[] { 0, 2, 1 } [i]];
			// The buttons are built switched off, so taps do nothing until something makes them
			// interactable.
			button.interactable = false;
			SceneKit.Overlay (button.transform, stackColours [i] + " pattern");
			buttons [i] = (RectTransform)button.transform;
		}
		game.RedButton = buttons [0];
		game.GreenButton = buttons [1];
		game.YellowButton = buttons [2];
		game.currentId = StackColorGame.buttonId.blank;

		StackGameTutorial tutorial = s.tutorial.AddComponent<StackGameTutorial> ();
		// The demo stack starts at height 500, 200 below the game's, above its own line at -300.
		tutorial.StackParent = SceneKit.Node ("TutorialStackParent", s.tutorial.transform, 0, 500, 300, 150).transform;
		SceneKit.Collider (SceneKit.Add<Image> ("TutorialStackLine", s.tutorial.transform, 0, -300, 500, 20).gameObject, false);
		tutorial._stackPadRefrence = StackPadTutorialTemplate ();
		tutorial.RedButton = (RectTransform)SceneKit.Picture (s.tutorial.transform, "DemoRed", "Red button", -320, -550, 280, 150).transform;
		tutorial.GreenButton = (RectTransform)SceneKit.Picture (s.tutorial.transform, "DemoGreen", "Green button", 0, -550, 280, 150).transform;
		tutorial.YellowButton = (RectTransform)SceneKit.Picture (s.tutorial.transform, "DemoYellow", "Yellow button", 320, -550, 280, 150).transform;
		tutorial.buttonRed = tutorial.buttonTintRed = Color.red;
		tutorial.buttonGreen = tutorial.buttonTintGreen = SceneKit.Palette [2];
		tutorial.buttonYellow = tutorial.buttonTintYellow = Color.yellow;
		// The hand and its rest node share one start position; the rest node fills dummytarget.
		Hand (s.tutorial.transform, out tutorial.hand, out tutorial.dummytarget);
		tutorial.handTarget = new Vector3 (0.8f, 0.8f, 1);
	}

	static Sprite[] StackSprites ()
	{
		return new Sprite[] { SceneKit.Art ("Red pad"), SceneKit.Art ("Green pad"), SceneKit.Art ("Yellow pad") };
	}

	/// <summary>A falling pad: it drops onto the line or onto the pad below it.</summary>
	static GameObject FallingPad (string name, string tag)
	{
		// Pads are built under SceneKit.Prefabs as templates, 300 by 150, the size of the stack
		// parent.
		GameObject go = SceneKit.Node (name, SceneKit.Prefabs, 0, 0, 300, 150);
		go.tag = tag;
		go.AddComponent<Image> ();
		SceneKit.Collider (go, false);
		// A gravity scale of 1 lets 2D physics pull the pad down at the project's normal gravity.
		go.AddComponent<Rigidbody2D> ().gravityScale = 1;
		SceneKit.ColourPattern (go.transform, 3, true);
		return go;
	}

	static StackPad StackPadTemplate ()
	{
		// Both templates share one shape and differ only in name, tag and the component added.
		GameObject go = FallingPad ("StackPad", "StackPad");
		StackPad pad = go.AddComponent<StackPad> ();
		pad.colorImage = go.GetComponent<Image> ();
		// Sprites follow stackColours order: red, green, yellow.
		pad.AvailableColors = StackSprites ();
		return pad;
	}

	static StackPadTutorial StackPadTutorialTemplate ()
	{
		GameObject go = FallingPad ("StackPadTutorial", "StackPadTutorial");
		StackPadTutorial pad = go.AddComponent<StackPadTutorial> ();
		pad.colorImage = go.GetComponent<Image> ();
		pad.AvailableColors = StackSprites ();
		return pad;
	}

	static void Hand (Transform parent, out RectTransform hand, out RectTransform rest)
	{
		hand = (RectTransform)SceneKit.Picture (parent, "Hand", "Hand", 0, -750).transform;
		// Turning raycastTarget off lets touches pass through the hand image to whatever lies
		// under it.
		hand.GetComponent<Image> ().raycastTarget = false;
		rest = (RectTransform)SceneKit.Node ("HandRest", parent, 0, -750).transform;
	}

	static void Train (Minigames.Slot s)
	{
		TrainGame game = s.game.AddComponent<TrainGame> ();
		s.Wire (game.WinEvent, game.LoseEvent);
		game.gameContainer = s.board;
		game.spaceTimer = s.timer.transform;
		game.maxTime = 15;
		game.endImageEffect = s.endEffect;
		game.resultPopupTemplate = Popups.ResultPopup;
		game.startButton = s.startButton.gameObject;
		game.scoredSfx = SceneKit.Speaker ("ScoredSound", s.game.transform);
		game.win = s.winSound;
		game.lose = SceneKit.Speaker ("LoseSound", s.game.transform);

		// The train starts at x -700, on the left of the board, with moveSpeed -400 and five
		// segments.
		game.train = SceneKit.Node ("Train", s.board.transform, -700, 0, 100, 300).AddComponent<BoxTrain> ();
		game.mainGameColliderRef = SceneKit.Collider (game.train.gameObject, true, true);
		game.train.moveSpeed = -400;
		game.train.trainLength = 5;
		// The four colours and the four type strings are paired by index.
		game.train.colorArray = new Color[] { SceneKit.Palette [0], SceneKit.Palette [1], SceneKit.Palette [2], SceneKit.Palette [3] };
		game.train.stringArray = new string[] { "type1", "type2", "type3", "type4" };
		game.train.segmentReference = TrainSegmentTemplate ();

		// The target square sits 450 above the track, 250 square, with a four-way colour pattern.
		game.targetSquare = SceneKit.Add<Image> ("TargetSquare", s.board.transform, 0, 450, 250, 250).gameObject;
		SceneKit.ColourPattern (game.targetSquare.transform, 4, true);
		game.line = Line (s.board.transform, "TrainLine");
		game.trainMasks = SceneKit.Node ("TrainMasks", s.board.transform);
		// Masks 200 wide at x ±600 cover both ends of the track and ignore raycasts, so touches
		// reach the segments beneath.
		SceneKit.Add<Image> ("LeftMask", game.trainMasks.transform, -600, 0, 200, 300).raycastTarget = false;
		SceneKit.Add<Image> ("RightMask", game.trainMasks.transform, 600, 0, 200, 300).raycastTarget = false;

		TrainScoreboardController scoring = s.game.AddComponent<TrainScoreboardController> ();
		scoring.scoreboard = Minigames.Scoreboard (s.board.transform, false);

		// The demo train runs below the game's, so that neither touches the other's recycling zone.
		GameObject demo = SceneKit.Node ("TutorialTrain", s.tutorial.transform, -700, -400, 100, 300);
		TrainTutorial tutorial = demo.AddComponent<TrainTutorial> ();
		tutorial.mainGameColliderRef = game.mainGameColliderRef;
		// The chained assignment gives game and demo the same collider reference, and each holds
		// both colliders.
		tutorial.tutorialColliderRef = game.tutorialColliderRef = SceneKit.Collider (demo, true, true);
		tutorial.colorArray = game.train.colorArray;
		tutorial.trainImages = new GameObject[4];
		tutorial.trainHands = new Image[4];
		for (int i = 0; i < 4; i++) {
			// Squares sit 340 apart from x 100 inside the demo train: 100, 440, 780 and 1120, each
			// in the colour of its index.
			Image square = SceneKit.Add<Image> ("DemoSquare" + i, demo.transform, 100 + 340 * i, 0, 300, 300);
			square.color = tutorial.colorArray [i];
			SceneKit.Collider (square.gameObject, false);
			SceneKit.ColourPattern (square.transform, 4);
			tutorial.trainImages [i] = square.gameObject;
			// Each demo hand sits 220 above the centre of its square.
			tutorial.trainHands [i] = SceneKit.Picture (square.transform, "DemoHand", "Hand", 0, 220);
		}
		tutorial.target = SceneKit.Add<Image> ("DemoTarget", s.tutorial.transform, 0, 0, 250, 250);
		tutorial.targetPattern = SceneKit.ColourPattern (tutorial.target.transform, 4).GetComponent<Image> ();
		tutorial.masks = SceneKit.Node ("DemoMasks", s.tutorial.transform);
		tutorial.fullAlpha = Color.white;
		tutorial.noAlpha = new Color (1, 1, 1, 0);
		// The demo moves at the game train's speed of -400.
		tutorial.xTransSpeed = -400;
		tutorial.waitTime = 2;
		tutorial.squareCount = 1;
		tutorial.t = LeanTweenType.linear;
	}

	static GameObject TrainSegmentTemplate ()
	{
		GameObject go = SceneKit.Node ("TrainSegment", SceneKit.Prefabs, 0, 0, 300, 300);
		go.AddComponent<Image> ();
		go.AddComponent<EventTrigger> ();
		SceneKit.Collider (go, false);
		TrainSegment segment = go.AddComponent<TrainSegment> ();
		segment.pattern = SceneKit.ColourPattern (go.transform, 4, true).GetComponent<Image> ();
		return go;
	}

	static LineMaker Line (Transform parent, string name)
	{
		LineMaker line = SceneKit.Node (name, parent).AddComponent<LineMaker> ();
		line.lineMaterial = new Material ();
		return line;
	}

	static void ConnectDots (Minigames.Slot s)
	{
		CablePlugGame game = s.game.AddComponent<CablePlugGame> ();
		s.Wire (game.WinEvent, game.LoseEvent);
		game.gameContainer = s.board;
		game.resultPopupTemplate = Popups.ResultPopup;
		game.turnTime = 10;
		game.expertDiffrence = 2;
		game.countdownMarker = s.timer.transform;
		game.startButton = s.startButton.gameObject;
		game.turnSucessSound = SceneKit.Speaker ("TurnSound", s.game.transform);
		game.endImageEffect = s.endEffect;
		game.winSound = s.winSound;
		game.line = Line (s.board.transform, "CableLine");
		// Each difficulty holds one layout: 4 plugs for Easy, then 5, 6 and 7 for Hardest.
		game.EasyPads = new GameObject[] { PlugLayout (game, s.board.transform, 4) };
		game.MediumPads = new GameObject[] { PlugLayout (game, s.board.transform, 5) };
		game.HardPads = new GameObject[] { PlugLayout (game, s.board.transform, 6) };
		game.HardestPads = new GameObject[] { PlugLayout (game, s.board.transform, 7) };
		game.score = s.game.AddComponent<ScoreBoardCable> ();
		game.score.scoreboard = Minigames.Scoreboard (s.board.transform, true);

		// The obstacle is a 60 by 300 bar whose start and end nodes lie at x -250 and 250 on the
		// board; pointer entry on it calls pointerEnter on its WallMovement.
		Image wall = SceneKit.Add<Image> ("Obstacle", s.board.transform, -250, 0, 60, 300);
		WallMovement movement = wall.gameObject.AddComponent<WallMovement> ();
		movement._game = game;
		movement.startPoint = SceneKit.Node ("ObstacleStart", s.board.transform, -250, 0).transform;
		movement.endPoint = SceneKit.Node ("ObstacleEnd", s.board.transform, 250, 0).transform;
		SceneKit.OnPointer (wall.gameObject, EventTriggerType.PointerEnter, movement, "pointerEnter");
		// ObstacleLinker on the board gets a reference to the same bar.
		s.board.AddComponent<ObstacleLinker> ()._Obstacle = wall.gameObject;

		PluginTutorial tutorial = s.tutorial.AddComponent<PluginTutorial> ();
		RectTransform[] circles = new RectTransform[4];
		string[] names = { "Red", "Yellow", "Blue", "Green" };
		for (int i = 0; i < 4; i++) {
			// x = -300 + 200i gives -300, -100, 100 and 300, and y alternates 200 and 50 by
			// parity.
			Image circle = SceneKit.Add<Image> ("Demo" + names [i], s.tutorial.transform, -300 + 200 * i, 200 - 150 * (i % 2), 120, 120);
			// Palette indices by circle: Red 0, Yellow 1, Blue 3, Green 2.
			circle.color = SceneKit.Palette [new int[] { 0, 1, 3, 2 } [i]];
			// Each circle's ring starts hidden.
			SceneKit.Picture (circle.transform, "Circle", "Circle", 0, 0, 140, 140).gameObject.SetActive (false);
			circles [i] = circle.rectTransform;
		}
		tutorial.RedCircle = circles [0];
		tutorial.yellowCircle = circles [1];
		tutorial.blueCircle = circles [2];
		tutorial.greenCircle = circles [3];
		RectTransform rest;
		Hand (s.tutorial.transform, out tutorial.hand, out rest);
		tutorial.DummyHand = rest;
		tutorial.lineMaker = Line (s.tutorial.transform, "DemoLine");
		// The demo line is flagged as tutorial and given the demo hand.
		tutorial.lineMaker.Istutorial = true;
		tutorial.lineMaker.hand = tutorial.hand;
		tutorial.score = new GameObject[4];
		for (int i = 0; i < 4; i++)
			tutorial.score [i] = SceneKit.Picture (s.tutorial.transform, "DemoScore" + i, "Score light", -150 + 100 * i, 500, 60, 60).gameObject;
		Minigames.AlienPanelsFor (tutorial.lineMaker);
	}

	/// <summary>N plugs on a circle, numbered 0..N-1 and coloured by number; the layout sends
	/// Reinitialize to its plugs when it is switched on.</summary>
	static GameObject PlugLayout (CablePlugGame game, Transform parent, int count)
	{
		GameObject layout = SceneKit.Node ("Plugs" + count, parent, 0, 0, 1000, 1000);
		SendMessageOnEvent register = layout.AddComponent<SendMessageOnEvent> ();
		register.broadcast = true;
		register.message = "Reinitialize";
		for (int i = 0; i < count; i++) {
			// The angle steps by a full turn divided by count; sine for x and cosine for y put
			// plug 0 at the top and the rest clockwise, so four plugs sit at (0,380), (380,0),
			// (0,-380) and (-380,0).
			float angle = 2 * Mathf.PI * i / count;
			Image plug = SceneKit.Add<Image> ("Plug" + i, layout.transform, 380 * Mathf.Sin (angle), 380 * Mathf.Cos (angle), 120, 120);
			// Palette[i] runs up to index 6 for the seven-plug layout, so the palette needs at
			// least seven colours.
			plug.color = SceneKit.Palette [i];
			// The ring ignores raycasts so a touch on it lands on the plug below.
			SceneKit.Picture (plug.transform, "Circle", "Circle", 0, 0, 140, 140).raycastTarget = false;
			SceneKit.Overlay (plug.transform, "Plug pattern " + i);
			plug.gameObject.AddComponent<EventTrigger> ();
			PlugsPad pad = plug.gameObject.AddComponent<PlugsPad> ();
			pad.game = game;
			// MyID is the plug's number, the same i that set its place and colour.
			pad.MyID = i;
		}
		layout.SetActive (false);
		return layout;
	}

	static void Guitar (Minigames.Slot s)
	{
		GuitarGame game = s.game.AddComponent<GuitarGame> ();
		s.Wire (game.WinEvent, game.LoseEvent);
		game.gameContainer = s.board;
		game.resultPopupTemplate = Popups.ResultPopup;
		game.turnTime = 8;
		game.countdownMarker = s.timer.transform;
		game.endImageEffect = s.endEffect;
		game.winSound = s.winSound;
		game.startButton = s.startButton.gameObject;
		game.bufferDiffrence = 20;

		// The strings sit where local and world heights agree, since the pads compare their
		// world height with the limits' local one.
		Transform strings = SceneKit.Node ("Strings", s.board.transform, 0, -Screen.height / 2, 1000, 800).transform;
		// The limits sit at ±330, the same heights as the two 100-high collider zones.
		RectTransform upLimit = (RectTransform)SceneKit.Node ("UpLimit", strings, 0, 330).transform;
		RectTransform downLimit = (RectTransform)SceneKit.Node ("DownLimit", strings, 0, -330).transform;
		SceneKit.Collider (SceneKit.Add<Image> ("UpZone", strings, 0, 330, 1000, 100).gameObject, false);
		SceneKit.Collider (SceneKit.Add<Image> ("DownZone", strings, 0, -330, 1000, 100).gameObject, false);
		game.butonPads = new RectTransform[5];
		for (int i = 0; i < 5; i++) {
			// Five columns 200 apart at x = -400, -200, 0, 200 and 400; string, pad and column
			// node share each x.
			float x = -400 + 200 * i;
			Image chord = SceneKit.Picture (strings, "String" + i, "Plain string", x, 0, 20, 600);
			chord.raycastTarget = false;
			Image button = SceneKit.Add<Image> ("GuitarPad" + i, strings, x, 0, 120, 120);
			GuitarPad pad = button.gameObject.AddComponent<GuitarPad> ();
			pad.game = game;
			pad.buttonSprite = button;
			pad._text = SceneKit.Label (button.transform, "Number", "", 0, 0, 120, 120);
			pad.target = (RectTransform)SceneKit.Node ("Column" + i, strings, x, 0).transform;
			pad.upLimit = upLimit;
			pad.downLimit = downLimit;
			pad.origGuitarChord = chord;
			pad.upGuitarChord = SceneKit.Art ("Up string");
			pad.DownGuitarChord = SceneKit.Art ("Down string");
			pad.plainGuitarChord = SceneKit.Art ("Plain string");
			pad.arrowUp = SceneKit.Label (button.transform, "ArrowUp", "UP", 0, 90, 120, 60).gameObject;
			pad.arrowDown = SceneKit.Label (button.transform, "ArrowDown", "DOWN", 0, -90, 120, 60).gameObject;
			pad.splashEffect = SceneKit.Picture (button.transform, "Splash", "Splash", 0, 0, 140, 140).gameObject;
			pad.splashEffect.GetComponent<Image> ().raycastTarget = false;
			// The splash starts hidden and ignores raycasts so it never blocks the pad.
			pad.splashEffect.SetActive (false);
			pad.sound = SceneKit.Speaker ("PadSound", button.transform);
			pad.normalColor = Color.white;
			pad.tapGoodColor = SceneKit.Palette [2];
			pad.tapBadColor = Color.red;
			pad.tapReachedColor = Color.cyan;
			// Orange, distinct from the bad-tap red.
			pad.tapDragBadColor = new Color (1f, 0.5f, 0f, 1f);
			SceneKit.Collider (button.gameObject, true, true);
			// The three pointer events are bound to pad methods by name: press, drag and release.
			SceneKit.OnPointer (button.gameObject, EventTriggerType.PointerDown, pad, "onPadHold");
			SceneKit.OnPointer (button.gameObject, EventTriggerType.Drag, pad, "onDrag");
			SceneKit.OnPointer (button.gameObject, EventTriggerType.PointerUp, pad, "onPadUp");
			game.butonPads [i] = (RectTransform)button.transform;
		}

		GuitarTutorial tutorial = s.tutorial.AddComponent<GuitarTutorial> ();
		RectTransform[] cords = new RectTransform[3];
		RectTransform[] ends = new RectTransform[3];
		for (int i = 0; i < 3; i++) {
			// Each cord sits at the origin of its own column, where the demo resets it.
			Transform column = SceneKit.Node ("DemoColumn" + i, s.tutorial.transform, -200 + 200 * i, 0).transform;
			Image cord = SceneKit.Add<Image> ("DemoCord" + i, column, 0, 0, 120, 120);
			for (int c = 0; c < 5; c++)
				SceneKit.Picture (cord.transform, "Part" + c, c == 2 ? "Arrow" : c == 4 ? "Hand" : "Cord", 0, 0, 60, 60).raycastTarget = false;
			cords [i] = cord.rectTransform;
			// The middle cord's end lies 300 below its column, the outer two 300 above.
			ends [i] = (RectTransform)SceneKit.Node ("DemoCordEnd" + i, column, 0, i == 1 ? -300 : 300).transform;
		}
		tutorial.cord1 = cords [0];
		tutorial.cord2 = cords [1];
		tutorial.cord3 = cords [2];
		tutorial.cord1End = ends [0];
		tutorial.cord2End = ends [1];
		tutorial.cord3End = ends [2];
		tutorial.hand = SceneKit.Picture (s.tutorial.transform, "Hand", "Hand", 0, -750).gameObject;
		tutorial.green = SceneKit.Palette [2];
		tutorial.normal = Color.white;
	}

	static void Sticks (Minigames.Slot s)
	{
		SticksGame game = s.game.AddComponent<SticksGame> ();
		s.Wire (game.WinEvent, game.LoseEvent);
		s.game.AddComponent<AudioSource> ();
		game.gameContainer = s.board;
		game.spaceTimer = s.timer.transform;
		game.maxTime = 10;
		game.endImageEffect = s.endEffect;
		game.resultPopupTemplate = Popups.ResultPopup;
		game.startButton = s.startButton.gameObject;
		game.scoreSfx = SceneKit.Speaker ("ScoreSound", s.game.transform);
		// Unlike the other games, the win sound here is loaded by name rather than taken from the
		// slot.
		game.winSound = SceneKit.Sound ("Sticks win");
		// Sticks are placed in an 800 square container at the board's centre.
		game.stickContainer = SceneKit.Node ("StickContainer", s.board.transform, 0, 0, 800, 800).transform;
		game.ColorArray = SceneKit.Palette;
		game.altColorOne = Color.white;
		game.altColorTwo = Color.black;
		game.stickPrefab = StickTemplate ();

		StickTutorial tutorial = s.tutorial.AddComponent<StickTutorial> ();
		tutorial.stickPrefabs = new GameObject[3];
		tutorial.stickPrefabsCb = new GameObject[3];
		tutorial.stickPatterns = new GameObject[3];
		// Counting down builds stick 2 first and stick 0 last; later UI siblings draw on top, so
		// stick 0 covers the others.
		for (int i = 2; i >= 0; i--) {
			// Positions step diagonally: stick 0 at (-100,100), 1 at (0,0), 2 at (100,-100); odd
			// sticks are turned 90 degrees.
			Image stick = SceneKit.Add<Image> ("DemoStick" + i, s.tutorial.transform, -100 + 100 * i, 100 - 100 * i, 500, 60);
			stick.color = SceneKit.Palette [i];
			stick.transform.localEulerAngles = new Vector3 (0, 0, i % 2 == 0 ? 0 : 90);
			Image cb = SceneKit.Add<Image> ("DemoStickCb" + i, s.tutorial.transform, -100 + 100 * i, 100 - 100 * i, 500, 60);
			// The colour-blind copies alternate white and black by parity, the same pair as the
			// game's alt colours.
			cb.color = i % 2 == 0 ? Color.white : Color.black;
			tutorial.stickPrefabs [i] = stick.gameObject;
			tutorial.stickPrefabsCb [i] = cb.gameObject;
			tutorial.stickPatterns [i] = SceneKit.ColourPattern (cb.transform, 7).gameObject;
		}
		tutorial.hand = SceneKit.Picture (s.tutorial.transform, "Hand", "Hand", 450, -250);
		tutorial.moveTime = 0.5f;
		tutorial.shrinkTime = 0.2f;
		tutorial.shrinkScale = 0.8f;
	}

	static GameObject StickTemplate ()
	{
		// The template sits under SceneKit.Prefabs at 500 by 60, the size the demo sticks also
		// use.
		GameObject go = SceneKit.Node ("Stick", SceneKit.Prefabs, 0, 0, 500, 60);
		Stick stick = go.AddComponent<Stick> ();
		stick.StickImage = go.AddComponent<Image> ();
		stick.stickButton = go.AddComponent<Button> ();
		stick.stickButton.onClick.AddPersistentListener (stick, "WasClicked");
		// The 250 offsets are half the stick's 500 width; the buffers are 40 each.
		stick.xPosOffset = 250;
		stick.yPosOffset = 250;
		stick.xPosBuffer = 40;
		stick.yPosBuffer = 40;
		SceneKit.ColourPattern (go.transform, 7);
		return go;
	}
}
