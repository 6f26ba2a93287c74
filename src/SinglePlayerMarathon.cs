/*
 * Runs the single-player marathon, a chain of minigames drawn at random from the unlocked set with
 * no repeats until every one has been played. OnEnable resets the count and the timers, then draws
 * the first game. drawNextGame shows the switcher screen, picks the next game and deactivates the
 * others; the switcher later calls ActivateGames to start it. A win goes through OnGamePlayed to
 * the next draw, and a loss opens the revival popup, where "yes" continues as a win and "no" shows
 * the results.
 */
using UnityEngine;

public class SinglePlayerMarathon : MonoBehaviour {
	public GameObject[] multiPlayerNeededOnly;
	public SendMessageOnChangeCurrentScenario currentScenrioMessageSender;
	public PlayerActions playerAction;
	/// <summary>
	/// Indexed by game, this marks the games drawn since the last reset.
	/// </summary>
	public bool[] playedGames;
	public GameObject[] availableGames;
	public SimpleTextPopup textPopupTemplate;
	public float  delayBetweenGames = 2.0f;
	/// <summary>
	/// Incremented by ActivateGames whenever a game starts, so after a loss it includes the lost
	/// game.
	/// </summary>
	private int gamesPlayed;
	public float elapsedTimeMission;
	public float elapsedTimeLevel ;
	public bool isRunning;
	public bool isGameRunning;
	public int currentGame;
	public MarathonResults results;
	public MGSwitcherUITweener SPSwitcherUI;
	public UnityEngine.UI.LayoutElement timer;
	public GameObject SpaceObject;
	public bool wasNumberVarient;
	public GameObject wellDoneText;
	/// <summary>
	/// A copy of the unlocked count taken when the marathon is enabled. Games unlocked during a run
	/// join the draws only after the next enable.
	/// </summary>
	int countForUnlockedGames;
	bool marathonTrackSelected = false;
	public RevivalPopup revivalScreenPopup;
	string _lostString;
	public int[] unlockScoreTargets;
	GameObject gameToActivate;
	int nextTarget;


	void OnEnable(){
		countForUnlockedGames = Game.instance.getUnlockedMGCount;
		// In single-player mode the multiplayer-only objects, the scenario message sender and
		// player actions are disabled.
		if(Game.instance.isSinglePlayer){
		for(int i=0; i<multiPlayerNeededOnly.Length; i++)		{
			multiPlayerNeededOnly[i].SetActive(false);
			}
		currentScenrioMessageSender.enabled = false;
		playerAction.enabled = false;
		}
		else{
			wellDoneText.SetActive(false);
			SpaceObject.SetActive(false);
		}
		gamesPlayed = 0;
		elapsedTimeMission = elapsedTimeLevel = 0;
		drawNextGame ();
	}
	public void setSpHud()
	{
	}

	public void OnGamePlayed(){
		wellDoneText.transform.localScale = new Vector3(0,0,0);
		wellDoneText.SetActive (true);
		LeanTween.scale (wellDoneText, new Vector3 (1, 1, 1), 1f);
		Game.instance._difficultyManager.isMutated = false;
		Game.instance._difficultyManager.checkSurvivalMutation ();
		Invoke ("drawNextGame", 0.5f);
	}

	private void drawNextGame(){
		BroadcastMessage("SetPlayer",Game.instance.characters[0],SendMessageOptions.DontRequireReceiver);
		wellDoneText.SetActive(false);
		Debug.Log (Game.instance.getUnlockedMGCount +"-"+Game.instance.numberOfunlockedGames );
		if (Game.instance.getUnlockedMGCount < 16) {
			// Example: 9 unlocked with a base of 8 gives index 1.
			nextTarget = unlockScoreTargets [Game.instance.getUnlockedMGCount-Game.instance.numberOfunlockedGames];
		} else {
			nextTarget = unlockScoreTargets [unlockScoreTargets.Length - 1];
		}
		// Called with currentGame before it changes, so the screen names the game just finished.
		SPSwitcherUI.ShowScreen (true,gamesPlayed,currentGame, nextTarget);

		int drawnGame = drawGame();
		markIfWasNumberBefore(drawnGame);
		playedGames[drawnGame] = true;
		currentGame = drawnGame;
		gameToActivate = null;
		// Only unlocked indexes are visited. The drawn game is kept for ActivateGames and the
		// others are deactivated.
		for(int i=0; i<countForUnlockedGames; i++){
			if(i == drawnGame)
			{
				gameToActivate = availableGames[i];
			}
			else{
				availableGames[i].SendMessage("DeactivateAll");
			}
		}
	}

	/// <summary>
	/// Requires drawNextGame to have run first, since that is where gameToActivate is set.
	/// </summary>
	public  void ActivateGames(){
		gameToActivate.SendMessage ("ActivateAll");
		playerAction.BroadcastMessage ("Reinitialize");
		playerAction.BroadcastMessage ("enableMGHover");
		gamesPlayed ++;
	}

	public void showTutorial(){
		GameObject[] tutorials = GameObject.FindGameObjectsWithTag("MGHover");
		if(tutorials.Length > 0){
			tutorials[0].SetActive(true);
		}
	}
	/// <summary>
	/// The first draw of a run starts a random music track at half the main volume. The integer
	/// Random.Range gives 0 to count minus 1, and it is retried until it lands on an unplayed
	/// index.
	/// </summary>
	private int drawGame(){
		//play track

		if (!marathonTrackSelected) {
			Camera.main.GetComponent<MiniGameMusicController>().PlayRandomMGTrack();
			Game.instance.GetComponent<AudioResources> ().SetVloumeMainMusic (0.5f);
			marathonTrackSelected = true;
		}

		checkIfAllPlayed ();
		int randInt = Random.Range(0, countForUnlockedGames);
		if(playedGames[randInt]){
			while(playedGames[randInt]){
				randInt = Random.Range(0, countForUnlockedGames);
			}
		}
		return randInt;
	}
	private bool checkIfWasNumberBefore(int index){
		if(index == 3 || index == 7 || index == 9 || index == 10){
			if(wasNumberVarient){
				return true;
			}
		}
		return false;
	}

	private void markIfWasNumberBefore(int index){
		if(index == 3 || index == 7 || index == 9 || index == 10){
			wasNumberVarient = true;
		}else{
			wasNumberVarient = false;
		}
	}

	/// <summary>
	/// When every unlocked game has been played, all flags are cleared, so drawGame's retry loop
	/// has an unplayed index to find.
	/// </summary>
	private void checkIfAllPlayed(){
		bool hasUnplayedGame = false;
		for(int i=0; i<countForUnlockedGames; i++)			{
			if(!playedGames[i]){
				hasUnplayedGame = true;
			}
		}
		if(!hasUnplayedGame){
			for(int i=0; i<countForUnlockedGames; i++)			{
				playedGames[i] = false;
			}	
		}

	}

	/// <summary>
	/// If every unplayed unlocked index is 3, 7, 9 or 10, this clears the flag of a random index
	/// from 0 to 2.
	/// </summary>
	private void safteyCheckForNumberGamesOnlyAvailable(){
		bool isSomeOtherAvalable = false;
		for(int i=0; i<countForUnlockedGames; i++)			{
			if(!playedGames[i])
			{
				if(i == 3 || i == 7 || i == 9 || i == 10){
				}else{
					isSomeOtherAvalable = true;
					Debug.Log("Some other game is available");
				}
			}
		
		}
		if(isSomeOtherAvalable) {
			Debug.Log("Some other game is available");
		}else
		{
			Debug.Log("None other than number game is available");
			playedGames[Random.Range(0,3)] = false;
		}
	}
	public void OnGameLost(string failure){ 
		// Kept for the results screen in case the player declines revival.
		_lostString = failure;
		//popup survival screen
		RevivalPopup tempRevivalPopup = Instantiate(revivalScreenPopup);
		tempRevivalPopup.transform.SetParent(Game.instance.lifeManager.popupContainer,false);
	}
	/// <summary>
	/// The cost is the multiplier times the base price, and the multiplier then goes up. Example:
	/// with a base of 50, the first revival costs 50 and the next costs 100. hasRevived makes the
	/// switcher show its survival layout.
	/// </summary>
	public void onRevivalYes(){
		Game.instance.hasRevived = true;
		Game.instance._currencyManager.removeFromCurrency (Game.instance.multiplierForRevive * Game.instance._currencyManager.singlePlayerRevivalBasePrice);
		Game.instance.multiplierForRevive++;
		Game.instance.singlePlayerScript.OnGamePlayed ();
	}

	public void onRevivalNo(){
		Game.instance.GetComponent<AudioResources> ().SetVloumeMainMusic (1.0f);
		Camera.main.GetComponent<MiniGameMusicController>().StopMGTrack();
		marathonTrackSelected = false;
		isRunning = false;
		isGameRunning = false;
		results.failString.text = _lostString;
		// One is subtracted because ActivateGames counted the lost game. Example: losing the third
		// game records 2.
		results.updateUI(gamesPlayed-1, FormatTime(elapsedTimeMission));
		results.gameObject.SetActive(true);
		Debug.Log ("revive noo.............");
		if (Game.instance.getUnlockedMGCount < 16) {
            // Set before the unlock check below, so if this run unlocks a game the text shows the
            // target just reached.
            results.nextMgUnlockLevel.text = unlockScoreTargets[Game.instance.getUnlockedMGCount- Game.instance.numberOfunlockedGames].ToString();
        } else {
            results.nextMgUnlockLevel.text = "100% Unlocked";
        }
		gameObject.SetActive(false);
        if (Game.instance.getUnlockedMGCount < 16)
        {
            // The same unlock logic as MGSwitcherUITweener.showUnlockedMG, applied to the final
            // score.
            if ((gamesPlayed - 1) >= unlockScoreTargets[Game.instance.getUnlockedMGCount - Game.instance.numberOfunlockedGames])
            {
                ShowAdManager popup = Game.instance.lifeManager.showPopUP();
                popup.UnlockMG.SetActive(true);
                popup.MgArray[Game.instance.getUnlockedMGCount - Game.instance.numberOfunlockedGames].SetActive(true);
                Game.instance._gameCentre.ReportAchievement(Game.instance.getUnlockedMGCount);
                popup.transform.SetParent(Game.instance.lifeManager.popupContainer, false);
                Game.instance.getUnlockedMGCount++;
                Debug.Log("Game Unlocked");
                if (Game.instance.getUnlockedMGCount > 16)
                {
                    Game.instance.getUnlockedMGCount = 16;
                }
                
            }
        }
		else if ((gamesPlayed - 1)>= Game.instance.highScoreForUnlockingMG && Game.instance.getUnlockedMGCount == 16  )
        {
            ShowAdManager popup = Game.instance.lifeManager.showPopUP();
            popup.UnlockMGMaxLimit.SetActive(true);
            popup.transform.SetParent(Game.instance.lifeManager.popupContainer, false);
            Debug.Log("Max Game Unlocked");
        }
    }

    public int getGamePlayed()
    {
        return gamesPlayed;
    }
    /// <summary>
    /// Formats seconds as mm:ss:fff, e.g. 125.5 gives "02:05:500"; the seconds drop their fraction,
    /// which the last field shows.
    /// </summary>
    public string FormatTime(float time)
    {
     
		int minutesInt =(int) time /60;
		float seconds = Mathf.Floor(time % 60);
		float fraction = time * 1000;
		fraction = (fraction % 1000);
		return string.Format("{0:00}:{1:00}:{2:000}", minutesInt, seconds, fraction);
    }
	
	// Update is called once per frame
	void Update () {
		if(isRunning){
			// Time.deltaTime adds real seconds per frame, so each timer counts seconds only while
			// its flag is set.
			elapsedTimeMission+=1.0f*Time.deltaTime;
		}
		if(isGameRunning){
			elapsedTimeLevel+=1.0f*Time.deltaTime;
		}
	}
}
