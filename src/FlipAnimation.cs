/*
 * Each time the object is enabled, snaps it to resetAngle and, after delay, rotates it to
 * angleToRotate with LeanTween. When the flip ends, onComplete does the follow-up work: it
 * re-enables a tutorial button, optionally flips back and repeats, disables or destroys the
 * object, and sends myEvent to EventReciver.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Events;

public class FlipAnimation : MonoBehaviour {

	
	public bool playOnActive = true;
	public float timeToScale = .5f;
	
	public Vector3 angleToRotate;
	public Vector3 resetAngle;
	
	public LeanTweenType tweenType = LeanTweenType.linear;
	public bool shouldRepeat = false;
	public float delay = 0.5f;
	public bool playOnPause; 
	private Vector3 orignalScale;

	public bool shouldDisable;
	public bool shoulDestroy;
	
	public GameObject EventReciver;
	public string myEvent = "playMeTween";	
	public bool isTutButton;

	// Use this for initialization
	void Start () {
		
	}
	void OnEnable()
	{
		transform.localRotation = Quaternion.Euler(resetAngle);
		StartCoroutine(setTween());
		// A tutorial button cannot be clicked while it flips; onComplete makes it clickable again.
		if (isTutButton)
		{
			if (gameObject.GetComponent<Button>() != null)
			{
				if (gameObject.GetComponent<Button>().interactable)
				{
					gameObject.GetComponent<Button>().interactable = false;
				}
			}
		}
	}
	
	IEnumerator setTween()
	{
	// The delay is awaited through CustomRoutineHandler.WaitForRealSeconds instead of
	// WaitForSeconds.
	yield return StartCoroutine(CustomRoutineHandler.WaitForRealSeconds(delay));
		playTween();
	}
	
	private void playTween()
	{
		LeanTween.rotateLocal(gameObject, angleToRotate,timeToScale).setOnComplete(onComplete).setUseEstimatedTime(playOnPause).setEase(tweenType);
	}
	
	private void onComplete()
	{
		if (isTutButton)
		{
			if (gameObject.GetComponent<Button>() != null)
			{
				if(gameObject.GetComponent<Button>().interactable == false)
				{
					gameObject.GetComponent<Button>().interactable = true;
				}
			}
		}
		if (shouldRepeat)
		{
			// The repeat tween turns back to resetAngle and calls playTween when it ends, so the
			// flip keeps running back to back.
			LeanTween.rotateLocal(gameObject, resetAngle,timeToScale).setOnComplete(playTween).setUseEstimatedTime(playOnPause);
		}
		if (shouldDisable)
		{
			gameObject.SetActive(false);
		}
		if (shoulDestroy)
		{
			Destroy(gameObject);
		}
		
		if (EventReciver != null)
		{
			
			EventReciver.SendMessage(myEvent , SendMessageOptions.DontRequireReceiver);
		// When the difficulty is mutated, this also plays the mutation sound. It needs an active
		// object named "MG_Hover" with a DisableMGHover component.
		if (Game.instance._difficultyManager.isMutated)
        {
		Game.instance.GetComponent<AudioResources>().PlayMutation();
		GameObject.Find("MG_Hover").GetComponent<DisableMGHover>().enableMutationObjects();
         }
		}	
		
	}
}
