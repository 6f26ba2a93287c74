/*
 * Loops a sonar timing demo in rounds of three taps. DoIteration shrinks the outer ring from
 * outerStartSize to a random small scale, and the hand pops shortly before the shrink ends. Each
 * pop lights the next score ring. After the third pop, playMeTween hides the rings and waits delay
 * seconds before the next round. count is shared across the callbacks and picks the ring.
 */
using UnityEngine;

public class SonarTutorial : MonoBehaviour {

	public RectTransform outerRing;

	public Vector3 outerRingTarget;

	public float innerSize = 0.5f;

	public float outerStartSize=1f;

	public Vector3 handTarget;
	public RectTransform hand;

	public GameObject[] scoreRings;

	public GameObject CBPattern;

	public LeanTweenType tweenType = LeanTweenType.easeSpring;
	public LeanTweenType handTweenType = LeanTweenType.linear;

	public float TweenTime =1f;

	public float handTweenTime = 0.5f;

	public float delay = 2f;

	public float TapHandOffsetTime = 0.4f;

	int count =0;


	void OnEnable ()
	{
		outerRing.localScale = new Vector3(1f, 1f, 1f);

		CBPattern.GetComponent<GeneralAccessibility> ().Reroll ();
		for (int i = 0; i < 3; i++) {
			scoreRings [i].SetActive (false);


		}
	}

	void stopMyTween()
	{
		count = 0;

		outerRing.localScale = new Vector3(1f, 1f, 1f);

		for (int i = 0; i < 3; i++) {
			scoreRings [i].SetActive (false);

		}
	}

	void playMeTween()
	{
		if (!this.gameObject.activeSelf)
			return;
		count = 0;
		outerRing.localScale = new Vector3(outerStartSize, outerStartSize, 1f);

		for (int i = 0; i < 3; i++) {
			scoreRings [i].SetActive (false);


		}
		Invoke ("DoIteration", delay);
	}

	void DoIteration ()
	{
		if (!this.gameObject.activeSelf)
			return;
		outerRing.localScale = new Vector3(outerStartSize, outerStartSize, 1f);
		// Random.Range is given the bounds 0.3 and 0.1, so the ring's end size changes each tap.
		float scale = Random.Range (0.3f, 0.1f);
		outerRingTarget = new Vector3 (scale,scale , 1f);
		LeanTween.scale (outerRing, outerRingTarget, TweenTime).setEase (tweenType);
		// The hand starts TweenTime - TapHandOffsetTime after the shrink begins: with defaults, 1
		// - 0.4 = 0.6 s, which is 0.4 s before the ring settles.
		Invoke ("onCircleComplete", TweenTime -TapHandOffsetTime);
	}

	void onCircleComplete()
	{
		if (!this.gameObject.activeSelf)
			return;
		LeanTween.scale (hand, handTarget, handTweenTime).setEase (handTweenType).setOnComplete (onHandComplete);
	}

	void onHandComplete()
	{
		if (!this.gameObject.activeSelf)
			return;

		// scoreRings needs at least three entries, and count % 3 stays within 0..2.
		scoreRings [count % 3].SetActive (true);
		hand.localScale = new Vector3 (outerStartSize, outerStartSize, 1f);
		count++;
		// The first two pops start the next shrink at once; the third goes through playMeTween and
		// its delay.
		if (count < 3) {
			
			DoIteration ();
		} else {
			
			playMeTween ();
		}
	}
}
