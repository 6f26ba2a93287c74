/*
 * Animates an Image's fill toward a target value. setBarsAnimation sets the fill to zero and,
 * after delay seconds, enables filling. Update then lerps toward the target each frame until the
 * fill reaches it. Setting play starts filling at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreBarFiller : MonoBehaviour {

	Image bar;
	public float delay = 0.6f;
 	public float SpeedForScoreBar ;
	float scoreBarFillAmout;
	bool   canFillScoreBar;


	public bool play;


	// Use this for initialization

	void Awake(){
		bar = GetComponent<Image> ();
	}

	public void setBarsAnimation(float value){
		scoreBarFillAmout = value;
		if (bar == null) {
			bar = GetComponent<Image> ();
		}
		bar.fillAmount = 0;
		Invoke ("startAnimation", delay);
	}

	void startAnimation(){
		canFillScoreBar = true;
	}

	//------------ Update values
	public void UpdateScoreBar () {
		// This moves a fixed fraction of the remaining gap each frame. Example: with speed 0.1 and
		// target 1, the fill goes 0.1, then 0.19, then 0.271.
		bar.fillAmount = Mathf.Lerp (bar.fillAmount, scoreBarFillAmout, SpeedForScoreBar);
	}



	void Update(){
		if (play) {
			play = false;
			canFillScoreBar = true;
		}
		if (canFillScoreBar && bar.fillAmount <scoreBarFillAmout) {
			UpdateScoreBar ();
		} else if (bar.fillAmount >= scoreBarFillAmout) {
			canFillScoreBar = false;
		}
	}


}
