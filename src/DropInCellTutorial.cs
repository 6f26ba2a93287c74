/*
 * Loops a demo in which three circles move one at a time into their cells. The start positions
 * come from the greenPos, redPos and yelloPos transforms, so nothing is recorded at run time.
 * playMeTween restores the layout and schedules Drop, and each move's completion calls Drop again.
 * Every Drop after the first in a run rotates the four cells' positions and shows the glow
 * effects. SetColour, given the new count, dims a finished circle and parents it to its cell so
 * that it travels with that cell.
 */
using UnityEngine;
using UnityEngine.UI;

public class DropInCellTutorial : MonoBehaviour
{
	public LeanTweenType tweenType = LeanTweenType.easeSpring;
	public LeanTweenType handTweenType = LeanTweenType.linear;
	public RectTransform yellowCircle;
	public RectTransform RedCircle;
	public RectTransform greenCircle;


	public RectTransform yellowCell;

	public RectTransform RedCell;
	public RectTransform greenCell;
	public RectTransform blueCell;

	public float TweenTime = 1;
	public float handTweenTime = 0.5f;
	public Color green;
	public Color yellow;
	public Color blue;
	public Color red;
	public float delay = 2f;
	public float TapHandOffsetTime = 0.4f;


	/// <summary>
	/// Step index: 0 before the first move of a run, then 1 to 3 for red, green and yellow.
	/// </summary>
	int count;
	public GameObject[] glowEffects;
	public Transform greenPos;
	public Transform redPos;
	public Transform yelloPos;


	bool canPlay;
	bool hasReset;
	/// <summary>
	/// SetColour reads only entries 0 and 1, so the array needs at least two.
	/// </summary>
	public Color[] unactiveColours;
	public GameObject animationPanel;

	void OnEnable ()
	{
	}

	void OnDisable ()
	{
	}

	/// <summary>
	/// Rotates positions one place: RedCell takes blueCell's, blueCell takes greenCell's, greenCell
	/// takes yellowCell's and yellowCell takes RedCell's old one. The next move targets a cell's
	/// position after this shift.
	/// </summary>
	void swapJailCells()
	{
		Vector3 temp = RedCell.anchoredPosition;
		RedCell.anchoredPosition = blueCell.anchoredPosition;
		blueCell.anchoredPosition = greenCell.anchoredPosition;
		greenCell.anchoredPosition = yellowCell.anchoredPosition;
		yellowCell.anchoredPosition = temp;
		for (int i = 0; i<glowEffects.Length; i++) {
			glowEffects [i].SetActive (true);
		}
	}

	/// <summary>
	/// Returns circles to their marker positions and colours, moves them back under animationPanel
	/// and hides the child at index 1 on each.
	/// </summary>
	void setBackToOrignal()
	{
		greenCircle.transform.position = greenPos.position;
		RedCircle.transform.position = redPos.position;
		yellowCircle.transform.position = yelloPos.position;
		greenCircle.GetComponent<Image> ().color = green;
		RedCircle.GetComponent<Image> ().color = red;
		yellowCircle.GetComponent<Image> ().color = yellow;
		greenCircle.SetParent (animationPanel.transform);
		RedCircle.SetParent (animationPanel.transform);
		yellowCircle.SetParent (animationPanel.transform);
		RedCircle.transform.GetChild (1).gameObject.SetActive (false);
		greenCircle.transform.GetChild (1).gameObject.SetActive (false);
		yellowCircle.transform.GetChild (1).gameObject.SetActive (false);


	}
		

	/// <summary>
	/// Restores before scheduling, so a replay starts from the markers even if the last run stopped
	/// partway.
	/// </summary>
	void playMeTween ()
	{
		

		count = 0;
		canPlay = true;
		setBackToOrignal ();
		Invoke ("Drop", delay);
	}

	void stopMyTween ()
	{
		canPlay = false;
		// Makes the next run's first Drop take the restore branch.
		hasReset = true;
		// Cancels the pending first Drop and running moves so they can no longer call Drop.
		CancelInvoke ("Drop");
		LeanTween.cancel (RedCircle.gameObject);
		LeanTween.cancel (yellowCircle.gameObject);
		LeanTween.cancel (greenCircle.gameObject);
		greenCircle.SetParent (animationPanel.transform);
		RedCircle.SetParent (animationPanel.transform);
		yellowCircle.SetParent (animationPanel.transform);
		greenCircle.transform.position = greenPos.position;
		RedCircle.transform.position = redPos.position;
		yellowCircle.transform.position = yelloPos.position;
	}

	/// <summary>
	/// Each call hides every circle's child at index 1, advances count and starts the next move,
	/// whose completion calls Drop again.
	/// </summary>
	void Drop ()
	{

		if (!canPlay) {
			return;
		}
		if (count == 0 && !hasReset) {
		} else if (count == 0 && hasReset ) {
			greenCircle.transform.position = greenPos.position;
			RedCircle.transform.position = redPos.position;
			yellowCircle.transform.position = yelloPos.position;
			greenCircle.GetComponent<Image> ().color = green;
			RedCircle.GetComponent<Image> ().color = red;
			yellowCircle.GetComponent<Image> ().color = yellow;



		} else {
			// Runs only when count is not 0, so the first move of a run sees the cells unshifted.
			swapJailCells ();
		}
		RedCircle.transform.GetChild (1).gameObject.SetActive (false);
		greenCircle.transform.GetChild (1).gameObject.SetActive (false);
		yellowCircle.transform.GetChild (1).gameObject.SetActive (false);


		count++;
		SetColour (count);
		// SetColour has already run with 4, which matches neither of its cases; the wrap then
		// restores the circles and starts red again.
		if (count > 3) {
			count = 1;
			greenCircle.transform.position = greenPos.position;
			RedCircle.transform.position = redPos.position;
			yellowCircle.transform.position = yelloPos.position;
			greenCircle.GetComponent<Image> ().color = green;
			RedCircle.GetComponent<Image> ().color = red;
			yellowCircle.GetComponent<Image> ().color = yellow;
			greenCircle.SetParent (animationPanel.transform);
			RedCircle.SetParent (animationPanel.transform);
			yellowCircle.SetParent (animationPanel.transform);
		}
		switch (count) {
		case 1:
			LeanTween.move (RedCircle, RedCell.anchoredPosition, TweenTime).setEase (tweenType).setOnComplete (Drop);
			RedCircle.transform.GetChild (1).gameObject.SetActive (true);
			break;
		case 2:
			LeanTween.move (greenCircle, greenCell.anchoredPosition, TweenTime).setEase (tweenType).setOnComplete (Drop);
			greenCircle.transform.GetChild (1).gameObject.SetActive (true);
			break;
		case 3:
			LeanTween.move (yellowCircle, yellowCell.anchoredPosition, TweenTime).setEase (tweenType).setOnComplete (Drop);
			yellowCircle.transform.GetChild (1).gameObject.SetActive (true);
			break;
		
		}
	}

	/// <summary>
	/// Transform.SetParent with one argument keeps the world position, so the circle stays where it
	/// landed and then follows its cell on later swaps. For example, SetColour(2) dims red just
	/// after red arrives, and SetColour(3) dims green. Yellow is never dimmed here.
	/// </summary>
	public void SetColour(int num){
		if (num == 3) {
			greenCircle.GetComponent<Image> ().color = unactiveColours [0];
			greenCircle.SetParent (greenCell.transform);
		}

		if (num == 2) {
			RedCircle.GetComponent <Image> ().color = unactiveColours [1];
			RedCircle.SetParent (RedCell.transform);
		}

	}

}
