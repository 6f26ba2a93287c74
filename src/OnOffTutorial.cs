/*
 * Runs a looping hand demo for a two-button choice. Each round picks REPAIR or DAMAGE and shows
 * that word, then slides the hand to the Yes or No button and pops it there. It tints that button
 * briefly, sends the hand home and starts the next round. playMeTween starts the loop with
 * MoveHand, and from then on each tween's completion callback calls the next step. onHandZoomed
 * closes the loop by sending the hand home with MoveHand as its callback. Each callback returns
 * early while the object is inactive, which stops the chain.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnOffTutorial : MonoBehaviour
{
	public enum buttonId
	{
		Yes,
		No,
		blank
	}

	[Header("RunTime Parameters")]
	public buttonId currentId;

	public RectTransform hand;
	public RectTransform dummytarget;
	public Vector3 handTarget;
	public RectTransform yesButton;
	public RectTransform NoButton;

	public LeanTweenType Tweentype = LeanTweenType.linear;
	public LeanTweenType handTweenType = LeanTweenType.linear;
	public float tweenTime = 1f;
	public float delayInRepeat = 2f;

	int count;

	Vector3 orignalPos;
	public Text TextHandler;
	public Color tapGood;
	public Color tapBad;
	public Color normalColor;

	public Color buttonNormal;
	public Color buttonTint;

	private int _yesCounter = 0;
	private int _noCounter = 0;

	private float random;

	void OnEnable ()
	{
		// A near-instant tween puts the hand on the rest spot, and the word starts at zero scale
		// until setInstruction grows it.
		LeanTween.move (hand, dummytarget.localPosition, 0.01f).setEase (Tweentype);

		TextHandler.transform.localScale = new Vector3 (0f,0f, 1f);
		hand.localScale=new Vector3 (1f, 1f, 1f);
	}

	void playMeTween()
	{
		count = 0;
		TextHandler.color = normalColor;
		Invoke ("MoveHand", 0.5f);
	}

	void stopMyTween()
	{
	}


	void MoveHand ()
	{
		if (!this.gameObject.activeSelf)
			return;
		TextHandler.color = normalColor;

		setInstruction ();


		if (currentId == buttonId.Yes) {
			
			// The hand leaves 0.5 s after the word starts its 0.6 s grow, and its arrival triggers
			// onHandReached.
			LeanTween.move (hand, yesButton.localPosition, tweenTime).setEase (Tweentype).setOnComplete (onHandReached).setDelay (0.5f);
		} else if (currentId == buttonId.No) {
			LeanTween.move (hand, NoButton.localPosition, tweenTime).setEase (Tweentype).setOnComplete (onHandReached).setDelay (0.5f);
		}
	}


	void onHandReached()
	{
		if (!this.gameObject.activeSelf)
			return;
		
		LeanTween.scale (hand, handTarget, 0.5f).setEase (handTweenType).setOnComplete (onHandZoomed);
	}

	void onHandZoomed ()
	{
		if (!this.gameObject.activeSelf)
			return;
		hand.localScale = new Vector3 (1f, 1f, 1f);

		TextHandler.color = tapGood;
		count++;
		LeanTween.scale (TextHandler.gameObject, new Vector2 (0, 0), 0.3f);

		// The return trip takes delayInRepeat seconds, and its callback calls MoveHand, which is
		// what makes the demo repeat.
		LeanTween.move (hand, dummytarget.localPosition,delayInRepeat).setEase(Tweentype).setOnComplete (MoveHand);

		if (currentId == buttonId.Yes) {
			
			yesButton.GetComponent<Image> ().color = buttonTint;
		} else if (currentId == buttonId.No) {
			NoButton.GetComponent<Image> ().color = buttonTint;
		}
		// The tint lasts 0.1 s, and resetButtonColor restores both buttons, not only the tinted
		// one.
		Invoke ("resetButtonColor", 0.1f);
	}

	void setInstruction()
	{
		TextHandler.color = normalColor;

		// Float Random.Range includes both ends, so the roll can be anywhere in 0..100. Rolls
		// strictly between 50 and 51 match neither of the first two bands and fall to the last
		// branch.
		random = UnityEngine.Random.Range (0f, 100f);

		// The counters cap runs at two. After REPAIR, REPAIR (_yesCounter 2, _noCounter 0), every
		// band yields DAMAGE next, and the same holds the other way round, because each pick
		// zeroes the opposite counter.
		if (random >= 0 && random <= 50) {
			if (_yesCounter < 2) {
				TextHandler.text = "REPAIR";
				currentId = buttonId.Yes;

				_yesCounter++;
				_noCounter = 0;

			} else if (_yesCounter == 2) {

				//switch
				_yesCounter = 0;
				_noCounter++; 
				TextHandler.text = "DAMAGE";
				currentId = buttonId.No;
			}

		} else if (random >= 51 && random <= 100) {
			
			if (_noCounter < 2) {
				TextHandler.text = "DAMAGE";
				currentId = buttonId.No;

				_noCounter++;
				_yesCounter = 0;

			} else if (_noCounter == 2) {

				//switch

				_noCounter = 0;
				_yesCounter++; 
				TextHandler.text = "REPAIR";
				currentId = buttonId.Yes;
			}
		} else {

			if (_noCounter < 2) {
				TextHandler.text = "DAMAGE";
				currentId = buttonId.No;

				_noCounter++;
				_yesCounter = 0;

			} else if (_yesCounter < 2) {
				TextHandler.text = "REPAIR";
				currentId = buttonId.Yes;

				_yesCounter++;
				_noCounter = 0;


			} else {
				TextHandler.text = "REPAIR";
				currentId = buttonId.Yes;

				_yesCounter++;
				_noCounter = 0;

			}
		}
	
		// The word grows back from the zero scale set in OnEnable or by the previous onHandZoomed.
		LeanTween.scale (TextHandler.gameObject, new Vector2 (1, 1), 0.6f);


	}


	void resetButtonColor()
	{
		yesButton.GetComponent<Image> ().color =  buttonNormal;
		NoButton.GetComponent<Image> ().color = buttonNormal;
	}
}
