/*
 * Runs a timed round of tapping sticks in order. Reinitialize clears old sticks and sets
 * stickAmount from difficulty. StartGame builds the sticks and starts the clock, and SendTarget
 * moves the target from stickAmount - 1 down to 0 each time the marked Stick is tapped. The round
 * is won when the target passes 0, and lost when time runs out or a wrong stick is tapped.
 * gameRunning guards Win and Lose so only the first reports a score.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using System.Collections.Generic;

public class SticksGame : MonoBehaviour {

    
    public GameObject gameContainer;
    public bool gameRunning;
    public Transform spaceTimer; //timer
    public Transform stickContainer;
    public float maxTime;
    float currentTime; //internal counter
    public Image endImageEffect; //is visual that will trigger game over on win/lose
    public SimpleTextPopup resultPopupTemplate; //to template the text
    public GameObject startButton;
    public UnityEvent WinEvent;
    public UnityEvent LoseEvent;
    public AudioSource scoreSfx;

    private string winText = "SUCCESS";
    private string loseText = "FAILURE";
    
    int stickAmount;
    /// <summary>
    /// Current target depth. It starts at stickAmount and SendTarget lowers it before each target,
    /// so the highest depth is tapped first and -1 means all are done.
    /// </summary>
    int stickIndex;
    public AudioClip winSound;
    public MiniGame.Difficulty difficulty = MiniGame.Difficulty.MEDIUM;
    public GameObject stickPrefab;
    public Color[] ColorArray;
    /// <summary>
    /// ColorArray indices used this round; they keep stick colours distinct and are cleared in
    /// Reinitialize.
    /// </summary>
    List<int> chosenColorIndex = new List<int>();
    int maxScore;
    /// <summary>
    /// Incremented by every SendTarget call, including the one made during setup.
    /// </summary>
    private int currentMoves;
    public Color altColorOne;
    public Color altColorTwo;
    public bool alternativeColoring;
    /// <summary>
    /// Reinitialize does not reset this, so the alternation carries over from the previous round.
    /// </summary>
    private bool altColorSwap = false;
    public bool timeToCheck = false;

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
    

    public void StartGame()
    {

        gameContainer.SetActive(true);
        currentTime = maxTime;
        gameRunning = true;
        SetUpGame();
        
        if(Game.instance._difficultyManager.isMutated)
        {
            // First swap after 0.75 seconds, then every 0.5 seconds until CancelInvoke in Win or
            // Lose.
            InvokeRepeating("Mutate",0.75f,0.5f);
        }
        endImageEffect.gameObject.SetActive(true);
    }

    /// <summary>
    /// Removes last round's sticks and colour choices, then picks difficulty by the same rules as
    /// StackColorGame.
    /// </summary>
    private void Reinitialize()
    {
        chosenColorIndex.Clear();
        Stick[] sticks = stickContainer.GetComponentsInChildren<Stick>();
        foreach(Stick stick in sticks)
        {
            stick.QuickDestroy();
        }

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

        // Expert level adds one stick: EASY 4 or 5, MEDIUM 5 or 6, HARD 6 or 7. A difficulty not
        // listed keeps the previous stickAmount.
        switch (difficulty)
        {
            case MiniGame.Difficulty.EASY:
                stickAmount = Game.instance._difficultyManager.isExperLevel ? 5 : 4;
                break;

            case MiniGame.Difficulty.MEDIUM:
                stickAmount = Game.instance._difficultyManager.isExperLevel ? 6 : 5;
                break;

            case MiniGame.Difficulty.HARD:
                stickAmount = Game.instance._difficultyManager.isExperLevel ? 7 : 6;
                break;
        }
        
        currentTime = maxTime;
        maxScore = stickAmount;
        stickIndex = stickAmount;
        currentMoves = 0;
    }

	// Update is called once per frame
	void Update ()
    {
        if(gameRunning)
        {
            // Example: with maxTime 10, after 2.5 seconds the timer gets 0.75.
            currentTime -= Time.deltaTime;
            spaceTimer.SendMessage("UpdateTime", (currentTime/maxTime));
            if(currentTime <= 0)
            {
                Lose();
            }
        }        
    }

    void SetUpGame() //Let's build our stick container
    {
        bool shouldRotate = false;
        List<Vector3> spawnPositions = new List<Vector3>();
        for(int i=0;i<stickAmount;i++)
        {
            int colorIndex = UnityEngine.Random.Range(0,ColorArray.Length);
            while(true)
            {                
                // Rescans from the start whenever the roll hits a used index, so ColorArray needs
                // at least stickAmount colours or this never ends.
                for(int u=0;u<chosenColorIndex.Count;u++)
                {
                    if(colorIndex == chosenColorIndex[u])
                    {
                        colorIndex = UnityEngine.Random.Range(0,ColorArray.Length);
                        u = -1;
                        //looking for a new color, restart loop
                    }
                }
                chosenColorIndex.Add(colorIndex);
                break;
            }
            GameObject newStick = Instantiate(stickPrefab,new Vector3(0,0,0),Quaternion.identity);
            newStick.GetComponent<RectTransform>().SetParent(stickContainer);
            Stick stick = newStick.GetComponent<Stick>();
            // Colour-blind players get two alternating colours, starting with altColorTwo while
            // altColorSwap is false; the colour index is still recorded.
            if(!Game.instance.characters[Game.instance.currentPlayerIndex].isColorBlind)
            {
                stick.stickColor = ColorArray[colorIndex];
            }
            else //different setup for colour blind players
            {
                 if(altColorSwap)
                 {
                     stick.stickColor = altColorOne;
                     altColorSwap = false;
                 }
                 else
                 {
                    stick.stickColor = altColorTwo;
                    altColorSwap = true;
                 }
            }
            // Depth follows creation order, and in Unity UI later siblings draw over earlier ones,
            // so the first target (the highest depth) is the stick drawn on top.
            stick.stickDepth = i;
            stick.gameScript = this;
            
            // Each stick avoids all earlier positions, and rotation alternates: depths 0, 2, 4 lie
            // flat and 1, 3, 5 turn 90 degrees.
            spawnPositions.Add(stick.Spawn(shouldRotate,spawnPositions));
            shouldRotate = !shouldRotate;
        }
        // Marks depth stickAmount - 1 as the first target; this call also counts as a move.
        SendTarget();
    }

    void Mutate()
    { //Three items or more, has been added to stickContainer, then swapped
       // Swaps the colours of two different even-indexed Images under the container. With three
       // images the only pair is 0 and 2, and fewer would never leave the loop. stickColor and
       // depth are unchanged, so tap order is unaffected.
       Image[] sticks = stickContainer.GetComponentsInChildren<Image>();
       if(sticks.Length < 3)
       {
            return;
       }

       int indexOne = 0;
       int indexTwo = 0;

       while(true)
       {
            indexOne = UnityEngine.Random.Range(0,sticks.Length);
            indexTwo = UnityEngine.Random.Range(0,sticks.Length); 
            if(indexOne%2 == 0 && indexTwo%2 == 0 && indexOne != indexTwo)
            {
                break;
            }
       }
       
        Color temp = sticks[indexOne].color;
        sticks[indexOne].color = sticks[indexTwo].color;
        sticks[indexOne].GetComponentInChildren<TrainAccessibility>().Reroll(sticks[indexOne].color.ToString(),sticks[indexOne].color);
        sticks[indexTwo].color = temp;
        sticks[indexTwo].GetComponentInChildren<TrainAccessibility>().Reroll(sticks[indexTwo].color.ToString(),sticks[indexTwo].color);
    }

    public void SendTarget()
    {
        // Example with stickAmount 5: setup leaves stickIndex 4 and currentMoves 1, and five
        // correct taps bring them to -1 and 6, so Win runs. The sticks still receive -1, so every
        // clicked stick is destroyed.
        stickIndex--;
        currentMoves++;
        if(stickIndex < 0)
        {
            Win();
        }

        Stick[] sticks = stickContainer.GetComponentsInChildren<Stick>();
        foreach(Stick stick in sticks)
        {
            stick.UpdateCurrentTarget(stickIndex);
        }
    }

    public void PlayScoreSfx()
    {
        scoreSfx.Play();
    }

    
    /// <summary>
    /// Sticks stay in place until Reinitialize removes them. Example: two correct taps leave
    /// currentMoves 3, which saves 2 of 5 and a scoreNumber of 40.
    /// </summary>
    public void Lose()
    {
        if(!gameRunning)
        {
            return;
        }
        gameRunning = false;
        endImageEffect.color = Game.instance.RedFailColor;
        endImageEffect.gameObject.SetActive(true);
        if(Game.instance._difficultyManager.isMutated)
        {
            base.CancelInvoke();
        }
        gameContainer.GetComponent<Fade>().playGamePanelTween(false);

        if (Game.instance.isMutiPlayer)
        {
            Game.instance.currentPlayer.currentTask.maxScore = maxScore;
            // The taps made: setup's SendTarget counted as a move.
            Game.instance.currentPlayer.currentTask.score = currentMoves - 1;
            PlayerProgressScore.instance.SaveProgress(false);

			SimpleTextPopup popup = getPopup();
			popup.text = "[" + Game.instance.currentPlayer.currentTask.GetPoints().ToString ("00") + "/" + Game.instance.currentPlayer.currentTask.getMaxPoints().ToString ("00") + "] points";
			popup.wellDoneText.text = loseText;
			popup.scoreNumber = ((float)currentMoves-1) / maxScore * 100f;
			popup.UpdateText ();
			popup.onDismissed.AddListener(TriggerLoseEvents);
        }
        else if (Game.instance.isSinglePlayer)
        {
            Game.instance.singlePlayerScript.OnGameLost(loseText);
        }
    }
    /// <summary>
    /// A full clear leaves currentMoves at stickAmount + 1, so scoreNumber comes out as 100.
    /// </summary>
    private void Win()
    {
        if(!gameRunning)
        {
            return;
        }
        gameRunning = false;
        if(Game.instance.GetComponent<AudioResources>().sfx)
        {
            // Requires an AudioSource on this object.
            GetComponent<AudioSource>().PlayOneShot(winSound);
        }
                    
        if(Game.instance._difficultyManager.isMutated)
        {
            base.CancelInvoke();
        }
        endImageEffect.color = Game.instance.GreenWinColor;
        endImageEffect.gameObject.SetActive(true);
        gameContainer.GetComponent<Fade>().playGamePanelTween(true);
        if (Game.instance.isMutiPlayer)
        {
             // Give 1 point if player was a winner. We dont have the max/min score on the current game scripts. So using 1 instead.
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
            popup.scoreNumber = ((float)currentMoves-1) / maxScore * 100f;
            popup.UpdateText ();
			popup.onDismissed.AddListener(TriggerWinEvents);
        }
        else if (Game.instance.isSinglePlayer)
        {
            Game.instance.singlePlayerScript.OnGamePlayed();
        }
    }
	/// <summary>
	/// Creates the popup and asks Game to show it through DisplayPopup; the caller then sets its
	/// texts.
	/// </summary>
	private SimpleTextPopup getPopup() 
	{
		SimpleTextPopup popup = Instantiate(resultPopupTemplate);
		Game.instance.SendMessage ("DisplayPopup", popup.transform);
		return popup;
	}

     private void TriggerWinEvents()
	{
        WinEvent.Invoke();
    }
    private void TriggerLoseEvents()
	{
        LoseEvent.Invoke();
    }
}
