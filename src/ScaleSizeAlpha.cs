/*
 * Scales a UI target up with LeanTween after a delay on each enable. It can also fade an Image in
 * or out on each fixed step, and repeat, disable or destroy itself when the scale ends. For a
 * pause panel it sets Time.timeScale to 1 on enable and to 0 once the scale-up finishes. The fade
 * in FixedUpdate waits for isReady, which is set after the same delay.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ScaleSizeAlpha : MonoBehaviour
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
	public bool shouldIncrease;
	public float delay = 0.1f;
	public Image sprite;
	Color newColor;
    bool isReady;
    public bool isPausePanel;

    // Use this for initialization
    void Start()
	{
		
	}

    void OnEnable()
    {
		if(isPausePanel)
        {
			// Invoke counts scaled time, so with timeScale left at 0 the delayed tween would not
			// start.
			Time.timeScale = 1;
        }
        isReady = false;
        Invoke("MakeTweenHappen", delay);
        Invoke("setReady", delay);

    }

    void MakeTweenHappen()
    {
        if (isAttachedWithTarget)
        {
            targetTransform = GetComponent<RectTransform>();
        }
       
        playTween();
        if (shouldChangeAPlha)
        {
            newColor = sprite.color;
            if (shouldIncrease)
            {
                newColor.a = 0;
            }
            else
            {
                newColor.a = 1;
            }
            sprite.color = newColor;
        }
    }

    void playTween()
	{

        // setUseEstimatedTime(playOnPause) lets the tween advance on real time while timeScale is
        // 0.
        LeanTween.scale(targetTransform, scaleVectorUp, timeToScale).setOnComplete(onComplete).setUseEstimatedTime(playOnPause).setEase(tweenType);
    }

	public void slideOut()
    {
        shouldIncrease = false;
        LeanTween.scale(targetTransform, scaleVectorDown, timeToScale).setUseEstimatedTime(playOnPause).setEase(tweenType);
    }

    void setReady()
    {
        isReady = true;
    }

    void onComplete()
    {
        if (isPausePanel)
        {
            Time.timeScale = 0;
        }
        if (shouldRepeat)
        {
            // The repeat scales back down and then calls playTween, so up and down alternate for
            // as long as shouldRepeat is set; the down step has no ease.
            LeanTween.scale(targetTransform, scaleVectorDown, timeToScale).setOnComplete(playTween).setUseEstimatedTime(playOnPause);
        }
        if (shouldDisable)
        {

            gameObject.SetActive(false);
        }

        if (shoulDestroy)
        {

            Destroy(gameObject);
        }
    }

    void FixedUpdate()
    {
        if (!isReady)
        {
            return;
        }
        if (shouldChangeAPlha)
        {
            if (shouldIncrease)
            {
                if (sprite.color.a < 0.9f)
                {
                    // Fading in adds 0.05 per fixed step while alpha is below 0.9, e.g. from 0 it
                    // takes about 18 steps; no steps run while timeScale is 0.
                    newColor.a += (0.05f);
                }
            }
            else if (!shouldIncrease)
            {
                if (sprite.color.a > 0)
                {
                    // Fading out from 1 subtracts 0.07 per step; after 15 steps alpha is about
                    // -0.05, and it stops there.
                    newColor.a -= (0.07f);
                }
            }

            sprite.color = newColor;
        }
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
