/*
 * Displays one maze cell. ApplyValue shows a wall object for each wall bit set in val, using
 * Maze's bit constants, and ApplyColor sets the cell's Image colour and sprite from its state.
 */
using UnityEngine;
using UnityEngine.UI;

public class MazeCell : MonoBehaviour {
    public enum State {
        DEFAULT,
        STARTING,
        TRAVERSED,
        TARGET
    }

    public int val = Maze.FULL;
    public GameObject leftWall;
    public GameObject topWall;
    public GameObject rightWall;
    public GameObject bottomWall;

    public GameObject left;
    public GameObject up;
    public GameObject right;
    public GameObject down;

    public Color defaultColor = Color.black;
    public Color traversedColor = Color.blue;
    public Color targetColor = Color.red;
    public Color startingColor = Color.green;

    public int x;
    public int y;

    public State state;

    public Sprite defaultSprite;
    public Sprite traversedSprite;
    public Sprite targetSprite;
    public Sprite startingSprite;

    public string stateString;

    public void ApplyValue() {
        // Example: val 13 (FULL after an UP carve) shows the left, right and bottom walls and
        // hides the top.
        leftWall.SetActive(!((Maze.LEFT_WALL & val) == 0));
        topWall.SetActive(!((Maze.TOP_WALL & val) == 0));
        rightWall.SetActive(!((Maze.RIGHT_WALL & val) == 0));
        bottomWall.SetActive(!((Maze.DOWN_WALL & val) == 0));
    }

    public void ApplyColor() {
        Color color = defaultColor;
        Sprite newSprite = defaultSprite;
        switch (state) {
            case State.DEFAULT:
                color = defaultColor;
                newSprite = defaultSprite;
                break;
            // TRAVERSED is drawn exactly like DEFAULT.
            case State.TRAVERSED:
                color = defaultColor;
                newSprite = defaultSprite;
                break;
            case State.TARGET:
                color = targetColor;
                newSprite = targetSprite;
                // stateString is written only for TARGET and STARTING; other states leave its
                // previous value.
                stateString = "Target";
                break;
            case State.STARTING:
                color = startingColor;
                newSprite = startingSprite;
                stateString = "Start";
                break;
        }
        // Requires an Image on the same GameObject.
        Image img = GetComponent<Image>();
        img.color = color;
        img.sprite = newSprite;
    }
}
