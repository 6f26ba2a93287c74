/*
 * Loops a demo in which a hand taps three number targets in turn. MoveHand moves the hand to the
 * current target. When the move completes, onHandReached scales the hand to handTarget, and
 * onHandZoomed then calls that target's TutorialOnClicked, restores the scale and schedules the
 * next MoveHand. After the third tap the hand returns to dummytarget and the loop waits
 * delayInRepeat. Every step returns early once the object is inactive in the hierarchy, which ends
 * the chain.
 */
using UnityEngine;
using UnityEngine.UI;

public class NumberTutorial : MonoBehaviour {

	public LeanTweenType Tweentype = LeanTweenType.linear;
	public LeanTweenType handTweenType = LeanTweenType.linear;
	public RectTransform hand;
	public RectTransform dummytarget;
	public Vector3 handTarget;
	public float tweenTime = 1;
	/// <summary>
	/// Indices 0 to 2 are used, so at least three entries are needed, each with a ClickableNumber
	/// component.
	/// </summary>
	public RectTransform [] target;

	public float delayInRepeat  = 2f;
	int count;
	Vector3 orignalPos;
	bool justFinished;

	void OnEnable ()
	{
		// A 0.01-second move places the hand on dummytarget almost at once.
		LeanTween.move (hand, dummytarget.localPosition, 0.01f).setEase(Tweentype);
		hand.localScale = new Vector3 (1, 1, 1);
		for (int i = 0; i < 3; i++) {
			target [i].gameObject.SetActive (true);
		}


	}

	void stopMyTween ()
	{
	}

	void playMeTween ()
	{
		count = 0;
		LeanTween.move (hand, dummytarget.localPosition, 0.01f).setEase(Tweentype);
		for (int i = 0; i < 3; i++) {
			target [i].gameObject.SetActive (true);
		}
		Invoke ("MoveHand",1);
	}


	void MoveHand ()
	{
		
		// Set after the third tap, so the next cycle begins with all three targets active again.
		if (justFinished) {
			for (int i = 0; i < 3; i++) {
				target [i].gameObject.SetActive (true);
			}
			justFinished = false;
		}

		// Checks whether the object is active in the scene, so pending Invoke calls stop the chain
		// once it or its panel is switched off.
		if (!gameObject.activeInHierarchy) {
			return;
		}


		 LeanTween.move (hand, target [count].localPosition, tweenTime).setEase (Tweentype).setOnComplete (onHandReached);
	}


	void onHandReached ()
	{
		if (!gameObject.activeInHierarchy) {
			return;
		}
		LeanTween.scale (hand, handTarget, 0.5f).setEase (handTweenType).setOnComplete (onHandZoomed);

	}


	void onHandZoomed ()
	{
		if (!gameObject.activeInHierarchy) {
			return;
		}

		// count still names the target just reached and is advanced only after its click.
		target[count].gameObject.GetComponent<ClickableNumber>().TutorialOnClicked();
		hand.localScale = new Vector3 (1, 1, 1);
		count++;
		// For example, after the tap on target 2, count becomes 3, so it is set back to 0, the
		// hand returns over 0.3 seconds and MoveHand runs after delayInRepeat, which defaults to 2
		// seconds.
		if (count < 3) {
			Invoke ("MoveHand", 1f);
		} else {
			count = 0;
			 LeanTween.move (hand, dummytarget.localPosition, 0.3f).setEase (Tweentype);
			Invoke ("MoveHand", delayInRepeat);
			justFinished = true;
		}
	}
}
