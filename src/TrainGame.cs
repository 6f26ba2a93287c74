/*
 * Runs the colour-matching train minigame. StartGame picks a target colour and primes the train to
 * spawn it. Each frame, Update moves the train, counts down the timer, tracks the mouse button and
 * checks for win or loss. TrainSegment calls PassColor when the player drags over a segment: a
 * matching colour scores and rolls a new target, and any other colour loses. Reinitialize resets
 * state and derives maxScore from difficulty. Win and Lose each end a running game at most once,
 * hide the train and report through a popup in multiplayer or the single-player script.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class TrainGame : MonoBehaviour
{

    public GameObject gameContainer;
    public BoxCollider2D mainGameColliderRef;
    public BoxCollider2D tutorialColliderRef;

    public bool gameRunning;

    public Transform spaceTimer;
    public float maxTime;
    float currentTime;

    public Image endImageEffect;
    public string winText = "SUCCESS";
    public string loseText = "FAILURE";

    public SimpleTextPopup resultPopupTemplate;

    public GameObject startButton;

    public UnityEvent WinEvent;
    public UnityEvent LoseEvent;

    public AudioSource scoredSfx;
    public AudioSource win;
    public AudioSource lose;

    public BoxTrain train;
    public GameObject targetSquare;
    public Color[] possibleColors;

    public LineMaker line;
    public GameObject trainMasks;

    public int maxScore;
    public int currentScore;

    private float mutationCounter;
    private bool mutate;
    private float originalTrainSpeed;

    private int rolledColor;

    public MiniGame.Difficulty difficulty = MiniGame.Difficulty.MEDIUM;

    void OnEnable()
    {
        // The handler is attached only while enabled; OnDisable detaches it so a disabled game
        // receives no calls.
        SwipeDetector.onUnlock += playTween;
    }

    void OnDisable()
    {
        SwipeDetector.onUnlock -= playTween;
    }

    private void playTween()
    {

    }

    public void StartGame()
    {
        gameContainer.SetActive(true);
        // Only the main collider is active during play; the tutorial collider is switched off.
        mainGameColliderRef.enabled = true;
        tutorialColliderRef.enabled = false;

        gameRunning = true;
        
        currentTime = maxTime;
        currentScore = 0;

        // rolledColor indexes both possibleColors and train.stringArray. Start makes
        // possibleColors the train's own colorArray, so the pattern name lines up with the colour.
        rolledColor = UnityEngine.Random.Range(0, possibleColors.Length);
        targetSquare.GetComponent<Image>().color = possibleColors[rolledColor];
        targetSquare.GetComponentInChildren<TrainAccessibility>().Reroll(train.stringArray[rolledColor], targetSquare.GetComponent<Image>().color);

        // Forces the train's next recycled segment to the target colour, so a match is on its way.
        train.SetNextSpawn(targetSquare.GetComponent<Image>().color);

        // The starting speed is kept so each speed mutation can be undone.
        originalTrainSpeed = train.moveSpeed;

        endImageEffect.gameObject.SetActive(true);
    }

    void Start()
    {
        possibleColors = train.colorArray;
    }

    private void Reinitialize()
    {
        currentTime = maxTime;
        currentScore = 0;

        // The first speed mutation can happen after 1.5 s.
        mutationCounter = 1.5f;
        mutate = false;

        line.canDraw = false;

        train.Reset();

        Image[] masks = trainMasks.GetComponentsInChildren<Image>();
        foreach(Image mask in masks)
        {
            mask.enabled = true;
        }

        // In multiplayer with a bonus skill set, a player whose skill matches gets EASY, or HARD
        // while the wild card is active. A mismatched skill gets HARD. Single player asks the
        // difficulty manager, and anything else uses MEDIUM.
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
            difficulty =  Game.instance._difficultyManager.Get_MG_Difficulty();
        }
        else
        {
            difficulty = MiniGame.Difficulty.MEDIUM;
        }

        // maxScore is the number of matches needed to win: EASY 4, MEDIUM 5, HARD 6, with one more
        // at expert level.
        switch (difficulty)
        {
            case MiniGame.Difficulty.EASY:
                if (Game.instance._difficultyManager.isExperLevel)
                {
                    maxScore = 5;
                }
                else
                {
                    maxScore = 4;
                }
                break;
            case MiniGame.Difficulty.MEDIUM:
                if (Game.instance._difficultyManager.isExperLevel)
                {
                    maxScore = 6;
                }
                else
                {
                    maxScore = 5;
                }
                break;
            case MiniGame.Difficulty.HARD:
                if (Game.instance._difficultyManager.isExperLevel)
                {
                    maxScore = 7;
                }
                else
                {
                    maxScore = 6;
                }
                break;
        }
    }

    // Update is called once per frame
    public void Update()
    {
        if (gameRunning)
        {
            train.MoveTrain();

            currentTime -= Time.deltaTime;
            // The timer receives the fraction of time left. For example, with maxTime 30 and 12 s
            // remaining, it is sent 0.4.
            spaceTimer.SendMessage("UpdateTime", currentTime / maxTime);

            if (currentTime <= 0)
            {
                Lose();
            }
            RunLineDrawer();

            // Score rises by one per match, so equality is enough. If Lose already ran this frame,
            // Win returns at once because gameRunning is false.
            if (currentScore == maxScore)
            {
                Win();
            }
            
            // When mutation is on, the speed alternates: 0.5 s at a random value between (speed -
            // 3) and the original, then 0.5 s back at the original. With an original speed of 10,
            // the mutated speed falls between 7 and 10.
            mutationCounter -= Time.deltaTime;
            if (Game.instance._difficultyManager.isMutated && mutationCounter < 0 && !mutate)
            {
                mutate = true;
                mutationCounter = 0.5f;

                train.moveSpeed = UnityEngine.Random.Range(train.moveSpeed - 3, originalTrainSpeed);
                Debug.Log(train.moveSpeed);
            }

            if (mutate && mutationCounter < 0)
            {
                train.moveSpeed = originalTrainSpeed;
                mutate = false;
                mutationCounter = 0.5f;
            }
        }
    }

    private void RunLineDrawer()
    {
        // Holding the button enables drawing and segment scoring once, on the frame canDraw turns
        // true. Releasing it turns scoring off every frame.
        if (Input.GetMouseButton(0))
        {
            if (!line.canDraw)
            {
                line.canDraw = true;
                train.ActivateEvent();
            }
        }
        else
        {
            train.DeactivateEvent();
        }
    }

    public void Lose()
    {
        if (!gameRunning)
        {
           return;
        }

        gameRunning = false;

        // Drawing stops and the lines, masks and train are cleared first, so no further segment
        // can score after the game ends.
        line.canDraw = false;
        line.removeLines();

        Image[] masks = trainMasks.GetComponentsInChildren<Image>();
        foreach (Image mask in masks)
        {
            mask.enabled = false;
        }

        train.HideTrain();

        endImageEffect.color = Game.instance.RedFailColor;
        endImageEffect.gameObject.SetActive(true);

        gameContainer.GetComponent<Fade>().playGamePanelTween(false);

        if (Game.instance.isMutiPlayer)
        {
            // Multiplayer stores the raw score against maxScore before saving. The popup shows
            // points as two digits, for example "[03/10] points", and the percentage, for example
            // 3 of 5 giving 60.
            Game.instance.currentPlayer.currentTask.maxScore = maxScore;
            Game.instance.currentPlayer.currentTask.score = currentScore;
            PlayerProgressScore.instance.SaveProgress(false);

            SimpleTextPopup popup = getPopup();
            popup.text = "[" + Game.instance.currentPlayer.currentTask.GetPoints().ToString("00") + "/" + Game.instance.currentPlayer.currentTask.getMaxPoints().ToString("00") + "] points";

            popup.wellDoneText.text = loseText;
            popup.scoreNumber = ((float)currentScore / maxScore) * 100;
            popup.UpdateText();

            // LoseEvent fires only after the player dismisses the popup.
            popup.onDismissed.AddListener(TriggerLoseEvents);
        }
        else if (Game.instance.isSinglePlayer)
        {
            Game.instance.singlePlayerScript.OnGameLost(loseText);
        }
    }

    private void Win()
    {
        if (!gameRunning)
        {
            return;
        }

        gameRunning = false;

        line.canDraw = false;
        line.removeLines();

        Image[] masks = trainMasks.GetComponentsInChildren<Image>();
        foreach (Image mask in masks)
        {
            mask.enabled = false;
        }

        train.HideTrain();

        if (Game.instance.GetComponent<AudioResources>().sfx)
        {
            win.Play();
        }

        endImageEffect.color = Game.instance.GreenWinColor;
        endImageEffect.gameObject.SetActive(true);
        gameContainer.GetComponent<Fade>().playGamePanelTween(true);

        if (Game.instance.isMutiPlayer)
        {
            // A win records the task as 1 of 1, giving it full score whatever maxScore was.
            Game.instance.currentPlayer.currentTask.maxScore = 1f;
            Game.instance.currentPlayer.currentTask.score = 1f;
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

            // Win is reached only when currentScore equals maxScore, so this is 100.
            popup.scoreNumber = ((float)currentScore / maxScore) * 100;
            popup.UpdateText();

            popup.onDismissed.AddListener(TriggerWinEvents);
        }
        else if (Game.instance.isSinglePlayer)
        {
            Game.instance.singlePlayerScript.OnGamePlayed();
        }
    }

    private SimpleTextPopup getPopup()
    {
        // A fresh copy of the template is handed to Game's DisplayPopup, which receives its
        // transform.
        SimpleTextPopup popupCopy = Instantiate(resultPopupTemplate);
        Game.instance.SendMessage("DisplayPopup", popupCopy.transform);

        return popupCopy;
    }

    private void TriggerWinEvents()
    {
        WinEvent.Invoke();
    }

    private void TriggerLoseEvents()
    {
        LoseEvent.Invoke();
    }

    public void PassColor(Color colorPassed)
    {
        // Colours are compared exactly against the target. A match raises the score, sends "Score"
        // to this object's components and rolls a new target that differs from the one just
        // matched.
        if(colorPassed == targetSquare.GetComponent<Image>().color)
        {
            currentScore++;

            SendMessage("Score");

            Color rColor = colorPassed;

            while (rColor == colorPassed)
            {
                rolledColor = UnityEngine.Random.Range(0, possibleColors.Length);
                rColor = possibleColors[rolledColor];
            }

            targetSquare.GetComponent<Image>().color = rColor;
            // The overlay receives the pattern name at the same index as the new colour, and the
            // train is told to spawn that colour next.
            targetSquare.GetComponentInChildren<TrainAccessibility>().Reroll(train.stringArray[rolledColor], rColor);

            train.SetNextSpawn(rColor);
        }
        else
        {
            // Any other colour ends the game as a loss.
            Lose();
        }
    }
}
