/*
 * Holds one match's state and the links to the managers, which other scripts reach through the
 * static instance that Awake sets. GenerateGame builds the multiplayer cast, with a skill and a
 * name for each player and one random alien, then picks the first scenario and seats player 0;
 * GenerateSP_Game builds a single character instead. NextPlayer, NextScenario and KillCharacter
 * then move play on and announce each change through the three UnityEvents, and NextPlayer and
 * KillCharacter also call OnChangedPlayer, OnCycledPlayers or CheckGameOver on this GameObject
 * through SendMessage. Persistent flags are int properties over PlayerPrefs keys.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The match's state and the hub the other scripts reach through Game.instance: players,
/// scenarios, the managers beside it, and the flags kept in PlayerPrefs.
/// </summary>
public class Game : MonoBehaviour
{
	/// <summary>
	/// Set in Awake and never cleared, so it is null before any Game wakes, and if two exist the
	/// later one wins.
	/// </summary>
	public static Game instance;
	/// <summary>
	/// getPlayerName and GenerateGame index this array directly, so player ids and seat ids must
	/// lie in 0..5.
	/// </summary>
	public static string[] playerNames = { "PLAYER 1", "PLAYER 2", "PLAYER 3", "PLAYER 4", "PLAYER 5", "PLAYER 6" };
	public static event System.Action OnChangeLanguage;

	[Header("Managers")]
	public LifeManager lifeManager;
	public TimeManager lifeTimer;
	public IAPManager _inAppsMAnager;
	public AudioHandler audioContainer;
	public SinglePlayerMarathon singlePlayerScript;
	public DemageBarFiller _demageFiller;
	public WildCard _wildCard;
	public CurrencyManager _currencyManager;
	public DifficultyManager _difficultyManager;
	public NotificationManager _notifcationManager;
	public GameCentre _gameCentre;

	[Header("Match")]
	public string[] skillNames;
	public int numberOfPlayers = 3;
	public int turns = 5;
	public int health = 15;
	public int regularDamage = 1;
	public int specialDamage = 3;
	public int skillsPerScenario = 1;
	public List<Character> characters = new List<Character>();
	public Character currentPlayer;
	public int currentPlayerIndex;
	public Character currentAlien;
	public Character currentSecondaryAlien;
	public Character toBeKilled;
	public Scenario currentScenario;
	public int currentTurn;
	public int currentHealth;
	public bool isTurnPlayed;
	public bool isUIUnlocked;
	public bool alienKilled;
	public bool humansWin;
	public bool alienInvited;
	public bool alienJoined;
	public bool alienDeclined;
	public bool declinedPrevious;
	public bool isSomeoneEliminated;
	public bool didGeneralFailed;
	public bool didSpecialFailed;
	public int specialSkill;

	/// <summary>
	/// SetCurrentPlayer, KillCharacter and ChooseScenario invoke these, each with the affected
	/// object.
	/// </summary>
	public CharacterEvent onCurrentPlayerChanged = new CharacterEvent();
	public CharacterEvent onPlayerKilled = new CharacterEvent();
	public ScenarioEvent onCurrentScenarioChanged = new ScenarioEvent();

	[Header("Modes and single player")]
	public bool isSinglePlayer;
	public bool isMutiPlayer;
	public bool isColorBlindMode;
	public bool isMultiTouchToggle;
	public int SP_PlayedGames;
	public bool hasRevived;
	public int multiplierForRevive = 1;
	public int highScoreForUnlockingMG = 30;
	public int numberOfunlockedGames = 8;

	[Header("Tutorials")]
	public bool showTutorial;
	public bool showAlienTutorial;
	public bool showMutationTutorial;
	public bool isCharacterTutorialDone;

	[Header("Monetisation")]
	public List<string> localPrices = new List<string>();
	public int currentAdWatchType;
	public bool shouldPauseAfter;
	public bool shouldDisableWatchAd;
	public bool showFlash;

	[Header("Display")]
	public GameObject loadingPanel;
	public GameObject redFlash;
	public GameObject GreenFlash;
	public Color RedFailColor = Color.red;
	public Color GreenWinColor = Color.green;
	public bool isPausePanelUp;

	void Awake ()
	{
		instance = this;
	}

	/// <summary>
	/// Leaving the app makes the next start a later launch, which skips the intro.
	/// </summary>
	void OnApplicationPause (bool paused)
	{
		// Only the move to the background counts; resuming leaves the stored state as it is.
		if (paused)
			getLaunchState = 0;
	}

	void OnApplicationQuit ()
	{
		getLaunchState = 0;
	}

	public int getSP_playedGames ()
	{
		return SP_PlayedGames;
	}

	public string getPlayerName (int id)
	{
		return playerNames [id];
	}

	public void showLoading ()
	{
		loadingPanel.SetActive (true);
	}

	public void stopLoading ()
	{
		loadingPanel.SetActive (false);
	}

	public void setTimeScale (float s)
	{
		Time.timeScale = s;
	}

	public void SetLanguage (int lang)
	{
		// Saved first, so listeners that read LanguagePreferenceUpdate see the new language.
		LanguagePreferenceUpdate = lang;
		if (OnChangeLanguage != null)
			OnChangeLanguage ();
	}

	void ToggleColorBlind (bool isOn)
	{
		isColorBlindMode = isOn;
		if (currentPlayer != null)
			currentPlayer.isColorBlind = isOn;
	}

	void ToggleMultiTouch (bool isOn)
	{
		isMultiTouchToggle = isOn;
	}

	/// <summary>
	/// One character per player, each with its own skill; one of them is the alien.
	/// </summary>
	public void GenerateGame ()
	{
		// Destroys the previous cast first, so repeated calls never stack characters.
		ClearCharacters ();
		// The pool holds each skill index once and every draw removes it, so no two players share
		// a skill; with fewer skills than players the pool runs dry and indexing it throws.
		List<int> skills = new List<int> ();
		for (int i = 0; i < skillNames.Length; i++)
			skills.Add (i);
		// The names come from the name slots in use, which need not be the first ones.
		List<int> seats = new List<int> ();
		// Rules must sit on this same GameObject; seats follow the order of its name slots.
		foreach (PlayerNameEntity slot in GetComponent<Rules> ()._playerNameSection.playerNameEntities)
			if (slot.isActive)
				seats.Add (slot.ID);
		for (int i = 0; i < numberOfPlayers; i++) {
			int skill = skills [Random.Range (0, skills.Count)];
			skills.Remove (skill);
			// Example: active slots with IDs 0, 2 and 5 and three players give PLAYER 1, PLAYER 3
			// and PLAYER 6; beyond the active slots, player i falls back to playerNames[i].
			characters.Add (CreateCharacter (playerNames [i < seats.Count ? seats [i] : i], skill));
		}
		currentAlien = characters [Random.Range (0, characters.Count)];
		currentAlien.isAlien = true;
		// Clearing the per-match flags and the eliminated list keeps the last match's outcome out
		// of this one.
		currentSecondaryAlien = null;
		currentTurn = 1;
		currentHealth = health;
		alienKilled = humansWin = false;
		alienInvited = alienJoined = alienDeclined = declinedPrevious = false;
		isSomeoneEliminated = didGeneralFailed = didSpecialFailed = false;
		_difficultyManager.charactersEliminated.Clear ();
		// The scenario is chosen before player 0 is seated, so listeners of onCurrentPlayerChanged
		// already see the new currentScenario.
		ChooseScenario ();
		SetCurrentPlayer (0);
	}

	public void GenerateSP_Game ()
	{
		ClearCharacters ();
		Character c = CreateCharacter (playerNames [0], Random.Range (0, skillNames.Length));
		// Colour-blind help is on when the saved single-player setting is 1 or the in-session
		// toggle is on.
		c.isColorBlind = getSPCBMode == 1 || isColorBlindMode;
		characters.Add (c);
		currentPlayerIndex = 0;
		currentPlayer = c;
		multiplierForRevive = 1;
		hasRevived = false;
	}

	/// <summary>
	/// Moves to the next living player; after the last one the turn goes back to the first.
	/// </summary>
	public void NextPlayer ()
	{
		isTurnPlayed = false;
		int i = currentPlayerIndex + 1;
		while (i < characters.Count && !characters [i].isPlaying ())
			i++;
		// Example: four characters, current index 1 and index 2 not playing: i ends at 3, which
		// becomes current with OnChangedPlayer; from index 3, i reaches 4 and the first living
		// player takes over with OnCycledPlayers.
		if (i < characters.Count) {
			SetCurrentPlayer (i);
			SendMessage ("OnChangedPlayer");
		} else {
			SetCurrentPlayer (FirstLivingPlayer ());
			SendMessage ("OnCycledPlayers");
		}
	}

	public void NextScenario ()
	{
		// Advances the turn, clears the played flag and draws a new scenario before seating the
		// first living player, so listeners see the new scenario first.
		currentTurn++;
		isTurnPlayed = false;
		ChooseScenario ();
		SetCurrentPlayer (FirstLivingPlayer ());
	}

	public void KillCharacter (Character c)
	{
		// The death and the alienKilled flag are set before onPlayerKilled and CheckGameOver run,
		// so both see the final state.
		c.isAlive = false;
		if (c == currentAlien)
			alienKilled = true;
		onPlayerKilled.Invoke (c);
		SendMessage ("CheckGameOver");
	}

	/// <summary>
	/// Every character is the specialist once before any is again; eliminated players' skills stay
	/// in the draw, so their tasks come back mutated.
	/// </summary>
	void ChooseScenario ()
	{
		// Example: with three characters, after three scenarios every one has been specialist, the
		// flags are reset and all three are drawn from again.
		List<Character> candidates = characters.FindAll (c => !c.beenSpecial);
		if (candidates.Count == 0) {
			foreach (Character c in characters)
				c.beenSpecial = false;
			candidates = characters;
		}
		Character specialist = candidates [Random.Range (0, candidates.Count)];
		specialist.beenSpecial = true;
		currentScenario = ScenarioResources.GetScenarioForSkill (specialist.skill);
		onCurrentScenarioChanged.Invoke (currentScenario);
	}

	int FirstLivingPlayer ()
	{
		int i = characters.FindIndex (c => c.isPlaying ());
		// With nobody playing this falls back to 0, which SetCurrentPlayer can still index as long
		// as the list is not empty.
		return i < 0 ? 0 : i;
	}

	void SetCurrentPlayer (int index)
	{
		currentPlayerIndex = index;
		currentPlayer = characters [index];
		onCurrentPlayerChanged.Invoke (currentPlayer);
	}

	Character CreateCharacter (string playerName, int skill)
	{
		GameObject go = new GameObject (playerName);
		go.transform.SetParent (transform);
		Character c = go.AddComponent<Character> ();
		c.playerName = playerName;
		c.skill = skill;
		c.skillName = skillNames [skill];
		return c;
	}

	void ClearCharacters ()
	{
		foreach (Character c in characters)
			if (c != null)
				Destroy (c.gameObject);
		characters.Clear ();
	}

	/// <summary>
	/// Shared reader for the flag properties below: the stored int, or defaultValue when the key
	/// was never set.
	/// </summary>
	static int Pref (string key, int defaultValue)
	{
		return PlayerPrefs.GetInt (key, defaultValue);
	}

	/// <summary>
	/// Reads 1 until OnApplicationPause or OnApplicationQuit has written 0.
	/// </summary>
	public int getLaunchState { get { return Pref ("LAUNCH_STATE", 1); } set { PlayerPrefs.SetInt ("LAUNCH_STATE", value); } }
	public int wasLastSP { get { return Pref ("WAS_LAST_SP", 0); } set { PlayerPrefs.SetInt ("WAS_LAST_SP", value); } }
	/// <summary>
	/// Falls back to the inspector's numberOfunlockedGames until a count is saved.
	/// </summary>
	public int getUnlockedMGCount { get { return Pref ("UNLOCKED_MG_COUNT", numberOfunlockedGames); } set { PlayerPrefs.SetInt ("UNLOCKED_MG_COUNT", value); } }
	public int getUnlockedMGSelectButton { get { return Pref ("UNLOCKED_MG_SELECT", 0); } set { PlayerPrefs.SetInt ("UNLOCKED_MG_SELECT", value); } }
	public int getTutorialAlienState { get { return Pref ("TUTORIAL_ALIEN", 0); } set { PlayerPrefs.SetInt ("TUTORIAL_ALIEN", value); } }
	public int getTutorialCharacterState { get { return Pref ("TUTORIAL_CHARACTER", 0); } set { PlayerPrefs.SetInt ("TUTORIAL_CHARACTER", value); } }
	public int getTutorialMutationState { get { return Pref ("TUTORIAL_MUTATION", 0); } set { PlayerPrefs.SetInt ("TUTORIAL_MUTATION", value); } }
	public int getTutorialObjectiveState { get { return Pref ("TUTORIAL_OBJECTIVE", 0); } set { PlayerPrefs.SetInt ("TUTORIAL_OBJECTIVE", value); } }
	public int getTutorialRoundResultState { get { return Pref ("TUTORIAL_ROUND_RESULT", 0); } set { PlayerPrefs.SetInt ("TUTORIAL_ROUND_RESULT", value); } }
	public int getTutorialSetupState { get { return Pref ("TUTORIAL_SETUP", 0); } set { PlayerPrefs.SetInt ("TUTORIAL_SETUP", value); } }
	public int getFirstTimeVideo { get { return Pref ("FIRST_TIME_VIDEO", 0); } set { PlayerPrefs.SetInt ("FIRST_TIME_VIDEO", value); } }
	public int getSPCBMode { get { return Pref ("SP_CB_MODE", 0); } set { PlayerPrefs.SetInt ("SP_CB_MODE", value); } }
	public int LanguagePreferenceUpdate { get { return Pref ("LANGUAGE", 0); } set { PlayerPrefs.SetInt ("LANGUAGE", value); } }
	public int hasImprovePerformanceEnabled { get { return Pref ("IMPROVE_PERFORMANCE", 0); } set { PlayerPrefs.SetInt ("IMPROVE_PERFORMANCE", value); } }
	public int canSendNotifcation { get { return Pref ("NOTIFICATIONS_OFF", 0); } set { PlayerPrefs.SetInt ("NOTIFICATIONS_OFF", value); } }
	public int hasShowedRemoveAds { get { return Pref ("SHOWED_REMOVE_ADS", 0); } set { PlayerPrefs.SetInt ("SHOWED_REMOVE_ADS", value); } }
	public int hasShowedHack { get { return Pref ("SHOWED_HACK", 0); } set { PlayerPrefs.SetInt ("SHOWED_HACK", value); } }
	public int hasShowedFullBundle { get { return Pref ("SHOWED_FULL_BUNDLE", 0); } set { PlayerPrefs.SetInt ("SHOWED_FULL_BUNDLE", value); } }
	public int hasOfferedRemoveAdsMP { get { return Pref ("OFFERED_REMOVE_ADS_MP", 0); } set { PlayerPrefs.SetInt ("OFFERED_REMOVE_ADS_MP", value); } }
	public int hasOfferedRemoveAdsSP { get { return Pref ("OFFERED_REMOVE_ADS_SP", 0); } set { PlayerPrefs.SetInt ("OFFERED_REMOVE_ADS_SP", value); } }
	public int hasOfferedFreeRemoveAds { get { return Pref ("OFFERED_FREE_REMOVE_ADS", 0); } set { PlayerPrefs.SetInt ("OFFERED_FREE_REMOVE_ADS", value); } }
}
