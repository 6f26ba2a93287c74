/*
 * Tweens a RectTransform's local scale from its current value to a target over animationTime, then
 * snaps it back to 1 half a second after the tween length. For a game panel, WinOrLose picks the
 * win or loss scale and duration before playing. Otherwise each play uses targetScale.
 */
using UnityEngine;
using System.Collections;

public class Scale : MonoBehaviour
{

    public RectTransform targetTransform;
    public Vector3 targetScale = new Vector3(2,2,2);
    public float animationTime = 1;
    Vector3 localScale;

    [Header("Used for scaling entire game panel")]
    public bool useWithGamePanel;
    public Vector3 targetScaleLoss;
    public Vector3 targetScaleWin;
    public float animationTimeWin;
    public float animationTimeLose;

    void Awake()
    {
        localScale = targetScale;
        // With useWithGamePanel set, no fallback is taken, so the transform has to be assigned for
        // StartEffect to have a target.
        if (targetTransform == null && !useWithGamePanel)
            targetTransform = GetComponent<RectTransform>();
    }

    public void PlayTween()
    {
        if (!useWithGamePanel)
        {
            localScale = targetScale;
        }
        StartCoroutine(StartEffect());
        // Example: with animationTime 1 the scale returns to 1 at 1.5 s, after the tween has
        // finished.
        Invoke("reset", animationTime + 0.5f);

    }

    IEnumerator StartEffect()
    {

        Vector3 originalScale = targetTransform.localScale;
        float time = 0;
        while (time < animationTime)
        {
            targetTransform.localScale = Vector3.Lerp(originalScale, localScale, time / animationTime);
            yield return null;
            time += Time.deltaTime;
        }

        targetTransform.localScale = localScale;


    }

    void reset()
    {
        targetTransform.localScale = new Vector3(1, 1, 1);
    }

    public void WinOrLose(bool wasWin)
    {
        if(wasWin == true)
        {
            localScale = targetScaleWin;
            // animationTime is overwritten, so a later plain PlayTween keeps the duration of the
            // last outcome.
            animationTime = animationTimeWin;
        }
        else
        {
            localScale = targetScaleLoss;
            animationTime = animationTimeLose;
        }
        
        PlayTween();
    }
}
