/*
 * One scoreboard slot that switches between an empty and a filled sprite. In the cable game it
 * always shows filled and uses its own colour.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreIndicator : MonoBehaviour {

	public Sprite empty;
	public Sprite filled;

	public Image targetImage;
	public bool startFilled;

    [Header ("For Cable Game")]
    public Color myColor;

    [Header ("For All Else")]
    public Color regularColor;

    public bool isCablegame;

    void Start ()
	{
		if (startFilled || isCablegame) {
			targetImage.sprite = filled;
		} else {
			targetImage.sprite = empty;
		}

        if (isCablegame)
            targetImage.color = myColor;
	}

	public void TurnOn() {
        // regularColor is set first, so in the cable game the myColor assignment below replaces
        // it.
        targetImage.color = regularColor;

		targetImage.sprite = filled;

        if (isCablegame)
        {            
            targetImage.color = myColor;
        }
    }

	public void TurnOff() {
		// The colour is left unchanged here except in the cable game.
		targetImage.sprite = empty;

        if (isCablegame)
        {            
            targetImage.color = myColor;
        }
    }
}
