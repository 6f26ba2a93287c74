/*
 * Slides a RectTransform from resetPointX to targetPointX after an optional delay each time the
 * object is enabled, along X, or along Y when type2 is set. SlideOut sends it back out to the
 * negated reset point. Both moves are LeanTween tweens. The slide-in ends in ReachedFront, which
 * for tutorial panels broadcasts playMeTween to children, and the slide-out ends in OnComplete,
 * which disables or destroys the object. SlideOut also broadcasts stopMyTween to tutorial panels
 * and can freeze the game once through Game.instance.shouldPauseAfter.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PanelSlideInAnim : MonoBehaviour
{
    public RectTransform targetTransform;
    public float timeToAnimate = 0.5f;
    public LeanTweenType tweenType = LeanTweenType.easeSpring;
    public LeanTweenType outTweenType;
    public float delayToAnimate;
    public float resetPointX = -500;
    public float targetPointX;
    public AudioClip popUPSound;
    public bool shouldDisable;
    public bool shouldDestroy;
    public bool shouldResetOnLaunch = true;
    public bool isAttachedWithTarget = true;
    public bool shouldPlayOnPause;
    public bool isTutorialPanel;
    public bool shouldPauseAtFinish;

    [Header("ADDED")]
    public bool type2;

	void Start () {
        // OnEnable runs before Start on the first activation, so its lookup is the one the first
        // PlayTween relies on; Start only repeats it.
        if (isAttachedWithTarget && targetTransform == null)
            targetTransform = GetComponent<RectTransform>();
     }

    private void OnEnable()
    {
        if (targetTransform == null && isAttachedWithTarget)
            targetTransform = GetComponent<RectTransform>();

        // Tutorial panels are not animated in multiplayer games; every other panel is.
        if(!isTutorialPanel || !Game.instance.isMutiPlayer)
        Invoke("PlayTween", delayToAnimate);
    }

    private void onDisable()
    {
   
    }

    public void PlayTween()
    {

        if (shouldResetOnLaunch)
        {
            // With type2 the resetPointX value is used as a Y coordinate, even though the field
            // names stay X-named for both axes.
            if (type2)
                targetTransform.localPosition = new Vector3(targetTransform.localPosition.x, resetPointX, targetTransform.localPosition.z);
            else
                targetTransform.localPosition = new Vector3(resetPointX, targetTransform.localPosition.y, targetTransform.localPosition.z);
        }

        if (popUPSound != null)
            PlaySound();

        if (type2)
            LeanTween.moveLocalY(targetTransform.gameObject, targetPointX, timeToAnimate).setEase(tweenType).setUseEstimatedTime(shouldPlayOnPause).setOnComplete(ReachedFront);
        else
            LeanTween.moveLocalX(targetTransform.gameObject, targetPointX, timeToAnimate).setEase(tweenType).setUseEstimatedTime(shouldPlayOnPause).setOnComplete(ReachedFront);



    }

    void ReachedFront()
    {
        // The activeSelf check skips the broadcast when the panel was deactivated before the tween
        // finished.
        if (isTutorialPanel && gameObject.activeSelf)
        {
            gameObject.BroadcastMessage("playMeTween");
            if (Game.instance._difficultyManager.isMutated)
            {
                Game.instance.GetComponent<AudioResources>().PlayMutation();
               GameObject.Find("MG_Hover").GetComponent<DisableMGHover>().enableMutationObjects();
            }

        }
    }

    void playMeTween()
    {


    }

    void stopMyTween()
    {

    }

    public void PlaySound()
    {
        if (!Game.instance.GetComponent<AudioResources>().sfx)
            return;

        Game.instance.audioContainer.PlaySound(popUPSound);
    }

    public void OnComplete()
    {
        if (shouldDisable)
            gameObject.SetActive(false);
        else if (shouldDestroy)
            Destroy(gameObject);

    }

    public void SlideOut()
    {
        if (isTutorialPanel)
        {
            gameObject.BroadcastMessage("stopMyTween");
        }
        // shouldPauseAfter is consumed once: it is cleared and timeScale is set to 0, so the
        // slide-out then advances only if shouldPlayOnPause makes it use real time.
        if (Game.instance.shouldPauseAfter)
        {
            Game.instance.shouldPauseAfter = false;
            Time.timeScale = 0;
        }
        if (type2)
            LeanTween.moveLocalY(targetTransform.gameObject, resetPointX * -1, timeToAnimate).setEase(outTweenType).setUseEstimatedTime(shouldPlayOnPause).setOnComplete(OnComplete);
        else
            LeanTween.moveLocalX(targetTransform.gameObject, resetPointX * -1, timeToAnimate).setEase(tweenType).setUseEstimatedTime(shouldPlayOnPause).setOnComplete(OnComplete);



    }

    void Reinitialize()
    {
        // Only objects whose name contains "Tut_Panel" have their tweens cancelled and are hidden;
        // all others ignore Reinitialize.
        if (gameObject.name.Contains("Tut_Panel"))
        {
            Debug.Log("GOTTTTTTTTT");
            LeanTween.cancel(gameObject);
            gameObject.SetActive(false);
        }
    }


}
