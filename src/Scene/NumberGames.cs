/*
 * Configures one NumbersGame per numbers slot. It copies the shared slot parts, a 3-by-4 grid of
 * spawn positions and the tap sounds, and builds a tutorial demo of three fixed numbers. The three
 * flags choose the variant. All four slots share one ClickableNumber prefab, which Template
 * creates on first use.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The four NUMBERS games (ascending, descending, odd, even): one NumbersGame each, with the
/// spawn positions, the number prefab and the tutorial hand.
/// </summary>
public static class NumberGames
{
	static ClickableNumber template;

	public static void Build (Minigames.Slot s, bool descending, bool odd, bool even)
	{
		NumbersGame game = s.game.AddComponent<NumbersGame> ();
		s.Wire (game.onWinEvent, game.onLoseEvent);
		game.isDecending = descending;
		game.isOdd = odd;
		game.isEven = even;
		game.gameContainer = s.board;
		game.countdownMarker = s.timer.gameObject;
		game.endImageEffect = s.endEffect;
		game.textPopupTemplate = Popups.ResultPopup;
		game.startButton = s.startButton.gameObject;
		game.winSound = s.winSound;
		game.minNumber = 1;
		game.maxNumber = 100;
		game.normalMoves = new int[] { 3, 4, 5 };
		game.expertMoves = new int[] { 4, 5, 6 };
		game.timeLimit = 7;
		game.numberTemplate = Template ();
		game.numberContainer = SceneKit.Node ("Numbers", s.board.transform, 0, 0, 1000, 1400).transform;
		game.sourceSound = SceneKit.Speaker ("TapSound", s.game.transform);
		game.soundClips = new AudioClip[] { SceneKit.Sound ("Tap 1"), SceneKit.Sound ("Tap 2"), SceneKit.Sound ("Tap 3") };
		// Twelve positions in three columns and four rows: x = -300 + 300 * (i % 3) and y = 450 -
		// 300 * (i / 3), so i = 7 gives (0, -150).
		game._positionHolders = new PositionGroup[12];
		for (int i = 0; i < game._positionHolders.Length; i++)
			game._positionHolders [i] = SceneKit.Add<PositionGroup> ("Position" + i, s.board.transform, -300 + 300 * (i % 3), 450 - 300 * (i / 3), 10, 10);

		NumberTutorial tutorial = s.tutorial.AddComponent<NumberTutorial> ();
		tutorial.hand = (RectTransform)SceneKit.Picture (s.tutorial.transform, "Hand", "Hand", 0, -500).transform;
		tutorial.dummytarget = (RectTransform)SceneKit.Node ("HandRest", s.tutorial.transform, 0, -500).transform;
		tutorial.handTarget = new Vector3 (0.8f, 0.8f, 1);
		// Follows the flag precedence: descending wins over odd, odd wins over even, and all false
		// shows the ascending set.
		int[] shown = descending ? new int[] { 47, 25, 12 } : odd ? new int[] { 13, 27, 41 } : even ? new int[] { 14, 28, 42 } : new int[] { 12, 25, 47 };
		tutorial.target = new RectTransform[3];
		for (int i = 0; i < 3; i++) {
			// The demo's numbers are driven by NumberTutorial alone and take no tap.
			ClickableNumber number = Number (s.tutorial.transform, "DemoNumber" + i);
			number.numberValue = shown [i];
			// Child 0 is the Value label, because Number adds it before the splash picture.
			number.transform.GetChild (0).GetComponent<Text> ().text = shown [i].ToString ();
			number.transform.localPosition = new Vector3 (-300 + 300 * i, 100, 0);
			tutorial.target [i] = (RectTransform)number.transform;
		}
	}

	static ClickableNumber Number (Transform parent, string name)
	{
		GameObject go = SceneKit.Node (name, parent, 0, 0, 180, 180);
		go.AddComponent<Image> ();
		ClickableNumber number = go.AddComponent<ClickableNumber> ();
		SceneKit.Label (go.transform, "Value", "", 0, 0, 180, 180);
		number.splashEffect = SceneKit.Picture (go.transform, "Splash", "Splash", 0, 0, 200, 200).gameObject;
		number.splashEffect.SetActive (false);
		return number;
	}

	/// <summary>
	/// The tappable number: a button that reports its value to the game.
	/// </summary>
	static ClickableNumber Template ()
	{
		// Cached in the static field, so later slots reuse the first prefab.
		if (template != null)
			return template;
		template = Number (SceneKit.Prefabs, "ClickableNumber");
		// Only the prefab gets a Button calling OnClicked; Number on its own makes none.
		template.gameObject.AddComponent<Button> ().onClick.AddPersistentListener (template, "OnClicked");
		return template;
	}
}
