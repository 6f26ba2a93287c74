/*
 * Runs one round of a cable-plugging mini game, where the player must pass over pads in a required
 * order before a timer runs out. Reinitialize arrives by message and does the setup: it picks a
 * difficulty from the game mode, activates one random pad layout and builds the required order in
 * TargetNumber. StartGame then shows the board and starts the Countdown coroutine. PlugsPad and
 * WallMovement report each touch through Turn, which counts correct pads and sends Score to the
 * scoreboard. Win and Lose end the match once, guarded by isMatchOver, and clear the drawn line.
 * They then either save multiplayer progress and show a result popup, or report to the
 * single-player script.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class CablePlugGame : MonoBehaviour
{
    /// <summary>
    /// Overwritten on each Reinitialize from the game mode, so the Inspector value only holds until
    /// then.
    /// </summary>
    public MiniGame.Difficulty difficulty = MiniGame.Difficulty.MEDIUM;
    public GameObject gameContainer;

    /// <summary>
    /// Set in Reinitialize to 4 to 7 by difficulty and expert level; it is also the length of
    /// TargetNumber.
    /// </summary>
    public int targetMoves = 2;
    public int currentMoves = 0;
    
    public SimpleTextPopup resultPopupTemplate;

    /// <summary>
    /// Seconds per round; the countdown marker always shows time as a share of this value.
    /// </summary>
    public float turnTime = 3f;
    public float expertDiffrence = 2f;
    float currentTime;
    public Transform countdownMarker;
    /// <summary>
    /// Pads and the moving wall ignore pointer events unless this is true.
    /// </summary>
    public bool running;
    public UnityEvent WinEvent;
    public UnityEvent LoseEvent;
    /// <summary>
    /// Shown on the losing popup; PlugsPad and WallMovement overwrite it to name the cause.
    /// </summary>
    public string failString = "TIME'S UP";
    public string winText = "SUCCESS";
    public string loseText = "FAILURE";
    public int targetID = -1;
    public GameObject startButton;
    public GameObject[] EasyPads, MediumPads, HardPads, HardestPads;

    /// <summary>
    /// The MyID each successive correct pad must have, indexed by currentMoves.
    /// </summary>
    public int[] TargetNumber;
    public AudioSource turnSucessSound;
    public LineMaker line;

    public ScoreBoardCable score;
    public Image endImageEffect;
    /// <summary>
    /// Set by whichever of Win or Lose runs first, so the other returns at once.
    /// </summary>
    bool isMatchOver;
    public AudioSource winSound;




    void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable keeps the static event from calling this
        // instance while it is disabled.
        SwipeDetector.onUnlock += playTween;
    }

    private void OnDisable()
    {
        SwipeDetector.onUnlock -= playTween;
    }

    void playTween()
    {
    }





    public void StartGame()
    {

        gameContainer.SetActive(true);

        currentMoves = 0;

        currentTime = turnTime;
        // Started by name so that Win and Lose can stop it with StopCoroutine("Countdown").
        StartCoroutine("Countdown");

        // From here, pads and the wall start reporting to Turn.
        running = true;

        endImageEffect.gameObject.SetActive(true);
    }

    /// <summary>
    /// Runs through a SendMessage/BroadcastMessage "Reinitialize", resetting state and choosing
    /// the difficulty and one pad layout.
    /// </summary>
    void Reinitialize()
    {
        isMatchOver = false;
        running = false;
        currentMoves = 0;
        targetID = -1;

        // Every layout is hidden first, so only the one picked below stays active.
        setAllInActive();
        failString = "TIME'S UP";
        // Resets the timer marker to full (fraction 1) before the round starts.
        countdownMarker.SendMessage("UpdateTime", 1);

        // Multiplayer with a bonus skill: a matching skill earns EASY unless a wild card is
        // active, which forces HARD, and a mismatch is HARD. A negative bonus skill falls through
        // to the single-player check and then to MEDIUM.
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

        // Expert level moves each difficulty one step up. EASY uses 4 moves on EasyPads or 5 on
        // MediumPads, MEDIUM uses 5 or 6, and HARD uses 6 on HardPads or 7 on HardestPads.
        switch (difficulty)
        {
            case MiniGame.Difficulty.EASY:
                {
                    if (Game.instance._difficultyManager.isExperLevel)
                    {
                        targetMoves = 5;
                        MediumPads[Random.Range(0, MediumPads.Length)].SetActive(true);
                        RerollColorBlind(MediumPads);
                    }
                    else
                    {
                        targetMoves = 4;
                        EasyPads[Random.Range(0, EasyPads.Length)].SetActive(true);
                        RerollColorBlind(EasyPads);
                    }
                    break;
                }
            case MiniGame.Difficulty.MEDIUM:
                {
                    if (Game.instance._difficultyManager.isExperLevel)
                    {
                        targetMoves = 6;
                        HardPads[Random.Range(0, HardPads.Length)].SetActive(true);
                        RerollColorBlind(HardPads);
                    }
                    else
                    {
                        targetMoves = 5;
                        MediumPads[Random.Range(0, MediumPads.Length)].SetActive(true);
                        RerollColorBlind(MediumPads);
                    }
                    break;
                }
            case MiniGame.Difficulty.HARD:
                {
                    if (Game.instance._difficultyManager.isExperLevel)
                    {
                        targetMoves = 7;
                        HardestPads[Random.Range(0, HardestPads.Length)].SetActive(true);
                        RerollColorBlind(HardestPads);
                    }
                    else
                    {
                        targetMoves = 6;
                        HardPads[Random.Range(0, HardPads.Length)].SetActive(true);
                        RerollColorBlind(HardPads);
                    }
                    break;
                }
        }
        // With both arguments equal, the result is 0 to targetMoves-1 in random order; for
        // targetMoves 5 it could be {3, 0, 4, 1, 2}.
        TargetNumber = getUniqueRandom(targetMoves, targetMoves);

    }

    /// <summary>
    /// For each pad in the given set that is active in the hierarchy, calls Reroll on every
    /// GeneralAccessibility under this game object.
    /// </summary>
    void RerollColorBlind(GameObject[] chosenPads)
    {
        for (int i = 0; i < chosenPads.Length; i++)
        {
            if (chosenPads[i].activeInHierarchy)
            {
                GeneralAccessibility[] temp = GetComponentsInChildren<GeneralAccessibility>();
                for (int j = 0; j < temp.Length; j++)
                {
                    temp[j].Reroll();
                }
            }
        }
    }


    /// <summary>
    /// Called by PlugsPad and WallMovement: true counts one correct pad, and false ends the match
    /// through Lose.
    /// </summary>
    public void Turn(bool isWin)
    {
        if (isWin)
        {
            Debug.Log("TURRRRRN");
            currentMoves++;

            if (Game.instance.GetComponent<AudioResources>().sfx)
            {
                turnSucessSound.Play();
            }
            // Reaches ScoreBoardCable.Score on this object, which reads currentMoves, so the
            // increment above must come first.
            SendMessage("Score");

            // After Win, running is false, so PlugsPad stops calling in and currentMoves cannot
            // pass targetMoves.
            if (currentMoves == targetMoves)
            {
                Win();
            }
        }
        else
        {
            Lose();
        }
    }

    /// <summary>
    /// Counts down from turnTime, or from turnTime minus expertDiffrence on expert level, while the
    /// marker shows what is left as a share of turnTime. With turnTime 3 and expertDiffrence 2, it
    /// starts at 1 s and the marker starts at 1/3.
    /// </summary>
    IEnumerator Countdown()
    {
        float currentTime = turnTime;
        if (Game.instance._difficultyManager.isExperLevel)
        {
            currentTime = turnTime - expertDiffrence;
        }
        while (currentTime > 0f)
        {
            // Waits one frame before each subtraction, so the loop follows real frame time.
            yield return null;
            currentTime -= Time.deltaTime;
            if (countdownMarker != null)
            {
                countdownMarker.SendMessage("UpdateTime", currentTime / turnTime);
            }
        }
        failString = "TIME'S UP";
        // BroadcastMessage reaches Lose on this object and its children; if the match already
        // ended, isMatchOver makes it do nothing.
        BroadcastMessage("Lose");
    }

    void Lose()
    {
        // Guards against a second ending, such as the timer running out in the same frame as a
        // wrong pad.
        if (isMatchOver)
        {
            return;
        }

        isMatchOver = true;
        running = false;

        line.removeLines();

        StopCoroutine("Countdown");

        endImageEffect.color = Game.instance.RedFailColor;
        endImageEffect.gameObject.SetActive(true);
        line.canDraw = false;
        line.removeLines();
        // Fade plays the losing panel tween; Win passes true instead.
        gameContainer.GetComponent<Fade>().playGamePanelTween(false);
        if (Game.instance.isMutiPlayer)
        {

            // Multiplayer stores a partial score and shows it as a percentage: 2 of 5 moves gives
            // 2 / 5 * 100 = 40.
            Game.instance.currentPlayer.currentTask.maxScore = targetMoves;
            Game.instance.currentPlayer.currentTask.score = currentMoves;
            PlayerProgressScore.instance.SaveProgress(false);
            SimpleTextPopup temp = getPopup();
            // Both point values are padded to two digits, so 3 of 10 reads [03/10] points.
            temp.text = "[" + Game.instance.currentPlayer.currentTask.GetPoints().ToString("00") + "/" + Game.instance.currentPlayer.currentTask.getMaxPoints().ToString("00") + "] points";

            temp.wellDoneText.text = failString;
            temp.scoreNumber = ((float)currentMoves / targetMoves) * 100;
            temp.UpdateText();
            // LoseEvent only fires after the player dismisses the popup.
            temp.onDismissed.AddListener(TriggerLoseEvents);
        }
        else if (Game.instance.isSinglePlayer)
        {

            // Single player hands the ending to the shared script with the current failString.
            Game.instance.singlePlayerScript.OnGameLost(failString);
        }
    }

    void Win()
    {
        if (isMatchOver)
        {
            return;
        }
        if (Game.instance.GetComponent<AudioResources>().sfx)
        {
            winSound.Play();
        }
        running = false;

        isMatchOver = true;
        line.removeLines();
        StopCoroutine("Countdown");

        endImageEffect.color = Game.instance.GreenWinColor;
        endImageEffect.gameObject.SetActive(true);
        line.canDraw = false;
        line.removeLines();
        gameContainer.GetComponent<Fade>().playGamePanelTween(true);
        if (Game.instance.isMutiPlayer)
        {
            // A win stores the task as complete, 1 out of 1, whatever the move count.
            Game.instance.currentPlayer.currentTask.maxScore = 1;
            Game.instance.currentPlayer.currentTask.score = 1;
            Debug.Log("Win-MazeGame");

            PlayerProgressScore.instance.SaveProgress(true);
            SimpleTextPopup temp = getPopup();
            temp.text = "[" + Game.instance.currentPlayer.currentTask.GetPoints().ToString("00") + "/" + Game.instance.currentPlayer.currentTask.getMaxPoints().ToString("00") + "] points";
            if (Game.instance.currentPlayer.currentTask.GetPoints() == Game.instance.currentPlayer.currentTask.getMaxPoints())
            {
                temp.wellDoneText.text = "SUCCESS";
            }
            else
            {
                temp.wellDoneText.text = "SUCCESS";
            }
            // Win is only reached when currentMoves equals targetMoves, so this is 100.
            temp.scoreNumber = ((float)currentMoves / targetMoves) * 100;
            temp.UpdateText();
            // WinEvent only fires after the popup is dismissed.
            temp.onDismissed.AddListener(TriggerWinEvents);
        }
        else if (Game.instance.isSinglePlayer)
        {

            Game.instance.singlePlayerScript.OnGamePlayed();
        }
    }

    /// <summary>
    /// Draws limit distinct integers from 0 to difficulty - 1. Used values are tracked in a string
    /// such as "-3-0-4-", and a draw that hits one is repeated. limit must not exceed difficulty,
    /// or the redraw loop can never find an unused value.
    /// </summary>
    int[] getUniqueRandom(int limit, int difficulty)
    {


        int[] result = new int[limit];
        string prevRandomNums = "-";
        for (int i = 0; i < limit; i++)
        {
            int randomNum = UnityEngine.Random.Range(0, difficulty);
            // The dashes on both sides keep 1 from matching inside 12.
            while (prevRandomNums.Contains("-" + randomNum.ToString() + "-"))
            {
                randomNum = UnityEngine.Random.Range(0, difficulty);
            }
            prevRandomNums += randomNum.ToString() + "-";
            result[i] = randomNum;
        }
        return result;
    }

    void TriggerWinEvents()
    {
        WinEvent.Invoke();
    }

    void TriggerLoseEvents()
    {
        LoseEvent.Invoke();
    }

    void setAllInActive()
    {
        for (int i = 0; i < EasyPads.Length; i++)
        {
            EasyPads[i].SetActive(false);
        }
        for (int i = 0; i < MediumPads.Length; i++)
        {
            MediumPads[i].SetActive(false);
        }
        for (int i = 0; i < HardPads.Length; i++)
        {
            HardPads[i].SetActive(false);
        }
        for (int i = 0; i < HardestPads.Length; i++)
        {
            HardestPads[i].SetActive(false);
        }
    }
    /// <summary>
    /// Makes a new popup instance on each call and hands its transform to Game's DisplayPopup
    /// handler.
    /// </summary>
    SimpleTextPopup getPopup()
    {
        SimpleTextPopup temp = Instantiate(resultPopupTemplate);
        Game.instance.SendMessage("DisplayPopup", temp.transform);
        return temp;
    }
}
