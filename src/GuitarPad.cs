/*
 * Drives one numbered pad of GuitarGame. Holding the pad checks that it is next in order, dragging
 * moves it vertically toward its chosen side, and entering a trigger whose name contains that side
 * counts the pad as reached. Reaching a trigger snaps the pad to its limit and records it as the
 * game's lastTap. It then either ends the round as a win or may reorder the remaining labels.
 * Wrong pads, blank pads and wrong sides end the round through game.onTurn(false).
 */
using UnityEngine;
using UnityEngine.UI;

public class GuitarPad : MonoBehaviour {

    public int MyID = 0;
    public Color tapGoodColor;
    public Color tapBadColor;
    public Color normalColor;
    public Color tapReachedColor;
    public Color tapDragBadColor;
    public Image buttonSprite;
    public Text _text;
    public bool isDrageable = true;
    public GuitarGame game;
    bool isIn = true;
    public bool isReached = false;
    public bool inHold = false;
    public AudioSource sound;
    public RectTransform target;
    private RectTransform _mineTransform;
    public GameObject arrowUp;
    public GameObject arrowDown;
    float x;
    public bool isUpDirection;
    public bool isActive;
    public string StringToMatch = "Up";
    Vector3 lastPos;
    public GameObject splashEffect;
    public RectTransform upLimit;
    public RectTransform downLimit;
    public Image origGuitarChord;
    public Sprite upGuitarChord;
    public Sprite DownGuitarChord;
    public Sprite plainGuitarChord;
    bool isMutationDone;

    void Start() {
        _mineTransform = this.gameObject.GetComponent<RectTransform>();
        x = transform.position.x;

    }

    /// <summary>
    /// Ignored once the pad is locked or reached, or the round has stopped. State and currentMoves
    /// are updated before setPositionLimits, which compares currentMoves with CountToWin. A trigger
    /// naming the other side fails the round, and triggers naming neither side are ignored.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other) {
        if (!isDrageable || !game.running || isReached) {
            return;
        }
        if (other.gameObject.name.Contains(StringToMatch)) {
            buttonSprite.color = tapReachedColor;
            game.currentMoves++;
            isDrageable = false;
            Debug.Log("Reached++++++++++" + this.gameObject.name);
            isReached = true;
            setPositionLimits();
            game.lastTap = MyID;
        }
        else if (other.gameObject.name.Contains("Up") || other.gameObject.name.Contains("Down")) {
            buttonSprite.color = tapBadColor;
            game.failString = "WRONG SIDE!";
            game.onTurn(false);
        }
    }

    /// <summary>
    /// Snaps y to the limit on the pad's side; assigning the Vector3 to a Vector2 drops the z.
    /// Later drags and holds of a reached pad call this again; isMutationDone limits mutation to
    /// once per pad per round, and Win ignores the repeats.
    /// </summary>
    void setPositionLimits() {
        Vector2 pos = new Vector3(_mineTransform.anchoredPosition.x, _mineTransform.anchoredPosition.y, 10);
        if (isUpDirection) {
            // up
            pos.y = upLimit.anchoredPosition.y;
        }
        else {
            pos.y = downLimit.anchoredPosition.y;
        }
        _mineTransform.anchoredPosition = pos;
        if (game.currentMoves == game.CountToWin) {
            game.onTurn(true);
        }
        else if (Game.instance.
            _difficultyManager.isMutated && !isMutationDone) {
            isMutationDone = true;
            game.applyMutation();
        }
    }

    void OnTriggerExit2D(Collider2D other) {

        if (other.name.Contains("Frame_Panel")) {
            Debug.Log("Exit");
            isIn = false;
        }
    }

    /// <summary>
    /// Follows the pointer in world space with x pinned to target, so the pad only moves
    /// vertically. y is capped at the limit's anchored y only on the pad's own side. The colour
    /// compares the new y with lastPos from the hold: moving the required way shows tapGoodColor
    /// and hides the arrow.
    /// </summary>
    public void onDrag() {
        if (!isDrageable && isReached) {
            setPositionLimits();
        }
        if (!isDrageable || !game.running) {
            return;
        }
        Vector3 v3 = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10);
        v3 = Camera.main.ScreenToWorldPoint(v3);
        v3.x = target.position.x;
        if (isUpDirection) {
            if (v3.y > upLimit.anchoredPosition.y) {
                v3.y = upLimit.anchoredPosition.y;
            }
        }
        else {
            if (v3.y < downLimit.anchoredPosition.y) {
                v3.y = downLimit.anchoredPosition.y;
            }
        }
        transform.position = v3;
        if (isUpDirection) {
            if (transform.position.y > lastPos.y) {
                buttonSprite.color = tapGoodColor;
                arrowUp.SetActive(false);
            }
            else {
                buttonSprite.color = tapDragBadColor;
            }
        }
        else {
            if (transform.position.y < lastPos.y) {
                buttonSprite.color = tapGoodColor;
                arrowDown.SetActive(false);
            }
            else {
                buttonSprite.color = tapDragBadColor;
            }
        }
    }

    /// <summary>
    /// Example with lastTap 2: the pad with ID 3 enters the hold state, and the pad with ID 2 is
    /// ignored with no sound. Any other pad, blank pads (ID -1) included, stops the game and loses
    /// with WRONG CHOICE.
    /// </summary>
    public void onPadHold() {
        if (!game.running) {
            return;
        }
        splashEffect.SetActive(true);
        lastPos = transform.position;
        if (MyID == game.lastTap + 1 && MyID != -1) {
            buttonSprite.color = tapDragBadColor;
            inHold = true;
        }
        else if (MyID == game.lastTap) {
            return;
        }
        else {
            game.running = false;
            buttonSprite.color = tapBadColor;
            game.failString = "WRONG CHOICE";
            game.onTurn(false);

        }
        if (!isDrageable && isReached) {
            setPositionLimits();
        }
        if (Game.instance.GetComponent<AudioResources>().sfx) {
            sound.Play();
        }
    }

    /// <summary>
    /// Blank pads keep the plain chord sprite and their previous direction. Active pads get up or
    /// down with even odds, and StringToMatch is set to the word that trigger names are searched
    /// for.
    /// </summary>
    public void setArrowAndDirection() {
        origGuitarChord.sprite = plainGuitarChord;
        if (isActive) {
            if (UnityEngine.Random.Range(0f, 100f) > 50f) {
                isUpDirection = true;
                StringToMatch = "Up";
                arrowUp.SetActive(true);
                arrowDown.SetActive(false);
                origGuitarChord.sprite = upGuitarChord;
            }
            else {
                isUpDirection = false;
                StringToMatch = "Down";
                arrowUp.SetActive(false);
                arrowDown.SetActive(true);
                origGuitarChord.sprite = DownGuitarChord;
            }
        }
    }

    /// <summary>
    /// Releasing the next pad in order re-enables dragging; inHold is cleared for every pad.
    /// </summary>
    public void onPadUp() {
        if (MyID == game.lastTap + 1 && MyID != -1) {
            isDrageable = true;
        }

        inHold = false;
    }

    /// <summary>
    /// Per-round reset; MyID, direction and position come from GuitarGame.SetPositionAndNumbering.
    /// </summary>
    void Reinitialize() {
        isIn = true;
        isDrageable = true;
        isReached = false;
        inHold = false;
        buttonSprite.color = normalColor;
        splashEffect.SetActive(false);
        isMutationDone = false;
    }

    void Update() {
    }
}
