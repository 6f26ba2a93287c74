/*
 * Runs one timed round of the couple-matching mini game. Reinitialize re-arms the round. It resets
 * the pads tagged Single_Pads and the points, then picks a difficulty, which sets targetMoves.
 * StartGame starts the Countdown coroutine and broadcasts StartPadsMovement to the child pads.
 * Each match calls MoveDone, which messages Score and calls Win once the target is reached. If
 * time runs out, Countdown broadcasts Lose. Win and Lose share isMatchOver, so only the first one
 * to run has any effect. Both stop the pads and the countdown, then report the result through a
 * popup in multiplayer or through the single-player script.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;

public class CouplingGame : MonoBehaviour
{
    public GameObject gameContainer;
	public int targetMoves = 5;

	/// <summary>
	/// Matches made in the current round; MoveDone compares this count with targetMoves.
	/// </summary>
	public int currentMoves;

	public SimpleTextPopup resultPopupTemplate;

	/// <summary>
	/// Length of the round in seconds.
	/// </summary>
	public float turnTime =3f;

	/// <summary>
	/// Read by CouplePad.Turn; it is false before StartGame and after Win or Lose.
	/// </summary>
	public bool running;

	float currentTime;

	public Transform countdownMarker;

	string winText = "SUCCESS";
	string loseText = "FAILURE";

	public UnityEvent WinEvent;
	public UnityEvent LoseEvent;
	public GameObject startButton;

    public AudioSource hookedSound;
    public GameObject heart;

    public enum COLOR { RED, BLUE, GREEN, ORANGE, CYAN }

    public PointData [] Points;
    public Transform pointsParent;

	public MiniGame.Difficulty difficulty = MiniGame.Difficulty.MEDIUM;

    void OnEnable()
    {
        // Paired with OnDisable, so the handler is attached only while this component is enabled.
        SwipeDetector.onUnlock += playTween;
    }

    void OnDisable()
    {
        SwipeDetector.onUnlock -= playTween;
    }

    void playTween() {

    }

	public void StartGame() {
		currentMoves =0;
        currentTime = turnTime;
		// The coroutine is started by name so that StopCoroutine("Countdown") in Win and Lose can
		// stop it; Unity stops a coroutine by string only if it was started by string.
		StartCoroutine("Countdown");
        // Reaches CouplePad.StartPadsMovement on every pad below this object.
        BroadcastMessage("StartPadsMovement");

		running = true;
        endImageEffect.gameObject.SetActive(true);
    }

    bool hasWon;

    public Image endImageEffect;

    public GameObject[] setOffList;

	void Reinitialize() {
        // Clearing isMatchOver and hasWon lets Win or Lose run once more in the next round.
        isMatchOver = false;
		running = false;
        hasWon = false;

        currentMoves = 0;
        // A value of 1 shows the timer as full.
        countdownMarker.SendMessage("UpdateTime", 1f);

        // Pads are found by tag across the whole scene, not only among this object's children.
        GameObject[] singlePads = GameObject.FindGameObjectsWithTag("Single_Pads");
        if (Game.instance._difficultyManager.isMutated)
        {
            for (int i = 0; i < setOffList.Length; i++)
            {
                setOffList[i].SetActive(false);
            }
        }
        else
        for (int i = 0; i < setOffList.Length; i++)
        {
            setOffList[i].SetActive(true);
        }
        for (int i = 0; i < singlePads.Length; i++)
        {
            CouplePad singlePad = singlePads[i].GetComponent<CouplePad>();
            singlePads[i].transform.Find("Pattern").GetComponent<GeneralAccessibility>().Reroll ();
            singlePad.isPicked = singlePad.hasMatched = false;
            singlePad.isIn = false;
            singlePad.Follower = null;
            
           
            {
                // The third partner is shown only in mutated mode, where a match needs three pads.
                if (!Game.instance._difficultyManager.isMutated)
                {
                singlePad.partners[2].gameObject.SetActive(false);
                }
                else
                    singlePad.partners[2].gameObject.SetActive(true);
            }
        }
        if (Game.instance._difficultyManager.isMutated)
        {
            for (int i = 0; i < setOffList.Length; i++)
            {
                setOffList[i].SetActive(false);
            }
        }

        // Frees every point, so CouplePad.getPartnet can choose from all of them at the start.
        for (int i = 0; i < Points.Length; i++)
        {
            Points[i].isTaken = false;
        }


        // A multiplayer task with bonusSkill of 0 or more selects the difficulty. If bonusSkill
        // matches the player's skill, the result is EASY, or HARD when the wild card is active. If
        // it does not match, the result is HARD.
        if (Game.instance.isMutiPlayer && Game.instance.currentPlayer.currentTask.bonusSkill >= 0)
        {
            if (Game.instance.currentPlayer.currentTask.bonusSkill == Game.instance.currentPlayer.skill)
            {
                if (Game.instance._wildCard._isCardActive)
                    difficulty = MiniGame.Difficulty.HARD;
                else
                    difficulty = MiniGame.Difficulty.EASY;
            }
            else
            {
                difficulty = MiniGame.Difficulty.HARD;
            }
        }
        else if (Game.instance.isSinglePlayer)
            difficulty = Game.instance._difficultyManager.Get_MG_Difficulty();
        else
        difficulty = MiniGame.Difficulty.MEDIUM;
        

		//Difficulty

		switch (difficulty)
		{
		// Mutated mode lowers each target by two: EASY 3 to 1, MEDIUM 4 to 2, HARD 5 to 3.
		case MiniGame.Difficulty.EASY:
			targetMoves = 3;
                if (Game.instance._difficultyManager.isMutated)
                {
                    targetMoves = 1;
                }
			break;
		case MiniGame.Difficulty.MEDIUM:
			targetMoves = 4;
                if (Game.instance._difficultyManager.isMutated)
                {
                    targetMoves = 2;
                }
                break;
		case MiniGame.Difficulty.HARD:
			targetMoves = 5;
                if (Game.instance._difficultyManager.isMutated)
                {
                    targetMoves = 3;
                }
                break;
		}
    }

	public void MoveDone() {
		currentMoves ++;

        if(Game.instance.GetComponent<AudioResources>().sfx)
        hookedSound.Play();

        heart.SetActive(true);

		// Reaches ScoreBoardCouple.Score on this object, which redraws the indicators.
		SendMessage("Score");

		// The check uses >=, so a call after the target is reached still goes to Win, which
		// returns early through isMatchOver.
		if (currentMoves >= targetMoves) {
			SendMessage ("Win");
		}
	}

	/// <summary>
	/// Each frame subtracts deltaTime and sends the remaining fraction; for example, with turnTime
	/// 3, after 1.5 s the marker gets 0.5. The last value can be slightly below 0.
	/// </summary>
	IEnumerator Countdown() {
		float currentTime = turnTime;

		while (currentTime > 0.0f) {
			yield return null;
			currentTime -= Time.deltaTime;

			if (countdownMarker != null) {
				countdownMarker.SendMessage("UpdateTime", currentTime / turnTime);
			}
		}

		// Stop play when the timer is elapsed
		if (!hasWon) 
        {
            // The broadcast also reaches this object's own Lose.
            BroadcastMessage("Lose");
		} 
	}

    /// <summary>
    /// Shared by Win and Lose, so whichever runs first ends the round and the other returns at
    /// once.
    /// </summary>
    bool isMatchOver;

	void Lose() {
        if (isMatchOver)
            return;
        isMatchOver = true;
        BroadcastMessage ("stopMovement");
		StopCoroutine ("Countdown");

		running = false;

		if (hasWon)
			return;
       
        endImageEffect.color = Game.instance.RedFailColor;

        endImageEffect.gameObject.SetActive(true);
        gameContainer.GetComponent<Fade>().playGamePanelTween(false);

        if (Game.instance.isMutiPlayer)
        {

            // Records the matches achieved out of the target before saving progress.
            Game.instance.currentPlayer.currentTask.maxScore = targetMoves;
            Game.instance.currentPlayer.currentTask.score = currentMoves;
            PlayerProgressScore.instance.SaveProgress(false);

            SimpleTextPopup popup = getPopup();
            // The "00" format pads each number to two digits, so 7 becomes "07".
            popup.text = "[" + Game.instance.currentPlayer.currentTask.GetPoints().ToString("00") + "/" + Game.instance.currentPlayer.currentTask.getMaxPoints().ToString("00") + "] points";

            popup.wellDoneText.text = "TIME'S UP";
            // The cast to float avoids integer division; for example, 2 of 4 gives 50.
            popup.scoreNumber = (float)currentMoves / targetMoves * 100;
            popup.UpdateText();
            // LoseEvent fires only after the player dismisses the popup.
            popup.onDismissed.AddListener(TriggerLoseEvents);
        }

        else if (Game.instance.isSinglePlayer)
            Game.instance.singlePlayerScript.OnGameLost("TIME'S UP");
    }

    public AudioSource winSound;

	void Win() {

        if (isMatchOver)
            return;

       if(Game.instance.GetComponent<AudioResources>().sfx)
        winSound.Play();

        isMatchOver = true;

        endImageEffect.color = Game.instance.GreenWinColor;
        endImageEffect.gameObject.SetActive(true);

        hasWon = true;

		running = false;

        BroadcastMessage("stopMovement");
		StopCoroutine ("Countdown");

        gameContainer.GetComponent<Fade>().playGamePanelTween(true);

        if (Game.instance.isMutiPlayer)
        {

            // A win is recorded as 1 out of 1, whatever the number of matches.
            Game.instance.currentPlayer.currentTask.maxScore = 1;
            Game.instance.currentPlayer.currentTask.score = 1;

            Debug.Log("Win-MazeGame");
            PlayerProgressScore.instance.SaveProgress(true);

        
            SimpleTextPopup popup = getPopup();
            popup.text = "[" + Game.instance.currentPlayer.currentTask.GetPoints().ToString("00") + "/" + Game.instance.currentPlayer.currentTask.getMaxPoints().ToString("00") + "] points";
            if (Game.instance.currentPlayer.currentTask.GetPoints() == Game.instance.currentPlayer.currentTask.getMaxPoints())
            {
                popup.wellDoneText.text = "SUCCESS";
            }
            else
            {
                popup.wellDoneText.text = "SUCCESS";

            }
            // On a win currentMoves has reached targetMoves, so this shows at least 100.
            popup.scoreNumber = (float)currentMoves / targetMoves * 100;
            popup.UpdateText();
            popup.onDismissed.AddListener(TriggerWinEvents);
        }
        else if(Game.instance.isSinglePlayer)
        Game.instance.singlePlayerScript.OnGamePlayed();
    }

	void TriggerWinEvents() {
		WinEvent.Invoke ();
	}

	void TriggerLoseEvents() {
		LoseEvent.Invoke ();
	}





	/// <summary>
	/// Creates a copy of the template and sends its transform to Game.instance's DisplayPopup
	/// handler by message name.
	/// </summary>
	SimpleTextPopup getPopup() {
		SimpleTextPopup temp = Instantiate(resultPopupTemplate);
		Game.instance.SendMessage("DisplayPopup", temp.transform);

		return temp;
	}

	// Update is called once per frame
	void Update ()
	{
		
	}
}
