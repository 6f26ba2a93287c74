/*
 * Builds the whole main scene in code, in one pass that Build starts. It makes a hidden root for
 * templates, the camera with its two-track music player, an event system, the Canvas, and the Game
 * object whose components the later builders look up. Build then hands the Game and the Canvas to
 * each section builder in turn. The order matters, because later builders read fields that earlier
 * ones fill, such as Game.singlePlayerScript, which Marathon.Build sets and Match and Shop read.
 * Last, it reorders a few top-level panels so that popups and the splash draw above the rest.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The main scene, built in code as the engine's scene file would hold it: camera, event system,
/// Canvas, the Game object with the components beside it, and the panels and templates.
/// </summary>
public static class MainScene
{
	/// <summary>
	/// Set once by Build and null until it runs; Canvas is the parent transform handed to the
	/// section builders, and Game is the component they all look up.
	/// </summary>
	public static GameObject Canvas;
	public static Game Game;

	public static void Build ()
	{
		// The template root is made and deactivated before anything else, because BuildGameObject
		// and the section builders place icons and templates under SceneKit.Prefabs; children of
		// an inactive object are inactive in the hierarchy, so those templates neither render nor
		// update where they sit.
		GameObject prefabs = new GameObject ("Prefabs");
		prefabs.SetActive (false);
		SceneKit.Prefabs = prefabs.transform;

		GameObject camera = new GameObject ("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera> ();
		MiniGameMusicController music = camera.AddComponent<MiniGameMusicController> ();
		music.player = camera.AddComponent<AudioSource> ();
		// clips and clipVolumes are parallel arrays: the volume at index i goes with the clip at
		// index i, so both must keep the same length, two here.
		music.clips = new AudioClip[] { SceneKit.Sound ("Track 1", 60), SceneKit.Sound ("Track 2", 60) };
		music.clipVolumes = new float[] { 1, 1 };
		music.fadeSpeed = 10;

		new GameObject ("EventSystem").AddComponent<EventSystem> ();

		// The canvas node is centred at half the screen size and is as large as the screen; on a
		// 1080 by 1920 screen it sits at 540, 960 with size 1080 by 1920. Screen.width / 2 is
		// integer division, so an odd width drops the half pixel.
		Canvas = SceneKit.Node ("Canvas", null, Screen.width / 2, Screen.height / 2, Screen.width, Screen.height);
		Canvas.AddComponent<Canvas> ();

		// BuildGameObject has to come first: every section builder is given this Game and finds
		// its components with GetComponent.
		Game = BuildGameObject ();
		Menus.Build (Game, Canvas.transform);
		// Popups.Build runs before Marathon and Match because both copy Popups.ResultPopup into
		// their components at build time.
		Popups.Build (Game);
		Marathon.Build (Game, Canvas.transform);
		// Game.singlePlayerScript is only set inside Marathon.Build, so Match, Shop and Settings
		// must run after it; each of these arguments is read at the moment of the call.
		Match.Build (Game, Canvas.transform, Game.singlePlayerScript.playerAction);
		Scenarios.Build ();
		// Transform.Find returns null if no child named PlayerModePanel exists yet, so the builder
		// that makes that panel must already have run here.
		Shop.Build (Game, Canvas.transform.Find ("PlayerModePanel"), Game.singlePlayerScript.results);
		Settings.Build (Game, Canvas.transform, Game.singlePlayerScript.playerAction);
		// In a Unity canvas later siblings draw on top, and SetAsLastSibling moves an object to
		// the end of its own parent's children; Popups goes to the end first and Splash after it,
		// so Splash ends up drawn over Popups.
		Canvas.transform.Find ("Popups").SetAsLastSibling ();
		Game.loadingPanel.transform.SetAsLastSibling ();
		Canvas.transform.Find ("Splash").SetAsLastSibling ();
	}

	/// <summary>
	/// Puts the state scripts, the audio, the per-skill art and the services onto one Game object
	/// and returns its Game component; the section builders later reach every one of these through
	/// GetComponent on that object or through the Game fields set here.
	/// </summary>
	static Game BuildGameObject ()
	{
		GameObject go = new GameObject ("Game");
		Game game = go.AddComponent<Game> ();
		// The position of each name is its skill index everywhere: the icon and portrait arrays
		// below, the avatar sprite count and the alive-skill icons in the round result are all
		// sized or indexed from this array, nine entries numbered 0 to 8.
		game.skillNames = new string[] { "CAPTAIN", "PILOT", "DOCTOR", "ENGINEER", "SOLDIER", "CHEF", "CHEMIST", "NAVIGATOR", "GAME DEVELOPER" };

		// StartGame is the one state script left enabled; Story through ShowGameResult are all
		// added disabled, so at scene start only StartGame of these runs.
		go.AddComponent<StartGame> ();
		go.AddComponent<Story> ().enabled = false;
		go.AddComponent<PlayerMode> ().enabled = false;
		go.AddComponent<Rules> ().enabled = false;
		go.AddComponent<RulesSinglePlayer> ().enabled = false;
		go.AddComponent<SetupGame> ().enabled = false;
		go.AddComponent<CharacterSetup> ().enabled = false;
		go.AddComponent<PresentScenario> ().enabled = false;
		go.AddComponent<PlayerAction> ().enabled = false;
		go.AddComponent<ScenarioResult> ().enabled = false;
		go.AddComponent<ShowGameResult> ().enabled = false;

		go.AddComponent<PopupManager> ();
		go.AddComponent<AudioSource> ();
		AudioResources audio = go.AddComponent<AudioResources> ();
		audio.musicSource = SceneKit.Speaker ("Music", go.transform);
		audio.musicSource.clip = SceneKit.Sound ("Main theme", 120);
		audio.musicSource.loop = true;
		audio.sfxSource = SceneKit.Speaker ("Sound effects", go.transform);
		audio.elimMusicSource = SceneKit.Speaker ("Elimination music", go.transform);
		audio.buttonSFX = SceneKit.Sound ("Button");
		audio.toggleSFX = SceneKit.Sound ("Toggle");
		audio.SpNextLevel = SceneKit.Sound ("Next level");
		audio.BackButtonX = SceneKit.Sound ("Back");
		audio.sonarLevels = new AudioClip[] { SceneKit.Sound ("Sonar 1"), SceneKit.Sound ("Sonar 2"), SceneKit.Sound ("Sonar 3") };
		audio.sonarSuccess = SceneKit.Sound ("Sonar success");
		audio.sonarFailure = SceneKit.Sound ("Sonar failure");
		audio.MGWinSound = SceneKit.Sound ("Win");
		audio.MGFailSound = SceneKit.Sound ("Fail");
		audio.MutationSound = SceneKit.Sound ("Mutation");
		audio.EliminationBgMusic = SceneKit.Sound ("Elimination", 60);
		audio.tutorialButton = SceneKit.Sound ("Tutorial button");
		AudioHandler handler = go.AddComponent<AudioHandler> ();
		handler.soundPlayer = SceneKit.Speaker ("Sound player", go.transform);
		game.audioContainer = handler;

		// skills is nine here; every per-skill array below is sized from it, so adding a name to
		// skillNames grows all of them together.
		int skills = game.skillNames.Length;
		SkillResources icons = go.AddComponent<SkillResources> ();
		icons.generalIcon = SceneKit.Picture (SceneKit.Prefabs, "GeneralIcon", "General skill").transform;
		icons.skillIcons = new Transform[skills];
		PortraitResources portraits = go.AddComponent<PortraitResources> ();
		portraits.animatedPortraits = new UnityEngine.Video.VideoClip[skills];
		portraits.portraits = new Sprite[skills];
		portraits.bgPortraits = new Sprite[skills];
		portraits.speclistPortraits = new Sprite[skills];
		// Index i of each array is filled from skillNames[i]; for i 0 that is CAPTAIN, giving the
		// node SkillIcon CAPTAIN and the art named CAPTAIN portrait, CAPTAIN background and
		// CAPTAIN specialist.
		for (int i = 0; i < skills; i++) {
			string skill = game.skillNames [i];
			icons.skillIcons [i] = SceneKit.Picture (SceneKit.Prefabs, "SkillIcon " + skill, skill + " icon").transform;
			portraits.animatedPortraits [i] = new UnityEngine.Video.VideoClip (skill + " portrait", 2);
			portraits.portraits [i] = SceneKit.Art (skill + " portrait");
			portraits.bgPortraits [i] = SceneKit.Art (skill + " background");
			portraits.speclistPortraits [i] = SceneKit.Art (skill + " specialist");
		}
		go.AddComponent<Tutorial> ();
		go.AddComponent<MonatizationManager> ();
		go.AddComponent<NativeShare> ();
		go.AddComponent<SimpleHUDUpdater> ();

		// These services are both added to the object and stored in Game fields, so other code
		// reaches them through Game; Match.LockScreen, for one, fills in the panels of
		// game._wildCard.
		game.lifeManager = go.AddComponent<LifeManager> ();
		game.lifeTimer = go.AddComponent<TimeManager> ();
		game._inAppsMAnager = go.AddComponent<IAPManager> ();
		game._wildCard = go.AddComponent<WildCard> ();
		game._currencyManager = go.AddComponent<CurrencyManager> ();
		game._difficultyManager = go.AddComponent<DifficultyManager> ();
		game._notifcationManager = go.AddComponent<NotificationManager> ();
		game._gameCentre = go.AddComponent<GameCentre> ();
		return game;
	}
}
