/*
 * Builds the pause popup and the back-key popup as templates, hands them to the popup manager and
 * the back-key handler on the game object, and adds the consent and event components there. It
 * then wires the existing player-mode panel and the HUD: a settings button, bilingual labels and a
 * pause button. Most wiring uses persistent listeners, so buttons call named methods on their
 * targets the way inspector calls would. Build needs the canvas panel, the player action HUD and
 * the Tutorial component's popup template to exist beforehand.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pause and settings (with rules pages, language, credits, our games and the match options), the
/// back-key popup, the privacy consent and the GameStart event, and the texts that follow the
/// language.
/// </summary>
public static class Settings
{
	public static void Build (Game game, Transform canvas, PlayerActions actions)
	{
		PopupManager popups = game.GetComponent<PopupManager> ();
		popups.pauseTemplate = PausePopup ();
		// Reuses the tutorial popup as the rules template, so the Tutorial component must already
		// hold its template when this runs.
		popups.rulesTemplate = game.GetComponent<Tutorial> ().tutorialPopupTemplate;
		game.gameObject.AddComponent<BackButton> ().backButtonPopupTemplate = BackPopup ();
		game.gameObject.AddComponent<PrivacyConsent> ();
		game.gameObject.AddComponent<FreeAppEvents> ();

		// The player-mode panel and its two buttons are looked up by name, so they must be built
		// before this and keep these names.
		Transform mode = canvas.Find ("PlayerModePanel");
		SceneKit.Button (mode, "SettingsButton", "SETTINGS", popups, "DisplaySettings", null, 0, -900, 400, 100);
		Language (mode.Find ("SinglePlayerButton/Text"), "SINGLE PLAYER", "MISSÃO SOLO");
		Language (mode.Find ("MultiPlayerButton/Text"), "MULTIPLAYER", "GRUPO LOCAL");

		Transform hud = actions.transform;
		Button pause = SceneKit.Button (hud, "PauseButton", "II", null, null, null, 450, 880, 120, 120);
		TimeScaleController time = pause.gameObject.AddComponent<TimeScaleController> ();
		// There is one entry per available game, each taken as the first object in that game's
		// ObjectList, in the same order as availableGames.
		time.games = new GameObject[actions.availableGames.Length];
		for (int i = 0; i < time.games.Length; i++)
			time.games [i] = actions.availableGames [i].GetComponent<ObjectList> ().objects [0];
		// Listeners run in the order they are added, so the controller checks for a running game
		// before the pause popup opens.
		pause.onClick.AddPersistentListener (time, "CheckIfPlayingGame");
		pause.onClick.AddPersistentListener (popups, "DisplayPause");
	}

	/// <summary>A text that LanguageChange switches between English and Portuguese.</summary>
	static void Language (Transform text, string english, string portuguese)
	{
		LanguageChange change = text.gameObject.AddComponent<LanguageChange> ();
		change.English = english;
		change.Brazil = portuguese;
	}

	/// <summary>
	/// Each toggle reports its changes to the named Pause method. The callers place the rows by y,
	/// 90 units apart from 650 down to 200.
	/// </summary>
	static Toggle Setting (Transform parent, string name, string label, Pause pause, string method, float y)
	{
		Toggle toggle = SceneKit.Add<Toggle> (name, parent, 0, y, 700, 80);
		SceneKit.Label (toggle.transform, "Text", label, 0, 0, 700, 80);
		toggle.onValueChanged.AddPersistentListener (pause, method);
		return toggle;
	}

	/// <summary>
	/// A page's Back button calls SetActive(false) on the page itself, so each page closes without
	/// any script of its own.
	/// </summary>
	static GameObject Page (Transform parent, string name, bool active = false)
	{
		GameObject page = SceneKit.Panel (name, parent, active);
		SceneKit.Button (page.transform, name + "Back", "BACK", page, "SetActive", false, 0, -800);
		return page;
	}

	static Pause PausePopup ()
	{
		// Kept under the inactive prefab holder rather than the canvas.
		GameObject go = SceneKit.Template ("PausePopup");
		Transform t = go.transform;
		Pause pause = go.AddComponent<Pause> ();
		pause.PauseText = SceneKit.Label (t, "PauseTitle", "PAUSED", 0, 850).gameObject;
		Language (pause.PauseText.transform, "PAUSED", "PAUSADO");
		pause.SettingsText = SceneKit.Label (t, "SettingsTitle", "SETTINGS", 0, 770).gameObject;
		Language (pause.SettingsText.transform, "SETTINGS", "CONFIGURAÇÕES");
		pause.musicToggle = Setting (t, "MusicToggle", "MUSIC", pause, "OnMusicToggleChanged", 650);
		pause.sfxToggle = Setting (t, "SoundToggle", "SOUND", pause, "OnSFXToggleChanged", 560);
		pause.notifcationToggle = Setting (t, "NotificationsToggle", "NOTIFICATIONS", pause, "OnNotifcationToggleChanged", 470);
		pause.colorBlindToggle = Setting (t, "ColourBlindToggle", "COLOUR-BLIND MODE", pause, "OnColorBlindToggleChanged", 380);
		pause.EliminationToggle = Setting (t, "EliminationToggle", "ALL FINGERS AT ONCE", pause, "OnEliminationStyleChanged", 290);
		pause.PerformanceToggle = Setting (t, "PerformanceToggle", "IMPROVE PERFORMANCE", pause, "OnPerformanceSettings", 200);

		// The eight buttons below form a two-column grid at x -250 and 250, with rows 130 apart
		// from y 60 down to -330. OPTIONS and RESUME sit on the last row.
		SceneKit.Button (t, "LanguageButton", "LANGUAGE", pause, "ActiveLanguagePanel", null, -250, 60, 450, 110);
		SceneKit.Button (t, "RulesButton", "RULES", pause, "onRules", null, 250, 60, 450, 110);
		SceneKit.Button (t, "AboutButton", "ABOUT", pause, "AboutGame", null, -250, -70, 450, 110);
		SceneKit.Button (t, "OurGamesButton", "OUR GAMES", pause, "OurGames", null, 250, -70, 450, 110);
		SceneKit.Button (t, "ResetButton", "RESET PROGRESS", pause, "resetGame", null, -250, -200, 450, 110);
		SceneKit.Button (t, "QuitButton", "QUIT TO MENU", pause, "QuitGame", null, 250, -200, 450, 110);
		GameObject options = Page (t, "MatchOptions");
		SceneKit.Button (t, "OptionsButton", "OPTIONS", options, "SetActive", true, -250, -330, 450, 110);
		SceneKit.Button (t, "ResumeButton", "RESUME", pause, "Close", null, 250, -330, 450, 110);

		pause.LanguagePanel = SceneKit.Panel ("LanguagePanel", t, false);
		// The argument goes to CallLanguageChange: 0 from ENGLISH and 1 from PORTUGUÊS. The
		// numbers after it are positions, at y 100 and -100.
		SceneKit.Button (pause.LanguagePanel.transform, "English", "ENGLISH", pause, "CallLanguageChange", 0, 0, 100);
		SceneKit.Button (pause.LanguagePanel.transform, "Portuguese", "PORTUGUÊS", pause, "CallLanguageChange", 1, 0, -100);

		pause.confirmDialogue = SceneKit.Panel ("QuitDialogue", t, false);
		SceneKit.Label (pause.confirmDialogue.transform, "QuitText", "QUIT TO THE MENU?", 0, 200);
		SceneKit.Button (pause.confirmDialogue.transform, "QuitYes", "YES", pause, "Yes", null, -250, 0, 400, 120);
		Button no = SceneKit.Button (pause.confirmDialogue.transform, "QuitNo", "NO", pause, "No", null, 250, 0, 400, 120);
		// NO also hides the dialogue itself, after Pause.No has run.
		no.onClick.AddPersistentListener (pause.confirmDialogue, "SetActive", false);

		pause.rulesPanel = Page (t, "RulesPages");
		// Swiping and the arrow buttons drive the same page component.
		TutorailPanelButtons pages = pause.rulesPanel.AddComponent<TutorailPanelButtons> ();
		pause.rulesPanel.AddComponent<SwipeHorizontal> ()._tutorial = pages;
		string[] rules = {
			"Each round everybody plays a minigame to repair the ship; the specialist plays the round's special task.",
			"Failed tasks damage the ship. If the ship is destroyed, the aliens win.",
			"One of you is the alien. Vote to eliminate the one you suspect before the last round."
		};
		pages.screens = new GameObject[rules.Length];
		for (int i = 0; i < rules.Length; i++) {
			pages.screens [i] = SceneKit.Label (pause.rulesPanel.transform, "RulesPage" + i, rules [i], 0, 200, 900, 600).gameObject;
			// Only the first page starts visible.
			pages.screens [i].SetActive (i == 0);
		}
		// Each arrow changes the page first and then plays the button sound.
		SceneKit.Button (pause.rulesPanel.transform, "RulesPrevious", "<", pages, "onBack", null, -400, -500, 150, 120).onClick.AddPersistentListener (pages, "playButtonSound");
		SceneKit.Button (pause.rulesPanel.transform, "RulesNext", ">", pages, "onNext", null, 400, -500, 150, 120).onClick.AddPersistentListener (pages, "playButtonSound");

		pause.creditsPanel = SceneKit.Panel ("CreditsPanel", t, false);
		CreditsPanel credits = pause.creditsPanel.AddComponent<CreditsPanel> ();
		SceneKit.Label (credits.transform, "CreditsText", "A PARTY GAME. DESIGN, CODE, ART AND SOUND BY ITS DEVELOPERS.", 0, 200, 900, 400);
		SceneKit.Button (credits.transform, "CreditsBack", "BACK", credits, "onBack", null, 0, -800);

		pause.OurGamesPanel = SceneKit.Panel ("OurGamesPanel", t, false);
		OurGamesPanel ours = pause.OurGamesPanel.AddComponent<OurGamesPanel> ();
		ours.FalconValleyAndroid = "http://games.example/android";
		ours.FalconValleyiOS = "http://games.example/ios";
		SceneKit.Button (ours.transform, "OurGame1", "OUR OTHER GAME", ours, "FalconValley", null, 0, 200);
		SceneKit.Button (ours.transform, "OurGame2", "COMING SOON", ours, "HopHopAway", null, 0, 0);
		SceneKit.Button (ours.transform, "OurGamesBack", "BACK", ours, "onBack", null, 0, -800);

		// Defaults and ranges are: players 3 in 3 to 6, rounds 5 in 3 to 10, and specialists per
		// round 1 in 1 to 3. The steppers stack at y 500, 300 and 100.
		Stepper (options.transform, "PlayersField", "PLAYERS", 3, 3, 6, 500).gameObject.AddComponent<NumPlayersField> ();
		Stepper (options.transform, "TurnsField", "ROUNDS", 5, 3, 10, 300).gameObject.AddComponent<NumTurnsField> ();
		Stepper (options.transform, "SkillsField", "SPECIALISTS A ROUND", 1, 1, 3, 100).gameObject.AddComponent<NumSkillsPerScenarioField> ();
		MenuController menu = options.AddComponent<MenuController> ();
		// All three of the menu's page fields point at this one options page.
		menu.Menu = menu.PowerTapGame = menu.Prisoners = options;
		menu.difftext = SceneKit.Label (options.transform, "Difficulty", "", 0, -150);
		NonStaticLanguageChange difficulty = menu.difftext.gameObject.AddComponent<NonStaticLanguageChange> ();
		// Both lists follow the order of the three buttons below: easy, medium and hard from left
		// to right, at x -300, 0 and 300.
		difficulty.english = new string[] { "EASY", "MEDIUM", "HARD" };
		difficulty.brazil = new string[] { "FÁCIL", "MÉDIO", "DIFÍCIL" };
		SceneKit.Button (options.transform, "Easy", "EASY", menu, "ClickEasy", null, -300, -280, 280, 110);
		SceneKit.Button (options.transform, "Medium", "MEDIUM", menu, "ClickMed", null, 0, -280, 280, 110);
		SceneKit.Button (options.transform, "Hard", "HARD", menu, "ClickHard", null, 300, -280, 280, 110);
		return pause;
	}

	/// <summary>
	/// A labelled number whose minus and plus buttons call the field's own Decrement and Increment.
	/// The value label starts empty.
	/// </summary>
	static NumberField Stepper (Transform parent, string name, string label, int value, int min, int max, float y)
	{
		NumberField field = SceneKit.Node (name, parent, 0, y, 900, 150).AddComponent<NumberField> ();
		SceneKit.Label (field.transform, "Label", label, 0, 60, 900, 60);
		field.currentValue = value;
		field.minimum = min;
		field.maximum = max;
		field.active = Color.white;
		field.inactive = Color.gray;
		field.valueDisplay = SceneKit.Label (field.transform, "Value", "", 0, -30, 200, 80);
		field.minusButton = SceneKit.Button (field.transform, "Minus", "-", field, "Decrement", null, -250, -30, 120, 100);
		field.plusButton = SceneKit.Button (field.transform, "Plus", "+", field, "Increment", null, 250, -30, 120, 100);
		return field;
	}

	static BackButtonPoup BackPopup ()
	{
		// A separate template for the back key, with resume, main menu and quit buttons stacked
		// 200 apart.
		GameObject go = SceneKit.Template ("BackPopup");
		BackButtonPoup popup = go.AddComponent<BackButtonPoup> ();
		SceneKit.Label (go.transform, "BackTitle", "DO YOU WANT TO LEAVE?", 0, 400);
		SceneKit.Button (go.transform, "BackResume", "RESUME", popup, "OnResume", null, 0, 150);
		SceneKit.Button (go.transform, "BackMenu", "MAIN MENU", popup, "OnMainMainMenu", null, 0, -50);
		SceneKit.Button (go.transform, "BackQuit", "QUIT", popup, "OnQuit", null, 0, -250);
		return popup;
	}
}
