/*
 * Builds the panel that holds the sixteen minigame slots, and the parts each slot shares. Build
 * adds the player components and a full-screen hover layer with two light bars to the panel. It
 * then creates one root for each entry of Names, fills slots 3, 7, 9 and 10 through NumberGames,
 * and hands the actions to ActionGames and PuzzleGames for the rest. Each slot builder calls
 * CreateSlot, which reads the root that Build stored in availableGames and the light bars Build
 * kept in static fields. So Build must run before any CreateSlot call. Scoreboard and
 * AlienPanelsFor are helpers for the game and tutorial builders.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// The minigame registry: the PlayerActions panel with its 16 slots in the order of
/// GameNamesOtherLanguage, and the parts every game shares.
/// </summary>
public static class Minigames
{
	/// <summary>
	/// A game's position in this array is its slot index everywhere. Build sizes playedGames and
	/// availableGames by its length, CreateSlot titles a tutorial with Names[index], and the unlock
	/// popup reads entries 8 to 15.
	/// </summary>
	public static readonly string[] Names = { "PULSE", "STACKS", "PATTERNS", "DECS. NUMBERS", "TRAIN", "CONNECT DOTS", "GUITAR", "ODD NUMBERS", "POWER TAP", "ASC. NUMBERS", "EVEN NUMBERS", "COUPLING", "STICKS", "MAZE", "PRISONERS", "MATCH" };

	/// <summary>What one slot holds: the game object the ObjectList switches, its board (the
	/// gameContainer with Fade), the countdown marker, the end effect and the tutorial panel.</summary>
	public class Slot
	{
		/// <summary>
		/// Position in Names and in actions.availableGames; CreateSlot uses it to find root and the
		/// tutorial title.
		/// </summary>
		public int index;
		public GameObject root;
		/// <summary>
		/// The only entry in root's ObjectList; it starts inactive and receives the StartGame
		/// broadcast from startButton.
		/// </summary>
		public GameObject game;
		public GameObject board;
		public RectScaleTimer timer;
		public Image endEffect;
		public GameObject tutorial;
		public Button startButton;
		public AudioSource winSound;
		public PlayerActions actions;

		/// <summary>A round's end in multiplayer: a win completes the task, a loss sabotages it.</summary>
		public void Wire (UnityEngine.Events.UnityEvent win, UnityEngine.Events.UnityEvent lose)
		{
			// The listeners name CompleteTask and Sabotage as strings, so these must match methods
			// on PlayerActions; the events themselves come from each game component.
			win.AddPersistentListener (actions, "CompleteTask");
			lose.AddPersistentListener (actions, "Sabotage");
		}
	}

	/// <summary>
	/// Set by Build and read by every CreateSlot call, so all slot timers drive the same two bars;
	/// before Build they are null and CreateSlot fails on them.
	/// </summary>
	static GameObject gameLights, gameLightsUp;

	/// <summary>The registry lives on the panel that holds the games, which both modes show.</summary>
	public static PlayerActions Build (GameObject panel)
	{
		// Unity rejects a tag that is not defined in the project's tag list, so this tag and the
		// other tag names in these builders must stay in step with that list.
		panel.tag = "GameParentPanel";
		PlayerActions actions = panel.AddComponent<PlayerActions> ();
		PlayerProgressScore progress = panel.AddComponent<PlayerProgressScore> ();
		progress.wrongAttempts = new int[6];
		progress.currentScore = new float[6];
		progress.maxScore = new float[6];
		SendMessageOnChangeCurrentScenario sender = panel.AddComponent<SendMessageOnChangeCurrentScenario> ();
		sender.message = "OnScenarioChanged";
		sender.triggetOnStart = true;

		// Full-screen layer for the game lights and the mutation warning; raycastTarget is off so
		// it does not take taps meant for the games below it.
		GameObject hover = SceneKit.Node ("MG_Hover", panel.transform, 0, 0, Screen.width, Screen.height);
		hover.tag = "MGHover";
		hover.AddComponent<Image> ().raycastTarget = false;
		DisableMGHover lights = hover.AddComponent<DisableMGHover> ();
		// Two 30-pixel bars at y 900 and -900, near the top and bottom edges, kept in the static
		// fields for CreateSlot.
		gameLights = SceneKit.Add<Image> ("GameLights", hover.transform, 0, 900, Screen.width, 30).gameObject;
		gameLightsUp = SceneKit.Add<Image> ("GameLightsUp", hover.transform, 0, -900, Screen.width, 30).gameObject;
		lights.GameLights = gameLights;
		lights.GameLightsUp = gameLightsUp;
		lights.mutationObject = SceneKit.Label (hover.transform, "MutationWarning", "MUTATION!", 0, 800).gameObject;
		lights.mutationObject.SetActive (false);

		// A copy, so anything written into actions.GameNames leaves the static Names read by
		// CreateSlot and Popups unchanged.
		actions.GameNames = (string[])Names.Clone ();
		actions.playedGames = new bool[Names.Length];
		actions.availableGames = new GameObject[Names.Length];
		// Every root is made before any game is built, because CreateSlot looks up its root by
		// index in availableGames.
		for (int i = 0; i < Names.Length; i++) {
			GameObject root = SceneKit.Node ("Slot" + i, panel.transform, 0, 0, Screen.width, Screen.height);
			root.AddComponent<ObjectList> ();
			actions.availableGames [i] = root;
		}
		// The three flags are descending, odd and even; all false gives the ascending game, so
		// slot 9 (ASC. NUMBERS) passes false, false, false.
		NumberGames.Build (CreateSlot (actions, 3, "DecsNumbers"), true, false, false);
		NumberGames.Build (CreateSlot (actions, 7, "OddNumbers"), false, true, false);
		NumberGames.Build (CreateSlot (actions, 9, "AscNumbers"), false, false, false);
		NumberGames.Build (CreateSlot (actions, 10, "EvenNumbers"), false, false, true);
		ActionGames.Build (actions);
		PuzzleGames.Build (actions);
		return actions;
	}

	/// <summary>A scoreboard with its indicator prefab; in CONNECT DOTS the indicators take the
	/// colours of the plugs in the order to play.</summary>
	public static Scoreboard Scoreboard (Transform parent, bool cable)
	{
		// Placed 620 above the parent's centre, 900 by 100.
		Scoreboard board = SceneKit.Add<Scoreboard> ("Scoreboard", parent, 0, 620, 900, 100);
		board.scoreboardContainer = board.transform;
		board.ColorArray = new int[SceneKit.Palette.Length];
		board.colors = SceneKit.Palette;
		// Each call makes a fresh indicator prefab under SceneKit.Prefabs, so every scoreboard has
		// its own template.
		GameObject go = SceneKit.Node ("ScoreIndicator", SceneKit.Prefabs, 0, 0, 80, 80);
		ScoreIndicator indicator = go.AddComponent<ScoreIndicator> ();
		indicator.targetImage = go.AddComponent<Image> ();
		indicator.targetImage.raycastTarget = false;
		indicator.empty = SceneKit.Art ("Score empty");
		indicator.filled = SceneKit.Art ("Score filled");
		indicator.regularColor = Color.white;
		// Colour-pattern overlay, off by default, driven by ScoreIndicatorAccessibility.
		Image pattern = SceneKit.Add<Image> ("Pattern", go.transform, 0, 0, 60, 60);
		pattern.enabled = false;
		pattern.raycastTarget = false;
		ScoreIndicatorAccessibility patterns = pattern.gameObject.AddComponent<ScoreIndicatorAccessibility> ();
		// One sprite per palette colour, requested with the "Pattern " prefix.
		patterns.spriteList = new System.Collections.Generic.List<Sprite> (SceneKit.Arts ("Pattern ", SceneKit.Palette.Length));
		// Reads Palette entries 0 to 6, so the palette needs at least seven colours or this throws
		// IndexOutOfRangeException.
		patterns.redValue = SceneKit.Palette [0];
		patterns.yellowValue = SceneKit.Palette [1];
		patterns.lightGreenValue = SceneKit.Palette [2];
		patterns.blueValue = SceneKit.Palette [3];
		patterns.tealValue = SceneKit.Palette [4];
		patterns.purpleValue = SceneKit.Palette [5];
		patterns.darkGreenValue = SceneKit.Palette [6];
		board.indicatorTemplate = indicator;
		return board;
	}

	/// <summary>The alien panels a tutorial line waits for; the lock screen's panels once the
	/// multiplayer part of the scene exists.</summary>
	public static void AlienPanelsFor (LineMaker line)
	{
		// One inactive placeholder fills all four alien panel fields, so the line has an object
		// for each.
		GameObject idle = SceneKit.Node ("NoAlienPanel", line.transform);
		idle.SetActive (false);
		line.alienIvite = line.alienInvitePlayer = line.alienWildCard = line.alienForcePanel = idle;
	}

	/// <summary>
	/// The shared parts of a game slot; the caller adds the game itself to slot.game and its
	/// content to slot.board.
	/// </summary>
	public static Slot CreateSlot (PlayerActions actions, int index, string name)
	{
		// Precondition: Build has run, since availableGames[index] and the light bars must exist.
		Slot s = new Slot ();
		s.index = index;
		s.actions = actions;
		s.root = actions.availableGames [index];
		s.game = SceneKit.Node (name + "Game", s.root.transform, 0, 0, Screen.width, Screen.height);
		// Replaces the root's list with this one game, so the ObjectList switches only this game.
		s.root.GetComponent<ObjectList> ().objects = new GameObject[] { s.game };
		s.game.SetActive (false);

		// The 1000 by 1400 board is what the games take as gameContainer; Fade is given the Scale
		// so both act on it.
		s.board = SceneKit.Node (name + "Board", s.game.transform, 0, 0, 1000, 1400);
		s.board.AddComponent<Image> ();
		Scale scale = s.board.AddComponent<Scale> ();
		scale.useWithGamePanel = true;
		scale.targetTransform = (RectTransform)s.board.transform;
		// A win grows the board by 5 percent and a loss shrinks it by 5 percent, each over 0.3
		// seconds: 1000 by 1400 becomes 1050 by 1470 or 950 by 1330.
		scale.targetScaleWin = new Vector3 (1.05f, 1.05f, 1);
		scale.targetScaleLoss = new Vector3 (0.95f, 0.95f, 1);
		scale.animationTimeWin = 0.3f;
		scale.animationTimeLose = 0.3f;
		Fade fade = s.board.AddComponent<Fade> ();
		fade.useWithGamePanel = true;
		fade.StartOnEnable = false;
		fade.animationTime = 0.5f;
		fade.gamePanelScale = scale;

		// Timer bar 780 above centre and 1000 wide; it is a Filled image so its fill amount can
		// show the time.
		s.timer = SceneKit.Add<RectScaleTimer> (name + "Timer", s.game.transform, 0, 780, 1000, 30);
		s.timer.targetTimeBar = s.timer.gameObject.AddComponent<Image> ();
		s.timer.targetTimeBar.type = Image.Type.Filled;
		// Needs the bars from Build; GetComponent on the null fields would throw.
		s.timer.gameLights = gameLights.GetComponent<Image> ();
		s.timer.gameLightsUp = gameLightsUp.GetComponent<Image> ();
		s.timer.fullLight = Color.white;
		s.timer.dimLight = Color.gray;
		s.timer.timePerFlash = 0.5f;
		s.timer.timeToStart = 0.3f;

		// Full-screen end effect, clear and inactive; it is not a raycast target, so it does not
		// block taps while shown.
		s.endEffect = SceneKit.Add<Image> (name + "EndEffect", s.game.transform, 0, 0, Screen.width, Screen.height);
		s.endEffect.raycastTarget = false;
		s.endEffect.color = Color.clear;
		s.endEffect.gameObject.SetActive (false);
		s.winSound = SceneKit.Speaker ("WinSound", s.game.transform);
		s.winSound.clip = SceneKit.Sound ("Minigame win");

		TutorialActivation activation = s.game.AddComponent<TutorialActivation> ();
		s.tutorial = SceneKit.Panel (name + "Tut_Panel", s.game.transform, false);
		activation.tutorialPanel = s.tutorial;
		PanelSlideInAnim slide = s.tutorial.AddComponent<PanelSlideInAnim> ();
		slide.isTutorialPanel = true;
		slide.shouldDisable = true;
		// The panel slides from one screen width to the left to x 0 in 0.4 seconds with ease-out.
		slide.resetPointX = -Screen.width;
		slide.targetPointX = 0;
		slide.timeToAnimate = 0.4f;
		slide.tweenType = LeanTweenType.easeOutQuad;
		// The title text is Names[index], so index must lie in 0 to 15.
		SceneKit.Label (s.tutorial.transform, "TutorialName", Names [index], 0, 800).gameObject.AddComponent<GameNamesOtherLanguage> ();
		// Pressing START calls BroadcastMessage("StartGame") on the game object, which reaches
		// every component on it and on its children; the press also slides the tutorial out.
		s.startButton = SceneKit.Button (s.tutorial.transform, name + "Start", "START", s.game, "BroadcastMessage", "StartGame", 0, -800);
		s.startButton.onClick.AddPersistentListener (slide, "SlideOut");
		return s;
	}
}
