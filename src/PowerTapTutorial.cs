/*
 * Drives a power-tap slider demo: playMeTween resets and starts the SliderMovement. A call to
 * onShowFingerTap waits TapHandOffsetTime, pops the hand, then PopImages shades the slider
 * background and restores the hand's scale.
 */
using UnityEngine;

public class PowerTapTutorial : MonoBehaviour {

	public RectTransform hand;
	public Vector3 handTarget;
	public SliderMovement slider;

	Vector3 starPos;
	bool hasReset=false;

	public LeanTweenType tweenType = LeanTweenType.easeSpring;
	public LeanTweenType handTweenType = LeanTweenType.linear;
	public float handTweenTime = 0.5f;

	public float TapHandOffsetTime = 0.4f;

	void OnEnable ()
	{
		// hasReset is set by the first playMeTween, so this cleanup runs only after one play. It
		// cancels the slider's tweens and drops the slider to sliderDownTarget's height while
		// keeping its x.
		if (hasReset) {
			LeanTween.cancel (slider.gameObject);
			slider.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (slider.GetComponent<RectTransform> ().anchoredPosition.x, slider.sliderDownTarget.anchoredPosition.y);
			hand.localScale = new Vector3 (1f, 1f, 1f);
		}
	}
	void stopMyTween()
	{
		hand.localScale = new Vector3 (1f, 1f, 1f);
		slider.Reset ();
	}

	void playMeTween()
	{
		if (!this.gameObject.activeSelf)
			return;

		if (!hasReset) {
			hasReset = true;
			starPos = slider.transform.localPosition;
		}

		slider.Reset ();
		slider.StartNow ();


	}

	public void onShowFingerTap()
	{
		if (!this.gameObject.activeSelf)
			return;

		// With the default 0.4 s offset, the hand pops 0.4 s after this call.
		Invoke ("delayedTween", TapHandOffsetTime);
	}

	void delayedTween()
	{
		LeanTween.scale (hand, handTarget, handTweenTime).setEase (handTweenType).setOnComplete (PopImages);

	}

	/// <summary>
	/// Not referenced; PopImages does the scale reset after a tap.
	/// </summary>
	void onHandComplete ()
	{
		hand.localScale = new Vector3 (1f, 1f, 1f);

	}
	void PopImages()
	{
		slider.ShadeBG ();
		hand.localScale = new Vector3 (1f, 1f, 1f);
	}
}
