/*
 * Bounces a slider between two target rects with chained LeanTween moves, each leg's completion
 * starting the opposite leg and using sliderSpeed as its duration. 2D trigger callbacks set
 * hittingSpot while the slider overlaps an object named "PowerBarHit", which PowerTapManager reads
 * on each tap, and tint GreenBox. In tutorial mode a separate hit object tints it and prompts the
 * tutorial. Stop cancels tweens on this GameObject and restores the starting speed.
 */
using UnityEngine;
using UnityEngine.UI;

public class SliderMovement : MonoBehaviour
{
	public LeanTweenType tweenType = LeanTweenType.linear;
	public RectTransform sliderPos;
	public GameObject powerBarBg;
	public float sliderSpeed = 2f;
	public bool hittingSpot = false;
	public Image GreenBox;
	public AudioSource onReverse;

	public bool goingUp = false;
	public bool isMoving = false;
	/// <summary>
	/// Captured once in Start; Reset restores sliderSpeed to this, discarding per-tap changes and
	/// values set later.
	/// </summary>
	float savedSpeed;
	Vector2 savedPos;

	public Color greenColor;
	public Color goldColor;
	public Color bgColor;

	public PowerTapManager game;
	public RectTransform sliderUpTarget;
	public RectTransform sliderDownTarget;
	Vector3 startPos;

	public bool isTutorial = false;
	public PowerTapTutorial tutorial;
	void Start()
	{
		savedSpeed = sliderSpeed;
		savedPos = transform.position;
	}

	//// tween to top
	public void StartNow()
	{
		goingUp = true;
		tweenUp();
	}

	public void StartNowTutorial()
	{
		goingUp = false;
		tweenDown();
	}

	void tweenUp()
	{
		// In tutorial mode goingUp stays as the trigger callbacks left it.
		if (!isTutorial)
			goingUp = true;

		// sliderSpeed is read at the start of every leg, so changes take effect on the next leg;
		// each leg first waits 0.05 s.
		LeanTween.moveLocalY(sliderPos.gameObject, sliderUpTarget.localPosition.y, sliderSpeed)
			.setOnComplete(tweenDown)
			.setEase(tweenType)
			.setDelay(0.05f);
	}

	void tweenDown()
	{
		goingUp = false;
		LeanTween.moveLocalY(sliderPos.gameObject, sliderDownTarget.anchoredPosition.y, sliderSpeed)
		.setOnComplete(tweenUp)
		.setEase(tweenType)
		.setDelay(0.05f);
	}
	void Update()
	{
	}
	void setColor()
	{
		GreenBox.color = Color.gray;
	}
	void OnTriggerExit2D(Collider2D other)
	{
		if (other.gameObject.name == "PowerBarHit") { // as long as its hittin the collider its all fine
			Debug.Log("EXIT PowerBarhit");
			hittingSpot = false;
			if (!isTutorial)
				GreenBox.color = goldColor;
		}
		if (other.gameObject.name == "PowerBarHitTutorial" && isTutorial) {
			GreenBox.color = goldColor;
		}
	}
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.name == "PowerBarHit") {
			Debug.Log("HIT PowerBarhit");
			hittingSpot = true;
			if (!isTutorial)
				GreenBox.color = Color.gray;
		}
		if (other.gameObject.name == "PowerBarHitTutorial" && isTutorial) {
			GreenBox.color = Color.gray;
			tutorial.onShowFingerTap();
		}
		// Limit tags flip goingUp and play the reverse sound, high pitch at the top and low at the
		// bottom.
		if (other.tag == "TopLimit") {
			onReverse.pitch = 1.5f;
			onReverse.Play();
			Debug.Log("HIT Top LIMIT");
			goingUp = false;
		}
		if (other.tag == "BottomLimit") {
			onReverse.pitch = 0.5f;
			onReverse.Play();
			Debug.Log("HIT Bot LIMIT");
			goingUp = true;
		}
	}

	public void Stop()
	{
		isMoving = false;
		Reset();
	}
	void Reinitialize()
	{
		sliderPos.anchoredPosition = new Vector2(0f, -189f);
		GreenBox.color = goldColor;
		isMoving = false;
	}

	public void Reset()
	{
		sliderSpeed = savedSpeed;
		LeanTween.cancel(gameObject);
	}

	public void PopImageUp()
	{
		// Squashes to 0.9 by 0.6, then PopImageDown settles at 0.6 by 0.3; once the round ends,
		// Reset runs instead.
		if (game.running) {
			LeanTween.scale(this.gameObject.GetComponent<RectTransform>(), new Vector3(0.9f, 0.6f, 0), 0.05f).setOnComplete(PopImageDown);
			LeanTween.scale(GreenBox.GetComponent<RectTransform>(), new Vector3(0.9f, 0.9f, 1f), 0.05f);
		} else {
			Reset();
		}
	}

	void PopImageDown()
	{
		if (game.running) {
			LeanTween.scale(this.gameObject.GetComponent<RectTransform>(), new Vector3(0.6f, 0.3f, 0), 0.05f);
			LeanTween.scale(GreenBox.GetComponent<RectTransform>(), new Vector3(1f, 1f, 1f), 0.05f);
		} else {
			Reset();
		}
	}

	public void PopImagesTutorialUp()
	{
		LeanTween.scale(this.gameObject.GetComponent<RectTransform>(), new Vector3(0.9f, 0.6f, 0), 0.05f).setOnComplete(PopImagesTutorialDown);
		LeanTween.scale(GreenBox.GetComponent<RectTransform>(), new Vector3(0.9f, 0.9f, 1f), 0.05f);
	}

	void PopImagesTutorialDown()
	{
		LeanTween.scale(this.gameObject.GetComponent<RectTransform>(), new Vector3(0.6f, 0.3f, 0), 0.05f);
		LeanTween.scale(GreenBox.GetComponent<RectTransform>(), new Vector3(1f, 1f, 1f), 0.05f);
	}

	public void ShadeBG()
	{
		// Flashes the bar background to bgColor over 0.1 s, then FadeBG returns it to white over
		// 0.5 s.
		LeanTween.color(powerBarBg.GetComponent<RectTransform>(), bgColor, 0.1f).setOnComplete(FadeBG);
	}

	void FadeBG()
	{
		LeanTween.color(powerBarBg.GetComponent<RectTransform>(), Color.white, 0.5f);
	}
}
