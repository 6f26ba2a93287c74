/*
 * Builds every multiplayer screen and template and links them to the state scripts on the Game
 * object. These are the player-names and rules panel, the character sheet, the scenario panel with
 * its task indicators, and the lock screen carrying the alien's invite, disruption and
 * forced-elimination panels. Then come the round result with its elimination vote, and the game
 * result with the alien reveal. Build makes one player-chooser template and shares it between the
 * scenario panel and the round result; LockScreen makes the alien's chooser as a second template.
 * Build must run after Marathon.Build, since it reads Game.singlePlayerScript and overwrites its
 * multiPlayerNeededOnly list.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// The multiplayer part of the scene: the names and rules panel, the character sheet, the
/// scenario panel and its player chooser, the lock screen with the alien's choices, the round
/// result with the elimination vote, and the game result.
/// </summary>
public static class Match
{
	public static void Build (Game game, Transform canvas, PlayerActions actions)
	{
		RulesPanel (game, canvas);
		CharacterSheet (game, canvas);
		// This one chooser serves both the specialist choice on the scenario panel and the
		// elimination choice in the round result, so a change to it affects both.
		Transform chooser = Chooser ("PlayerChooser", false);
		ScenarioPanel (game, canvas, chooser);
		// The PlayerAction state uses the marathon's PlayerActions object as both its shown
		// transform and its template, so both modes play their minigames on the same object.
		game.GetComponent<PlayerAction> ().playerActionTransform = actions.transform;
		game.GetComponent<PlayerAction> ().playerActionTemplate = actions.transform;
		// LockScreen must come before RoundResult and the loop below, because it creates the alien
		// invite and the wild-card panels that they read from game._wildCard.
		GameObject lockScreen = LockScreen (game, actions);
		// This replaces the empty array Marathon.Build set, making the lock screen the one entry
		// in the list.
		game.singlePlayerScript.multiPlayerNeededOnly = new GameObject[] { lockScreen };
		RoundResult (game, canvas, chooser);
		GameResult (game, canvas);
		// The true argument includes inactive children as well as actions itself; only LineMakers
		// marked Istutorial are given the alien panels, and the others keep their own values.
		foreach (LineMaker line in actions.GetComponentsInChildren<LineMaker> (true))
			if (line.Istutorial) {
				line.alienIvite = game._wildCard.alienInvitePanel;
				line.alienInvitePlayer = game._wildCard.alienInvite.invitePanelPlayer;
				line.alienWildCard = game._wildCard.alienWildCardPanel;
				line.alienForcePanel = game._wildCard.alienForcedEliminatePanel;
			}
	}

	/// <summary>
	/// Builds the multiplayer setup panel: six name slots of which three are shown, the show-rules
	/// toggle, the energy bars and the navigation buttons, plus a hidden rules section with topic
	/// buttons and a hold-for-hint button.
	/// </summary>
	static void RulesPanel (Game game, Transform canvas)
	{
		Rules rules = game.GetComponent<Rules> ();
		GameObject panel = SceneKit.Panel ("MultiplayerRules", canvas, false);
		Transform t = panel.transform;
		rules.showRulesPanel = rules.showRulesPanelTemplate = t;
		rules.avatarSection = SceneKit.Node ("PlayersSection", t, 0, 0, Screen.width, Screen.height);
		Transform players = rules.avatarSection.transform;
		SendMessageOnEvent setupTutorial = rules.avatarSection.AddComponent<SendMessageOnEvent> ();
		setupTutorial.target = game.gameObject;
		setupTutorial.message = "checkIfSetupTextShown";
		setupTutorial.onEnable = false;
		setupTutorial.start = true;
		SceneKit.Label (players, "PlayersTitle", "WHO IS PLAYING?", 0, 800);
		PlayerNameSetup names = SceneKit.Node ("PlayerNames", players, 0, 200, 900, 1000).AddComponent<PlayerNameSetup> ();
		rules._playerNameSection = names;
		names.playerNameEntities = new PlayerNameEntity[6];
		// Slots are stacked 150 apart from y 450, so slot 0 is at 450 and slot 5 at -300. Each
		// end-edit listener carries the slot index, which matches the ID that NameField gave the
		// slot.
		for (int i = 0; i < 6; i++) {
			PlayerNameEntity slot = Marathon.NameField (names.transform, "PlayerName" + i, i);
			slot.transform.localPosition = new Vector3 (-60, 450 - 150 * i, 0);
			slot._inputField.onEndEdit.AddPersistentListener (names, "AddName", i);
			// Only slots 3 to 5 get a remove button, each passing its own index; slots 0 to 2 have
			// no remove button.
			if (i >= 3)
				SceneKit.Button (slot.transform, "RemovePlayer" + i, "X", names, "RemovePlayers", i, 500, 0, 100, 100);
			// The first three slots start active and visible and the other three inactive and
			// hidden; names.playerNameEntities index i is slot i.
			slot.isActive = i < 3;
			slot.gameObject.SetActive (i < 3);
			names.playerNameEntities [i] = slot;
		}
		names.addButton = SceneKit.Button (players, "AddPlayer", "ADD PLAYER", names, "AddPlayer", null, 0, -450).gameObject;
		rules.showGameRulesToggle = SceneKit.Add<Toggle> ("ShowRulesToggle", players, 0, -580, 500, 100);
		SceneKit.Label (rules.showGameRulesToggle.transform, "Text", "SHOW GAME RULES", 0, 0, 500, 100);
		rules.showGameRulesToggle.onValueChanged.AddPersistentListener (rules, "onRulesToggle");
		EnergyTween energy = SceneKit.Node ("LocalPartyEnergy", players, 0, -680, 600, 80).AddComponent<EnergyTween> ();
		energy.isLocalPartyMode = true;
		energy.bars = Marathon.EnergyBars (energy.transform);
		// Here the tween is in local-party mode and the updater's isSinglePlayer is not set,
		// unlike the single-player bars in Marathon.
		energy.gameObject.AddComponent<EnergyBarUpdater> ().bars = energy.bars;
		energy._soundEffcet = SceneKit.Speaker ("EnergySound", energy.transform);
		SceneKit.Button (players, "RulesButton", "RULES", rules, "onRulesPressed", null, 0, -800, 300, 100);
		SceneKit.Button (players, "NextButton", "NEXT", rules, "OnNextPressed", null, 300, -900, 400, 100);
		SceneKit.Button (players, "BackButton", "BACK", rules, "onBack", null, -300, -900, 400, 100);
		rules.RulesSection = SceneKit.Node ("RulesSection", t, 0, 0, Screen.width, Screen.height);
		SceneKit.Label (rules.RulesSection.transform, "RulesText", "Each round one player is the specialist. Everybody plays a minigame to repair the ship; failures damage it. One of you is an alien who wants the ship destroyed: find and eliminate the alien before the ship falls apart.", 0, 200, 900, 800);
		SceneKit.Button (rules.RulesSection.transform, "RulesBack", "BACK TO GAME", rules, "onBackFromRules", null, 0, -700);
		// The generic argument names the RulesPanel component type, not this method; the same
		// holds for CharacterSheet, ScenarioPanel, RoundResult and GameResult below, where a
		// component type and a method of this class share a name.
		RulesPanel topics = rules.RulesSection.AddComponent<RulesPanel> ();
		// The main and the sub panel are the same RulesSection object.
		topics.rulesPanelMain = topics.rulesPanelSub = rules.RulesSection;
		string[,] buttons = {
			{ "SETUP", "onGeneral" }, { "CHARACTERS", "onCharacter" }, { "MISSION", "onMission" }, { "SCORE", "onScore" },
			{ "ALIEN INVITE", "onAlienInvite" }, { "DISRUPTION", "onAlienWild" }, { "MUTATION", "onMutation" }
		};
		// Seven topics in two columns: even indexes at x -230, odd at 230, rows 110 apart going
		// down from y -150. For index 6, i / 2 is 3, so it sits alone at -230, -480. Each button
		// calls the method named in the table's second column on the RulesPanel component.
		for (int i = 0; i < buttons.GetLength (0); i++)
			SceneKit.Button (rules.RulesSection.transform, "RulesTopic" + i, buttons [i, 0], topics, buttons [i, 1], null, i % 2 == 0 ? -230 : 230, -150 - 110 * (i / 2), 440, 100);
		GameObject hint = SceneKit.Label (rules.RulesSection.transform, "RulesHint", "THE ALIEN WINS IF THE SHIP IS DESTROYED", 0, -600).gameObject;
		hint.SetActive (false);
		// The hint button has no click target; the ShowOnMouseHold on it is given the hidden hint
		// label as its target.
		GameObject hold = SceneKit.Button (rules.RulesSection.transform, "HoldForHint", "HOLD FOR A HINT", null, null, null, 0, 500, 500, 100).gameObject;
		SceneKit.Collider (hold, true);
		hold.AddComponent<ShowOnMouseHold> ().targetObejct = hint;
		rules.RulesSection.SetActive (false);
	}

	/// <summary>Name, skill and portrait of the player the object is given by SetPlayer.</summary>
	static void PlayerCard (Transform parent, float y)
	{
		// Name at y, skill 100 below, portrait 300 below; with y 800 they land at 800, 700 and
		// 500. Each label is handed to the text script on its own object.
		Text name = SceneKit.Label (parent, "PlayerName", "", 0, y);
		name.gameObject.AddComponent<PlayerNameText> ().playerNameLabel = name;
		Text skill = SceneKit.Label (parent, "PlayerSkill", "", 0, y - 100);
		skill.gameObject.AddComponent<PlayerSkillText> ().playerSkillLabel = skill;
		SceneKit.Add<RawImage> ("PlayerPortrait", parent, 0, y - 300, 300, 300).gameObject.AddComponent<PlayerPortrait> ();
	}

	/// <summary>
	/// Builds the character sheet panel: the player card, a hold-to-reveal button with human and
	/// alien texts, the alien images, the colour-blind toggle and the NEXT button with its hidden
	/// background.
	/// </summary>
	static void CharacterSheet (Game game, Transform canvas)
	{
		GameObject panel = SceneKit.Panel ("CharacterSheet", canvas, false);
		Transform t = panel.transform;
		CharacterSetup setup = game.GetComponent<CharacterSetup> ();
		setup.characterSheetTransform = setup.characterSheetTemplate = t;
		// The sender is set up with the message SetPlayer and broadcast on; the card's name, skill
		// and portrait scripts are all children of this panel.
		SendMessageOnChangeCurrentPlayer sender = panel.AddComponent<SendMessageOnChangeCurrentPlayer> ();
		sender.message = "SetPlayer";
		sender.broadcast = true;
		sender.triggetOnStart = true;
		CharacterSheet sheet = panel.AddComponent<CharacterSheet> ();
		PlayerCard (t, 800);
		// The reveal button has no click target; pressing it calls ShowAffiliation and releasing
		// it calls hideAffiliation, so the two calls bracket the time it is held.
		sheet.revealButton = SceneKit.Button (t, "RevealButton", "HOLD TO REVEAL", null, null, null, 0, 150).gameObject;
		SceneKit.OnPointer (sheet.revealButton, EventTriggerType.PointerDown, sheet, "ShowAffiliation");
		SceneKit.OnPointer (sheet.revealButton, EventTriggerType.PointerUp, sheet, "hideAffiliation");
		sheet.glow = SceneKit.Picture (t, "RevealGlow", "Glow", 0, 150, 600, 200);
		// The glow lies over the reveal button at the same spot, 0, 150; with raycastTarget off it
		// does not catch the touches meant for the button.
		sheet.glow.raycastTarget = false;
		sheet.glow.gameObject.SetActive (false);
		// Hidden deactivates and returns the same object, so each of these lines builds, hides and
		// stores in one step; the human and alien texts share one spot.
		sheet.humanAffiliationText = Hidden (SceneKit.Label (t, "HumanText", "YOU ARE HUMAN", 0, 0).gameObject);
		sheet.alienAffiliationText = Hidden (SceneKit.Label (t, "AlienText", "YOU ARE THE ALIEN", 0, 0).gameObject);
		sheet.alienAvatar = SceneKit.Picture (t, "AlienAvatar", "Alien", 0, -200, 300, 300);
		// With the Filled type the avatar's fill amount decides how much of it shows.
		sheet.alienAvatar.type = Image.Type.Filled;
		Hidden (sheet.alienAvatar.gameObject);
		sheet.alienAnimated = Hidden (SceneKit.Picture (t, "AlienAnimated", "Alien animated", 0, -200, 300, 300).gameObject);
		sheet.reftelection = Hidden (SceneKit.Picture (t, "Reflection", "Reflection", 0, -200, 300, 50).gameObject);
		sheet.timeForAnimation = 1f;
		sheet.timeForAlienAvatar = 1f;
		sheet.green = SceneKit.Palette [2];
		sheet.red = Color.red;
		sheet.colorBlindToggle = SceneKit.Add<Toggle> ("ColorBlindToggle", t, 0, -450, 500, 100);
		SceneKit.Label (sheet.colorBlindToggle.transform, "Text", "COLOUR-BLIND MODE", 0, 0, 500, 100);
		sheet.colorBlindToggle.onValueChanged.AddPersistentListener (sheet, "OnColorBlindToggleChanged");
		sheet.NextButton = SceneKit.Button (t, "SheetNext", null, sheet, "OnNextPressed", null, 0, -750);
		sheet.NextText = SceneKit.Label (sheet.NextButton.transform, "Text", "NEXT", 0, 0, 500, 120);
		// The start background sits at the same spot as the NEXT button, starts hidden and ignores
		// raycasts, so the button still gets the taps.
		sheet.roundBg = Hidden (SceneKit.Add<Image> ("StartBackground", t, 0, -750, 520, 140).gameObject).GetComponent<Image> ();
		sheet.roundBg.raycastTarget = false;
		sheet.ActiveColor = Color.white;
		sheet.inactiveColor = sheet.textInactiveColor = Color.gray;
		sheet._revealButtonSound = SceneKit.Speaker ("RevealSound", t);
	}

	/// <summary>
	/// Deactivates go and hands it back, so a builder call can be wrapped and stored in one
	/// expression.
	/// </summary>
	static GameObject Hidden (GameObject go)
	{
		go.SetActive (false);
		return go;
	}

	/// <summary>The chooser of a player; the alien's version leaves out the aliens and marks the
	/// chosen one as invited.</summary>
	static Transform Chooser (string name, bool alien)
	{
		// The tag tells the alien chooser apart from the player chooser; the same alien flag goes
		// to both the PlayerChooser and its PlayerChoice template.
		GameObject go = SceneKit.Template (name);
		go.tag = alien ? "alienChoosePanel" : "PlayerChoosePanel";
		PlayerChooser chooser = go.AddComponent<PlayerChooser> ();
		chooser.isAlienChoose = alien;
		// bg is read from the template's own root Image, which TutorialPopup also relies on for
		// its fade; if the root has no Image, bg is null.
		chooser.bg = go.GetComponent<Image> ();
		Transform t = go.transform;
		chooser.choosePlayerText = Hidden (SceneKit.Label (t, "ChooseText", alien ? "INVITE A PLAYER" : "CHOOSE THE SPECIALIST", 0, 800).gameObject);
		chooser.EliminationText = Hidden (SceneKit.Label (t, "EliminationText", "WHO IS THE ALIEN?", 0, 800).gameObject);
		chooser.eliminationGlow = Hidden (SceneKit.Picture (t, "EliminationGlow", "Glow", 0, 0, 1000, 1000).gameObject);
		chooser.eliminationGlow.GetComponent<Image> ().raycastTarget = false;
		chooser.EliminationAppearSound = SceneKit.Speaker ("EliminationSound", t);
		chooser.eliminateColor = Color.red;
		chooser.eliminateColorDark = new Color (0.4f, 0, 0, 1);
		chooser.elimanateColoringSprites = new Image[0];
		// The grid cell size, 400 by 250, matches the size of the choice template made below.
		chooser.playerChoicesContainer = SceneKit.Add<GridLayoutGroup> ("Choices", t, 0, 100, 900, 900).transform;
		chooser.playerChoicesContainer.GetComponent<GridLayoutGroup> ().cellSize = new Vector2 (400, 250);
		Button cancel = SceneKit.Button (t, "ChooserCancel", null, chooser, "Cancel", null, 0, -750);
		chooser.cancelButton = SceneKit.Label (cancel.transform, "Text", "CANCEL", 0, 0, 500, 120);
		chooser.cancelButtonTransform = cancel.transform;

		// The choice template goes under the inactive Prefabs root and is named after its chooser,
		// so the two calls give separate PlayerChooserChoice and AlienChooserChoice templates.
		GameObject choice = SceneKit.Node (name + "Choice", SceneKit.Prefabs, 0, 0, 400, 250);
		choice.AddComponent<Image> ();
		PlayerChoice pc = choice.AddComponent<PlayerChoice> ();
		choice.AddComponent<InactiveIfDead> ();
		pc.isAlienChoice = alien;
		// A click on a choice calls ChooseThisPlayer on the PlayerChoice of that same object.
		choice.AddComponent<Button> ().onClick.AddPersistentListener (pc, "ChooseThisPlayer");
		choice.AddComponent<PlayerNameText> ().playerNameLabel = SceneKit.Label (choice.transform, "Name", "", 0, 50, 400, 80);
		choice.AddComponent<PlayerSkillText> ().playerSkillLabel = SceneKit.Label (choice.transform, "Skill", "", 0, -50, 400, 80);
		chooser.playerChoiceTemplate = pc;
		return t;
	}

	/// <summary>
	/// Builds the scenario panel: round and ship health at the top, the scenario and task
	/// descriptions, the two task containers, the play and select buttons, the full-screen flash,
	/// and the task indicator template that opens the shared chooser. It also hands the tutorial
	/// its popup, select panel and flash.
	/// </summary>
	static void ScenarioPanel (Game game, Transform canvas, Transform chooser)
	{
		GameObject go = SceneKit.Panel ("ScenarioPanel", canvas, false);
		Transform t = go.transform;
		PresentScenario present = game.GetComponent<PresentScenario> ();
		present.presentScenarioTransform = present.presentScenarioTemplate = t;
		ScenarioPanel panel = go.AddComponent<ScenarioPanel> ();
		HUD hud = go.AddComponent<HUD> ();
		SceneKit.Label (t, "RoundTitle", "ROUND", -300, 880, 300, 80);
		hud.currentRoundHud = SceneKit.Label (t, "Round", "", -300, 800, 300, 80);
		SceneKit.Label (t, "ShipTitle", "SHIP", 300, 880, 300, 80);
		hud.currentHpHud = SceneKit.Label (t, "ShipHealth", "", 300, 800, 300, 80);
		panel.scenarioDescription = SceneKit.Label (t, "ScenarioDescription", "", 0, 600, 900, 200);
		SceneKit.Label (t, "SpecialTitle", "SPECIALIST TASK", 0, 430);
		panel.specialTaskDescription = SceneKit.Label (t, "SpecialTask", "", 0, 360);
		panel.specialTaskContainer = SceneKit.Node ("SpecialTasks", t, 0, 200, 900, 200).transform;
		SceneKit.Label (t, "GeneralTitle", "GENERAL TASK", 0, 30);
		panel.generalTaskDescription = SceneKit.Label (t, "GeneralTask", "", 0, -40);
		// There are three ChangeDescription scripts, one on each text. The chained assignment sets
		// a different flag on each: index 0 gets Description, 1 Special_Description and 2
		// General_Description. All three are then pointed at this panel.
		ChangeDescription [] descriptions = {
			panel.scenarioDescription.gameObject.AddComponent<ChangeDescription> (),
			panel.specialTaskDescription.gameObject.AddComponent<ChangeDescription> (),
			panel.generalTaskDescription.gameObject.AddComponent<ChangeDescription> ()
		};
		descriptions [0].Description = descriptions [1].Special_Description = descriptions [2].General_Description = true;
		foreach (ChangeDescription description in descriptions)
			description.scenarios = panel;
		panel.generalTaskCount = SceneKit.Label (t, "GeneralTaskCount", "", 0, -110);
		panel.generalTaskContainer = SceneKit.Node ("GeneralTasks", t, 0, -200, 900, 100).transform;
		// Two buttons call OnPlayPressed: a 400-wide one at x 200 beside SELECT MINIGAME at -250,
		// and an 800-wide one centred over the same row.
		panel.playButton = SceneKit.Button (t, "PlayButton", null, panel, "OnPlayPressed", null, 200, -700, 400, 120);
		panel.playButtonText = SceneKit.Label (panel.playButton.transform, "Text", "PLAY", 0, 0, 400, 120);
		panel.playButtonLarge = SceneKit.Button (t, "PlayButtonLarge", null, panel, "OnPlayPressed", null, 0, -700, 800, 120);
		panel.playButtonLargeText = SceneKit.Label (panel.playButtonLarge.transform, "Text", "PLAY", 0, 0, 800, 120);
		panel.selectMGButton = SceneKit.Button (t, "SelectMinigame", "SELECT MINIGAME", game.GetComponent<Tutorial> (), "enableSelectPanel", null, -250, -700, 400, 120).gameObject;
		// The flash covers the whole screen and starts hidden; the same object is given to the
		// tutorial at the end of this method.
		panel.flash = Hidden (SceneKit.Picture (t, "Flash", "Flash", 0, 0, Screen.width, Screen.height).gameObject);
		panel.active = Color.white;
		panel.inactive = Color.gray;
		// These templates go under the inactive Prefabs root, so they stay hidden where they are
		// built.
		panel.taskTitleTemplate = SceneKit.Label (SceneKit.Prefabs, "TaskTitle", "").transform;
		panel.skillContainerTemplate = SceneKit.Node ("SkillContainer", SceneKit.Prefabs).transform;

		// The task indicator template is a 300 by 200 button whose click calls
		// TriggerCharacterSelection; it carries the shared chooser as its playerChooserTemplate.
		GameObject indicator = SceneKit.Node ("TaskIndicator", SceneKit.Prefabs, 0, 0, 300, 200);
		indicator.AddComponent<Image> ();
		TaskIndicator task = indicator.AddComponent<TaskIndicator> ();
		indicator.AddComponent<Button> ().onClick.AddPersistentListener (task, "TriggerCharacterSelection");
		task.inactiveSprite = SceneKit.Art ("Task button");
		task.buttonImage = indicator.GetComponent<Image> ();
		task.tapSound = SceneKit.Speaker ("TapSound", indicator.transform);
		task._icon = SceneKit.Add<Image> ("Icon", indicator.transform, -100, 0, 100, 100);
		task._Title = SceneKit.Label (indicator.transform, "Specialist", "", 50, 0, 200, 80);
		task.iconSpecialist = SceneKit.Picture (indicator.transform, "SpecialistIcon", "Specialist", -100, 0).gameObject;
		task.textChoose = SceneKit.Label (indicator.transform, "ChooseSpecialist", "CHOOSE SPECIALIST", 50, 0, 200, 80).gameObject;
		// choosePlayerText and textChoose are the same label object.
		task.choosePlayerText = task.textChoose;
		task.playerChooserTemplate = chooser;
		panel.chooseSkillIcon = indicator.transform;

		Tutorial tutorial = game.GetComponent<Tutorial> ();
		tutorial.tutorialPopupTemplate = TutorialPopup ();
		tutorial.mgSelect = SelectPanel ();
		tutorial.flash = panel.flash;
	}

	/// <summary>
	/// Builds the tutorial popup template: seven hidden info texts, seven topic buttons, BACK and
	/// GOT IT, with a panel animation on its own RectTransform and a fade on the root Image.
	/// </summary>
	static TutorialPopUp TutorialPopup ()
	{
		GameObject go = SceneKit.Template ("TutorialPopup");
		TutorialPopUp popup = go.AddComponent<TutorialPopUp> ();
		Transform t = go.transform;
		popup.animScript = go.AddComponent<PanelsAnimations> ();
		popup.animScript.targetTransform = (RectTransform)t;
		popup.animScript.shouldPlayOnPause = true;
		Fade fade = go.AddComponent<Fade> ();
		fade.targetImage = go.GetComponent<Image> ();
		fade.isFading = true;
		fade.StartOnEnable = false;
		string[,] panels = {
			{ "CharacterInfo", "Reveal your character in secret: are you human, or the alien?" },
			{ "ObjectiveInfo", "Pick the specialist for the task, then everybody plays to repair the ship." },
			{ "AlienInfo", "The alien can invite another player to join the aliens." },
			{ "SetupInfo", "Enter the names of the players." },
			{ "RoundResultInfo", "Failed tasks damage the ship. Vote to eliminate the one you suspect." },
			{ "WildCardInfo", "The alien can disrupt a round, making every minigame harder." },
			{ "MutationInfo", "A task without its specialist mutates: its minigame changes." }
		};
		// The info texts are made in table order and stored by fixed index, so made[0] is
		// CharacterInfo and made[6] is MutationInfo; reordering the table rows changes which field
		// gets which text.
		GameObject[] made = new GameObject[panels.GetLength (0)];
		for (int i = 0; i < made.Length; i++)
			made [i] = Hidden (SceneKit.Label (t, panels [i, 0], panels [i, 1], 0, 300, 900, 400).gameObject);
		popup.characterPanel = made [0];
		popup.objectivePanel = made [1];
		popup.AlienPanel = made [2];
		popup.setupPanel = made [3];
		popup.roundResultInfoPanel = made [4];
		popup.alienWildCardPanel = made [5];
		popup.mutationPanel = made [6];
		popup.alienAlertSound = SceneKit.Speaker ("AlertSound", t);
		popup.AppearingSound = SceneKit.Speaker ("AppearSound", t);
		popup.buttonsContainer = SceneKit.Node ("TopicButtons", t, 0, -300, 900, 300);
		string[,] topics = {
			{ "GAME SETUP", "showGameSetup" }, { "MISSION", "showMissionPanel" }, { "CHARACTERS", "showCharactersPanel" },
			{ "ROUND RESULTS", "showResultsPanel" }, { "MUTATIONS", "showMutationPanel" }, { "DISRUPTION", "showDisruptionPanel" },
			{ "ALIEN ABILITIES", "showAlienAbilitiesPanel" }
		};
		// Seven topic buttons in two columns, x -230 for even indexes and 230 for odd, rows going
		// down from y 150 by 110; index 6 lands at -230, -180. The buttons reach the info texts
		// through the method names they call, not through their position in either table.
		for (int i = 0; i < topics.GetLength (0); i++)
			SceneKit.Button (popup.buttonsContainer.transform, "Topic" + i, topics [i, 0], popup, topics [i, 1], null, i % 2 == 0 ? -230 : 230, 150 - 110 * (i / 2), 440, 100);
		// BACK starts hidden while GOT IT starts visible.
		popup.backButton = Hidden (SceneKit.Button (t, "TopicBack", "BACK", popup, "goBack", null, -300, -700, 400, 120).gameObject);
		SceneKit.Button (t, "GotIt", "GOT IT", popup, "gotIt", null, 300, -700, 400, 120);
		return popup;
	}

	/// <summary>
	/// Builds the minigame select template with one button per entry in Minigames.Names, each
	/// passing its own index to GameSelected. Even indexes sit at x -250 and odd ones at 250, in
	/// rows 180 apart from y 750, so index 5 is at 250, 390; panel.buttons[i] is the button for
	/// Minigames.Names[i].
	/// </summary>
	static TestPanel SelectPanel ()
	{
		GameObject go = SceneKit.Template ("SelectMinigamePanel");
		TestPanel panel = go.AddComponent<TestPanel> ();
		panel.buttons = new GameObject[Minigames.Names.Length];
		for (int i = 0; i < panel.buttons.Length; i++)
			panel.buttons [i] = SceneKit.Button (go.transform, "Select" + i, Minigames.Names [i], panel, "GameSelected", i, i % 2 == 0 ? -250 : 250, 750 - 180 * (i / 2), 450, 140).gameObject;
		panel.activeColor = Color.white;
		panel.textInActiveColor = Color.gray;
		SceneKit.Button (go.transform, "SelectClose", "CLOSE", panel, "onClose", null, 0, -850);
		return panel;
	}

	/// <summary>
	/// Builds the lock screen under the PlayerActions object and, as its siblings there, the
	/// alien's invite, invited-player, disruption and forced-elimination panels. It links
	/// AlienInvite and WildCard to each other and returns the lock screen root.
	/// </summary>
	static GameObject LockScreen (Game game, PlayerActions actions)
	{
		// The lock screen is a child of the PlayerActions object rather than of the canvas, and
		// the two swipe targets below are made beside it there.
		GameObject go = SceneKit.Panel ("LockScreen", actions.transform);
		Transform t = go.transform;
		SwipeDetector swipe = go.AddComponent<SwipeDetector> ();
		swipe.isRoundLockScreen = true;
		swipe.minSwipeDistY = 200;
		swipe.playerAction = actions;
		swipe.swipeSound = SceneKit.Speaker ("SwipeSound", t);
		// LockScreenAway is placed one screen height up and LockScreenBump 100 up; these are the
		// two positions given to the swipe detector.
		swipe.targetPositionTween = (RectTransform)SceneKit.Node ("LockScreenAway", actions.transform, 0, Screen.height).transform;
		swipe.targetPosition = (RectTransform)SceneKit.Node ("LockScreenBump", actions.transform, 0, 100).transform;
		swipe.arrow = SceneKit.Label (t, "SwipeUp", "SWIPE UP TO PLAY", 0, -700).gameObject;
		SendMessageOnChangeCurrentPlayer sender = go.AddComponent<SendMessageOnChangeCurrentPlayer> ();
		sender.message = "SetPlayer";
		sender.broadcast = true;
		sender.triggetOnStart = true;
		go.AddComponent<SetActiveOnChangeCurrentPlayer> ();
		Text name = SceneKit.Label (t, "TurnOf", "", 0, 700);
		name.gameObject.AddComponent<TextUppperCase> ();
		name.gameObject.AddComponent<PlayerNameText> ().playerNameLabel = name;

		LockScreenUI ui = go.AddComponent<LockScreenUI> ();
		ui.Character = SceneKit.Add<Image> ("Avatar", t, 0, 300, 400, 400);
		SceneKit.Add<Image> ("SkillIcon", ui.Character.transform, 150, -150, 100, 100);
		// As many avatar sprites as there are skill names, nine here.
		ui.sprites = SceneKit.Arts ("Avatar ", game.skillNames.Length);
		ui.infoButton = SceneKit.Button (t, "RoundInfo", "ROUND INFO", game.GetComponent<Tutorial> (), "onRoundResultInfoPressed", null, 350, 850, 300, 100).gameObject;
		// Two full-width strips, 20 high, at y 900 and -900, one at the top and one at the bottom
		// of the screen.
		ui.MG_color_border0 = SceneKit.Add<Image> ("TaskBorderTop", t, 0, 900, Screen.width, 20);
		ui.MG_color_border1 = SceneKit.Add<Image> ("TaskBorderBottom", t, 0, -900, Screen.width, 20);
		ui.bg = go.GetComponent<Image> ();
		ui.specialColor = Color.yellow;
		ui.darkSpecial = new Color (0.3f, 0.3f, 0, 1);
		ui.generalColor = Color.cyan;
		ui.darkGeneral = new Color (0, 0.3f, 0.3f, 1);
		ui.colorBlindToggle = SceneKit.Add<Toggle> ("ColorBlindToggle", t, 0, -450, 500, 100);
		SceneKit.Label (ui.colorBlindToggle.transform, "Text", "COLOUR-BLIND MODE", 0, 0, 500, 100);
		// The toggle gets two listeners, LockScreenUI.setColorBlind and
		// ColorBlindManager.OnColorBlindToggleChanged, and both are called on each change.
		ui.colorBlindToggle.onValueChanged.AddPersistentListener (ui, "setColorBlind");
		ColorBlindManager colours = ui.colorBlindToggle.gameObject.AddComponent<ColorBlindManager> ();
		colours.colorBlindToggle = ui.colorBlindToggle;
		ui.colorBlindToggle.onValueChanged.AddPersistentListener (colours, "OnColorBlindToggleChanged");

		WildCard wild = game._wildCard;
		// The invite and wild-card panels stay up once the lock screen has slid away.
		t = actions.transform;
		// AlienInvite is added to the PlayerActions object. The invite and the wild card each keep
		// a reference to the other, so the same invite is reachable through swipe.alienInvite and
		// through game._wildCard.alienInvite.
		AlienInvite invite = actions.gameObject.AddComponent<AlienInvite> ();
		swipe.alienInvite = invite;
		invite.wildCard = wild;
		wild.alienInvite = invite;
		// The alien chooser is a second chooser template, built with the alien flag set.
		invite.playerChooserTemplate = Chooser ("AlienChooser", true);
		invite.players = new GameObject[0];
		invite.invitePanelAlien = Hidden (SceneKit.Panel ("AlienInvitePanel", t));
		Transform alien = invite.invitePanelAlien.transform;
		// The invite text and the declined text share y 400; the declined one starts hidden.
		invite.descriptionMessage = SceneKit.Label (alien, "InviteText", "YOU MAY INVITE A PLAYER TO JOIN THE ALIENS", 0, 400).gameObject;
		invite.declineMessage = Hidden (SceneKit.Label (alien, "DeclinedText", "YOUR LAST INVITE WAS DECLINED. INVITE AGAIN?", 0, 400).gameObject);
		invite._timeToChooseRing = SceneKit.Add<Image> ("InviteRing", alien, 0, 100, 200, 200);
		SceneKit.Button (alien, "InviteButton", "INVITE", invite, "choosePlayer", null, -250, -300, 400, 120);
		SceneKit.Button (alien, "InviteCancel", "NOT NOW", invite, "Cancel", null, 250, -300, 400, 120);
		// This DISRUPT button on the invite panel calls useWildCard on the wild card, the same
		// method as the DISRUPT button on the wild-card panel.
		invite.wildCardButton = SceneKit.Button (alien, "InviteWildCard", "DISRUPT", wild, "useWildCard", null, 0, -500, 400, 120).gameObject;
		invite.invitePanelPlayer = Hidden (SceneKit.Panel ("InvitedPanel", t));
		Transform invited = invite.invitePanelPlayer.transform;
		SceneKit.Label (invited, "InvitedText", "THE ALIEN INVITES YOU TO JOIN", 0, 400);
		invite._timeToAcceptRing = SceneKit.Add<Image> ("AcceptRing", invited, 0, 100, 200, 200);
		invite.timeToAcceptText = SceneKit.Label (invited, "AcceptTime", "", 0, 100, 200, 200);
		SceneKit.Button (invited, "AcceptInvite", "JOIN", invite, "onInviteYes", null, -250, -300, 400, 120);
		SceneKit.Button (invited, "DeclineInvite", "REFUSE", invite, "onInviteNo", null, 250, -300, 400, 120);

		// The wild card reuses the alien's invite panel object, so showing or hiding it through
		// either reference acts on the one panel.
		wild.alienInvitePanel = invite.invitePanelAlien;
		// The wild-card and forced-elimination panels share one layout: text at y 400, a ring with
		// a time label over it at 100, and the action and NOT NOW buttons at -300. Both start
		// hidden.
		wild.alienWildCardPanel = Hidden (SceneKit.Panel ("WildCardPanel", t));
		SceneKit.Label (wild.alienWildCardPanel.transform, "WildCardText", "DISRUPT THE NEXT ROUND?", 0, 400);
		wild._timeToChooseRing = SceneKit.Add<Image> ("WildCardRing", wild.alienWildCardPanel.transform, 0, 100, 200, 200);
		wild.timeChooseTimer = SceneKit.Label (wild.alienWildCardPanel.transform, "WildCardTime", "", 0, 100, 200, 200);
		SceneKit.Button (wild.alienWildCardPanel.transform, "UseWildCard", "DISRUPT", wild, "useWildCard", null, -250, -300, 400, 120);
		SceneKit.Button (wild.alienWildCardPanel.transform, "WildCardNotNow", "NOT NOW", wild, "notNow", null, 250, -300, 400, 120);
		wild.alienForcedEliminatePanel = Hidden (SceneKit.Panel ("ForcedEliminationPanel", t));
		SceneKit.Label (wild.alienForcedEliminatePanel.transform, "ForcedText", "FORCE AN ELIMINATION THIS ROUND?", 0, 400);
		wild._timeToChooseRingForced = SceneKit.Add<Image> ("ForcedRing", wild.alienForcedEliminatePanel.transform, 0, 100, 200, 200);
		wild.timeChooseTimerForced = SceneKit.Label (wild.alienForcedEliminatePanel.transform, "ForcedTime", "", 0, 100, 200, 200);
		SceneKit.Button (wild.alienForcedEliminatePanel.transform, "UseForcedElimination", "ELIMINATE", wild, "useForceElimination", null, -250, -300, 400, 120);
		SceneKit.Button (wild.alienForcedEliminatePanel.transform, "ForcedNotNow", "NOT NOW", wild, "notForcedNow", null, 250, -300, 400, 120);
		return go;
	}

	/// <summary>
	/// Builds the round result panel: damage, ship health and round count, ten round markers,
	/// fifteen ship bars, the hidden alien notices, six seats with score bars and elimination
	/// controls, the next-round button, and one icon per skill carrying a HideIfCharacterDead
	/// script.
	/// </summary>
	static void RoundResult (Game game, Transform canvas, Transform chooser)
	{
		GameObject go = SceneKit.Panel ("RoundResult", canvas, false);
		Transform t = go.transform;
		ScenarioResult state = game.GetComponent<ScenarioResult> ();
		state.scenarioResultTransform = state.scenarioResultTemplate = t;
		RoundResult result = go.AddComponent<RoundResult> ();
		result.RoundResults = SceneKit.Node ("Results", t, 0, 0, Screen.width, Screen.height);
		Transform r = result.RoundResults.transform;
		result.damageHpTitle = SceneKit.Label (r, "DamageTitle", "DAMAGE", -250, 850, 400, 80);
		result.shipResult = SceneKit.Label (r, "Damage", "", -250, 770, 400, 80);
		SceneKit.Label (r, "HealthTitle", "SHIP", 250, 850, 400, 80);
		result.shipHP = SceneKit.Label (r, "ShipHealth", "", 250, 770, 400, 80);
		SceneKit.Label (r, "RoundsTitle", "ROUND", 0, 850, 300, 80);
		result.workDone = SceneKit.Label (r, "Rounds", "", 0, 770, 300, 80);
		result.roundShipIndicator = SceneKit.Node ("RoundIndicator", r, 0, 680, 900, 60).AddComponent<RoundsShipIndicator> ();
		result.roundShipIndicator.gameObject.AddComponent<SendMessageOnEvent> ().message = "traverseRounds";
		result.roundShipIndicator.Rounds = new Image[10];
		// Ten markers 90 apart from x -405 to 405. Each has a Path child 30 wide at +45, which
		// covers the gap from its own right edge at +30 to the next marker's left edge at +60.
		for (int i = 0; i < 10; i++) {
			Image round = SceneKit.Add<Image> ("Round" + i, result.roundShipIndicator.transform, -405 + 90 * i, 0, 60, 60);
			SceneKit.Add<Image> ("Reached", round.transform, 0, 0, 40, 40);
			SceneKit.Add<Image> ("Path", round.transform, 45, 0, 30, 10);
			result.roundShipIndicator.Rounds [i] = round;
		}
		result.roundShipIndicator.Played = SceneKit.Art ("Round played");
		result.roundShipIndicator.unPlayed = SceneKit.Art ("Round to play");
		DemageBarFiller damage = SceneKit.Node ("ShipBars", r, 0, 600, 900, 60).AddComponent<DemageBarFiller> ();
		damage.bars = new Image[15];
		// Fifteen bars, 60 apart from x -420 to 420. The filler is also stored on Game, so other
		// code reaches it there.
		for (int i = 0; i < 15; i++)
			damage.bars [i] = SceneKit.Add<Image> ("Bar" + i, damage.transform, -420 + 60 * i, 0, 50, 50);
		damage.disabledSprite = SceneKit.Art ("Bar lost");
		damage.redSprite = SceneKit.Art ("Bar damaged");
		damage.greenSprite = SceneKit.Art ("Bar whole");
		game._demageFiller = damage;
		// The failed-skill pictures and the four alien notices start hidden; the four notices
		// share y 420.
		result.GeneralSkill = Hidden (SceneKit.Picture (r, "FailedGeneral", "General skill", -100, 500).gameObject);
		result.specialSkill = Hidden (SceneKit.Add<Image> ("FailedSpecial", r, 100, 500, 100, 100).gameObject);
		result.alienDeclineParent = Hidden (SceneKit.Label (r, "AlienDeclined", "A PLAYER REFUSED TO JOIN THE ALIENS", 0, 420).gameObject);
		result.alienWarningParent = Hidden (SceneKit.Label (r, "AlienJoined", "A PLAYER HAS JOINED THE ALIENS", 0, 420).gameObject);
		result.alienWildCardParent = Hidden (SceneKit.Label (r, "AlienDisrupted", "THE ALIEN DISRUPTED THIS ROUND", 0, 420).gameObject);
		result.alienForceEliminateParent = Hidden (SceneKit.Label (r, "ForcedElimination", "THE ALIEN FORCES AN ELIMINATION", 0, 420).gameObject);
		result.joinedText = SceneKit.Label (r, "JoinedText", "", 0, 360);
		result.popUpSound = SceneKit.Speaker ("ResultSound", t);
		// The round result uses the same chooser template as the scenario panel, passed in from
		// Build.
		result.playerChooserTemplate = chooser.GetComponent<PlayerChooser> ();
		result.decisionConfirmationTemplate = Confirmation ();
		result.simpleTextTemplate = Popups.ResultPopup;
		// This is read from the wild card, so LockScreen must have run first or the value is null.
		result.alienInvite = game._wildCard.alienInvite;

		LoseBarStatus bars = SceneKit.Node ("PlayerBars", r, 0, 0, 1000, 600).AddComponent<LoseBarStatus> ();
		result.loseBars = bars;
		// All four per-seat arrays are sized 6, matching the six seats filled in the loop below.
		bars.scoreBar = new Image[6];
		bars.currentScoreBar = new Image[6];
		bars.Characters = new GameObject[6];
		bars.PlayerName = new Text[6];
		EliminateButton eliminate = SceneKit.Node ("EliminateButton", r, 0, -500, 500, 120).AddComponent<EliminateButton> ();
		eliminate.buttonImage = eliminate.gameObject.AddComponent<Image> ();
		eliminate.gameObject.AddComponent<Button> ().onClick.AddPersistentListener (eliminate, "Eliminate");
		eliminate._text = SceneKit.Label (eliminate.transform, "Text", "ELIMINATE", 0, 0, 500, 120);
		eliminate.elemination_button = SceneKit.Add<Image> ("Skull", eliminate.transform, -200, 0, 80, 80);
		eliminate.cancel_image = SceneKit.Art ("Cancel");
		eliminate.skul_image = SceneKit.Art ("Skull");
		eliminate.cancelColor = Color.white;
		eliminate.eliminateColor = Color.red;
		eliminate.eliminateAvatars = new EliminateHelper[6];
		bars._eliminateButton = eliminate;
		result.eliminateButton = eliminate.gameObject;
		// Six seats 160 apart from x -400 to 400, each with its fail bar at -30 and its score bar
		// at +30. Seat i's portrait icon, eliminate helper and YES button all carry i, so index i
		// in every array belongs to the same seat.
		for (int i = 0; i < 6; i++) {
			GameObject seat = SceneKit.Node ("Seat" + i, bars.transform, -400 + 160 * i, 0, 150, 500);
			bars.scoreBar [i] = Bar (seat.transform, "FailBar", -30);
			bars.currentScoreBar [i] = Bar (seat.transform, "ScoreBar", 30);
			bars.PlayerName [i] = SceneKit.Label (seat.transform, "Name", "", 0, -220, 150, 60);
			RawImage portrait = SceneKit.Add<RawImage> ("Portrait", seat.transform, 0, 150, 140, 140);
			PlayerIconRoundResult icon = portrait.gameObject.AddComponent<PlayerIconRoundResult> ();
			icon.id = i;
			icon.playerPortrait = portrait;
			icon.Avatar = SceneKit.Movie (portrait, true);
			icon._skillName = SceneKit.Label (portrait.transform, "Name", "", 0, -90, 150, 40);
			icon.specialistIcon = Hidden (SceneKit.Picture (portrait.transform, "Specialist", "Specialist", 50, 50, 40, 40).gameObject);
			icon.cross = Hidden (SceneKit.Picture (portrait.transform, "Cross", "Cross", 0, 0, 140, 140).gameObject);
			bars.Characters [i] = portrait.gameObject;
			EliminateHelper helper = portrait.gameObject.AddComponent<EliminateHelper> ();
			helper.myId = i;
			helper._roundResult = result;
			helper._eliminatedButton = eliminate;
			// The YES and NO buttons sit on a hidden per-seat panel over the portrait; YES passes
			// the seat index, NO passes nothing.
			helper.eliminatePanel = Hidden (SceneKit.Node ("EliminatePanel", seat.transform, 0, 150, 150, 200));
			SceneKit.Button (helper.eliminatePanel.transform, "EliminateYes" + i, "YES", helper, "onYes", i, 0, 40, 140, 70);
			SceneKit.Button (helper.eliminatePanel.transform, "EliminateNo" + i, "NO", helper, "onNo", null, 0, -40, 140, 70);
			eliminate.eliminateAvatars [i] = helper;
		}
		result.nextRoundButton = SceneKit.Button (r, "NextRound", null, result, "OnNextPressed", null, 0, -750);
		result.nextRoundButtonText = SceneKit.Label (result.nextRoundButton.transform, "Text", "NEXT ROUND", 0, 0, 500, 120);
		result.nextRoundButtonArrow1 = SceneKit.Add<Image> ("Arrow1", result.nextRoundButton.transform, 200, 0, 40, 40);
		result.nextRoundButtonArrow2 = SceneKit.Add<Image> ("Arrow2", result.nextRoundButton.transform, 240, 0, 40, 40);
		result.nextButtonActiveColor = Color.white;
		result.NextButtonInActiveColor = Color.gray;
		// One icon per skill name, 100 apart from x -400, so with nine skills the last is at 400;
		// characterSkill i ties icon i to skillNames[i].
		for (int i = 0; i < game.skillNames.Length; i++)
			SceneKit.Picture (r, "AliveSkill" + i, game.skillNames [i] + " icon", -400 + 100 * i, -300, 80, 80).gameObject.AddComponent<HideIfCharacterDead> ().characterSkill = i;
	}

	/// <summary>
	/// Makes a 40 by 300 filled image, so its fill amount decides how much of the bar shows, and
	/// adds a ScoreBarFiller with speed 0.1.
	/// </summary>
	static Image Bar (Transform parent, string name, float x)
	{
		Image bar = SceneKit.Add<Image> (name, parent, x, 0, 40, 300);
		bar.type = Image.Type.Filled;
		bar.gameObject.AddComponent<ScoreBarFiller> ().SpeedForScoreBar = 0.1f;
		return bar;
	}

	/// <summary>The vote: every reader must be held to confirm the elimination.</summary>
	static DecisionConfirmation Confirmation ()
	{
		GameObject go = SceneKit.Template ("DecisionConfirmation");
		DecisionConfirmation confirm = go.AddComponent<DecisionConfirmation> ();
		Transform t = go.transform;
		SceneKit.Label (t, "ConfirmTitle", "ELIMINATE", 0, 850);
		confirm.playerName = SceneKit.Label (t, "EliminatedName", "", 0, 750);
		RawImage portrait = SceneKit.Add<RawImage> ("Portrait", t, 0, 500, 300, 300);
		confirm.playerPortrait = portrait;
		confirm.playerAvatar = SceneKit.Movie (portrait, true);
		confirm._heartAnim = SceneKit.Picture (t, "Heart", "Heart", 0, 250).gameObject.AddComponent<Animator> ();
		// Like the revival countdown, the vote timer scales its own RectTransform and is given to
		// the confirmation as normalizedTimeReceiver.
		RectScaleTimer timer = SceneKit.Add<RectScaleTimer> ("VoteTimer", t, 0, 150, 600, 30);
		timer.isEliminationScreen = true;
		timer.target = (RectTransform)timer.transform;
		confirm.normalizedTimeReceiver = timer.gameObject;
		confirm.fingerPrintSound = SceneKit.Speaker ("FingerSound", t);
		confirm.eliminationSound = SceneKit.Speaker ("EliminationSound", t);
		confirm.eliminationCancel = SceneKit.Speaker ("CancelSound", t);
		confirm.readers = new FingerReader[6];
		// Six readers in a 3 by 2 grid: x is -250, 0 or 250 by i % 3 and y is -100 or -350 by i /
		// 3, so reader 4 is at 0, -350. Each starts hidden, and both of its scripts point at the
		// template root as their counter.
		for (int i = 0; i < 6; i++) {
			Image reader = SceneKit.Add<Image> ("Reader" + i, t, -250 + 250 * (i % 3), -100 - 250 * (i / 3), 200, 200);
			FingerReader finger = reader.gameObject.AddComponent<FingerReader> ();
			finger.targetCounter = go;
			ToggleFingureReader toggle = reader.gameObject.AddComponent<ToggleFingureReader> ();
			toggle.targetCounter = go;
			toggle.filer = SceneKit.Add<Image> ("Filler", reader.transform, 0, 0, 180, 180);
			// The filler lies over the reader and ignores raycasts, so touches reach the reader's
			// own image.
			toggle.filer.raycastTarget = false;
			toggle.filer.type = Image.Type.Filled;
			reader.gameObject.SetActive (false);
			confirm.readers [i] = finger;
		}
		// The cancel button is given the template root GameObject, the method SendMessage and the
		// argument Cancel; Unity's SendMessage calls a method named Cancel on each script on that
		// root that has one.
		confirm.cancelButton = SceneKit.Button (t, "VoteCancel", "CANCEL", go, "SendMessage", "Cancel", 0, -750).gameObject;
		confirm.togglebutton = SceneKit.Node ("MultiTouch", t, 0, -870, 600, 100);
		MultiTouchToggler toggler = confirm.togglebutton.AddComponent<MultiTouchToggler> ();
		toggler.multiTouchToggle = confirm.togglebutton.AddComponent<Toggle> ();
		SceneKit.Label (confirm.togglebutton.transform, "Text", "ALL FINGERS AT ONCE", 0, 0, 600, 100);
		toggler.multiTouchToggle.onValueChanged.AddPersistentListener (toggler, "OnMultiTouchToggleChanged");
		toggler.fillers = new Image[0];
		return confirm;
	}

	/// <summary>
	/// Builds the game result panel: both winner texts, the alien's and the corrupted alien's
	/// names, the two win sounds, the alien face reveal and PLAY AGAIN.
	/// </summary>
	static void GameResult (Game game, Transform canvas)
	{
		GameObject go = SceneKit.Panel ("GameResult", canvas, false);
		Transform t = go.transform;
		ShowGameResult state = game.GetComponent<ShowGameResult> ();
		state.gameResultTransform = state.gameResultTemplate = t;
		GameResult result = go.AddComponent<GameResult> ();
		// Both winner texts start active at the same spot, y 800.
		result.winPanel = SceneKit.Label (t, "HumansWin", "THE HUMANS WIN!", 0, 800).gameObject;
		result.losePanel = SceneKit.Label (t, "AliensWin", "THE ALIENS WIN!", 0, 800).gameObject;
		SceneKit.Label (t, "AlienTitle", "THE ALIEN WAS", 0, 650);
		result.alienIdentity = SceneKit.Label (t, "AlienName", "", 0, 570);
		// Only the second-alien title starts hidden; its name label is left active and starts
		// empty.
		result.secondaryAlienTitle = Hidden (SceneKit.Label (t, "SecondAlienTitle", "THE CORRUPTED ALIEN WAS", 0, 470).gameObject);
		result.secondaryAlienIdentity = SceneKit.Label (t, "SecondAlienName", "", 0, 390);
		result.SoundSource = SceneKit.Speaker ("ResultSound", t);
		result.alienWinsSound = SceneKit.Sound ("Aliens win", 3);
		result.humanWinsSound = SceneKit.Sound ("Humans win", 3);
		AlienFace (go.transform);
		SceneKit.Button (t, "PlayNext", "PLAY AGAIN", result, "OnPlayNext", null, 0, -750);
	}

	/// <summary>The reveal of the alien's face: one alien, or the master and the corrupted one.</summary>
	static void AlienFace (Transform parent)
	{
		// The single-alien and two-alien reveals are built at the same centre, and each holds the
		// other: face.TwoAliensResult is the two-alien node and faces.MasterAlien_Result is the
		// single one.
		GameObject one = SceneKit.Node ("AlienReveal", parent, 0, 0, 600, 500);
		ShowAlienFaceWins face = one.AddComponent<ShowAlienFaceWins> ();
		RawImage portrait = SceneKit.Add<RawImage> ("AlienPortrait", one.transform, 0, 0, 300, 300);
		face.playerPortrait = portrait;
		face.playerPortraitAnimated = SceneKit.Movie (portrait);
		face.playerSkillName = SceneKit.Label (one.transform, "AlienSkill", "", 0, -200);
		face.alienAvatar = SceneKit.Picture (one.transform, "AlienFace", "Alien", 0, 0, 300, 300);
		face.alienAvatar.type = Image.Type.Filled;
		face.alienAnimated = Hidden (SceneKit.Picture (one.transform, "AlienAnimated", "Alien animated", 0, 0, 300, 300).gameObject);
		face.reftelection = Hidden (SceneKit.Picture (one.transform, "Reflection", "Reflection", 0, 0, 300, 50).gameObject);
		face.timeForAlienAvatar = 1;
		face.timeForAnimation = 1;
		face.Delay = 1;

		GameObject two = SceneKit.Node ("TwoAliensReveal", parent, 0, 0, 900, 500);
		face.TwoAliensResult = two;
		TwoAlienFaceWins faces = two.AddComponent<TwoAlienFaceWins> ();
		faces.MasterAlien_Result = one;
		faces.DisableText = SceneKit.Label (two.transform, "OneAlienText", "", 0, 300).gameObject;
		faces.EnableText = Hidden (SceneKit.Label (two.transform, "TwoAliensText", "TWO ALIENS", 0, 300).gameObject);
		faces.AlienText = SceneKit.Label (two.transform, "AliensText", "", 0, 230);
		// The master alien's portrait, skill, face and reflection sit at x -220 and the corrupted
		// alien's at 220, mirroring each other.
		RawImage master = SceneKit.Add<RawImage> ("MasterPortrait", two.transform, -220, 0, 300, 300);
		faces.playerPortrait = master;
		faces.playerPortraitAnimated = SceneKit.Movie (master);
		faces.playerSkillName = SceneKit.Label (two.transform, "MasterSkill", "", -220, -200, 400, 80);
		faces.alienAvatar = SceneKit.Picture (two.transform, "MasterFace", "Alien", -220, 0, 300, 300);
		faces.alienAnimated = Hidden (SceneKit.Picture (two.transform, "MasterAnimated", "Alien animated", -220, 0, 300, 300).gameObject);
		faces.reftelection = Hidden (SceneKit.Picture (two.transform, "MasterReflection", "Reflection", -220, 0, 300, 50).gameObject);
		RawImage second = SceneKit.Add<RawImage> ("SecondPortrait", two.transform, 220, 0, 300, 300);
		faces.playerSecondaryPortrait = second;
		faces.playerSecondPortraitAnimated = SceneKit.Movie (second);
		faces.playerSecondSkillName = SceneKit.Label (two.transform, "SecondSkill", "", 220, -200, 400, 80);
		faces.alienSecondAvatar = SceneKit.Picture (two.transform, "SecondFace", "Alien", 220, 0, 300, 300);
		faces.alienSecondAnimated = Hidden (SceneKit.Picture (two.transform, "SecondAnimated", "Alien animated", 220, 0, 300, 300).gameObject);
		faces.reftelectionSecond = Hidden (SceneKit.Picture (two.transform, "SecondReflection", "Reflection", 220, 0, 300, 50).gameObject);
		// The chained assignments give both aliens the same one-second timings.
		faces.timeForAlienAvatar = faces.timeForSecondAlienAvatar = 1;
		faces.timeForAnimation = faces.timeForSecondAnimation = 1;
		faces.Delay = faces.DelaySecond = 1;
	}
}
