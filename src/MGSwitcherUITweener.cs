/*
 * Drives the screen shown between levels of the single-player marathon. SinglePlayerMarathon calls
 * ShowScreen each time it draws a game. On the first call after isFirstTime is set, the screen
 * shows its start state and schedules goBack, which restarts the timers, activates the drawn game
 * and hides the screen. Later calls show the last level's timing and the name of the game just
 * finished. Each time the screen is enabled it checks the run's game count against the next unlock
 * target, and it listens for language changes until it is disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class MGSwitcherUITweener : MonoBehaviour {

	public PlayerActions _playerActions;
	public GameLaunchManager launchManager;
	public AudioSource MgWinSound;
	public Text TimerTextMission;
	public Text TimerTextLevel;
	public Text gamePlayed;
	public Text difficultyText;
	public Text buttonText;
	public Text playedGamesText;
	public GameObject fasterText;
	public GameLaunchManager alianMutationCaller;
	public GameObject TextBox;
	public GameObject Title_welldone;
	public GameObject Title_Survival;
	public GameObject buttonNext;
	public GameObject buttonContinue;
	public LeanTweenType Tweentype = LeanTweenType.easeOutSine;
	public SinglePlayerMarathon SpMarathon;
	public float firstWaitTime;

	[HideInInspector]
	public bool  _shouldUpdate;
	private float timer;
	public RectTransform _transform;
	public RectTransform orignalPos;
	public GameObject nextButton;
	public Text title;
	public RectTransform targetPosition;
	public GameObject _playerName;
	public float timeToCome;
	public float timeToGo;
	private int _currentGame;
    public GameObject levelText;
    public Text nextTargetText;

    [HideInInspector]
	public bool isFirstTime = true;
    /// <summary>
    /// Indexed by getUnlockedMGCount minus numberOfunlockedGames, which is how many games have been
    /// unlocked beyond that base count.
    /// </summary>
    public int[] unlockScoreTargets;
	/// <summary>
	/// Games played before this screen, kept so SetLanguage can redraw the level number.
	/// </summary>
	int levelCount;
	public Text Skill_Text;
	public GameObject AvatarSection;
	 

	void OnEnable(){

     
		Game.OnChangeLanguage += SetLanguage;
		// Runs on every enable, and ShowScreen enables the object, so the unlock check follows
		// each completed level.
		showUnlockedMG ();

		Skill_Text.text = Game.instance.characters [0].skillName;
		AvatarSection.gameObject.BroadcastMessage ("SetPlayer",Game.instance.characters[0]);
	}

	void OnDisable(){
		Game.OnChangeLanguage -= SetLanguage;
	}

	/// <summary>
	/// Below 16 unlocked, reaching the next target opens the unlock popup with that target and the
	/// matching game entry, reports an achievement with the count before it rises, then increments
	/// the count. Example: count 10 and base 8 give index 2; if target[2] is 15 and the score is
	/// 15, the popup shows "15" and the count becomes 11. At 16, reaching highScoreForUnlockingMG
	/// shows the max-limit popup instead.
	/// </summary>
	void showUnlockedMG(){
		int bestScore = SpMarathon.getGamePlayed ();
        if(Game.instance.getUnlockedMGCount<16){
			if(bestScore >= unlockScoreTargets[Game.instance.getUnlockedMGCount- Game.instance.numberOfunlockedGames]){
			ShowAdManager popup = Game.instance.lifeManager.showPopUP();
            popup.ScoreLevel.text = unlockScoreTargets[Game.instance.getUnlockedMGCount- Game.instance.numberOfunlockedGames].ToString();
            popup.UnlockMG.SetActive(true);
            popup.MgArray[Game.instance.getUnlockedMGCount- Game.instance.numberOfunlockedGames].SetActive(true);
            Game.instance._gameCentre.ReportAchievement(Game.instance.getUnlockedMGCount);
			popup.transform.SetParent(Game.instance.lifeManager.popupContainer,false);
			Game.instance.getUnlockedMGCount++;
			Debug.Log("Game Unlocked");
                if (Game.instance.getUnlockedMGCount > 16)
                {
                    Game.instance.getUnlockedMGCount = 16;
                }
            }
		}
        else if(bestScore>= Game.instance.highScoreForUnlockingMG && Game.instance.getUnlockedMGCount==16  ){
            ShowAdManager popup = Game.instance.lifeManager.showPopUP();
            popup.UnlockMGMaxLimit.SetActive(true);
            popup.transform.SetParent(Game.instance.lifeManager.popupContainer, false);
            Debug.Log("Max Game Unlocked");
        }
	}
	void Start () {
	
	}
	/// <summary>
	/// playedGames is the number of games played so far, Gameplayed is the index of the game just
	/// finished, and nextTarget is the score needed for the next unlock.
	/// </summary>
	public void ShowScreen(bool shouldUpdate, int playedGames, int Gameplayed,int nextTarget){
		_playerName.SetActive (false);
		this.gameObject.SetActive (true);
		// Both timers stop so that time spent on this screen is not counted.
		SpMarathon.isGameRunning = false;
		SpMarathon.isRunning = false;
        if (Game.instance.getUnlockedMGCount < 16)
        {
            nextTargetText.text = nextTarget.ToString();
        }
        else {
            nextTargetText.text = "100% Unlocked";
        }
		if (isFirstTime) {
			title.gameObject.SetActive (false);
			gamePlayed.text = "";

			Title_welldone.SetActive (false);
			TextBox.SetActive (false);
			buttonText.text = "START GAME";
		} else {
			playedGamesText.GetComponent<SpLevelNumberDisplayer> ().Start ();
			Title_welldone.SetActive (true);
			TextBox.SetActive (true);
			title.gameObject.SetActive (true);
			buttonText.text = "NEXT LEVEL";
		}
		_currentGame = Gameplayed;
		_shouldUpdate = shouldUpdate;
		// Stores the number of the level about to start, one more than the games already played.
		Game.instance.SP_PlayedGames = playedGames + 1;
		if (!isFirstTime) {
			
			// The mission timer is reset to zero in onCompleteBack, so it shows only the last
			// level. The level timer is reset only when the marathon is enabled, so it shows the
			// whole run.
			TimerTextMission.text = SpMarathon.FormatTime (SpMarathon.elapsedTimeMission);
			TimerTextLevel.text = SpMarathon.FormatTime (SpMarathon.elapsedTimeLevel);
			gamePlayed.text = _playerActions.GameNames[_currentGame];
			nextButton.SetActive (true);
            levelText.SetActive(false);
        } else {
			isFirstTime = false;
			nextButton.SetActive (false);
            levelText.SetActive(true);
            // On the first call the screen skips straight into the game after 0.01 seconds without
            // waiting for a button.
            Invoke ("goBack", 0.01f);
		}
		levelCount = playedGames;
		// Runs after the branches above so that a revival overrides the title and button states
		// they set.
		SetSurvivalSettings ();
		onDone();
	}

	private void SetLanguage()
	{
		if (playedGamesText.gameObject.activeInHierarchy) {
			playedGamesText.GetComponent<SpLevelNumberDisplayer> ().UpdateLevelText (levelCount);
		}
	}

	/// <summary>
	/// Ends the break between levels. onCompleteBack deactivates this object and starts the game
	/// before showTutorial enables the first object tagged MGHover.
	/// </summary>
	public void goBack(){
		playedGamesText.GetComponent<SpLevelNumberDisplayer> ().UpdateLevelText (levelCount);
		launchManager.HideTexts ();
		onCompleteBack ();
		SpMarathon.showTutorial ();
	}

private void onDone(){
	launchManager.HideTexts ();
}

	void SetSurvivalSettings(){
		// The flag is used up here, so only the screen right after a revival shows the survival
		// title and the continue button.
		if (Game.instance.hasRevived) {
			//reset to false
			Game.instance.hasRevived = false;
			TextBox.SetActive (false);
			Title_welldone.SetActive (false);
			Title_Survival.SetActive (true);
			buttonNext.SetActive (false);
			buttonContinue.SetActive (true);
		} else {
			Title_welldone.SetActive (true);
			Title_Survival.SetActive (false);
			buttonNext.SetActive (true);
			buttonContinue.SetActive (false);
		}
	}

	/// <summary>
	/// ActivateGames also increments the marathon's game count. Deactivating the object at the end
	/// triggers OnDisable, which removes the language handler.
	/// </summary>
	private void onCompleteBack(){
		 _shouldUpdate = false;
		fasterText.SetActive (false);
		SpMarathon.isGameRunning = true;
		SpMarathon.elapsedTimeMission = 0;
		SpMarathon.isRunning = true;
		 SpMarathon.ActivateGames();
		GameObject.FindWithTag("GameParentPanel").BroadcastMessage ("ActivateTutorialNow");
		this.gameObject.SetActive (false);
	}
	// Update is called once per frame
	void Update () {
	}

	public void setDiffultyUI(string value){
		difficultyText.text =value; 
	}
}
