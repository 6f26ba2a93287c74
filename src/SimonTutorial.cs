/*
 * Loops a Simon demo. After delay seconds, DemoSequence plays the first three pads in turn and
 * swaps the Listen text for Repeat. It then walks the hand to the same three pads, pressing each.
 * isStarted keeps playMeTween from stacking a second loop. After the third press, onHandZoomed
 * clears isStarted and calls playMeTween to start over. target needs at least three pads.
 */
using UnityEngine;
using System.Collections;

public class SimonTutorial : MonoBehaviour {


	Vector2 endScale = new Vector2 (1f,1f);


	public GameObject ListenText;
	public GameObject RepeatText;

	public SimonPad[] target;
	public RectTransform hand;
	public RectTransform dummytarget;
	public bool isStarted;

	public Vector3 handTarget;

	public LeanTweenType Tweentype = LeanTweenType.linear;
	public LeanTweenType handTweenType = LeanTweenType.linear;
	public float handTweenTime = 0.5f;

	public float tweenTime = 1f;
	public float delay = 1.5f;

	int count;

	void OnEnable ()
	{
		LeanTween.move (hand, dummytarget.localPosition, 0.01f).setEase (Tweentype);

		for (int i = 0; i < target.Length; i++) {
			target [i].gameObject.GetComponent<RectTransform> ().localScale = endScale;
		}


		ListenText.SetActive (true);
		RepeatText.SetActive (false);
	}

	void playMeTween()
	{
		if (isStarted)
			return;

		isStarted = true;
		for (int i = 0; i < target.Length; i++) {
			target [i].gameObject.GetComponent<RectTransform> ().localScale = endScale;
		}

		ListenText.SetActive (true);
		RepeatText.SetActive (false);
		Invoke ("playTweener", delay);

	}

	void stopMyTween()
	{
		// Stopping by name works here because the coroutine was started by name.
		StopCoroutine ("DemoSequence");
		// The delayed start, the next hand move and the hand's tween are cancelled too.
		CancelInvoke ();
		LeanTween.cancel (hand.gameObject);
		isStarted = false;
	}

	void playTweener ()
	{
		count = 0;
		ListenText.SetActive (true);
		RepeatText.SetActive (false);
		if (this.gameObject.activeSelf) {

			StartCoroutine ("DemoSequence");
		}
	}

	IEnumerator DemoSequence()
	{
		yield return  new WaitForSeconds (1f);
		for (int i = 0; i < 3; i++) {
			// Inactive pads are skipped but still take their 0.5 s slot.
			if (target [i].isActiveAndEnabled) {
				target [i].SendMessage ("Animate");
			}
			yield return new WaitForSeconds (0.5f);
		}

		ListenText.SetActive (false);
		RepeatText.SetActive (true);
		hand.gameObject.SetActive (true);
		MoveHand ();
	}

	void MoveHand ()
	{
		if (!this.gameObject.activeSelf)
			return;
		
		// count picks the pad; it is zeroed in playTweener and advanced once per press in
		// onHandZoomed.
		LeanTween.move (hand, target [count].GetComponent<RectTransform> ().localPosition, tweenTime).setEase (Tweentype).setOnComplete (onHandReached);

	}

	void onHandReached()
	{
		if (!this.gameObject.activeSelf)
			return;
		LeanTween.scale (hand, handTarget, handTweenTime).setEase (handTweenType).setOnComplete (onHandZoomed);
	}

	void onHandZoomed ()
	{
		if (!this.gameObject.activeSelf)
			return;
		target [count].SendMessage ("Animate");
		hand.localScale = new Vector3 (1f, 1f, 1f);
		count++;

		// Presses come 1 s after each pop. The third sends the hand home over 0.3 s and restarts
		// the demo.
		if (count < 3) {
			
			Invoke ("MoveHand", 1f);

		} else {
			LeanTween.move (hand, dummytarget.localPosition, 0.3f).setEase (Tweentype);
			isStarted = false;
			playMeTween ();
		}

	}

	void Update ()
	{

	}
}
