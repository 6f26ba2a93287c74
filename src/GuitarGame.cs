/*
 * Runs a timed ordering minigame over five pads. Each round some pads are left blank, and the rest
 * are numbered in random order and placed alternately above and below centre. Reinitialize picks
 * the difficulty, which sets how many pads are numbered and how far they start from centre.
 * GuitarPad components then report progress through currentMoves, lastTap and onTurn. StartGame
 * starts the Countdown coroutine, and whichever of timeout, a wrong move or the final pad comes
 * first ends the round; isMatchOver makes that first outcome the only one processed. A multiplayer
 * outcome is saved and shown in a popup, and the Win or Lose events fire when the popup is
 * dismissed; a single-player outcome is handed to the single-player script.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using UnityEngine.UI;
using UnityEngine.Events;

public class GuitarGame : MonoBehaviour {
    public GameObject gameContainer;
    public int targetMoves = 2;
    public int currentMoves;
    public SimpleTextPopup resultPopupTemplate;
    private float currentTime;
    public float turnTime = 3; //to set default time
    public Transform countdownMarker;
    public bool running = false;
    private string winText = "SUCCESS";
    private string loseText = "FAILURE";
    public float easyRange = 20;
    public float mediumRange = 40;
    public float hardRange = 75;

    private float localRange;
    public MiniGame.Difficulty difficulty = MiniGame.Difficulty.MEDIUM;

    public UnityEvent WinEvent;
    public UnityEvent LoseEvent;
    public GameObject startButton;
    /// <summary>
    /// Blank pads are drawn from indices 0 to 4 and each other entry takes one order number, so
    /// with five entries exactly CountToWin pads are numbered.
    /// </summary>
    public RectTransform[] butonPads;
    /// <summary>
    /// MyID of the most recently reached pad; it is 0 before any pad is reached, so the pad
    /// labelled 1 is the first one GuitarPad lets proceed.
    /// </summary>
    public int lastTap;
    public bool isInHold;
    /// <summary>
    /// Signed vertical offset for the next numbered pad; its sign is flipped before each use so
    /// consecutive numbered pads start on opposite sides of centre.
    /// </summary>
    private float buffer;
    public float holdWait = 2.0f;
    public float bufferDiffrence = 20;
    public Image endImageEffect;
    public AudioSource winSound;

    /// <summary>
    /// Lays out pads with the default CountToWin and a zero buffer, so before Reinitialize runs the
    /// numbered pads start between 0 and bufferDiffrence.
    /// </summary>
    void Start() {
        SetPositionAndNumbering();
    }

    public void StartGame() {

        gameContainer.SetActive(true);
        currentMoves = 0;
        currentTime = turnTime;
        // The coroutine is started by its string name, which is what lets Win and Lose stop it
        // with StopCoroutine("Countdown"); it keeps its own local timer rather than this field.
        StartCoroutine("Countdown");
        running = true;
        endImageEffect.gameObject.SetActive(true);
    }

    /// <summary>
    /// Set by the first Win or Lose of a round and cleared only in Reinitialize, so a timeout after
    /// a win, or a second wrong tap, is ignored.
    /// </summary>
    bool isMatchOver = false;
    public string failString = "TIME'S UP";

    /// <summary>
    /// Subscribes only while enabled; OnDisable removes the same handler so the static event stops
    /// calling a disabled component.
    /// </summary>
    void OnEnable() {
        SwipeDetector.onUnlock += playTween;
    }
    void OnDisable() {
        SwipeDetector.onUnlock -= playTween;

    }
    void playTween() {

    }

    /// <summary>
    /// Resets round state and chooses difficulty. In multiplayer with a bonus skill set, a matching
    /// player skill gives EASY, or HARD if the wild card is active, and a mismatch gives HARD.
    /// Single player asks the difficulty manager, and anything else is MEDIUM.
    /// </summary>
    void Reinitialize() {
        running = false;
        isMatchOver = false;
        failString = "TIME'S UP";
        currentMoves = 0;
        currentTime = turnTime;
        lastTap = 0;
        // Sends 1 so the countdown marker shows a full bar before the next Countdown begins.
        countdownMarker.SendMessage("UpdateTime", 1);

        if (Game.instance.isMutiPlayer && Game.instance.currentPlayer.currentTask.bonusSkill >= 0) {
            if (Game.instance.currentPlayer.currentTask.bonusSkill == Game.instance.currentPlayer.skill) {
                if (Game.instance._wildCard._isCardActive) {
                    difficulty = MiniGame.Difficulty.HARD;
                }
                else {
                    difficulty = MiniGame.Difficulty.EASY;
                }
            }
            else {
                difficulty = MiniGame.Difficulty.HARD;
            }
        }
        else if (Game.instance.isSinglePlayer) {
            difficulty = Game.instance._difficultyManager.Get_MG_Difficulty();
        }
        else {
            difficulty = MiniGame.Difficulty.MEDIUM;
        }

        // Difficulty scales both the count of numbered pads and the base offset: with
        // bufferDiffrence 20, EASY, MEDIUM and HARD use buffer 20, 40 and 60. CountToWin must be
        // set here before SetPositionAndNumbering, which sizes its arrays from it.
        switch (difficulty) {
            case MiniGame.Difficulty.EASY:
                localRange = easyRange;
                buffer = bufferDiffrence;
                CountToWin = easyWinCount;
                break;
            case MiniGame.Difficulty.MEDIUM:
                localRange = mediumRange;
                buffer = bufferDiffrence * 2;
                CountToWin = mediumWinCount;
                break;
            case MiniGame.Difficulty.HARD:
                localRange = hardRange;
                buffer = bufferDiffrence * 3;
                CountToWin = HardWinCount;
                break;
        }
        SetPositionAndNumbering();
    }

    private int[] blankPads;
    private int[] Index;
    private int[] padIndex;

    /// <summary>
    /// Example with CountToWin 4: blankPads might be {2} and Index {3,0,2,1}. Pads 0, 1, 3 and 4
    /// then get IDs 4, 1, 3 and 2, and pad 2 is cleared and given a non-trigger collider.
    /// </summary>
    void SetPositionAndNumbering() {
        // Draws 5 - CountToWin blank pad indices. CountToWin must stay between 0 and 5, since
        // getUniqueRandom cannot draw more distinct values than its range and a negative count
        // fails at array creation.
        blankPads = getUniqueRandom(5 - CountToWin, 5);
        Index = getUniqueRandom(CountToWin, CountToWin);
        // padIndex is the same array as Index, not a copy. Each slot j is read as an order number
        // before slot k (always equal to j) is overwritten with the pad's position, so after the
        // loop both names hold pad positions in layout order.
        padIndex = Index;

        int j = 0;
        int k = 0;
        for (int i = 0; i < butonPads.Length; i++) {
            if (blankPads.Contains(i)) {
                butonPads[i].GetComponent<GuitarPad>()._text.text = string.Empty;
                butonPads[i].GetComponent<GuitarPad>().MyID = -1;
                butonPads[i].GetComponent<GuitarPad>().isActive = false;
                butonPads[i].GetComponent<BoxCollider2D>().isTrigger = false;
                butonPads[i].GetComponent<GuitarPad>().arrowUp.SetActive(false);
                butonPads[i].GetComponent<GuitarPad>().arrowDown.SetActive(false);
                // Blank pads get a random height within ±45 and no arrow.
                butonPads[i].anchoredPosition = new Vector2(butonPads[i].anchoredPosition.x, Random.Range(-45f, 45f));
                butonPads[i].GetComponent<GuitarPad>().setArrowAndDirection();
            }
            else {
                // Example for MEDIUM (buffer 40, bufferDiffrence 20): the first numbered pad gets
                // -40 plus 0 to 20, that is -40 to -20, the next gets 40 to 60, and so on
                // alternating.
                buffer *= -1;
                float val = Random.Range(0, bufferDiffrence) + buffer;
                // With default values only HARD offsets can pass hardRange: 60 plus up to 20 can
                // reach 78, which wraps by modulo to 3, keeping the pad within ±75.
                if (val > hardRange || val < -hardRange) {
                    val %= hardRange;
                }
                butonPads[i].anchoredPosition = new Vector2(butonPads[i].anchoredPosition.x, val);
                butonPads[i].GetComponent<GuitarPad>().MyID = Index[j] + 1;
                butonPads[i].GetComponent<GuitarPad>().isActive = true;
                butonPads[i].GetComponent<BoxCollider2D>().isTrigger = true;
                butonPads[i].GetComponent<GuitarPad>()._text.text = (Index[j] + 1) + "";
                padIndex[k] = i;
                j++;
                k++;
                // Called after isActive is set, because it only picks a direction for active pads.
                butonPads[i].GetComponent<GuitarPad>().setArrowAndDirection();
            }
        }
    }
    /// <summary>
    /// Shuffles the labels of pads still to be reached; GuitarPad calls it after a reach when the
    /// difficulty manager reports a mutated game. With 2 or 3 left, it swaps the first two
    /// unreached numbered pads in array order. With 4 left, it swaps first with fourth and second
    /// with third, so IDs 2,4,3,5 become 5,3,4,2. Any other remaining count leaves the pads
    /// unchanged. Only MyID and the label move; position, direction and reached state stay with
    /// each pad.
    /// </summary>
    public void applyMutation() {
        int a = -1, b = -1, c = -1, d = -1;
        int x = 0;
        string xs;
        // The remaining count matches the unreached numbered pads, because GuitarPad raises
        // currentMoves once as it marks each pad reached, so both a and b are found here.
        if (CountToWin - currentMoves == 2 || CountToWin - currentMoves == 3) {
            for (int i = 0; i < butonPads.Length; i++) {
                if (!butonPads[i].GetComponent<GuitarPad>().isReached && butonPads[i].GetComponent<GuitarPad>().MyID > -1) {
                    if (a == -1) {
                        a = i;
                    }
                    else if (a != -1 && b == -1) {
                        b = i;
                    }
                    else {
                    }
                }
            }
            x = butonPads[a].GetComponent<GuitarPad>().MyID;
            xs = butonPads[a].GetComponent<GuitarPad>()._text.text;
            butonPads[a].GetComponent<GuitarPad>().MyID = butonPads[b].GetComponent<GuitarPad>().MyID;
            butonPads[a].GetComponent<GuitarPad>()._text.text = butonPads[b].GetComponent<GuitarPad>()._text.text;
            butonPads[b].GetComponent<GuitarPad>().MyID = x;
            butonPads[b].GetComponent<GuitarPad>()._text.text = xs;

        }
        else if (CountToWin - currentMoves == 4) {
            for (int i = 0; i < butonPads.Length; i++) {
                if (!butonPads[i].GetComponent<GuitarPad>().isReached && butonPads[i].GetComponent<GuitarPad>().MyID > -1) {
                    if (a == -1) {
                        a = i;
                    }
                    else if (a != -1 && b == -1) {
                        b = i;
                    }
                    else if (a != -1 && b != -1 && c == -1) {
                        c = i;
                    }
                    else if (a != -1 && b != -1 && c != -1 && d == -1) {
                        d = i;
                    }
                    else {
                    }
                }
            }
            x = butonPads[a].GetComponent<GuitarPad>().MyID;
            xs = butonPads[a].GetComponent<GuitarPad>()._text.text;
            butonPads[a].GetComponent<GuitarPad>().MyID = butonPads[d].GetComponent<GuitarPad>().MyID;
            butonPads[a].GetComponent<GuitarPad>()._text.text = butonPads[d].GetComponent<GuitarPad>()._text.text;
            butonPads[d].GetComponent<GuitarPad>().MyID = x;
            butonPads[d].GetComponent<GuitarPad>()._text.text = xs;

            x = butonPads[c].GetComponent<GuitarPad>().MyID;
            xs = butonPads[c].GetComponent<GuitarPad>()._text.text;
            butonPads[c].GetComponent<GuitarPad>().MyID = butonPads[b].GetComponent<GuitarPad>().MyID;
            butonPads[c].GetComponent<GuitarPad>()._text.text = butonPads[b].GetComponent<GuitarPad>()._text.text;
            butonPads[b].GetComponent<GuitarPad>().MyID = x;
            butonPads[b].GetComponent<GuitarPad>()._text.text = xs;

        }
    }

    /// <summary>
    /// Returns limit distinct values from 0 to difficulty - 1 in random order, redrawing any value
    /// already seen. Seen values are kept in a dash-delimited string such as "-3-0-", and the
    /// surrounding dashes keep 1 from matching inside 12. limit must not exceed difficulty, or no
    /// unused value remains and the redraw loop never ends.
    /// </summary>
    int[] getUniqueRandom(int limit, int difficulty) {
        int[] result = new int[limit];
        string prevRandomNums = "-";
        int i = 0;
        for (i = 0; i < limit; i++) {
            int val = Random.Range(0, difficulty);
            while (prevRandomNums.Contains("-" + val + "-")) {
                val = Random.Range(0, difficulty);
            }
            prevRandomNums += val + "-";
            result[i] = val;
        }
        return result;
    }

    /// <summary>
    /// Entry point GuitarPad calls to end the round. A win also sets isInHold, which
    /// CheckOnHoldState reads to call Win again; that repeat call returns at once after the first.
    /// </summary>
    public void onTurn(bool isWin) {
        if (isWin) {
            isInHold = true;
            Win();
        }
        else {
            Lose();
        }
    }
    void CheckOnHoldState() {
        if (isInHold) {
            Win();
        }
    }

    IEnumerator Countdown() {
        // This local shadows the field and starts full on each run.
        float currentTime = turnTime;
        while (currentTime > 0) {
            yield return null;

            // Each frame the timer drops by the frame time and the marker gets the remaining
            // fraction: with turnTime 3, after 1.5 s it receives 0.5. The last value sent can be
            // slightly below zero.
            currentTime -= Time.deltaTime;

            if (countdownMarker != null) {
                countdownMarker.SendMessage("UpdateTime", (currentTime / turnTime));
            }
        }
        failString = "TIME'S UP";
        // BroadcastMessage reaches the private Lose on this object and on any child component that
        // defines Lose.
        BroadcastMessage("Lose");
    }

    /// <summary>
    /// Records partial progress in multiplayer: the score is moves made out of CountToWin, so 2 of
    /// 4 gives scoreNumber 50. The float cast keeps integer division from rounding that to 0.
    /// LoseEvent fires only after the popup is dismissed.
    /// </summary>
    void Lose() {
        if (isMatchOver) {
            return;
        }
        isMatchOver = true;
        // Stops the timer so it cannot broadcast Lose again; the name must match the one used in
        // StartGame.
        StopCoroutine("Countdown");
        running = false;
        endImageEffect.color = Game.instance.RedFailColor;
        endImageEffect.gameObject.SetActive(true);
        gameContainer.GetComponent<Fade>().playGamePanelTween(false);
        if (Game.instance.isMutiPlayer) {
            Game.instance.currentPlayer.currentTask.maxScore = CountToWin;
            Game.instance.currentPlayer.currentTask.score = currentMoves;
            PlayerProgressScore.instance.SaveProgress(false);
            SimpleTextPopup popup = getPopup();
            // Points are padded to two digits, so 3 shows as 03.
            popup.text = "[" + Game.instance.currentPlayer.currentTask.GetPoints().ToString("00") + "/" + Game.instance.currentPlayer.currentTask.getMaxPoints().ToString("00") + "] points";
            popup.wellDoneText.text = failString;
            popup.scoreNumber = ((float)currentMoves / CountToWin) * 100;
            popup.UpdateText();
            popup.onDismissed.AddListener(TriggerLoseEvents);
        }
        else if (Game.instance.isSinglePlayer) {
            Game.instance.singlePlayerScript.OnGameLost(failString);
        }
    }

    /// <summary>
    /// Mirrors Lose but saves a win as 1 of 1. scoreNumber still uses moves over CountToWin, which
    /// gives 100 when the last pad triggered the win.
    /// </summary>
    void Win() {
        if (isMatchOver) {
            return;
        }
        // Plays only when the shared AudioResources has sound effects turned on.
        if (Game.instance.GetComponent<AudioResources>().sfx) {
            winSound.Play();
        }
        isMatchOver = true;
        running = false;
        endImageEffect.color = Game.instance.GreenWinColor;
        endImageEffect.gameObject.SetActive(true);
        StopCoroutine("Countdown");
        gameContainer.GetComponent<Fade>().playGamePanelTween(true);
        if (Game.instance.isMutiPlayer) {
            Game.instance.currentPlayer.currentTask.maxScore = 1;
            Game.instance.currentPlayer.currentTask.score = 1;
            Debug.Log("Win-MazeGame");
            PlayerProgressScore.instance.SaveProgress(true);
            SimpleTextPopup popup = getPopup();
            popup.text = "[" + Game.instance.currentPlayer.currentTask.GetPoints().ToString("00") + "/" + Game.instance.currentPlayer.currentTask.getMaxPoints().ToString("00") + "] points";
            if (Game.instance.currentPlayer.currentTask.GetPoints() == Game.instance.currentPlayer.currentTask.getMaxPoints()) {
                popup.wellDoneText.text = "SUCCESS";
            }
            else {
                popup.wellDoneText.text = "SUCCESS";
            }
            popup.scoreNumber = ((float)currentMoves / CountToWin) * 100;
            popup.UpdateText();
            popup.onDismissed.AddListener(TriggerWinEvents);
        }
        else if (Game.instance.isSinglePlayer) {
            Game.instance.singlePlayerScript.OnGamePlayed();
        }
    }

    void TriggerWinEvents() {
        WinEvent.Invoke();
    }
    void TriggerLoseEvents() {
        LoseEvent.Invoke();
    }

    /// <summary>
    /// Each call creates a new popup instance and passes its transform to Game's DisplayPopup by
    /// message; the caller then fills in its text.
    /// </summary>
    private SimpleTextPopup getPopup() {
        SimpleTextPopup result = Instantiate(resultPopupTemplate);
        Game.instance.SendMessage("DisplayPopup", result.transform);
        return result;
    }
    public int winAt = 3;
    public int easyWinCount = 3;
    public int mediumWinCount = 4;
    public int HardWinCount = 5;
    /// <summary>
    /// Default used by the layout in Start; Reinitialize replaces it with easyWinCount,
    /// mediumWinCount or HardWinCount.
    /// </summary>
    public int CountToWin = 2;

    void Update() {
    }
}
