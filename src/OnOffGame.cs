/*
 * Runs a timed reaction minigame: setInstruction shows REPAIR or DAMAGE, and the player must tap
 * the matching OnOffButton (Yes for REPAIR, No for DAMAGE). Each button compares its myId with
 * currentId and reports to Turn. A correct tap is counted, sends the Score message and, after a
 * short text shrink, brings the next instruction; a wrong tap ends the round. Reinitialize resets
 * counters and sets difficulty and targetMoves, StartGame starts one countdown for the whole
 * round, and Win and Lose share the isMatchOver guard so only the first ending takes effect.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class OnOffButton : MonoBehaviour
{
	public OnOffGame game;
	public OnOffGame.buttonId myId;

	/// <summary>
	/// Ignores taps while no instruction is pending or the round is not running. currentId goes
	/// back to blank before Turn, so a second tap during the text tween cannot score again.
	/// </summary>
	public void onTap ()
	{
		if(game.currentId == OnOffGame.buttonId.blank || !game.running){
			return;
		}
		if (game.currentId == this.myId) {
			game.currentId = OnOffGame.buttonId.blank;
			Debug.Log ("Correct");
			game.Turn (true);
		} else {
			Debug.Log ("False");
			game.currentId = OnOffGame.buttonId.blank;
			game.Turn (false);
		}
	}
}

public class OnOffGame : MonoBehaviour {

	public enum buttonId{
		Yes,
		No,
		/// <summary>
		/// Means no instruction is waiting for a tap.
		/// </summary>
		blank
	}
	public GameObject gameContainer;
	[Header("RunTime Parameters")]
	public buttonId currentId;
	public int currentMoves = 0;

	public int targetMoves = 2;

	/// <summary>
	/// Lengths of the current runs of REPAIR and DAMAGE instructions; after setInstruction one of
	/// them is always zero.
	/// </summary>
	private int _yesCounter = 0;
	private int _noCounter = 0;

	public SimpleTextPopup resultPopupTemplate;
	/// <summary>
	/// Seconds for the whole round; Turn does not restart the countdown.
	/// </summary>
	public float turnTime = 3.0f;
	public float expertDiffrence = 2f;
	private float currentTime;
	public Transform countdownMarker;
	public bool running = false;
	private string winText = "SUCCESS";
	private string loseText = "FAILURE";
	public MiniGame.Difficulty difficulty = MiniGame.Difficulty.MEDIUM;
	public UnityEvent WinEvent;
	public UnityEvent LoseEvent;
	private float random;

	public GameObject startButton;
	public AudioSource turnSucessSound;
	public Image endImageEffect;

	public string failString = "Time's Up";
	private bool isMatchOver;
	public AudioSource winSound;

	public RectTransform YesButton;
	public RectTransform NoButton;
	public Text TextHandler;
	private int multiply = 1;
	public Color tapGood;
	public Color tapBad;
	public Color normalColor;
	void OnEnable()
	{
		SwipeDetector.onUnlock += new SwipeDetector.UnlockAtion(playTween);
	}
	void OnDisable()
	{
		SwipeDetector.onUnlock -= new SwipeDetector.UnlockAtion(playTween);
	}

	void playTween()
	{
	}

	/// <summary>
	/// Relies on Reinitialize having set targetMoves and the first instruction.
	/// </summary>
	public void StartGame()
	{
		currentMoves = 0;
		currentTime = this.turnTime;
		StartCoroutine("Countdown");
		running = true;
		endImageEffect.gameObject.SetActive(true);		
	}

	void Reinitialize(){
		_yesCounter = 0;
		_noCounter = 0;
		currentId = buttonId.blank;
		TextHandler.color = normalColor;
		setInstruction ();
		isMatchOver = false;
		running = false;
		currentMoves = 0;
		setAllInActive ();
		failString = "TIME'S UP";
		countdownMarker.SendMessage("UpdateTime",1);
		// Same difficulty choice as in the numbers game: a matching bonus skill gives EASY (HARD
		// with the wild card), a non-matching one gives HARD, and single player asks the
		// difficulty manager.
		if(Game.instance.isMutiPlayer && Game.instance.currentPlayer.currentTask.bonusSkill >= 0){
			if (Game.instance.currentPlayer.currentTask.bonusSkill == Game.instance.currentPlayer.skill) {
				if(Game.instance._wildCard._isCardActive){
					difficulty = MiniGame.Difficulty.HARD;
				}else{
					difficulty = MiniGame.Difficulty.EASY;
				}
			} else {
				this.difficulty = MiniGame.Difficulty.HARD;
			}
		}else if(Game.instance.isSinglePlayer){
			this.difficulty = Game.instance._difficultyManager.Get_MG_Difficulty();
		}else{
			this.difficulty = MiniGame.Difficulty.MEDIUM;
		}
				// Correct taps needed: 5, 6 or 7 for EASY, MEDIUM or HARD, and two more at expert
				// level.
				switch (this.difficulty)
				{
					case MiniGame.Difficulty.EASY:
						if (Game.instance._difficultyManager.isExperLevel) {
							targetMoves = 7;
						} else {
							targetMoves = 5;
						}
						break;
					case MiniGame.Difficulty.MEDIUM:
					if (Game.instance._difficultyManager.isExperLevel) {
						targetMoves = 8;
					} else {
						targetMoves = 6;
					}
						break;
					case MiniGame.Difficulty.HARD:
						if (Game.instance._difficultyManager.isExperLevel) {
							targetMoves = 9;
						} else {
							targetMoves = 7;
						}
						break;
				}
	}

	public void Turn(bool isWin){
		if (isWin) {
			Debug.Log ("TURRRRRN");
			TextHandler.color = tapGood;
			currentMoves++;
			if (Game.instance._difficultyManager.isMutated) {
				applyMutation ();
			}
			if (Game.instance.GetComponent<AudioResources> ().sfx) {
				turnSucessSound.Play ();
			}
			multiply *= -1;
			// The Score message reaches ScoreBoardOnOff on the same object, which reads
			// currentMoves.
			SendMessage ("Score");
			if (currentMoves == targetMoves) {
				Win ();
				// Snaps the text back to full size so it is not left shrunk after the final tap.
				LeanTween.scale (TextHandler.gameObject, new Vector2 (1, 1), 0.001f);
			} else {
				// While the text shrinks, currentId stays blank; setInstruction then picks the
				// next word and scales it back up.
				LeanTween.scale (TextHandler.gameObject, new Vector2 (0.1f, 0.1f), 0.2f).setOnComplete (setInstruction);
			}
		} else {
			failString = "WRONG CHOICE";
			TextHandler.color = tapBad;
			Lose ();
		}
	}

	/// <summary>
	/// Swaps the Yes and No button positions, so the player cannot rely on where each button sits.
	/// </summary>
	void applyMutation(){
		Vector3 temp = YesButton.anchoredPosition;
		YesButton.anchoredPosition = NoButton.anchoredPosition;
		NoButton.anchoredPosition = temp;
	}

	IEnumerator Countdown()
	{
		// With turnTime 3, the marker receives 0.5 after 1.5 s.
		float currentTime = turnTime;
		while (currentTime > 0)
		{
			yield return null;
			currentTime -= Time.deltaTime;
			if (countdownMarker != null) {
				countdownMarker.SendMessage("UpdateTime", currentTime / turnTime);
			}
		}
		failString = "TIME'S UP";
		// BroadcastMessage calls Lose on this object and on any of its children that define it.
		BroadcastMessage("Lose");
	}


	void Lose(){
		if (isMatchOver) {
			return;
		}
		currentId = buttonId.blank;
		isMatchOver = true;
		running = false;
		StopCoroutine("Countdown");
		endImageEffect.color = Game.instance.RedFailColor;
		endImageEffect.gameObject.SetActive(true);
		gameContainer.GetComponent<Fade> ().playGamePanelTween (false);
		if(Game.instance.isMutiPlayer){
			Game.instance.currentPlayer.currentTask.maxScore = targetMoves;
			Game.instance.currentPlayer.currentTask.score = currentMoves;
			PlayerProgressScore.instance.SaveProgress (false);
			// getPopup already shows the popup, and its text is filled in afterwards.
			SimpleTextPopup popup = getPopup();
			popup.text = "[" + Game.instance.currentPlayer.currentTask.GetPoints().ToString("00") + "/" + Game.instance.currentPlayer.currentTask.getMaxPoints().ToString("00") + "] points";
			popup.wellDoneText.text = failString;
			popup.scoreNumber = ((float)currentMoves / targetMoves) * 100;
			popup.UpdateText();
			popup.onDismissed.AddListener(TriggerLoseEvents);
		}else if(Game.instance.isSinglePlayer){
			Game.instance.singlePlayerScript.OnGameLost (this.failString);
		}
	}

	void Win(){
		if (isMatchOver) {
			return;
		}
		currentId = buttonId.blank;
		if (Game.instance.GetComponent<AudioResources>().sfx)
		{
			winSound.Play();
		}
		running = false;

		isMatchOver = true;
		StopCoroutine("Countdown");
		endImageEffect.color = Game.instance.GreenWinColor;
		endImageEffect.gameObject.SetActive(true);
		gameContainer.GetComponent<Fade> ().playGamePanelTween (true);
		if(Game.instance.isMutiPlayer){
			// A win records a full 1 of 1 score on the task, whatever targetMoves is.
			Game.instance.currentPlayer.currentTask.maxScore = 1;
			Game.instance.currentPlayer.currentTask.score = 1;
			Debug.Log ("Win-MazeGame");
			PlayerProgressScore.instance.SaveProgress (true);
			SimpleTextPopup popup = getPopup();
			popup.text = "[" + Game.instance.currentPlayer.currentTask.GetPoints().ToString("00") + "/" + Game.instance.currentPlayer.currentTask.getMaxPoints().ToString("00") + "] points";
			if (Game.instance.currentPlayer.currentTask.GetPoints () == Game.instance.currentPlayer.currentTask.getMaxPoints ()) {
				popup.wellDoneText.text = "SUCCESS";
			} else {
				popup.wellDoneText.text = "SUCCESS";
			}
			popup.scoreNumber = ((float)currentMoves / targetMoves) * 100;
			popup.UpdateText ();
			popup.onDismissed.AddListener (TriggerWinEvents);
		}else if(Game.instance.isSinglePlayer){
			Game.instance.singlePlayerScript.OnGamePlayed ();
		}

	}

	/// <summary>
	/// Rolls 0 to 100 and usually takes REPAIR at or below 50 and DAMAGE at or above 51. The
	/// counters never allow three of the same word in a row: after REPAIR, REPAIR, a roll of 30
	/// still gives DAMAGE. Rolls strictly between 50 and 51 use the last branch.
	/// </summary>
	void setInstruction(){

		TextHandler.color = normalColor;
		random = UnityEngine.Random.Range (0.0f, 100.0f);
		if (random >= 0 && random <= 50) {
			if (_yesCounter < 2) {
				TextHandler.text = "REPAIR";
				currentId = buttonId.Yes;
				_yesCounter++;
				_noCounter = 0;
			} else if (_yesCounter == 2) {
				_yesCounter = 0;
				_noCounter++;
				TextHandler.text = "DAMAGE";
				currentId = buttonId.No;
			}
		}else if (random >= 51 && random <= 100) {
			if (_noCounter < 2) {
				TextHandler.text = "DAMAGE";
				currentId = buttonId.No;
				_noCounter++;
				_yesCounter = 0;
			} else if (_noCounter == 2) {
				_noCounter = 0;
				_yesCounter++;
				TextHandler.text = "REPAIR";
				currentId = buttonId.Yes;
			}
		}else{
			if (_noCounter < 2) {
				TextHandler.text = "DAMAGE";
				currentId = buttonId.No;
				_noCounter++;
				_yesCounter = 0;
			} else if (_yesCounter < 2) {
				TextHandler.text = "REPAIR";
				currentId = buttonId.Yes;
				_yesCounter++;
				_noCounter = 0;
			}else{
				TextHandler.text = "REPAIR";
				currentId = buttonId.Yes;
				_yesCounter++;
				_noCounter = 0;
			}
		}
		LeanTween.scale (TextHandler.gameObject, new Vector2 (1, 1), 0.6f);
	}

	void TriggerWinEvents()
	{
		WinEvent.Invoke();
	}

	void TriggerLoseEvents()
	{
		LoseEvent.Invoke();
	}

	void setAllInActive(){
	}

	/// <summary>
	/// Instantiates the popup and hands it to the game's display at once, so callers fill it in
	/// after it is shown.
	/// </summary>
	SimpleTextPopup getPopup(){
		SimpleTextPopup popup = Instantiate(resultPopupTemplate);
		Game.instance.SendMessage("DisplayPopup", popup.transform);
		return popup;
	}
}
