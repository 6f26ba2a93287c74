/*
 * Loops a demo in which six UI circles move one at a time onto DropCell. playMeTween zeroes count,
 * sets canPlay and schedules the first Drop after delay. Each Drop starts a LeanTween move whose
 * completion calls Drop again, so the chain keeps itself going until canPlay is cleared. count
 * picks which circle moves, from 1 to 6, and wraps back to 1. The first Drop of the first run
 * records the circles' start positions, and reset and setOrignalPosition later restore those
 * positions together with colours and active state.
 */
using UnityEngine;
using UnityEngine.UI;

public class CouplingTutorial : MonoBehaviour
{
	public LeanTweenType tweenType = LeanTweenType.easeSpring;
	public LeanTweenType handTweenType = LeanTweenType.linear;
	public RectTransform yellowCircle;
	public RectTransform yellowCircle1;
	public RectTransform RedCircle;
	public RectTransform RedCircle1;
	public RectTransform greenCircle;
	public RectTransform greenCircle1;


	public RectTransform DropCell;
	public float TweenTime = 1;
	public float handTweenTime = 0.5f;
	public Color green;
	public Color yellow;
	public Color blue;
	public Color red;
	public float delay = 2f;
	public float TapHandOffsetTime = 0.4f;


	/// <summary>
	/// Step index: 0 means no circle has moved in the current run, and 1 to 6 name the circle that
	/// is moving.
	/// </summary>
	int count;

	/// <summary>
	/// World positions recorded by the first Drop; they hold zero vectors until hasReset becomes
	/// true.
	/// </summary>
	Vector3 greenPos;
	Vector3 redPos;
	Vector3 yelloPos;

	Vector3 greenPos1;
	Vector3 redPos1;
	Vector3 yelloPos1;


	public GameObject heart;




	/// <summary>
	/// canPlay is cleared by stopMyTween so that a late Drop returns at once; hasReset becomes true
	/// once the start positions have been recorded.
	/// </summary>
	bool canPlay;
	bool hasReset;

	void Start ()
	{
		
	}

	void OnEnable ()
	{
		Debug.Log ("Has Reset" + hasReset);

		// Restores only after the positions exist, so enabling before any run does not snap every
		// circle to the zero position.
		if (hasReset) {
			setOrignalPosition ();
			setOffHand ();
		}
	}

	/// <summary>
	/// Sets up a fresh chain; the first circle moves after delay seconds.
	/// </summary>
	void playMeTween ()
	{
		

		count = 0;
		canPlay = true;

		Invoke ("Drop", delay);
	}

	/// <summary>
	/// Cancels the pending first Drop and the running moves, so none of them can move a circle
	/// after the restore or start a second chain on a quick restart.
	/// </summary>
	void stopMyTween ()
	{
		canPlay = false;
		CancelInvoke ("Drop");
		LeanTween.cancel (RedCircle.gameObject);
		LeanTween.cancel (RedCircle1.gameObject);
		LeanTween.cancel (yellowCircle.gameObject);
		LeanTween.cancel (yellowCircle1.gameObject);
		LeanTween.cancel (greenCircle.gameObject);
		LeanTween.cancel (greenCircle1.gameObject);
		setOrignalPosition ();
	}

	void setOrignalPosition ()
	{
		greenCircle.transform.position = greenPos;
		RedCircle.transform.position = redPos;
		yellowCircle.transform.position = yelloPos;

		greenCircle1.transform.position = greenPos1;
		RedCircle1.transform.position = redPos1;
		yellowCircle1.transform.position = yelloPos1;
		greenCircle.GetComponent<Image> ().color = green;
		RedCircle.GetComponent<Image> ().color = red;
		yellowCircle.GetComponent<Image> ().color = yellow;

		greenCircle1.GetComponent<Image> ().color = green;
		RedCircle1.GetComponent<Image> ().color = red;
		yellowCircle1.GetComponent<Image> ().color = yellow;

		RedCircle.gameObject.SetActive (true);
		RedCircle1.gameObject.SetActive (true);
		yellowCircle.gameObject.SetActive (true);
		yellowCircle1.gameObject.SetActive (true);
	}

	/// <summary>
	/// Runs both from the first Invoke and from every move's completion, and advances the demo by
	/// one circle each call.
	/// </summary>
	void Drop ()
	{

		if (!canPlay) {
			return;
		}
		// The first Drop ever records where the circles were placed; later runs start from count 0
		// with hasReset true and restore instead.
		if (count == 0 && !hasReset) {
			hasReset = true;
			
			greenPos = greenCircle.transform.position;
			redPos = RedCircle.transform.position;
			yelloPos = yellowCircle.transform.position;

			greenPos1 = greenCircle1.transform.position;
			redPos1 = RedCircle1.transform.position;
			yelloPos1 = yellowCircle1.transform.position;
		} else if (count == 0 && hasReset ) {
			reset ();



		}

		// Hides the child at index 0 on all six circles, so only the circle chosen below shows it.
		setOffHand ();
		count++;
	
		SetColour (count);
		// Wraps after the sixth move; for example, when greenCircle1 finishes, count becomes 7, is
		// set to 1, and after the restore RedCircle moves again.
		if (count > 6) {
			count = 1;
			reset ();
		}
		// Steps 1 to 6 move RedCircle, RedCircle1, yellowCircle, yellowCircle1, greenCircle and
		// greenCircle1 in that order; on every even step heart is also shown.
		switch (count) {
		case 1:
			LeanTween.move (RedCircle, DropCell.anchoredPosition, TweenTime).setEase (tweenType).setOnComplete (Drop);
			RedCircle.transform.GetChild (0).gameObject.SetActive (true);
			break;
		case 2:
			heart.SetActive (true);
			LeanTween.move (RedCircle1, DropCell.anchoredPosition, TweenTime).setEase (tweenType).setOnComplete (Drop);
			RedCircle1.transform.GetChild (0).gameObject.SetActive (true);
			break;
		case 3:
			LeanTween.move (yellowCircle, DropCell.anchoredPosition, TweenTime).setEase (tweenType).setOnComplete (Drop);
			yellowCircle.transform.GetChild (0).gameObject.SetActive (true);
			break;
		case 4:
			heart.SetActive (true);
			LeanTween.move (yellowCircle1, DropCell.anchoredPosition, TweenTime).setEase (tweenType).setOnComplete (Drop);
			yellowCircle1.transform.GetChild (0).gameObject.SetActive (true);
			break;
		case 5:
			LeanTween.move (greenCircle, DropCell.anchoredPosition, TweenTime).setEase (tweenType).setOnComplete (Drop);
			greenCircle.transform.GetChild (0).gameObject.SetActive (true);
			break;
		case 6:
			heart.SetActive (true);
			LeanTween.move (greenCircle1, DropCell.anchoredPosition, TweenTime).setEase (tweenType).setOnComplete (Drop);
			greenCircle1.transform.GetChild (0).gameObject.SetActive (true);
			break;
		}
	}

	/// <summary>
	/// Does the same restore as setOrignalPosition and also sets hasReset.
	/// </summary>
	void reset ()
	{
		hasReset = true;
		greenCircle.transform.position = greenPos;
		RedCircle.transform.position = redPos;
		yellowCircle.transform.position = yelloPos;

		greenCircle.GetComponent<Image> ().color = green;
		RedCircle.GetComponent<Image> ().color = red;
		yellowCircle.GetComponent<Image> ().color = yellow;

		greenCircle1.transform.position = greenPos1;
		RedCircle1.transform.position = redPos1;
		yellowCircle1.transform.position = yelloPos1;

		greenCircle1.GetComponent<Image> ().color = this.green;
		RedCircle1.GetComponent<Image> ().color = this.red;
		yellowCircle1.GetComponent<Image> ().color = this.yellow;

		RedCircle.gameObject.SetActive (true);
		RedCircle1.gameObject.SetActive (true);
		yellowCircle.gameObject.SetActive (true);
		yellowCircle1.gameObject.SetActive (true);
	}

	/// <summary>
	/// Hides the child at index 0 on each circle; it needs at least one child on all six.
	/// </summary>
	void setOffHand ()
	{
		


		RedCircle.transform.GetChild (0).gameObject.SetActive (false);
		greenCircle.transform.GetChild (0).gameObject.SetActive (false);
		yellowCircle.transform.GetChild (0).gameObject.SetActive (false);

		RedCircle1.transform.GetChild (0).gameObject.SetActive (false);
		greenCircle1.transform.GetChild (0).gameObject.SetActive (false);
		yellowCircle1.transform.GetChild (0).gameObject.SetActive (false);


	}

	/// <summary>
	/// Changes nothing.
	/// </summary>
	public void SetColour(int num){
	}

}
