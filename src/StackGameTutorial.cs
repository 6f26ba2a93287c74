/*
 * Loops a stacking demo. Three StackPadTutorial copies are spawned under StackParent 0.3 s apart.
 * The hand taps the Red, Green or Yellow button named by currentId, then currentTweenObject is
 * flicked sideways and destroyed while the tapped button is tinted for 0.1 s. Each pad is given
 * this component, and setIdentity is called on it. After three taps, the hand returns home and
 * three new pads spawn if StackParent has at most one child left. destroyall removes every object
 * tagged StackPadTutorial before a new run and on stop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class StackGameTutorial : MonoBehaviour {

	public enum buttonId
	{
		Red,
		Green,
		Yellow,
		blank
	}

	Vector3 orignalPos;
	public Color buttonGreen;
	public Color buttonRed;
	public Color buttonYellow;

	public Color buttonTintGreen;
	public Color buttonTintRed;
	public Color buttonTintYellow;

	[Header("RunTime Parameters")]
	public GameObject currentTweenObject;
	public buttonId currentId;

	public StackPadTutorial _stackPadRefrence;
	public Transform StackParent;

	public RectTransform hand;
	public RectTransform dummytarget;
	public Vector3 handTarget;
	public RectTransform RedButton;
	public RectTransform GreenButton;
	public RectTransform YellowButton;
	private int _yesCounter=0;
	private int _noCounter=0;
	private int currentSpawn=0;
	private int id = -1;
	private int multiply=1;


	public LeanTweenType Tweentype = LeanTweenType.linear;
	public LeanTweenType handTweenType = LeanTweenType.linear;
	public float tweenTime = 1f;
	public float delayInRepeat = 2f;


	int count;
	public buttonId lastID;
	bool nextbutton=true;

	private GameObject _destroyableObject;



	void OnEnable ()
	{
		
		LeanTween.move (hand, dummytarget.localPosition, 0.01f).setEase (Tweentype);
		hand.localScale=new Vector3 (1f, 1f, 1f);

	}

	void playMeTween()
	{
		destroyall ();
		count = 0;
		currentSpawn = 0;

		Invoke ("StartTutorial", 0.2f);

	}

	void StartTutorial()
	{
		// MoveHand is queued before the spawn starts, so the pads get 1 s to appear (the first at
		// once, the rest 0.3 s apart).
		Invoke ("MoveHand", 1f);
		if (this.gameObject.activeSelf) {
			StartCoroutine (spawnObjects (3));
		}
	}

	void stopMyTween()
	{
		destroyall ();
	}

	void MoveHand ()
	{

		if (!this.gameObject.activeSelf)
			return;

		if (currentId == buttonId.Red) {
			LeanTween.move (hand, RedButton.localPosition, tweenTime).setEase (Tweentype).setOnComplete (onHandReached);
			// id codes the button for the tint in onHandZoomed: 1 is green, 2 is red, 3 is yellow.
			id = 2;
		} else if (currentId == buttonId.Green) {
			LeanTween.move (hand, GreenButton.localPosition, tweenTime).setEase (Tweentype).setOnComplete (onHandReached);
			id = 1;
		
		} else if (currentId == buttonId.Yellow) {

			LeanTween.move (hand, YellowButton.localPosition, tweenTime).setEase (Tweentype).setOnComplete (onHandReached);
			id = 3;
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

		count++;

		// The third tap ends a round. The child count still includes the pad being flicked, which
		// is destroyed only when its 0.2 s slide ends, so a count of 1 means that pad is the last
		// one. If more remain, neither branch schedules MoveHand, and the hand stays where it is.
		if (count > 2) {
			count = 0;
			nextbutton = false;
			if (StackParent.transform.childCount <= 1) {
				StartCoroutine (spawnObjects (3));
				LeanTween.move (hand, dummytarget.localPosition,delayInRepeat).setEase(Tweentype).setOnComplete (MoveHand);

			}
		} else {
			nextbutton = true;
		}



		if (currentTweenObject != null) {
			
			// Only the most recently flicked object is kept for destroyonDone.
			_destroyableObject = currentTweenObject;
			LeanTween.moveLocalX (currentTweenObject, currentTweenObject.transform.localPosition.x+200f*multiply, 0.2f)
				.setOnComplete (destroyonDone);
		}

		// multiply flips sign on each tap, so flicks alternate between +200 and -200 in x.
		multiply *= -1;

		if (id == 1) {
			GreenButton.GetComponent<Image>().color = buttonTintGreen;
		} else if(id==2) {
			RedButton.GetComponent<Image>().color = buttonTintRed;
		}else if(id==3) {
			YellowButton.GetComponent<Image>().color = buttonTintYellow;
		}

		Invoke ("resetButtonColor", 0.1f);



		// Within a round, the next tap starts 0.5 s after this pop.
		if (nextbutton) {
			Invoke ("MoveHand", 0.5f);
		}
	}

	IEnumerator spawnObjects(int n)
	{
		for (int i = 0; i < n; i++) {
			
			// Each pad is a copy of the prefab reference, parented without keeping world position.
			StackPadTutorial pad = Instantiate (_stackPadRefrence);
			pad.transform.SetParent (StackParent, false);
			pad.game = this;
			pad.setIdentity ();

			currentSpawn++;
			yield return new WaitForSeconds (0.3f);
		}
	}
	void destroyall()
	{
		GameObject[] gameObjectArray = GameObject.FindGameObjectsWithTag("StackPadTutorial");
		foreach (GameObject spawnObject in gameObjectArray) 
		{
			
			GameObject.Destroy(spawnObject);  
		}
	}

	void destroyonDone ()
	{

		Destroy (_destroyableObject);
	}


	void resetButtonColor()
	{
		GreenButton.GetComponent<Image> ().color =  buttonGreen;
		RedButton.GetComponent<Image> ().color = buttonRed;
		YellowButton.GetComponent<Image> ().color = buttonYellow;
	}
}
