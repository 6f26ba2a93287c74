/*
 * Scales the object to scaleVectorUp after delay on each enable. When shouldRepeat is set it then
 * tweens to scaleVectorDown and calls playAnimation again, looping endlessly; when shouldDisable
 * is set it deactivates the object.
 */
using UnityEngine;

public class ScaleRepeate : MonoBehaviour
{
    public Vector3 scaleVectorUp;
    public Vector3 scaleVectorDown;
    public float delay;
    public float timeToScale = 0.5f;
    public bool shouldRepeat;
    public bool shouldDisable;

    private void OnEnable()
    {
        Invoke("playAnimation", delay);

    }

    void playAnimation()
    {
        LeanTween.scale(gameObject, scaleVectorUp, timeToScale).setOnComplete(onComplete);
    }

    void onComplete()
    {
        if (shouldRepeat)
            LeanTween.scale(gameObject, scaleVectorDown, timeToScale).setOnComplete(playAnimation);

        if (shouldDisable)
            gameObject.SetActive(false);
    }


}
