/*
 * Moves a panel's RectTransform vertically from resetPointY to targetPointY after delayToAnimate
 * each time it is enabled. SlideOut moves it back to resetPointY, after which OnComplete disables
 * or destroys it. A linked ScaleSizeAlpha gets its own slideOut call at the same moment.
 */
using UnityEngine;

public class PanelSlideUpAnim : MonoBehaviour
{
    public RectTransform targetTransform;
    public float timeToAnimate = 0.5f;
    public LeanTweenType tweenType = LeanTweenType.easeSpring;
    public float delayToAnimate;
    public float resetPointY = -600;
    public float targetPointY;
    public AudioClip popUPSound;
    public bool shouldDisable;
    public bool shouldResetOnLaunch = true;
    public bool isAttachedWithTarget = true;
    public bool shouldPlayOnPause;
    public ScaleSizeAlpha scaleAnim;
    public bool isPausePanel;
    public bool shouldDestroy;

    private void OnEnable()
    {
        // Pause panels restore normal time on enable, so their slide-in runs even without
        // shouldPlayOnPause.
        if (isPausePanel)
            Time.timeScale = 1;

        // The component on this object is always read here, overriding any assigned
        // targetTransform and the isAttachedWithTarget flag.
        targetTransform = GetComponent<RectTransform>();
        // The reset happens at enable, before the delay, so the panel waits at the start point
        // during delayToAnimate.
        if (shouldResetOnLaunch)
            targetTransform.localPosition = new Vector3(targetTransform.localPosition.x, resetPointY, targetTransform.localPosition.z);

        Invoke("PlayTween", delayToAnimate);



    }

    public void PlayTween()
    {
        if (popUPSound != null)
            PlaySound();

        LeanTween.moveLocalY(targetTransform.gameObject, targetPointY, timeToAnimate).setEase(tweenType).setUseEstimatedTime(shouldPlayOnPause).setOnComplete(TweenDone);
       
    }

    void TweenDone()
    {
        
    }

    public void PlaySound()
    {
        if (!Game.instance.GetComponent<AudioResources>().sfx)
            return;

        Game.instance.audioContainer.PlaySound(popUPSound);
    }

    void OnComplete()
    {
        if (shouldDisable)
            gameObject.SetActive(false);
        else if (shouldDestroy)
            Destroy(gameObject);
    }

    public void SlideOut()
    {
        // The panel returns to resetPointY itself rather than to its negation.
        LeanTween.moveLocalY(targetTransform.gameObject, resetPointY, timeToAnimate).setEase(tweenType).setUseEstimatedTime(shouldPlayOnPause).setOnComplete(OnComplete);

        if (scaleAnim != null)
            scaleAnim.slideOut();
    }


}
