/*
 * Pop-in animation for a panel. On enable the target is shrunk to minScale; after delayToAnimate,
 * PlayTween plays an optional pop-up sound and scales the target to maxScale with the chosen ease.
 * When the tween ends, OnComplete deactivates this object if shouldDisable is set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class PanelsAnimations : MonoBehaviour
{

	public RectTransform targetTransform;
	public GameObject targetObject;

	public float timeToAnimate = 0.5f;
	public float delayToAnimate;

	public LeanTweenType tweenType = LeanTweenType.easeSpring;
	public Vector3 maxScale = new Vector3(1,1,1);
	public Vector3 minScale = new Vector3(0,0,0);
	public AudioClip popUPSound;

	public bool shouldDisable = false;
	public bool shouldResetOnLaunch = true;
	public bool shouldPlayOnPause = false;

	void OnEnable()
	{
		targetTransform.localScale = minScale;
		Invoke("PlayTween", delayToAnimate);

	}

    public void PlayTween()
    {
		if(shouldResetOnLaunch)
			targetTransform.localScale = minScale;

        if(popUPSound != null)
        {
            PlaySound();
        }


        // setUseEstimatedTime(true) makes the tween run on real time, so it still plays while
        // Time.timeScale is 0.
        LeanTween.scale(targetTransform,maxScale, timeToAnimate).setEase(tweenType).setOnComplete(OnComplete).setUseEstimatedTime(shouldPlayOnPause);
            
	}


	public void PlaySound() 
	{
        if (Game.instance.GetComponent<AudioResources>().sfx == false)
            return;
        
		Game.instance.audioContainer.PlaySound(popUPSound);
	}


	void OnComplete()
	{
		if(shouldDisable) gameObject.SetActive(false);
	} 



}
