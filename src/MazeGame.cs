/*
 * Runs one timed maze round. StartGame shows the board, builds the maze and starts Countdown,
 * which reports the remaining time fraction to countdownMarker each frame and broadcasts Lose when
 * it reaches zero. Win and Lose are guarded by isMatchOver so only the first outcome counts; each
 * stops the countdown, tints the end image and maze lines, then in multiplayer saves the task
 * score and shows a popup whose dismissal raises winEvent or loseEvent, or in single player hands
 * over to singlePlayerScript. Reinitialize clears the flags for another round.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using UnityEngine.UI;

public class MazeGame : MonoBehaviour {
	public GameObject gameContainer;
	public Transform countdownMarker;
	public GameObject restartButton;
	public SimpleTextPopup resultPopupTemplate;
	public Color lineWinColor, LineFailColor;
	bool hasDone = false;
	public MazeCellBoard _board;
	public Image endImageEffect;

	public float normalTime = 5,expertTime=4;
	public float timeLimit=5;
	public UnityEvent loseEvent = new UnityEvent();
	public UnityEvent winEvent = new UnityEvent();
	public string loseString = "TIME'S UP";
	/// <summary>
	/// Cap and tally for hazard signals: MazeSignal increments currentCount while it is below
	/// mineCount, and Reinitialize zeroes it.
	/// </summary>
	public float mineCount=4,currentCount;
	SimpleTextPopup getPopup(){
    SimpleTextPopup popup=Instantiate(resultPopupTemplate);
    Game.instance.SendMessage("DisplayPopup",popup.transform);
    return popup;
  	}
	void TriggerLoseEvents(){
		loseEvent.Invoke();
	} 
	void TriggerWinEvents(){
		winEvent.Invoke();
	}
	void OnEnable(){
		SwipeDetector.onUnlock += playTween;
	}
	
	void OnDisable(){
		SwipeDetector.onUnlock -= playTween;
	}void playTween(){
	}
	private bool isMatchOver =false;
	void Lose(){
		if(isMatchOver){
			return;
		}
		isMatchOver=true;
		StopCoroutine("Countdown");
		if(hasDone){
			return;
		}
		hasDone = true;
		endImageEffect.color = Game.instance.RedFailColor;
		endImageEffect.gameObject.SetActive(true);
		applyLineColor(false);
		gameContainer.GetComponent<Fade>().playGamePanelTween(false);
		if(Game.instance.isMutiPlayer){
			SimpleTextPopup popup=getPopup();
			popup.scoreNumber = Game.instance.currentPlayer.currentTask.getMaxPoints();
	    	// Records the round as 0 of 1 before saving, so the points text built below reads the
	    	// failed result.
	    	Game.instance.currentPlayer.currentTask.maxScore = 1;
	    	Game.instance.currentPlayer.currentTask.score = 0;
	    	PlayerProgressScore.instance.SaveProgress(false);
			popup.text = "[" + Game.instance.currentPlayer.currentTask.GetPoints().ToString("00") + "/" + Game.instance.currentPlayer.currentTask.getMaxPoints().ToString("00")+ "] points";
			popup.wellDoneText.text = loseString;
			popup.scoreNumber = 0;
			popup.UpdateText();
			popup.onDismissed.AddListener(TriggerLoseEvents);
		} else if(Game.instance.isSinglePlayer){
			Game.instance.singlePlayerScript.OnGameLost(loseString);
		}
	}
	public AudioSource winSound;
	
	void Win(){
		if(isMatchOver){
			return;
		}
		if(Game.instance.GetComponent<AudioResources>().sfx){
			winSound.Play();
		}
		isMatchOver=true;
		endImageEffect.color = Game.instance.GreenWinColor;
		endImageEffect.gameObject.SetActive(true);
		StopCoroutine("Countdown");
		applyLineColor(true);
		gameContainer.GetComponent<Fade>().playGamePanelTween(true);
		if(Game.instance.isMutiPlayer){
			Game.instance.currentPlayer.currentTask.maxScore = 1;
	    	Game.instance.currentPlayer.currentTask.score = 1;
	    	PlayerProgressScore.instance.SaveProgress(true);
			SimpleTextPopup popup=getPopup();
			// Upper-case SUCCESS marks a task now at its maximum points; otherwise the mixed-case
			// text is shown.
			if(Game.instance.currentPlayer.currentTask.GetPoints() == Game.instance.currentPlayer.currentTask.getMaxPoints())
				 popup.wellDoneText.text="SUCCESS";
			else
				popup.wellDoneText.text="Success";
			popup.scoreNumber =100;
			popup.UpdateText();
			popup.onDismissed.AddListener(TriggerWinEvents);
		} else if(Game.instance.isSinglePlayer){
			Game.instance.singlePlayerScript.OnGamePlayed();
		}
	}
	void applyLineColor(bool isWin){
		// Lines are looked up by tag on each call, so only active objects tagged MazeLines are
		// recoloured.
		GameObject[] lines = GameObject.FindGameObjectsWithTag("MazeLines");
		for(int i=0;i<lines.Length;i++){
			if(isWin)
				lines[i].GetComponent<Image>().color = lineWinColor;
			else 
				lines[i].GetComponent<Image>().color = LineFailColor;
		}
	}
	void StartGame(){
		gameContainer.SetActive(true);
		_board.SetupMaze();
		StartCoroutine("Countdown");
		endImageEffect.gameObject.SetActive(true);
	}
	private void Reinitialize(){
		hasDone = false;
		isMatchOver =false;
		loseString="TIME'S UP";
		currentCount=0;
		countdownMarker.SendMessage("UpdateTime",1);
	}
	/// <summary>
	/// BroadcastMessage calls Lose on every component of this object and its children that defines
	/// it.
	/// </summary>
	public void setLose(){
		BroadcastMessage("Lose");
	}
	/// <summary>
	/// With timeLimit 5, after 2.5 s the marker gets 0.5; the last frame can push currentTime
	/// slightly below zero, so the final fraction may be a little negative.
	/// </summary>
	IEnumerator Countdown(){
		float currentTime=timeLimit;
		while(currentTime > 0)
		{
			
			yield return null;
			currentTime-=Time.deltaTime;
			if(countdownMarker!=null)
			{
				countdownMarker.SendMessage("UpdateTime", currentTime/timeLimit);
			}
		}
		loseString="TIME'S UP";
		BroadcastMessage("Lose");
	}
}
