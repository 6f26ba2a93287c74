/*
 * Loops a connect-the-circles demo in which the hand travels to red, yellow, blue, then green. At
 * each arrival, the line colours, that circle's first child and a score object are switched on.
 * Drop is both the step function and every move's completion callback, with count (1..4) choosing
 * the next target. canPlay lets stopMyTween break the chain. playMeTween clears the marks and
 * calls the first Drop after delay seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class PluginTutorial : MonoBehaviour {

	int count;
	bool canPlay;
	public RectTransform yellowCircle;
	public RectTransform RedCircle;
	public RectTransform greenCircle;
	public RectTransform blueCircle;
	public RectTransform hand;
	public RectTransform DummyHand;
	Vector3 handPos;
	public LineMaker lineMaker;

	public GameObject[] score;

	public LeanTweenType tweenType = LeanTweenType.easeSpring;
	public LeanTweenType handTweenType = LeanTweenType.linear;
	public float TweenTime =1f;
	public float handTweenTime = 0.5f;
	public float delay = 2f;
	public float TapHandOffsetTime = 0.4f;

	void OnEnable ()
	{
		hand.transform.position = DummyHand.position;
		greenCircle.transform.GetChild (0).gameObject.SetActive (false);
		RedCircle.transform.GetChild (0).gameObject.SetActive (false);
		yellowCircle.transform.GetChild (0).gameObject.SetActive (false);
		blueCircle.transform.GetChild (0).gameObject.SetActive (false);
	
		// score must hold at least four entries, since Drop indexes 0 to 3.
		for (int i = 0; i < score.Length; i++) {
			score [i].SetActive (false);

		}

	}

	void playMeTween()
	{
		count = 0;
		canPlay = true;

		hand.transform.position = DummyHand.position;
		Invoke ("Drop", delay);
		greenCircle.transform.GetChild (0).gameObject.SetActive (false);
		RedCircle.transform.GetChild (0).gameObject.SetActive (false);
		yellowCircle.transform.GetChild (0).gameObject.SetActive (false);
		blueCircle.transform.GetChild (0).gameObject.SetActive (false);

		for (int i = 0; i < score.Length; i++) {
			score [i].SetActive (false);
		}
	}

	void stopMyTween()
	{
		canPlay = false;
		// The pending first Drop and the hand's move are cancelled, so a restart runs one chain.
		CancelInvoke ("Drop");
		LeanTween.cancel (hand.gameObject);
		lineMaker.canDraw = false;
		lineMaker.removeLines ();
		hand.transform.position = DummyHand.position;
	}

	void Drop ()
	{
		// Stops completion callbacks that are still pending after stopMyTween.
		if (!canPlay)
			return;
		count++;
		// The fifth call means the hand has reached green, so count wraps to 1, the marks and
		// lines are cleared and the hand goes back to DummyHand. Case 1 then starts a new lap from
		// there. Green's child and score[3] are switched on and off again within this same call.
		if (count > 4) {
			count=1;
			greenCircle.transform.GetChild (0).gameObject.SetActive (true);
			score [3].SetActive (true);
			lineMaker.removeLines ();
			hand.transform.position = DummyHand.position;
			greenCircle.transform.GetChild (0).gameObject.SetActive (false);
			RedCircle.transform.GetChild (0).gameObject.SetActive (false);
			yellowCircle.transform.GetChild (0).gameObject.SetActive (false);
			blueCircle.transform.GetChild (0).gameObject.SetActive (false);

			for (int i = 0; i < score.Length; i++) {
				score [i].SetActive (false);
			}
		}

		switch (count) {
		case 1:
			LeanTween.move (hand, RedCircle.anchoredPosition, TweenTime).setEase (tweenType).setOnComplete (Drop);
			break;
		case 2:
			// canDraw turns on only at the first arrival (red), not during the trip from
			// DummyHand.
			lineMaker.canDraw = true;
			lineMaker.lineRenderer.SetColors (RedCircle.GetComponent<Image> ().color, RedCircle.GetComponent<Image> ().color);

			LeanTween.move (hand, yellowCircle.anchoredPosition, TweenTime).setEase (tweenType).setOnComplete (Drop);
			RedCircle.transform.GetChild (0).gameObject.SetActive (true);
			score [0].SetActive (true);
			break;
		case 3:
			// Colours run from the previous circle to the one just reached, e.g. red to yellow
			// here, on arriving at yellow.
			lineMaker.lineRenderer.SetColors (RedCircle.GetComponent<Image> ().color, yellowCircle.GetComponent<Image> ().color);

			LeanTween.move (hand, blueCircle.anchoredPosition, TweenTime).setEase (tweenType).setOnComplete (Drop);
			yellowCircle.transform.GetChild (0).gameObject.SetActive (true);
			score [1].SetActive (true);
			break;
		case 4:
			lineMaker.lineRenderer.SetColors (yellowCircle.GetComponent<Image> ().color, blueCircle.GetComponent<Image> ().color);

			LeanTween.move (hand, greenCircle.anchoredPosition, TweenTime).setEase (tweenType).setOnComplete (Drop);
			blueCircle.transform.GetChild (0).gameObject.SetActive (true);
			score [2].SetActive (true);
			break;

		}

	}
}
