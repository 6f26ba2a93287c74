/*
 * Positions a box against a grid layout and moves it up one row pitch per CheckForWin call,
 * returning how many steps it has taken.
 */
using UnityEngine;

public class StepBox : MonoBehaviour {
	public RectTransform boxPos;
	float incAmmount;
	int winCount;

	public void SetUp(GameObject chosenGrid) {
		UnityEngine.UI.GridLayoutGroup gameGrid = chosenGrid.GetComponent<UnityEngine.UI.GridLayoutGroup>();
		RectTransform gridRect = chosenGrid.GetComponent<RectTransform>();
		// Row pitch, e.g. cell height 100 plus spacing 20 gives 120 per step.
		incAmmount = gameGrid.spacing.y + gameGrid.cellSize.y;
		boxPos.anchoredPosition = new Vector2(gridRect.anchoredPosition.x, gridRect.anchoredPosition.y + (gameGrid.cellSize.y / 2) - 50);
		winCount = 0;
	}

    public int CheckForWin() {
        float yPosition = boxPos.anchoredPosition.y + incAmmount;
        boxPos.anchoredPosition = new Vector2(boxPos.anchoredPosition.x, yPosition);
        winCount++;
        return winCount;
    }
}
