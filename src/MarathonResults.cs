/*
 * Shows the end-of-run results after SinglePlayerMarathon.onRevivalNo calls updateUI. It displays
 * the score, the time, the stored high score and the coin reward, which is added to the currency
 * at once. It also handles the follow-up actions: play again, main menu, share, more games and
 * doubling the coins. The high score is kept in PlayerPrefs through getHighScore.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

public class MarathonResults : MonoBehaviour {
	public Text gamePlayed;
	public Text timeElapsed;
	public Text highScore;
	public Text newHighScoreText;
	public Text failString;
	public GameObject gameScenarioPanel;
	public MonatizationUI LockMgTemplate;
	public GameObject shareTextParent;
	public Text userId;
	public Text dateStamp;
	int score;
	public AudioSource loseSfx;
	string totalTime;
	public Text nextMgUnlockLevel;

	public Text coinsEarnedText;
	public Button doubleTheCoinsButton;
	/// <summary>
	/// The reward granted in updateUI, reused by doubleTheCoins.
	/// </summary>
	int coinsEarnedValue;
    void Start()
    {

    }
	// Update is called once per frame
	void Update () {

	}


	public void updateUI(int gamesPlayed, string time){
		// Appends to the shared analytics string before sending it, so the string grows with each
		// call.
		GAManager.EventString += ":GamesPlayed:"+gamesPlayed.ToString();
		GAManager.SendDesignEvent(GAManager.EventString);
		gamePlayed.text = gamesPlayed.ToString ();
		score = gamesPlayed;
		totalTime = time;
		timeElapsed.text = time;
        // The comparison is strictly greater, so a tie does not report to the leaderboard.
        // Example: with 12 stored and 12 played, the else branch shows 12 and hides the
        // new-high-score text.
        if (gamesPlayed > getHighScore)
        {
            Game.instance._gameCentre.ReportLeaderBoardScore(gamesPlayed);
            getHighScore = gamesPlayed;
			highScore.text = gamesPlayed.ToString();
			newHighScoreText.gameObject.SetActive(true);
		}else{
			highScore.text = getHighScore.ToString();
			newHighScoreText.gameObject.SetActive(false);
		}
		shareTextParent.SetActive (false);
		// The reward is a fixed amount from the currency manager and does not depend on the score.
		coinsEarnedValue = Game.instance._currencyManager.singlePlayerCurrencyReward;
		Game.instance._currencyManager.addToCurrency (coinsEarnedValue);
		coinsEarnedText.text = coinsEarnedValue.ToString ();
		doubleTheCoinsButton.interactable = true;
	}

	/// <summary>
	/// Needs at least one single-player life. It sets colour-blind mode from the current character,
	/// resets mutation, generates a new game and spends one life. It also sets isFirstTime so the
	/// switcher's next ShowScreen skips straight into play.
	/// </summary>
	public void onPlayAgain(){
		Debug.Log ("SP LIVES BEFORE" +Game.instance.lifeManager.getSPLives);
		GAManager.EventString += ":PlayAgain";
		GAManager.SendDesignEvent(GAManager.EventString);
		if (Game.instance.lifeManager.getSPLives > 0) {
			//if avatar is colorblind
			if(Game.instance.characters[Game.instance.currentPlayerIndex].isColorBlind){
				Game.instance.getSPCBMode = 1;
			}else{
				Game.instance.getSPCBMode = 0;
			}
			Game.instance._difficultyManager.resetMutation();
			Game.instance.GenerateSP_Game ();
			Game.instance.lifeManager.ReduceSPLife (1);
			Game.instance.singlePlayerScript.SPSwitcherUI.isFirstTime = true;
			// After half a second the scenario panel is shown and the results panel is hidden.
			Invoke("switchUIForPlayAgain", 0.5f);

		}else{
			Debug.Log ("No life Boy");
			ShowAdManager popup = Game.instance.lifeManager.showPopUP();
			popup.RefillPanelSp.SetActive(true);
            popup.transform.SetParent(Game.instance.lifeManager.popupContainer,false);
		}
	}

	void switchUIForPlayAgain(){
		Debug.Log ("SP LIVES AFTER" +Game.instance.lifeManager.getSPLives);
		gameScenarioPanel.SetActive (true);
		this.gameObject.SetActive (false);
	}

	public void onMainMenu(){
		if(Game.instance.characters[Game.instance.currentPlayerIndex].isColorBlind){
			Game.instance.getSPCBMode = 1;
		}else{
			Game.instance.getSPCBMode = 0;
		}
		Game.instance.wasLastSP = 0;
		Game.instance.getLaunchState = 0;
		// Clears the last-mode and launch-state values, then reloads the current scene.
		Application.LoadLevel (Application.loadedLevel);
	}

    public int getHighScore
    {

        // Returns 0 when no high score has been saved yet.
        get { return PlayerPrefs.GetInt("HighScore", 0); }
        set { PlayerPrefs.SetInt("HighScore", value); }
    }

	public void showPopUPMoreGames(){
		MonatizationUI currentPopup = Instantiate(LockMgTemplate);		
		currentPopup.transform.SetParent(Game.instance.lifeManager.popupContainer,false);
	}

	public void ShareScreenShot(){
		shareTextParent.SetActive (true);
		if (Social.localUser.authenticated) {
			userId.text = "User ID: " + Social.localUser.userName;
		} else {
			// Random.Range with ints excludes its upper bound, so the number is 10 to 999.
			userId.text = "User ID: " + Random.Range (10, 1000).ToString ();
		}
		dateStamp.text = System.DateTime.Now.ToLongDateString();
		// The share call is delayed by 0.3 seconds, after the overlay has been activated.
		Invoke ("CallNativeShare", 0.3f);
	}
	void CallNativeShare(){
		Game.instance.GetComponent<NativeShare> ().Share ();
	}

	public void doubleTheCoins(){
		// Adds the base reward once more on top of the base already granted, so the player gets the
		// base twice over, as the label shows.
		Game.instance._currencyManager.addToCurrency (coinsEarnedValue);
		coinsEarnedText.text = (coinsEarnedValue * 2).ToString ();
	}
}
