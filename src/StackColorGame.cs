/*
 * Runs a timed colour-matching round in which coloured pads are spawned under StackParent. When a
 * pad touches an object whose name contains "Line", it becomes the current pad and the three
 * colour buttons are enabled. PressColour passes Turn whether the pressed colour matches that pad:
 * a match slides the pad away, counts a move and spawns replacements until targetMoves pads exist,
 * while a mismatch or the end of Countdown ends the round through Lose. StartGame does not set
 * targetMoves or clear isMatchOver, so it relies on Reinitialize having run first.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
public class StackColorGame : MonoBehaviour 
{
    public GameObject gameContainer;

	/// <summary>
	/// Correct presses this round; Win runs when it equals targetMoves.
	/// </summary>
	public int currentMoves;

    public SimpleTextPopup resultPopupTemplate;

	private float currentTime;
    public Transform countdownMarker;

    public bool running;
    public UnityEvent WinEvent;
    public UnityEvent LoseEvent;
    public GameObject startButton;
	public AudioSource turnSucessSound;
	public Image endImageEffect;
	/// <summary>
	/// Set by whichever of Win or Lose runs first, and both return early once it is true, so a
	/// broadcast Lose after a win, or a second Lose, reports nothing. Only Reinitialize clears it.
	/// </summary>
	private bool isMatchOver;
    public AudioSource winSound;

    private string winText = "SUCCESS";
    private string loseText = "FAILURE";

    /// <summary>
    /// Default only; Reinitialize overwrites it from difficulty with a value from 6 to 10.
    /// </summary>
    public int targetMoves = 2;
    /// <summary>
    /// Length of the single countdown that covers the whole round, since Turn never restarts it.
    /// </summary>
    public float turnTime = 3.0f;
    public float expertDiffrence = 2.0f;
    public MiniGame.Difficulty difficulty = MiniGame.Difficulty.MEDIUM;

    public string failString = "TIME'S UP";


	public StackPad _stackPadRefrence;
	public Transform StackParent;
	public RectTransform RedButton;
	public RectTransform GreenButton;
	public RectTransform YellowButton;
    /// <summary>
    /// Sign of the next slide, flipped after each correct move, so pads leave alternately right and
    /// left.
    /// </summary>
    private int multiply = 1;

   [Header("RunTime Parameters")]
   	public buttonId currentId;
   	public GameObject currentTweenObject;
    /// <summary>
    /// Colour of the most recently spawned pad; StackPad.setIdentity reads and updates it so that
    /// consecutive pads differ.
    /// </summary>
    public buttonId lastID;
    /// <summary>
    /// Pads spawned since Reinitialize, including the first five; Turn stops asking for pads once
    /// it reaches targetMoves.
    /// </summary>
    private int currentSpawn;
    private bool setupNext = true;
    private GameObject _destroyableObject;
	public enum buttonId
	{
		Red,
		Green,
		Yellow,
		/// <summary>
		/// Equals none of the colour buttons' values 0 to 2.
		/// </summary>
		blank
	}
    private void OnEnable()
    {
        SwipeDetector.onUnlock += playTween;
    }

     private void OnDisable()
    {
        SwipeDetector.onUnlock -= playTween;
    }

    private void playTween()
	{
	}
	/// <summary>
	/// Countdown is started by name so that StopCoroutine("Countdown") in Win and Lose can stop it.
	/// Five pads arrive 0.3 seconds apart, and running turns true once all five exist.
	/// </summary>
	public void StartGame()
	{
		gameContainer.SetActive(true);
		currentMoves = 0;
		currentTime = turnTime;
		RedButton.GetComponentInChildren<GeneralAccessibility>().Reroll();
		GreenButton.GetComponentInChildren<GeneralAccessibility>().Reroll();
		YellowButton.GetComponentInChildren<GeneralAccessibility>().Reroll();
		StartCoroutine("Countdown");
		StartCoroutine(spawnObjects(5));
		endImageEffect.gameObject.SetActive(true);
	}

	/// <summary>
	/// Multiplayer with a bonus skill set: a matching skill gives EASY, or HARD if the wild card is
	/// active, and a different skill gives HARD. Single player asks the difficulty manager, and
	/// anything else gets MEDIUM.
	/// </summary>
	private void Reinitialize()
	{
        currentSpawn = 0;
        isMatchOver = false;
        running = false;
		currentMoves = 0;
		setAllInActive();
		failString = "TIME'S UP";
        // Shows the timer as full (ratio 1) before the round starts.
        countdownMarker.SendMessage("UpdateTime", 1);

        //Get difficulty
        if (Game.instance.isMutiPlayer && Game.instance.currentPlayer.currentTask.bonusSkill >= 0)
        {
            if (Game.instance.currentPlayer.currentTask.bonusSkill == Game.instance.currentPlayer.skill)
            {
                //Bonus
                if (Game.instance._wildCard._isCardActive)
                {
                    difficulty = MiniGame.Difficulty.HARD; //wild card
                }
                else
                {
                    difficulty = MiniGame.Difficulty.EASY; //task
                }
            }
            else
            {
                difficulty = MiniGame.Difficulty.HARD; //Job
            }
        }
        else if (Game.instance.isSinglePlayer)
        {
            difficulty = Game.instance._difficultyManager.Get_MG_Difficulty();
        }
        else //Just in case
        {
            difficulty = MiniGame.Difficulty.MEDIUM;
        }

        // Expert level adds two moves: EASY 6 or 8, MEDIUM 7 or 9, HARD 8 or 10. A difficulty not
        // listed leaves targetMoves at its previous value.
        switch (difficulty)
        {
            case MiniGame.Difficulty.EASY:
                targetMoves = Game.instance._difficultyManager.isExperLevel ? 8 : 6;
                break;

            case MiniGame.Difficulty.MEDIUM:
                targetMoves = Game.instance._difficultyManager.isExperLevel ? 9 : 7;
                break;

            case MiniGame.Difficulty.HARD:
                targetMoves = Game.instance._difficultyManager.isExperLevel ? 10 : 8;
                break;
        }
	}

    /// <summary>
    /// On a match the buttons stay disabled until the next pad reaches the line, and currentId
    /// becomes blank so nothing matches in between. On a miss all pads are destroyed and Lose is
    /// broadcast with WRONG CHOICE.
    /// </summary>
    public void Turn(bool isWin)
    {
        if (isWin)
        {    
            Debug.Log ("TURRRRRN");
            DisableButtons();
            currentMoves++;
            currentId = buttonId.blank;
            if (Game.instance._difficultyManager.isMutated)
            {
                applyMutation();
            }
            // Kept for destroyonDone, which destroys it when its slide completes.
            _destroyableObject = currentTweenObject;
            // Example with targetMoves 7: five pads exist from StartGame, so the first two correct
            // moves spawn one each (currentSpawn 6, then 7) and later moves spawn none, giving
            // seven pads for seven moves.
            if (currentSpawn < targetMoves)
            {
                  Invoke("nextStep",0);
            }
            if (currentTweenObject != null)
            {
                DisableButtons();
                LeanTween.moveLocalX(currentTweenObject, 
                                    currentTweenObject.transform.localPosition.x + (200 * multiply), 
                                    0.2f).setOnComplete(destroyonDone);
            }
            if (Game.instance.GetComponent<AudioResources>().sfx)
            turnSucessSound.Play();
            multiply *= -1;
            if (currentMoves == targetMoves)
            {
                Win();
            }

        }
        else
        {
            destroyall();
            failString="WRONG CHOICE";
            // BroadcastMessage calls Lose on every component of this object and its children that
            // has one; that is why Lose is guarded. StackPad's Lose destroys the pad.
            BroadcastMessage("Lose");
        }
    }

    /// <summary>
    /// Colour button hook: the pressed colour (0 Red, 1 Green, 2 Yellow) against the pad at the line.
    /// </summary>
    public void PressColour(int colour)
    {
        // While currentId is blank, between a correct move and the next pad's arrival, every
        // colour counts as wrong.
        Turn(currentId == (buttonId)colour);
    }

    private void nextStep()
    {
        StartCoroutine(spawnObjects(1));
    }

    private void destroyonDone()
    {
        Destroy(_destroyableObject);
    }

	private void destroyall()
	{
		// Finds pads by tag anywhere in the scene, not only under StackParent.
		GameObject[] destroyObjects = GameObject.FindGameObjectsWithTag ("StackPad");
		if (destroyObjects != null)
		{
			foreach (GameObject obj in destroyObjects)
			{
				Destroy (obj);
			}
		}
		
	}

    private void applyMutation()
    {
        // Rotates the anchored positions: Red takes Green's spot, Green takes Yellow's, and Yellow
        // takes Red's old spot. Each button keeps its colour, so only the layout changes.
        Vector3 tempPosition = RedButton.anchoredPosition;
        RedButton.anchoredPosition = GreenButton.anchoredPosition;
        GreenButton.anchoredPosition = YellowButton.anchoredPosition;
        YellowButton.anchoredPosition = tempPosition;
    }

	private IEnumerator Countdown()
	{
        // This local hides the field of the same name, so the count always starts from turnTime.
        // Example: with turnTime 3, after 1.5 seconds the marker gets 0.5, and the last frame can
        // send a slightly negative ratio.
        float currentTime = turnTime;
		while (currentTime > 0)
		{
			yield return null;
			currentTime -= Time.deltaTime;

            if (countdownMarker != null)
            {
                countdownMarker.SendMessage("UpdateTime", (currentTime/turnTime));
            }
		}
        failString="TIME'S UP";
        BroadcastMessage("Lose");
	}

	/// <summary>
	/// Multiplayer saves targetMoves as the maximum and currentMoves as the score, so 3 correct of
	/// 7 shows a scoreNumber of about 42.86. LoseEvent fires only when the popup is dismissed.
	/// Single player passes failString to the single-player script instead.
	/// </summary>
	private void Lose()
	{
        if (isMatchOver)
        {
          return;
        }
        isMatchOver = true;
        running = false;
        StopCoroutine("Countdown");
        endImageEffect.color = Game.instance.RedFailColor;
        endImageEffect.gameObject.SetActive(true);
        gameContainer.GetComponent<Fade>().playGamePanelTween(false);
        destroyall();

        if (Game.instance.isMutiPlayer)
        {
            Game.instance.currentPlayer.currentTask.maxScore = targetMoves;
            Game.instance.currentPlayer.currentTask.score = currentMoves;
            PlayerProgressScore.instance.SaveProgress(false);

			SimpleTextPopup popup = getPopup();
			popup.text = "[" + Game.instance.currentPlayer.currentTask.GetPoints().ToString ("00") + "/" + Game.instance.currentPlayer.currentTask.getMaxPoints().ToString ("00") + "] points";
			popup.wellDoneText.text = failString;
			popup.scoreNumber = (float)currentMoves / targetMoves * 100f;
			popup.UpdateText ();
			popup.onDismissed.AddListener(TriggerLoseEvents);
        }
        else if (Game.instance.isSinglePlayer)
        {
            Game.instance.singlePlayerScript.OnGameLost(failString);
        }
    }
	/// <summary>
	/// Multiplayer records any win as 1 of 1, and scoreNumber is 100 because Win only runs when
	/// currentMoves equals targetMoves. WinEvent fires when the popup is dismissed.
	/// </summary>
	private void Win()
	{
        if (isMatchOver)
        {
          return;
        }
        if (Game.instance.GetComponent<AudioResources>().sfx)
        winSound.Play();
        running = false;
        isMatchOver = true;
        StopCoroutine("Countdown");
        endImageEffect.color = Game.instance.GreenWinColor;
        endImageEffect.gameObject.SetActive(true);
        gameContainer.GetComponent<Fade>().playGamePanelTween(true);
        destroyall(); 
        if (Game.instance.isMutiPlayer)
        {
            Game.instance.currentPlayer.currentTask.maxScore = 1;
            Game.instance.currentPlayer.currentTask.score = 1;
			
			Debug.Log ("Win-MazeGame");
            PlayerProgressScore.instance.SaveProgress(true);

            SimpleTextPopup popup = getPopup();
            popup.text = "[" + Game.instance.currentPlayer.currentTask.GetPoints().ToString ("00") + "/" + Game.instance.currentPlayer.currentTask.getMaxPoints().ToString ("00") + "] points";

            if (Game.instance.currentPlayer.currentTask.GetPoints () == Game.instance.currentPlayer.currentTask.getMaxPoints ()) {
                popup.wellDoneText.text = winText;
            } else {
                popup.wellDoneText.text = winText;
            }
            popup.scoreNumber = (float)currentMoves / targetMoves * 100f;
            popup.UpdateText ();
			popup.onDismissed.AddListener(TriggerWinEvents);
        }
        else if (Game.instance.isSinglePlayer)
        {
            Game.instance.singlePlayerScript.OnGamePlayed();
        }
    }

    /// <summary>
    /// game must be set before setIdentity, which reads and writes game.lastID. Each call sets
    /// running true when it ends, including the single-pad spawns from nextStep.
    /// </summary>
    private IEnumerator spawnObjects(int n)
    {
        for (int i = 0; i < n; i++)
        {
            StackPad pad = Instantiate(_stackPadRefrence);
            pad.transform.SetParent(StackParent, false);
            pad.game = this;
            pad.setIdentity();
            currentSpawn++ ;
            yield return new WaitForSeconds(0.3f);
        }
        running = true;
    }

	private void TriggerWinEvents()
	{
        WinEvent.Invoke();
    }
    private void TriggerLoseEvents()
	{
        LoseEvent.Invoke();
    }

	private void setAllInActive()
	{
	}

	/// <summary>
	/// Creates the popup and asks Game to show it through DisplayPopup; the caller fills in the
	/// texts and then calls UpdateText.
	/// </summary>
	private SimpleTextPopup getPopup() 
	{
		SimpleTextPopup popup = Instantiate(resultPopupTemplate);
		Game.instance.SendMessage ("DisplayPopup", popup.transform);
		return popup;
	}

	/// <summary>
	/// StackPad calls this shortly after a pad reaches the line.
	/// </summary>
	public void EnableButtons()
	{
		YellowButton.gameObject.GetComponent<Button>().interactable = true;
		RedButton.gameObject.GetComponent<Button>().interactable = true;
		GreenButton.gameObject.GetComponent<Button>().interactable = true;
	}

	public void DisableButtons()
	{
		YellowButton.gameObject.GetComponent<Button>().interactable = false;
		RedButton.gameObject.GetComponent<Button>().interactable = false;
		GreenButton.gameObject.GetComponent<Button>().interactable = false;
	}
}
