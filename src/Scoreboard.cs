/*
 * Builds a row of maxScore ScoreIndicator copies and lights them to match the score. The cable
 * game instead colours each slot from ColorArray and dims one slot per point scored.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Scoreboard : MonoBehaviour {

	public ScoreIndicator indicatorTemplate;
	public Transform scoreboardContainer;

    public int maxScore = 5;
	public int startingScore;

    public bool isCableGame;
    public int [] ColorArray;
    public Color [] colors;


    [Header ("Runtime info")]
	public List<ScoreIndicator> indicators;
	public bool initialized;

	public void Setup ()
	{
		// Reset
		foreach (Transform t in scoreboardContainer)
		{
			// Destroy takes effect at the end of the frame; the new indicators are tracked through
			// the list, not the container's children.
			Destroy(t.gameObject);
		}

		if (indicators == null)
			indicators = new List<ScoreIndicator>();
		else
			indicators.Clear();

		// Setup
		for (int i = 0; i < maxScore; i++) {
			ScoreIndicator temp = Instantiate(indicatorTemplate);
			temp.transform.SetParent(scoreboardContainer, false);

            temp.isCablegame = isCableGame;

            if (isCableGame)
            {
                // ColorArray needs at least maxScore entries, each a valid index into colors.
                temp.myColor = colors[ColorArray[i]];
            }

			if (i < startingScore) {
				temp.TurnOn();
			}

			indicators.Add(temp);
		}
		
		initialized = true;
	}

	public void SetScore (int score)
	{
        if (isCableGame)
        {
            // Score counts from 1, so score 1 dims the slot at index 0.
            Color c = indicators[score - 1].targetImage.color;
            c.a -= .5f;
            indicators[score - 1].targetImage.color = c;
        }
        else {
            // For example, with maxScore 4 and score 2, slots 0 and 1 turn on and slots 2 and 3
            // turn off.
            for (int i = 0; i < maxScore; i++) {
                if (i < score) {
                    indicators[i].TurnOn();
                }
                else {
                    indicators[i].TurnOff();
                }
            }
        }

	}

}
