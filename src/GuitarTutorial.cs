/*
 * Loops a demo that slides three cords one at a time to their end markers. playMeTween puts the
 * cords at the local origin, hides each cord's child at index 4 and schedules Drop. Each Drop
 * resets the children on every cord, advances count from 1 to 3 and starts a move whose completion
 * calls Drop again. Each step also tints the previous cord green. reset cancels the cord tweens
 * and restores the positions and normal colour, and stopMyTween clears canPlay before calling it.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuitarTutorial : MonoBehaviour
{
	public LeanTweenType tweenType = LeanTweenType.easeSpring;
	public LeanTweenType handTweenType = LeanTweenType.linear;
	public RectTransform cord1;
	public RectTransform cord2;
	public RectTransform cord3;

	public RectTransform cord1End;
	public RectTransform cord2End;
	public RectTransform cord3End;
	public GameObject hand;
	public float TweenTime = 1;
	public float handTweenTime = 0.5f;
	public Color green;
	public Color normal;
	public float delay = 2f;
	public float TapHandOffsetTime = 0.4f;


	int count;
	Vector3 pos1;
	Vector3 pos2;
	Vector3 pos3;
	Vector3 pos4;
	Vector3 pos5;
	/// <summary>
	/// Local origin that every cord returns to before a run and on each wrap.
	/// </summary>
	Vector3 positionForCords = new Vector3 (0,0,0);



	bool canPlay;
	bool hasReset;

	void Start ()
	{
		
	}

	void OnDisable ()
	{
	}

	void playMeTween ()
	{
		count = 0;
		cord1.transform.localPosition = positionForCords;
		cord2.transform.localPosition = positionForCords;
		cord3.transform.localPosition = positionForCords;
		cord1.transform.GetChild (4).gameObject.SetActive (false);
		cord2.transform.GetChild (4).gameObject.SetActive (false);
		cord3.transform.GetChild (4).gameObject.SetActive (false);

		canPlay = true;
	

		Invoke ("Drop", delay);
	}

	void stopMyTween ()
	{
		canPlay = false;
		reset ();
	}

	/// <summary>
	/// Needs at least five children on each cord, because indices 2 and 4 are switched.
	/// </summary>
	void Drop ()
	{

		if (!canPlay) {
			return;
		}
		// Only the first Drop ever, before anything has reset, runs this branch, and its reset
		// sets hasReset so that it never runs again.
		if (count == 0 && !hasReset) {
			pos1 = cord1.transform.localPosition;
			pos2 = cord2.transform.localPosition;
			pos3 = cord3.transform.localPosition;
			reset ();
		} else if (count == 0 && hasReset) {

		}
		// The child at index 2 shows and the child at index 4 hides on every cord; the case below
		// swaps the two on the cord that moves.
		cord1.transform.GetChild (2).gameObject.SetActive (true);
		cord2.transform.GetChild (2).gameObject.SetActive (true);
		cord3.transform.GetChild (2).gameObject.SetActive (true);
		cord1.transform.GetChild (4).gameObject.SetActive (false);
		cord2.transform.GetChild (4).gameObject.SetActive (false);
		cord3.transform.GetChild (4).gameObject.SetActive (false);
		count++;

		// After cord3 finishes, count 4 becomes 1; reset puts all cords back to origin and normal
		// colour, and cord1 slides again.
		if (count > 3) {
			count = 1;
			reset ();
		}
		switch (count) {
		case 1:
			LeanTween.move (cord1, cord1End.anchoredPosition, TweenTime).setEase (tweenType).setOnComplete (Drop);
			cord1.transform.GetChild (2).gameObject.SetActive (false);
			cord1.transform.GetChild (4).gameObject.SetActive (true);
			break;
		case 2:
			// Step 2 tints cord1 and step 3 tints cord2, because each tints the cord that just
			// arrived.
			cord1.GetComponent<Image>().color = green;
			LeanTween.move (cord2, cord2End.anchoredPosition, TweenTime).setEase (tweenType).setOnComplete (Drop);
			cord2.transform.GetChild (2).gameObject.SetActive (false);
			cord2.transform.GetChild (4).gameObject.SetActive (true);
			break;
		case 3:
			cord2.GetComponent<Image>().color = green;
			LeanTween.move (cord3, cord3End.anchoredPosition, TweenTime).setEase (tweenType).setOnComplete (Drop);
			cord3.transform.GetChild (2).gameObject.SetActive (false);
			cord3.transform.GetChild (4).gameObject.SetActive (true);
			break;
		}
	}

	/// <summary>
	/// Cancelling first stops any running move, which would otherwise keep changing the cord after
	/// it has been snapped back to origin.
	/// </summary>
	void reset ()
	{
		hasReset = true;
		LeanTween.cancel (cord1.gameObject);
		LeanTween.cancel (cord2.gameObject);
		LeanTween.cancel (cord3.gameObject);
		cord1.transform.localPosition = positionForCords;
		cord2.transform.localPosition = positionForCords;
		cord3.transform.localPosition = positionForCords;

		cord1.GetComponent<Image> ().color = normal;
		cord2.GetComponent<Image> ().color = normal;
		cord3.GetComponent<Image> ().color = normal;

	}
}
