/*
 * Builds the single-player marathon: the scenario panel that holds the minigames and the
 * SinglePlayerMarathon script, the between-levels switcher, the revival popup template, the
 * results panel, and the single-player rules panel with its avatar, name entry, difficulty choice
 * and energy bars. Build creates the panel and script first and stores the script on
 * Game.singlePlayerScript, then wires every other part to that script. The rules panel comes last
 * because it needs the finished script and panel. NameField and EnergyBars are public so that the
 * multiplayer builder reuses them for its own name slots and energy bars.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The single-player part of the scene: the rules panel, the GameScenarioPanel with the marathon,
/// the between-levels screen and the minigames, the revival popup and the results.
/// </summary>
public static class Marathon
{
	public static void Build (Game game, Transform canvas)
	{
		GameObject scenarioPanel = SceneKit.Panel ("GameScenarioPanel", canvas, false);
		SinglePlayerMarathon marathon = scenarioPanel.AddComponent<SinglePlayerMarathon> ();
		// The marathon script starts disabled; it is stored on Game here because Match, Shop and
		// Settings read it after this method returns.
		marathon.enabled = false;
		game.singlePlayerScript = marathon;

		// Minigames.Build fills the scenario panel and returns its PlayerActions; the
		// current-scenario sender and the list of games are both taken from that same object.
		PlayerActions actions = Minigames.Build (scenarioPanel);
		marathon.playerAction = actions;
		marathon.currentScenrioMessageSender = actions.GetComponent<SendMessageOnChangeCurrentScenario> ();
		marathon.availableGames = actions.availableGames;
		// playedGames holds one flag per entry of availableGames, index for index, so the two
		// arrays keep the same length.
		marathon.playedGames = new bool[actions.availableGames.Length];
		// Popups.ResultPopup is read at this point, so the marathon keeps whatever it holds when
		// Build runs; MainScene calls Popups.Build before this.
		marathon.textPopupTemplate = Popups.ResultPopup;
		// Eight level targets from 3 to 17, two apart. Switcher hands this same array object to
		// the level switcher, so a change made through either reference is seen by both.
		marathon.unlockScoreTargets = new int[] { 3, 5, 7, 9, 11, 13, 15, 17 };
		marathon.timer = SceneKit.Add<LayoutElement> ("MarathonTimer", scenarioPanel.transform, 0, 850, 400, 60);
		marathon.SpaceObject = SceneKit.Node ("SpaceObject", scenarioPanel.transform);
		marathon.wellDoneText = SceneKit.Label (scenarioPanel.transform, "WellDone", "WELL DONE!", 0, 0).gameObject;
		marathon.wellDoneText.SetActive (false);
		// Empty here; Match.Build later replaces it with an array holding the lock screen.
		marathon.multiPlayerNeededOnly = new GameObject[0];
		marathon.SPSwitcherUI = Switcher (scenarioPanel.transform, marathon, actions);
		marathon.revivalScreenPopup = RevivalTemplate (game);
		marathon.results = Results (canvas, scenarioPanel, game);

		RulesPanel (game, canvas, marathon, scenarioPanel);
	}

	/// <summary>
	/// Builds the single-player rules panel as two full-screen sections on one panel: the avatar
	/// section with portrait, skill, name, colour-blind toggle, difficulty and energy, and a rules
	/// text section. The panel transform is stored both as the shown panel and as its template.
	/// </summary>
	static void RulesPanel (Game game, Transform canvas, SinglePlayerMarathon marathon, GameObject scenarioPanel)
	{
		RulesSinglePlayer rules = game.GetComponent<RulesSinglePlayer> ();
		GameObject panel = SceneKit.Panel ("SinglePlayerRules", canvas, false);
		Transform t = panel.transform;
		rules.showRulesPanel = t;
		rules.showRulesPanelTemplate = t;
		rules.singlePlayer = marathon;
		rules.GameScenarioPanel = scenarioPanel;

		rules.avatarSection = SceneKit.Node ("AvatarSection", t, 0, 0, Screen.width, Screen.height);
		Transform avatar = rules.avatarSection.transform;
		SceneKit.Add<RawImage> ("Portrait", avatar, 0, 600, 300, 300).gameObject.AddComponent<PlayerPortrait> ();
		// Find looks up the image just made by its name SkillIcon, so PlayerSkillIcon gets the
		// Image on its own object; if the node is renamed without changing the Find argument, Find
		// returns null and GetComponent throws.
		SceneKit.Add<Image> ("SkillIcon", avatar, 200, 600, 100, 100).gameObject.AddComponent<PlayerSkillIcon> ().playerSkillIcon = avatar.Find ("SkillIcon").GetComponent<Image> ();
		rules.Skill_Text = SceneKit.Label (avatar, "SkillName", "", 0, 420);

		PlayerNameSinglePlayer nameEntry = SceneKit.Node ("NameEntry", avatar, 0, 300, 800, 100).AddComponent<PlayerNameSinglePlayer> ();
		// The single player uses slot id 0, and the same 0 is passed along with the end-edit
		// listener, so AddName gets the id of the slot that was edited.
		nameEntry.playerNameEntitie = NameField (nameEntry.transform, "PlayerName", 0);
		nameEntry.playerNameEntitie._inputField.onEndEdit.AddPersistentListener (nameEntry, "AddName", 0);

		rules.colorBlindToggle = SceneKit.Add<Toggle> ("ColorBlindToggle", avatar, 0, 150, 500, 100);
		SceneKit.Label (rules.colorBlindToggle.transform, "Text", "COLOUR-BLIND MODE", 0, 0, 500, 100);
		rules.colorBlindToggle.onValueChanged.AddPersistentListener (rules, "OnColorBlindToggleChanged");

		ExpertToggle expert = SceneKit.Node ("ExpertToggle", avatar, 0, 0, 800, 120).AddComponent<ExpertToggle> ();
		// Both difficulty buttons are made without label text, so their NORMAL and EXPERT labels
		// are added below as named children, and each selected marker is a child of its own
		// button.
		expert.normal = SceneKit.Button (expert.transform, "NormalButton", null, expert, "OnNormal", null, -200, 0, 300, 100);
		expert.hard = SceneKit.Button (expert.transform, "ExpertButton", null, expert, "OnHard", null, 200, 0, 300, 100);
		expert.textNormalButton = SceneKit.Label (expert.normal.transform, "Text", "NORMAL", 0, 0, 300, 100);
		expert.textHardButton = SceneKit.Label (expert.hard.transform, "Text", "EXPERT", 0, 0, 300, 100);
		expert.bgElementNormal = SceneKit.Node ("NormalSelected", expert.normal.transform);
		expert.BgElementHard = SceneKit.Node ("ExpertSelected", expert.hard.transform);
		expert.activeColor = Color.white;
		expert.inActiveColor = Color.gray;

		EnergyTween energy = SceneKit.Node ("SinglePlayerEnergy", avatar, 0, -200, 600, 80).AddComponent<EnergyTween> ();
		energy.isLocalPartyMode = false;
		// EnergyTween and EnergyBarUpdater share the one array of three bar objects, so both work
		// on the same bars; isSinglePlayer is set only on this single-player updater.
		energy.bars = EnergyBars (energy.transform);
		EnergyBarUpdater lives = energy.gameObject.AddComponent<EnergyBarUpdater> ();
		lives.bars = energy.bars;
		lives.isSinglePlayer = true;
		energy._soundEffcet = SceneKit.Speaker ("EnergySound", energy.transform);

		SceneKit.Button (avatar, "RulesButton", "RULES", rules, "onRulesPressed", null, 0, -400);
		SceneKit.Button (avatar, "NextButton", "NEXT", rules, "OnNextSinglePlayerPressed", null, 250, -700, 400, 120);
		SceneKit.Button (avatar, "BackButton", "BACK", rules, "onBack", null, -250, -700, 400, 120);

		rules.RulesSection = SceneKit.Node ("RulesSection", t, 0, 0, Screen.width, Screen.height);
		SceneKit.Label (rules.RulesSection.transform, "RulesText", "Play one minigame after another. Each level won takes you further; a lost level ends the run unless you spend coins to revive. Reach the target level to unlock a new minigame.", 0, 200, 900, 800);
		SceneKit.Button (rules.RulesSection.transform, "RulesBack", "BACK TO GAME", rules, "onBackFromRules", null, 0, -700);
		// The rules text section is hidden after its children are made, which leaves the avatar
		// section as the visible part of the panel.
		rules.RulesSection.SetActive (false);
	}

	/// <summary>A name slot: an input field, its text and placeholder.</summary>
	public static PlayerNameEntity NameField (Transform parent, string name, int id)
	{
		// isActive starts true here; Match.RulesPanel overwrites it for its slots, keeping it true
		// only for the first three.
		PlayerNameEntity entity = SceneKit.Node (name, parent, 0, 0, 800, 100).AddComponent<PlayerNameEntity> ();
		entity.ID = id;
		entity.isActive = true;
		entity._inputField = entity.gameObject.AddComponent<InputField> ();
		// The text and the placeholder both fill the 800 by 100 slot, and the InputField is told
		// to show what is typed in _text.
		entity._text = SceneKit.Label (entity.transform, "Text", "", 0, 0, 800, 100);
		entity._inputField.textComponent = entity._text;
		entity._inputField.placeholder = SceneKit.Label (entity.transform, "Placeholder", "", 0, 0, 800, 100);
		return entity;
	}

	public static GameObject[] EnergyBars (Transform parent)
	{
		// Three bars, 120 wide, at x -150, 0 and 150, which leaves a gap of 30 between neighbours;
		// bar i is named EnergyBar followed by i.
		GameObject[] bars = new GameObject[3];
		for (int i = 0; i < bars.Length; i++)
			bars [i] = SceneKit.Picture (parent, "EnergyBar" + i, "Energy tube", -150 + 150 * i, 0, 120, 60).gameObject;
		return bars;
	}

	/// <summary>
	/// Builds the between-levels screen inside the scenario panel and returns its tweener; the
	/// screen shares the marathon's PlayerActions and its array of unlock targets.
	/// </summary>
	static MGSwitcherUITweener Switcher (Transform parent, SinglePlayerMarathon marathon, PlayerActions actions)
	{
		GameObject go = SceneKit.Panel ("LevelSwitcher", parent, false);
		MGSwitcherUITweener s = go.AddComponent<MGSwitcherUITweener> ();
		Transform t = go.transform;
		s._playerActions = actions;
		s.SpMarathon = marathon;
		s.unlockScoreTargets = marathon.unlockScoreTargets;
		// The tweened transform, its start and its target are all the panel's own RectTransform;
		// the explicit cast throws an InvalidCastException if the panel's transform is not a
		// RectTransform.
		s._transform = (RectTransform)t;
		s.orignalPos = (RectTransform)t;
		s.targetPosition = (RectTransform)t;
		s.MgWinSound = SceneKit.Speaker ("LevelWinSound", t);
		ColorBlindToggleManager colours = SceneKit.Node ("ColourBlind", t, 0, -850, 600, 100).AddComponent<ColorBlindToggleManager> ();
		colours.isSPMode = true;
		colours.colorBlindToggle = colours.gameObject.AddComponent<Toggle> ();
		// The off and on images are placed at the same spot, x -250, one over the other.
		colours.cbImageOff = SceneKit.Picture (colours.transform, "ColourBlindOff", "Colour-blind off", -250, 0, 80, 80);
		colours.cbImageOn = SceneKit.Picture (colours.transform, "ColourBlindOn", "Colour-blind on", -250, 0, 80, 80);
		colours.staticText = SceneKit.Label (colours.transform, "ColourBlindText", "COLOUR-BLIND", 0, 0, 300, 80);
		colours.detailText = SceneKit.Label (colours.transform, "ColourBlindState", "", 200, 0, 100, 80);
		colours.fullAlpha = Color.white;
		// noAlpha is white at 30 percent opacity, the faded state against fullAlpha's fully opaque
		// white.
		colours.noAlpha = new Color (1, 1, 1, 0.3f);
		colours.fadeTime = 0.5f;
		colours.waitTime = 1;
		colours.colorBlindToggle.onValueChanged.AddPersistentListener (colours, "setGameColorMode");

		s.launchManager = go.AddComponent<GameLaunchManager> ();
		s.launchManager.parentTextsPanel = SceneKit.Node ("LaunchTexts", t);
		// One GameLaunchManager on the switcher panel fills two roles, the launch manager and the
		// mutation caller.
		s.alianMutationCaller = s.launchManager;

		s.title = SceneKit.Label (t, "SwitcherTitle", "LEVEL COMPLETE", 0, 850);
		// Of the two subtitles that share y 750, WELL DONE starts visible and YOU SURVIVED starts
		// hidden.
		s.Title_welldone = SceneKit.Label (t, "TitleWellDone", "WELL DONE", 0, 750).gameObject;
		s.Title_Survival = SceneKit.Label (t, "TitleSurvival", "YOU SURVIVED", 0, 750).gameObject;
		s.Title_Survival.SetActive (false);
		s.playedGamesText = SceneKit.Label (t, "LevelNumber", "", 0, 650);
		s.playedGamesText.gameObject.AddComponent<SpLevelNumberDisplayer> ();
		s.levelText = SceneKit.Label (t, "FirstLevelText", "GET READY", 0, 550).gameObject;

		s.AvatarSection = SceneKit.Node ("SwitcherAvatar", t, 0, 400, 300, 200);
		SceneKit.Add<Image> ("SkillIcon", s.AvatarSection.transform, 0, 0, 100, 100).gameObject.AddComponent<PlayerSkillIcon> ().playerSkillIcon = s.AvatarSection.transform.Find ("SkillIcon").GetComponent<Image> ();
		s.Skill_Text = SceneKit.Label (t, "SwitcherSkill", "", 0, 280);
		s._playerName = SceneKit.Label (t, "SwitcherPlayerName", "", 0, 200).gameObject;
		s._playerName.AddComponent<PlayerNameText> ();

		s.TextBox = SceneKit.Node ("TextBox", t, 0, 0, 900, 500);
		Transform box = s.TextBox.transform;
		SceneKit.Label (box, "LastGameTitle", "LAST GAME", -250, 200, 400, 80);
		s.gamePlayed = SceneKit.Label (box, "LastGame", "", 250, 200, 400, 80);
		SceneKit.Label (box, "LevelTimeTitle", "LEVEL TIME", -250, 100, 400, 80);
		s.TimerTextLevel = SceneKit.Label (box, "LevelTime", "", 250, 100, 400, 80);
		SceneKit.Label (box, "MissionTimeTitle", "MISSION TIME", -250, 0, 400, 80);
		s.TimerTextMission = SceneKit.Label (box, "MissionTime", "", 250, 0, 400, 80);
		SceneKit.Label (box, "DifficultyTitle", "DIFFICULTY", -250, -100, 400, 80);
		s.difficultyText = SceneKit.Label (box, "Difficulty", "EASY", 250, -100, 400, 80);
		s.fasterText = SceneKit.Label (box, "Faster", "FASTER!", 0, -200).gameObject;
		s.fasterText.SetActive (false);

		SceneKit.Label (t, "NextTargetTitle", "NEXT UNLOCK AT LEVEL", 0, -350);
		s.nextTargetText = SceneKit.Label (t, "NextTarget", "", 0, -430);

		s.nextButton = SceneKit.Node ("SwitcherButtons", t, 0, -650, 600, 150);
		// NEXT LEVEL and CONTINUE both call goBack and share the SwitcherButtons node; CONTINUE
		// starts hidden.
		Button next = SceneKit.Button (s.nextButton.transform, "NextLevelButton", "NEXT LEVEL", s, "goBack");
		s.buttonNext = next.gameObject;
		// This depends on SceneKit.Button giving a labelled button a child named Text; without it
		// Find returns null and GetComponent throws.
		s.buttonText = next.transform.Find ("Text").GetComponent<Text> ();
		s.buttonContinue = SceneKit.Button (s.nextButton.transform, "ContinueButton", "CONTINUE", s, "goBack").gameObject;
		s.buttonContinue.SetActive (false);
		return s;
	}

	/// <summary>
	/// Builds the revival popup as a template: a portrait with its video, a heart animation, a
	/// countdown bar, the coin price and the YES and NO buttons.
	/// </summary>
	static RevivalPopup RevivalTemplate (Game game)
	{
		GameObject go = SceneKit.Template ("RevivalPopup");
		RevivalPopup revival = go.AddComponent<RevivalPopup> ();
		ReviveAvatar avatar = go.AddComponent<ReviveAvatar> ();
		Transform t = go.transform;
		SceneKit.Label (t, "RevivalTitle", "REVIVE?", 0, 700);
		RawImage portrait = SceneKit.Add<RawImage> ("RevivePortrait", t, 0, 400, 300, 300);
		avatar.playerPortrait = portrait;
		avatar.playerPortraitAnimated = SceneKit.Movie (portrait, true);
		avatar._heartAnim = SceneKit.Picture (t, "Heart", "Heart", 0, 150).gameObject.AddComponent<Animator> ();
		// The countdown bar is its own scale target, and the same object is given to ReviveAvatar
		// as normalizedTimeReceiver, which links the timer and the avatar through that one object.
		RectScaleTimer countdown = SceneKit.Add<RectScaleTimer> ("ReviveCountdown", t, 0, 0, 600, 30);
		countdown.isEliminationScreen = true;
		countdown.target = (RectTransform)countdown.transform;
		countdown.gameObject.AddComponent<Image> ();
		avatar.normalizedTimeReceiver = countdown.gameObject;
		avatar.eliminationSound = SceneKit.Speaker ("CountdownSound", t);
		avatar.confirmationTime = 3;

		Image coin = SceneKit.Picture (t, "ReviveCoin", "Coin", -100, -150);
		// The shake script sits on the coin and is pointed at the coin's own Image.
		revival.ShakeCoin = coin.gameObject.AddComponent<shakeScript> ();
		revival.ShakeCoin.ItemToShake = coin;
		revival.PriceText = SceneKit.Label (t, "RevivePrice", "", 100, -150, 300, 80);
		revival.NotEnoughCoins = SceneKit.Speaker ("NotEnoughCoins", t);
		SceneKit.Button (t, "ReviveYes", "YES", revival, "onYes", null, -250, -500, 400, 120);
		SceneKit.Button (t, "ReviveNo", "NO", revival, "onNo", null, 250, -500, 400, 120);
		return revival;
	}

	/// <summary>
	/// Builds the marathon results panel on the canvas: score, time, high score, next unlock level,
	/// coins earned, double-coins, and the share, play again and main menu buttons.
	/// </summary>
	static MarathonResults Results (Transform canvas, GameObject scenarioPanel, Game game)
	{
		GameObject go = SceneKit.Panel ("MarathonResults", canvas, false);
		MarathonResults results = go.AddComponent<MarathonResults> ();
		Transform t = go.transform;
		results.gameScenarioPanel = scenarioPanel;
		SceneKit.Label (t, "ResultsTitle", "RESULTS", 0, 850);
		results.failString = SceneKit.Label (t, "FailReason", "", 0, 750);
		results.failString.gameObject.AddComponent<SP_RoundResultLanguage> ();
		SceneKit.Label (t, "ScoreTitle", "SCORE", -250, 600, 400, 80);
		results.gamePlayed = SceneKit.Label (t, "Score", "", 250, 600, 400, 80);
		SceneKit.Label (t, "TimeTitle", "TIME", -250, 500, 400, 80);
		results.timeElapsed = SceneKit.Label (t, "Time", "", 250, 500, 400, 80);
		SceneKit.Label (t, "HighScoreTitle", "HIGH SCORE", -250, 400, 400, 80);
		results.highScore = SceneKit.Label (t, "HighScore", "", 250, 400, 400, 80);
		results.newHighScoreText = SceneKit.Label (t, "NewHighScore", "NEW HIGH SCORE!", 0, 300);
		SceneKit.Label (t, "NextUnlockTitle", "NEXT UNLOCK AT LEVEL", -250, 200, 400, 80);
		results.nextMgUnlockLevel = SceneKit.Label (t, "NextUnlock", "", 250, 200, 400, 80);
		SceneKit.Label (t, "CoinsTitle", "COINS EARNED", -250, 100, 400, 80);
		results.coinsEarnedText = SceneKit.Label (t, "CoinsEarned", "", 250, 100, 400, 80);
		// The double-coins button is made with no target; the WatchAdButton added on it next is
		// given a click listener for watchAd with the argument 3.
		results.doubleTheCoinsButton = SceneKit.Button (t, "DoubleCoins", "DOUBLE COINS", null, null, null, 0, -50);
		WatchAdButton doubleCoins = results.doubleTheCoinsButton.gameObject.AddComponent<WatchAdButton> ();
		results.doubleTheCoinsButton.onClick.AddPersistentListener (doubleCoins, "watchAd", 3);
		results.loseSfx = SceneKit.Speaker ("LoseSound", t);

		results.shareTextParent = SceneKit.Node ("ShareTexts", t, 0, -200, 800, 200);
		results.userId = SceneKit.Label (results.shareTextParent.transform, "UserId", "", 0, 40);
		results.dateStamp = SceneKit.Label (results.shareTextParent.transform, "DateStamp", "", 0, -40);
		// The share texts start hidden, and NativeShare is given this same object, so the results
		// panel and the share code work on one set of labels.
		results.shareTextParent.SetActive (false);

		// This finds the NativeShare that MainScene.BuildGameObject added to the Game object.
		NativeShare share = game.GetComponent<NativeShare> ();
		share.shareTextParent = results.shareTextParent;
		share.ShareMessage = "How far can you get? Play the marathon and beat my score!";
		SceneKit.Button (t, "ShareButton", "SHARE", results, "ShareScreenShot", null, 0, -350);
		SceneKit.Button (t, "PlayAgainButton", "PLAY AGAIN", results, "onPlayAgain", null, 0, -550);
		SceneKit.Button (t, "MainMenuButton", "MAIN MENU", results, "onMainMenu", null, 0, -750);
		return results;
	}
}
