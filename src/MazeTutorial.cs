/*
 * Loops an Animator-driven demo that shows three lines in turn. setLine1 to setLine3 reveal the
 * lines. setLine3 turns all three green, stops the Animator and, 0.8 seconds later, StartAnimation
 * hides the lines, sets them gold and restarts the Animator, so the cycle repeats.
 */
using UnityEngine;
using UnityEngine.UI;

public class MazeTutorial : MonoBehaviour {

	public GameObject line1;
	public GameObject line2;
	public GameObject line3;
	public Animator anim;
	public Color green;
	public Color gold;
	public float Delay = 1.5f;
	void OnEnable ()
	{
	}

	void playMeTween ()
	{
		resetAll ();
		// Turning the object off and on runs its disable and enable path again before the CanPlay
		// flag is cleared.
		gameObject.SetActive (false);
		gameObject.SetActive (true);
		anim.SetBool ("CanPlay", false);
		Invoke ("StartAnimation", Delay);
	}

	void stopMyTween ()
	{

	}

	void StartAnimation(){
		resetAll ();
		line1.GetComponent<Image> ().color = gold;
		line2.GetComponent<Image> ().color = gold;
		line3.GetComponent<Image> ().color = gold;
		// Needed because setLine3 disables the Animator at the end of each cycle.
		anim.enabled = true;
		anim.SetBool ("CanPlay", true);

	}

	public void resetAll(){
		line1.SetActive (false);
		line2.SetActive (false);
		line3.SetActive (false);

	}

	public void setLine1(){
		line1.SetActive (true);
	}
	public void setLine2(){
		line2.SetActive (true);
	}
	public void setLine3(){
		line3.SetActive (true);
		line1.GetComponent<Image> ().color = green;
		line2.GetComponent<Image> ().color = green;
		line3.GetComponent<Image> ().color = green;
		anim.enabled =false;
		Invoke ("StartAnimation", 0.8f);
	}
		void Update () {
		
	}
}
