/*
 * Runs a timed sorting round in which coloured prisoners wander between a centre area and four
 * edge point groups, and the player must drag each one into the jail of its colour. Reinitialize
 * picks a difficulty and a prisoner count, and StartGame spawns the prisoners and starts the
 * countdown. Each prisoner then moves back and forth between CenterPrisoner and MovePrisoner
 * through tween callbacks in PrisonerLogic until running is cleared. Every correct jailing calls
 * turn, which rotates the four jails, and reaching the prisoner count calls Win. A wrong jail or
 * the end of the countdown broadcasts Lose, and both outcomes report the result before the
 * prisoners are destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class PrisonerGameManager : MonoBehaviour {
    public GameObject Menu;
    public GameObject PrisonersGame;
    public GameObject gameContainer;
    public Button restart;
    /// <summary>
    /// Sets both the number of prisoners in the round and the number of correct jailings needed to
    /// win. Reinitialize copies it from normalMoves or expertMoves at index 0, 1 or 2, so each of
    /// those arrays needs at least three entries.
    /// </summary>
    public float difficultyNumber;
    public int[] normalMoves;
    public int[] expertMoves;
    public GameObject prisoner;
    public GameObject parent;
    public GameObject[] nodeGroups;
    public MiniGame.Difficulty difficulty = MiniGame.Difficulty.MEDIUM;
    public LeanTweenType tweenType;
    public AudioSource win;
    public AudioSource lose;
    private string winText = "SUCCESS";
    private string loseText = "FAILURE";
    public UnityEvent WinEvent;
    public UnityEvent LoseEvent;
    public GameObject startButton;
    public GameObject countdownMarker;
    public SimpleTextPopup resultPopupTemplate;
    //Jail Points
    //Up, Down, Left, Right
    public RectTransform[] upPoints;
    public RectTransform[] DownPoints;
    public RectTransform[] LeftPoints;
    public RectTransform[] RightPoints;
    public RectTransform[] CentrePoints;
    public RectTransform redJail;
    public RectTransform blueJail;
    public RectTransform greenJail;
    public RectTransform yellowJail;
    public Color redJailColor;
    public Color blueJailColor;
    public Color greenJailColor;
    public Color yellowJailColor;
    public Color GreyColor;
    public Image redPattern;
    public Image bluePattern;
    public Image greenPattern;
    public Image yellowPattern;
    public GameObject[] glowEffects;
    public float glowDelay = 0.2f;
    /// <summary>
    /// Set by whichever of Win or Lose runs first, so a round ends only once even when the
    /// countdown and a wrong cell both try to end it. Reinitialize clears it.
    /// </summary>
    bool isMatchOver;
    public Text tempStateText;

    GameObject[] prisoners;
    bool gameOver;
    float totalDt = 0;
    public float timeAllowed;
    public float currentTime;
    bool timeUp = false;
    /// <summary>
    /// Gates the prisoner tween loop here and trigger handling in PrisonerLogic. PrisonerLogic also
    /// clears it on a wrong cell, so nothing moves while Lose runs.
    /// </summary>
    public bool running;
    int currentMoves = 0;
    /// <summary>
    /// Shared by all prisoners and advanced on every MovePrisoner call. Successive moves therefore
    /// cycle through the up, down, right, left and centre groups across the whole round, not
    /// separately for each prisoner.
    /// </summary>
    int count = 0;
    /// <summary>
    /// Message shown on a loss. Countdown and fail overwrite it before broadcasting Lose.
    /// </summary>
    private string failString = "Time's UP";
    public Image endImageEffect;
    public GameObject flash;

    void Start () {
    }

    void OnEnable()
    {
        // Subscribed only while the manager is enabled. The matching removal in OnDisable keeps
        // the static event from calling into a disabled or destroyed manager.
        SwipeDetector.onUnlock += playTween;
    }
    void OnDisable()
    {
        SwipeDetector.onUnlock -= playTween;
    }
    void playTween()
    {
    }

    /// <summary>
    /// Clears per-round state and resolves the difficulty. In multiplayer with a bonus skill set, a
    /// player whose skill matches gets EASY, or HARD when the wild card is active, and every other
    /// player gets HARD. Single player asks the difficulty manager, and any other mode gets MEDIUM.
    /// The difficulty then picks index 0, 1 or 2, so HARD outside expert level takes
    /// normalMoves[2].
    /// </summary>
    void Reinitialize()
    {
        isMatchOver = false;
        running = false;
        resetColors();


        currentMoves = 0;
        failString = "Time's UP";
        count = 0;
        currentTime = timeAllowed;
        // Shows the timer bar as full. Countdown later sends the fraction of time remaining.
        countdownMarker.SendMessage("UpdateTime", 1);

        if (Game.instance.isMutiPlayer && Game.instance.currentPlayer.currentTask.bonusSkill >= 0)
        {
            if (Game.instance.currentPlayer.currentTask.bonusSkill == Game.instance.currentPlayer.skill)
            {

                if (Game.instance._wildCard._isCardActive)
                {
                    difficulty = MiniGame.Difficulty.HARD;
                }
                else
                {
                    difficulty = MiniGame.Difficulty.EASY;
                }
                

            }
            else
            {
                difficulty = MiniGame.Difficulty.HARD;
            }
        }
        else if (Game.instance.isSinglePlayer)
        {
            difficulty = Game.instance._difficultyManager.Get_MG_Difficulty();
        }
        else
        {
            difficulty = MiniGame.Difficulty.MEDIUM;
        }

        switch (difficulty)
        {
            case MiniGame.Difficulty.EASY:
                if (Game.instance._difficultyManager.isExperLevel)
                {
                    difficultyNumber = expertMoves[0];
                    
                }
                else
                {
                    difficultyNumber = normalMoves[0];
                }
                break;

            case MiniGame.Difficulty.MEDIUM:
                if (Game.instance._difficultyManager.isExperLevel)
                {
                    difficultyNumber = expertMoves[1];
                }
                else
                {
                    difficultyNumber = normalMoves[1];
                }
                break;

            case MiniGame.Difficulty.HARD:
                if (Game.instance._difficultyManager.isExperLevel)
                {
                    difficultyNumber = expertMoves[2];
                }
                else
                {
                    difficultyNumber = normalMoves[2];
                }
                break;
        }

        // Gives each jail new accessibility patterns every round.
        reRollColorBlind();
    }
    
    void reRollColorBlind()
    {
        redJail.GetComponentInChildren<GeneralAccessibility>().Reroll();
        blueJail.GetComponentInChildren<GeneralAccessibility>().Reroll();
        greenJail.GetComponentInChildren<GeneralAccessibility>().Reroll();
        yellowJail.GetComponentInChildren<GeneralAccessibility>().Reroll();
    }

    /// <summary>
    /// Reinitialize must run first, because difficultyNumber sizes the prisoner array and sets how
    /// many prisoners spawn.
    /// </summary>
    public void StartGame()
    {

        gameContainer.SetActive(true);

        // Set before spawning because CenterPrisoner returns early when running is false, which
        // would leave new prisoners standing still.
        running = true;
        // Started by name so that Win and Lose can stop it with StopCoroutine("Countdown"). The
        // string overload only stops coroutines that were started by string.
        StartCoroutine("Countdown");

        gameOver = false;
        prisoners = new GameObject[(int)difficultyNumber];
        for (int i = 0; i < difficultyNumber; i++)
        {
            int curentArea = Random.Range(0, 4);
            InstantiatePrisoners(curentArea, i);


        }

        endImageEffect.gameObject.SetActive(true);
    }

    /// <summary>
    /// Clearing running ends the tween loop, since CenterPrisoner and MovePrisoner both return
    /// early once it is false. This relies on StartGame having created the prisoners array.
    /// </summary>
    public void Reset()
    {
        running = false;
        for (int i = 0; i < prisoners.Length; i++)
        {
            Destroy(prisoners[i]);
        }
        // Nulls every slot so the array holds no references to destroyed objects.
        System.Array.Clear(prisoners, 0, prisoners.Length);
    }

    void InstantiatePrisoners(int area, int goId)
    {
        // The integer overload of Range excludes its upper bound, so the spawn group is 0 to 4:
        // up, down, right, left or centre.
        int rand = Random.Range(0, 5);
        RectTransform point = getArrayPoints(rand);

        GameObject createPrisoner = Instantiate(prisoner, point.position, Quaternion.identity);
        createPrisoner.transform.SetParent(parent.transform);
        // SetParent keeps world position and scale by default, which can change the local scale
        // under a UI parent. Resetting it to one keeps each prisoner at prefab size.
        createPrisoner.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);

        PrisonerLogic currentScript = createPrisoner.GetComponent<PrisonerLogic>();
        currentScript.game = this;
        currentScript.isJailed = false;
        currentScript.SetColour(Random.Range(0, 4));
        // Starts the centre-then-edge tween loop at once, which works only because running is
        // already true.
        CenterPrisoner(currentScript);

        prisoners.SetValue(createPrisoner, goId);
    }

    public GameObject redMutation;
    public GameObject blueMutation;
    public GameObject greenMutation;
    public GameObject yellowMutation;

    bool mutate;
    /// <summary>
    /// Hides the jail colours and patterns and shows the mutation objects in their place, so the
    /// player must remember which jail is which. PrisonerLogic calls this on the first pickup of a
    /// drag in mutated levels, and resetColors undoes every change made here.
    /// </summary>
    public void apply_Mutation()
    {
        flash.SetActive(true);

        redJail.GetComponent<Image>().color = GreyColor;
        blueJail.GetComponent<Image>().color = GreyColor;
        greenJail.GetComponent<Image>().color = GreyColor;
        yellowJail.GetComponent<Image>().color = GreyColor;

        redPattern.gameObject.SetActive(false);
        bluePattern.gameObject.SetActive(false);
        greenPattern.gameObject.SetActive(false);
        yellowPattern.gameObject.SetActive(false);

        redJail.GetComponent<Image>().enabled = false;
        blueJail.GetComponent<Image>().enabled = false;
        greenJail.GetComponent<Image>().enabled = false;
        yellowJail.GetComponent<Image>().enabled = false;

        redMutation.gameObject.SetActive(true);
        blueMutation.gameObject.SetActive(true);
        greenMutation.gameObject.SetActive(true);
        yellowMutation.gameObject.SetActive(true);

    }
    /// <summary>
    /// Restores what apply_Mutation hides. It runs at the start of each round, after each correct
    /// jailing and after each drop outside a matching jail.
    /// </summary>
    public void resetColors()
    {
        redJail.GetComponent<Image>().enabled = true;
        blueJail.GetComponent<Image>().enabled = true;
        greenJail.GetComponent<Image>().enabled = true;
        yellowJail.GetComponent<Image>().enabled = true;

        redMutation.gameObject.SetActive(false);
        blueMutation.gameObject.SetActive(false);
        greenMutation.gameObject.SetActive(false);
        yellowMutation.gameObject.SetActive(false);


        redJail.GetComponent<Image>().color = redJailColor;
        blueJail.GetComponent<Image>().color = blueJailColor;
        greenJail.GetComponent<Image>().color = greenJailColor;
        yellowJail.GetComponent<Image>().color = yellowJailColor;

        redPattern.gameObject.SetActive(true);
        bluePattern.gameObject.SetActive(true);
        greenPattern.gameObject.SetActive(true);
        yellowPattern.gameObject.SetActive(true);
    }

    void Mutate()
    {
    }
    

    void Update () {
    }

    /// <summary>
    /// Called by PrisonerLogic after a held prisoner enters its matching jail. That prisoner is
    /// already parented to the jail, so it rides along when the jails rotate. With difficultyNumber
    /// 5, the fifth call makes currentMoves equal 5 and wins.
    /// </summary>
    public void turn()
    {
        currentMoves++;
        resetColors();
        swapJailCells();
        if(currentMoves == difficultyNumber)
        {
            Win();
        }
    }

    public void fail()
    {
        failString = "WRONG CELL";
        // BroadcastMessage reaches this object and its children, so it runs Lose here. Lose
        // ignores any repeat call.
        BroadcastMessage("Lose");

    }

    /// <summary>
    /// Rotates the jail positions one step: red takes blue's spot, blue takes green's, green takes
    /// yellow's and yellow takes red's old spot. After four turns every jail is back where it
    /// started.
    /// </summary>
    void swapJailCells()
    {
        Vector3 tempPos = redJail.anchoredPosition;
        redJail.anchoredPosition = blueJail.anchoredPosition;
        blueJail.anchoredPosition = greenJail.anchoredPosition;
        greenJail.anchoredPosition = yellowJail.anchoredPosition;
        yellowJail.anchoredPosition = tempPos;

        for (int i = 0; i < glowEffects.Length; i++)
        {
                glowEffects[i].SetActive(true);
        }
    }

    /// <summary>
    /// Turns the glows on one at a time, glowDelay seconds apart.
    /// </summary>
    IEnumerator glowRoutine()
    {
        for(int i = 0; i < glowEffects.Length; i++)
        {
            glowEffects[i].SetActive(true);
            yield return new WaitForSeconds(glowDelay);
        }
    }

    /// <summary>
    /// One half of the movement loop. This tween's completion calls PrisonerLogic.onMovedCentre,
    /// which calls MovePrisoner, and that tween's completion calls back here.
    /// </summary>
    public void CenterPrisoner(PrisonerLogic plScript)
    {
        if (!running)
        {
            return;
        }

        RectTransform currentTarget = CentrePoints[Random.Range(0, CentrePoints.Length)];
        plScript.TweenMoveCentre(currentTarget.anchoredPosition, tweenType);
        currentTarget.gameObject.name = "Centre";
    }

    /// <summary>
    /// Picks the next edge group from the shared count. If three moves have happened so far, count
    /// is 3 and this prisoner heads to a random left point; the next move by any prisoner uses 4, a
    /// centre point.
    /// </summary>
    public void MovePrisoner (PrisonerLogic plScript) {
        if(!running)
        {
            return;
        }

        RectTransform currentTarget = getArrayPoints(count);
        count++;
        plScript.TweenMove(currentTarget.anchoredPosition, tweenType);
        plScript.isCenter = false;
    }

    /// <summary>
    /// Destroys the round's prisoners and returns from the game panel to the menu.
    /// </summary>
    public void OnClickRestart()
    {
        Reset();
        PrisonersGame.gameObject.SetActive(false);
        Menu.gameObject.SetActive(true);
    }


    /// <summary>
    /// Counts down a local copy of timeAllowed and reports the remaining fraction each frame. With
    /// timeAllowed 30, the marker receives 0.5 after 15 seconds. Reaching zero ends the round as a
    /// timeout.
    /// </summary>
    IEnumerator Countdown()
    {
        float currentTime = timeAllowed;
        while(currentTime > 0f)
        {
            yield return null;
            currentTime -= Time.deltaTime;
            if (countdownMarker != null)
            {
                countdownMarker.SendMessage("UpdateTime", currentTime/timeAllowed);
            }
        }
        failString = "TIME'S UP";
        BroadcastMessage("Lose");
    }

    /// <summary>
    /// Reached through BroadcastMessage from Countdown or fail.
    /// </summary>
    void Lose()
    {
        if (isMatchOver) return;
        isMatchOver = true;
        endImageEffect.color = Game.instance.RedFailColor;
        endImageEffect.gameObject.SetActive(true);

        StopCoroutine("Countdown");

        if (Game.instance.GetComponent<AudioResources>().sfx)
        {
            lose.Play();
        }

        gameContainer.GetComponent<Fade>().playGamePanelTween(false);
        if (Game.instance.isMutiPlayer)
        {
            // Gives partial credit. With 3 of 5 jailings done, a score of 3 out of 5 is saved and
            // the popup shows 60.
            Game.instance.currentPlayer.currentTask.maxScore = difficultyNumber;
            Game.instance.currentPlayer.currentTask.score = currentMoves;
            PlayerProgressScore.instance.SaveProgress(false);
            SimpleTextPopup popup = getPopup();
            popup.text = "[" + Game.instance.currentPlayer.currentTask.GetPoints().ToString("00") + "/" + Game.instance.currentPlayer.currentTask.getMaxPoints().ToString("00") + "] points";
            popup.wellDoneText.text = failString;
            popup.scoreNumber = ((float)currentMoves / difficultyNumber) * 100;
            popup.UpdateText();
            // The lose events fire only after the player dismisses the popup.
            popup.onDismissed.AddListener(TriggerLoseEvents);
        }
        else if (Game.instance.isSinglePlayer)
        {
            Game.instance.singlePlayerScript.OnGameLost(failString);
        }

        // Destroys the prisoners in every mode, after the result has been recorded.
        Reset();
    }

    /// <summary>
    /// Reached only from turn when currentMoves equals difficultyNumber, so the popup score below
    /// is always 100.
    /// </summary>
    void Win()
    {
        if (isMatchOver) return;
        isMatchOver = true;
        endImageEffect.color = Game.instance.GreenWinColor;
        endImageEffect.gameObject.SetActive(true);

        if (Game.instance.GetComponent<AudioResources>().sfx)
        {
            win.Play();
        }

        StopCoroutine("Countdown");

        gameContainer.GetComponent<Fade>().playGamePanelTween(true);
        if (Game.instance.isMutiPlayer)
        {
            // A win records a full score of 1 out of 1 rather than the move count.
            Game.instance.currentPlayer.currentTask.maxScore = 1;
            Game.instance.currentPlayer.currentTask.score = 1;
            PlayerProgressScore.instance.SaveProgress(true);

            SimpleTextPopup popup = getPopup();
            popup.text = "[" + Game.instance.currentPlayer.currentTask.GetPoints().ToString("00") + "/" + Game.instance.currentPlayer.currentTask.getMaxPoints().ToString("00") + "] points";
            if(Game.instance.currentPlayer.currentTask.GetPoints() == Game.instance.currentPlayer.currentTask.getMaxPoints())
            {
                popup.wellDoneText.text = winText;
            }
            else
            {
                popup.wellDoneText.text = winText;
            }
            popup.scoreNumber = ((float)currentMoves / difficultyNumber)*100;
            popup.UpdateText();
            popup.onDismissed.AddListener(TriggerWinEvents);

        }
        else if (Game.instance.isSinglePlayer)
        {
            Game.instance.singlePlayerScript.OnGamePlayed();
        }
        Reset();
        
    }

    void TriggerWinEvents()
    {
        WinEvent.Invoke();
    }

    void TriggerLoseEvents()
    {
        LoseEvent.Invoke();
    }

    private SimpleTextPopup getPopup()
    {
        // The popup is created from the template and handed to Game through a DisplayPopup
        // message.
        SimpleTextPopup popup = Instantiate(resultPopupTemplate);
        Game.instance.SendMessage("DisplayPopup", popup.transform); 
        return popup;
    }

    /// <summary>
    /// Values above 4 wrap with modulo 5, so 5 maps to 0 and 9 to 4; 4 selects the centre group in
    /// every cycle. Each group needs at least seven points for Random.Range(0, 7).
    /// </summary>
    public RectTransform getArrayPoints(int n)
    {
        if(n > 4)
        {
            n %= 5;
        }

        switch(n)
        {
            //up
            case 0:
                return upPoints[Random.Range(0,7)];
                
            //down
            case 1:
                return DownPoints[Random.Range(0, 7)];
                
            //right
            case 2:
                return RightPoints[Random.Range(0, 7)];
            //left
            case 3:
                return LeftPoints[Random.Range(0, 7)];
            //centre
            case 4:
                return CentrePoints[Random.Range(0, 7)];
            default:
                return CentrePoints[Random.Range(0, 7)];
        }
    }
}
