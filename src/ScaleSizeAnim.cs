/*
 * Scales a UI target up with LeanTween on each enable when playOnstart is set. Once a scale-up
 * ends, it can repeat up and down, disable or destroy the object, or reset its scale. isRunning
 * gates every new scale-up, so stopTween halts a repeating cycle and startTween resumes it. With
 * shouldChangeAPlha, the Image is reset to full alpha on enable and then faded by FixedUpdate.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ScaleSizeAnim : MonoBehaviour
{

	public RectTransform targetTransform;
	public bool isAttachedWithTarget;
	public float timeToScale = 0.5f;
	public Vector3 scaleVectorUp;
	public Vector3 scaleVectorDown;
	public bool shouldRepeat;
	public bool playOnActive= true;
	public bool playOnPause;
	public LeanTweenType tweenType = LeanTweenType.linear;
	Vector3 orignalScale;
	public bool shouldDisable;
	public bool shoulDestroy;
	public bool shouldChangeAPlha;
	public Image sprite;
	Color newColor;
	public bool ResetScaleOnDone;
	public Color gameIntroColor;

    public bool isRunning = true;
    public bool playOnstart = true;

    // Use this for initialization
    void Start()
	{
		
	}

    void OnEnable()
    {

        if (isAttachedWithTarget)
        {
            targetTransform = GetComponent<RectTransform>();
        }
        if (playOnstart)
        {
            playTween();
        }

        if (shouldChangeAPlha)
        {
            newColor = sprite.color;
            newColor.a = 1;
			sprite.color = newColor;
        }
    }

    void playTween()
    {
       
        if (isRunning) { 
			// Only this scale-up registers onComplete; the repeat's scale-down hands control back
			// to playTween.
			LeanTween.scale (targetTransform, scaleVectorUp, timeToScale).setOnComplete (onComplete).setUseEstimatedTime (playOnPause).setEase (tweenType);
		}
    }

    void onComplete()
	{
		if (shouldRepeat && isRunning)
		{
			LeanTween.scale (targetTransform, scaleVectorDown, timeToScale).setOnComplete (playTween).setUseEstimatedTime (playOnPause);
		}
		// Only shouldDisable deactivates the object, so a repeat keeps running on it.
		if (shouldDisable)
		{
			// gameIntroColor is applied before deactivation, so the Image shows that colour when
			// the object is next enabled; with shouldChangeAPlha, OnEnable then forces its alpha
			// to 1.
			sprite.color = gameIntroColor;
			gameObject.SetActive(false);
		}
		if(shoulDestroy)
        {
            Destroy(gameObject);
        }
		// This runs after any SetActive(false) and resets the scale for the next time the object is
		// enabled.
		if (ResetScaleOnDone)
		{
			transform.localScale = scaleVectorDown;

		}
	}

    void FixedUpdate()
    {
        if (shouldChangeAPlha)
        {
            if (sprite.color.a > 0)
            {
                // Each fixed step takes 0.07 off alpha while it is above 0, so starting from 1 the
                // image is transparent after 15 steps; nothing runs while timeScale is 0.
                newColor.a -= (0.07f);
                sprite.color = newColor;
            }
        }

    }

    /// <summary>
    /// Cancels all tweens on the target and snaps it to the down scale.
    /// </summary>
    public void stopTween()
    {
        isRunning = false;
        LeanTween.cancel(targetTransform.gameObject);
		targetTransform.localScale = scaleVectorDown;

	}

    public void startTween()
    {
        isRunning = true;
        playTween();
    }
    IEnumerator alphaRoutine()
    {

        float timeToGo = timeToScale;
        while (timeToGo > 0)
        {
            yield return new WaitForSeconds(0.1f);
            timeToGo -= Time.deltaTime;
            newColor.a -= (0.1f);
            sprite.color = newColor;
        }
    }
}
