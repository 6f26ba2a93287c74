/*
 * Runs a looping tutorial demo in which a row of coloured squares scrolls along X while a hand
 * image periodically swipes the square at colorIndex. That square pops and vanishes, and the
 * target swatch advances squareCount colours. Start lays the squares side by side and swaps the
 * main game collider for the tutorial one, and Update moves them and fires SetHands every waitTime
 * seconds. The swipe runs as a chain: SetHands, ShrinkTween, SwipeTween, DeathTween,
 * DeathTweenTwo, Hide, with Next half a second after the swipe. colorIndex picks the target
 * colour, the hand and the square alike, so trainImages, trainHands and colorArray must all hold
 * that index.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TrainTutorial : MonoBehaviour
{

    public BoxCollider2D mainGameColliderRef;
    public BoxCollider2D tutorialColliderRef;
    public GameObject[] trainImages;
    public Image[] trainHands;

    public Vector3 beginPos;
    public float xTransSpeed;
    /// <summary>
    /// Never assigned, so it keeps its default of zero and the first square is laid out from the
    /// local origin.
    /// </summary>
    private Vector3 firstbeginPos;


    public Image target;
    public Image targetPattern;
    public LeanTweenType t;

    public float waitTime;

    public Color[] colorArray;
    public int colorIndex;

    public int squareCount;
    private bool first = true;
    public GameObject masks;

    public Color fullAlpha;
    public Color noAlpha;

    bool firstTimer = true;
    bool canMove = false;
    private float timer;


    void Start()
    {
        // The masks are shown again on every enable because stopMyTween hides them.
        masks.SetActive(true);
        HideAll();
        canMove = false;
        firstTimer = true;
        ShowAll();
        // colorIndex restarts at 1, so the first target is colorArray[1] and the first hand
        // animated is trainHands[1].
        colorIndex = 1;
        InitTut();
    }

    private void OnEnable()
    {
        // Re-enabling reruns the whole setup, so the demo restarts from the same layout and colour
        // each time.
        Start();
    }

    private void InitTut()
    {
        ResetAllHands();
        tutorialColliderRef.enabled = true;
        mainGameColliderRef.enabled = false;
        // beginPos walks from the origin, placing each square one rect width after the previous;
        // widths of 340 give x = 0, 340 and 680.
        beginPos = firstbeginPos;
        for (int i = 0; i < trainImages.Length; i++)
        {
            trainImages[i].transform.localPosition = beginPos;
            beginPos.x += trainImages[i].GetComponent<RectTransform>().rect.width;
            Color colorChange = trainImages[i].GetComponent<Image>().color;
            colorChange.a = 1.0f;
            trainImages[i].GetComponent<Image>().color = colorChange;
        }
        target.color = colorArray[colorIndex];
        // The colour's ToString text is the key passed to TrainAccessibility, both here and in
        // SetTarget.
        targetPattern.GetComponent<TrainAccessibility>().Reroll(colorArray[colorIndex].ToString(), Color.white);
        canMove = true;
    }

    void SetHands()
    {
        trainHands[colorIndex].color = fullAlpha;


        Invoke("ShrinkTween", 0.3f);

    }

    void SetTarget()
    {

        Color targetColor;
        targetColor = new Color();
        // Advances colorIndex squareCount times with wraparound; with 5 colours, index 3 and
        // squareCount 3 it steps 4, 0, 1. With squareCount 0 the loop does not run and the target
        // gets the default new Color().
        for (int i = 0; i != squareCount; i++)
        {

            colorIndex++;
            if (colorIndex >= colorArray.Length)
            {
                colorIndex = 0;
            }

            targetColor = colorArray[colorIndex];
        }


        target.color = targetColor;
        targetPattern.GetComponent<TrainAccessibility>().Reroll(colorArray[colorIndex].ToString(), Color.white);
    }

    void Update()
    {
        if (canMove)
        {
            float distanceX = xTransSpeed * Time.deltaTime;
            Vector3 moveDir = new Vector3(distanceX, 0, 0);


            foreach (GameObject square in trainImages)
            {
                if (square == null)
                    continue;
                square.transform.Translate(moveDir.x, moveDir.y, moveDir.z);
            }
        }

        // The timer runs even while canMove is false, so the hand demo keeps cycling regardless of
        // movement.
        timer += Time.deltaTime;

        if (timer > waitTime)
        {
            SetHands();
            // SwipeTween also zeroes the timer, so the next swipe comes waitTime after the
            // previous swipe rather than after SetHands.
            timer = 0;
        }
    }


    void OnTriggerEnter2D(Collider2D other) // Square going out
    {
        // Every trigger entry is treated as a square leaving the strip. The spawn point is
        // computed before this square moves, so it lands 340 past the current rightmost square.
        CalcSpawnPosTut();
        MoveSquareTut(other.gameObject);
    }


    void CalcSpawnPosTut()
    {
        // Starting from 0 means negative positions never win; if every square is left of the
        // origin, the leaving square respawns at x = 340.
        float rightmostX = 0f;
        foreach (GameObject square in trainImages)
        {
            if (square == null)
            {
                continue;
            }

            if (square.transform.localPosition.x > rightmostX)
                rightmostX = square.transform.localPosition.x;
        }

        beginPos.x = rightmostX + 340f;
    }



    void MoveSquareTut(GameObject square)
    {
        LeanTween.cancel(square);
        square.transform.localScale = new Vector3(1f, 1f, 1f);

        // For colour-blind players the pattern is re-enabled, undoing the disable in
        // DeathTweenTwo.
        if (Game.instance.characters[Game.instance.currentPlayerIndex].isColorBlind == true)
        {
            square.transform.Find("Pattern").GetComponent<Image>().enabled = true;
        }

        // If the first Image on the square or its children equals fullAlpha, the square counts as
        // hit: the current hand's tweens are cancelled and Next advances the target at once.
        if (square.GetComponentInChildren<Image>().color == fullAlpha)
        {
            LeanTween.cancel(trainHands[colorIndex].gameObject);
            Next();
        }

        square.transform.localPosition = new Vector3(beginPos.x, square.transform.localPosition.y, square.transform.localPosition.z);

        // Alpha is restored to 1, undoing Hide's fade.
        Color colorChange = square.GetComponent<Image>().color;
        colorChange.a = 1.0f;
        square.GetComponent<Image>().color = colorChange;
    }






    void ShrinkTween()
    {
        // First chain step: the hand shrinks to half size in 0.2 s, then SwipeTween runs.
        LeanTween.scale(trainHands[colorIndex].rectTransform, new Vector3(0.5f, 0.5f, 0.5f), 0.2f).setOnComplete(SwipeTween).setEase(t);
    }
    void SwipeTween()
    {

        // The hand moves 440 units down from its current local position over 0.3 s.
        LeanTween.moveLocal(trainHands[colorIndex].gameObject, new Vector3(trainHands[colorIndex].rectTransform.localPosition.x, trainHands[colorIndex].rectTransform.localPosition.y - 440, trainHands[colorIndex].rectTransform.localPosition.z), 0.3f);
        timer = 0;
        DeathTween();
        // Next runs 0.5 s later, after the 0.3 s swipe and the 0.1 s pop; until then colorIndex
        // stays put, so every chain step targets the same square.
        Invoke("Next", 0.5f);
    }
    void playMeTween()
    {

    }
    /// <summary>
    /// Received via BroadcastMessage from PanelSlideInAnim.SlideOut. Cancels the pending hand
    /// steps, resets squares and hands and hides the masks.
    /// </summary>
    void stopMyTween()
    {
        // CancelInvoke drops any pending ShrinkTween or Next call.
        CancelInvoke();

        for (int i = 0; i < trainImages.Length; i++)
        {
            LeanTween.cancel(trainImages[i]);
            trainImages[i].transform.localScale = new Vector3(1f, 1f, 1f);
            Color colorChange = trainImages[i].GetComponent<Image>().color;
            colorChange.a = 1.0f;
            trainImages[i].GetComponent<Image>().color = colorChange;
        }

        for (int i = 0; i < trainHands.Length; i++)
        {
            LeanTween.cancel(trainHands[i].gameObject);
            // (0, 220, 0) is the hand's rest position, the same one used by ResetHand and
            // ResetAllHands.
            trainHands[i].rectTransform.localPosition = new Vector3(0, 220, 0);
            trainHands[i].rectTransform.localScale = new Vector3(1f, 1f, 1f);
            trainHands[i].color = noAlpha;
        }

        timer = 0;
        masks.SetActive(false);

    }



    void ShowAll()
    {
        for (int i = 0; i < trainImages.Length; i++)
        {
            trainImages[i].SetActive(true);
        }
    }
    void HideAll()
    {
        for (int i = 0; i < trainImages.Length; i++)
        {
            trainImages[i].SetActive(false);
        }
    }

    void Hide()
    {
        // Scale is reset to 1 and the square made transparent, so it keeps its slot in the row
        // invisibly until MoveSquareTut restores alpha.
        trainImages[colorIndex].gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
        Color colorChange = trainImages[colorIndex].gameObject.GetComponent<Image>().color;
        colorChange.a = 0f;
        trainImages[colorIndex].gameObject.GetComponent<Image>().color = colorChange;
    }
    void DeathTween()
    {
        // The pop grows the square to 1.5 in 0.05 s, then DeathTweenTwo shrinks it to 0 in 0.05 s
        // and calls Hide.
        LeanTween.scale(trainImages[colorIndex].gameObject, new Vector3(1.5f, 1.5f, 1.5f), 0.05f).setOnComplete(DeathTweenTwo);
    }
    void Next()
    {
        ResetHand();
        SetTarget();
    }

    void ResetHand()
    {
        trainHands[colorIndex].rectTransform.localPosition = new Vector3(0, 220, 0);
        trainHands[colorIndex].rectTransform.localScale = new Vector3(1f, 1f, 1f);
        trainHands[colorIndex].color = noAlpha;
    }

    void ResetAllHands()
    {
        // Cancels the tweens of every square, since Start may already have changed colorIndex
        // while an old square's death tween runs.
        for (int i = 0; i < trainImages.Length; i++)
            LeanTween.cancel(trainImages[i]);
        for (int i = 0; i < trainHands.Length; i++)
        {
            trainHands[i].rectTransform.localPosition = new Vector3(0, 220, 0);
            trainHands[i].rectTransform.localScale = new Vector3(1f, 1f, 1f);
            trainHands[i].color = noAlpha;
        }
    }

    void DeathTweenTwo()
    {
        LeanTween.scale(trainImages[colorIndex].gameObject, new Vector3(0f, 0f, 0f), 0.05f).setOnComplete(Hide);
        // The pattern stays hidden until MoveSquareTut re-enables it for colour-blind players.
        trainImages[colorIndex].transform.Find("Pattern").GetComponent<Image>().enabled = false;
    }

}
