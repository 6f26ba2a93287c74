/*
 * Builds the opening screens, creating each panel through SceneKit and wiring its buttons and
 * fields into components already on the game object. StartGame, Story, PlayerMode, PopupManager
 * and game.lifeManager must exist before Build runs, since each is used straight away. Children
 * are added to the canvas in order, and later UI siblings draw over earlier ones, so the splash,
 * added last, covers everything. The loading panel likewise sits above the popup layer. The story
 * panel and tutorial popup are made with SceneKit.Template, with no canvas passed, and are handed
 * to components.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene up to the choice of mode: splash, press-to-start, story, mode choice, the
/// tutorial-video popup, the popup layer and the loading overlay.
/// </summary>
public static class Menus
{
	public static void Build (Game game, Transform canvas)
	{
		StartGame start = game.GetComponent<StartGame> ();
		GameObject startPanel = SceneKit.Panel ("StartGamePanel", canvas, false);
		// The button is sized to the whole screen, so a tap anywhere calls OnPressToStart on
		// StartGame.
		SceneKit.Button (startPanel.transform, "PressToStart", "PRESS TO START", start, "OnPressToStart", null, 0, 0, Screen.width, Screen.height);
		start.startGamePanel = startPanel.transform;
		// The same transform serves as both the live panel and its template.
		start.startGamePanelTemplate = startPanel.transform;

		GameObject story = SceneKit.Template ("StoryPanel");
		SceneKit.Label (story.transform, "StoryText", "A ship in trouble, a crew at work, and an alien hidden among them. Keep the ship flying and find the alien before it is too late.", 0, 200, 900, 600);
		// Unlike the other buttons, this one names only the handler OnStoryRead and passes no
		// target component.
		SceneKit.ProxyButton (story.transform, "StoryContinue", "CONTINUE", "OnStoryRead", 0, -600);
		game.GetComponent<Story> ().showStoryPanelTemplate = story.transform;

		PlayerMode mode = game.GetComponent<PlayerMode> ();
		GameObject modePanel = SceneKit.Panel ("PlayerModePanel", canvas, false);
		SceneKit.Button (modePanel.transform, "SinglePlayerButton", "SINGLE PLAYER", mode, "onSinglePlayer", null, 0, 200);
		SceneKit.Button (modePanel.transform, "MultiPlayerButton", "MULTIPLAYER", mode, "onMultiPlayer", null, 0, -200);
		mode.playerModePanel = modePanel.transform;
		// The refill countdown: a timer that is not a popup.
		ShowAdManager refill = modePanel.AddComponent<ShowAdManager> ();
		refill.isTimer = true;
		refill.timeString = SceneKit.Label (modePanel.transform, "TimeLeft", "", 0, 600);
		mode.textShowTime = 2;
		// The tutorial popup is built once here and kept on PlayerMode as its tutorialPrefab.
		mode.tutorialPrefab = TutorialVideoPopup ();

		// One full-screen container is shared by PopupManager and the life manager, so both put
		// their popups in the same layer.
		Transform popups = SceneKit.Node ("Popups", canvas, 0, 0, Screen.width, Screen.height).transform;
		game.GetComponent<PopupManager> ().popupContainer = popups;
		game.lifeManager.popupContainer = popups;

		// Both flashes start inactive and are added after the popup layer, so when shown they tint
		// over any popups.
		game.redFlash = Flash (canvas, "RedFlash", Color.red);
		game.GreenFlash = Flash (canvas, "GreenFlash", Color.green);

		game.loadingPanel = SceneKit.Panel ("Loading", canvas, false);
		SceneKit.Label (game.loadingPanel.transform, "LoadingText", "LOADING...");

		GameObject splash = SceneKit.Panel ("Splash", canvas);
		SceneKit.Label (splash.transform, "SplashTitle", "A PARTY GAME");
		splash.AddComponent<SplashScript> ();
	}

	/// <summary>A full-screen tint that fades out and switches itself off.</summary>
	static GameObject Flash (Transform canvas, string name, Color colour)
	{
		GameObject flash = SceneKit.Panel (name, canvas, false);
		Image image = flash.GetComponent<Image> ();
		// With raycasts off, the tint never blocks taps on the buttons underneath.
		image.raycastTarget = false;
		Fade fade = flash.AddComponent<Fade> ();
		fade.targetImage = image;
		fade.isFading = fade.shouldRest = fade.shouldDisable = true;
		// The tint starts at half alpha in the given colour and fades to fully transparent over
		// half a second.
		fade.orignalColor = new Color (colour.r, colour.g, colour.b, 0.5f);
		fade.targetColor = new Color (colour.r, colour.g, colour.b, 0f);
		fade.animationTime = 0.5f;
		return flash;
	}

	static PlayTutorialVideo TutorialVideoPopup ()
	{
		GameObject popup = SceneKit.Template ("TutorialVideoPopup");
		PlayTutorialVideo video = popup.AddComponent<PlayTutorialVideo> ();
		video.URL = "http://tutorial.example/how-to-play";
		video.VideoEarnedValue = 5;
		SceneKit.Label (popup.transform, "TutorialTitle", "HOW TO PLAY", 0, 300);
		video.message = SceneKit.Label (popup.transform, "TutorialMessage", "", 0, 100);
		video.coin = SceneKit.Picture (popup.transform, "Coin", "Coin", 250, 100).gameObject;
		// The preview sits above the title, at y 550 against the title's 300.
		RawImage preview = SceneKit.Add<RawImage> ("TutorialPreview", popup.transform, 0, 550, 600, 340);
		PlayMovie movie = SceneKit.Movie (preview);
		movie.videoToPlay = new UnityEngine.Video.VideoClip ("How to play", 3);
		movie.shouldPlayOnStart = true;
		// Both buttons call into the PlayTutorialVideo on this popup, not into PlayerMode.
		SceneKit.Button (popup.transform, "WatchTutorial", "WATCH", video, "onWatchTutorial", null, 0, -150);
		SceneKit.Button (popup.transform, "CloseTutorial", "CLOSE", video, "onClose", null, 0, -350);
		return video;
	}
}
