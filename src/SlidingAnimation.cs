/*
 * Slides targetObject to X_axis over timeToAnimate, then snaps it to targetPosition's local
 * position and slides again, looping.
 */
using UnityEngine;

public class SlidingAnimation : MonoBehaviour
{
public RectTransform targetObject;
public RectTransform targetPosition;
public float timeToAnimate;
public float X_axis;
Vector3 orignalPosition;

    void OnEnable()
	{
	PlayTween();
	}

	public void PlayTween()
	{	
		LeanTween.moveX(targetObject, X_axis ,timeToAnimate).setEase(LeanTweenType.linear).setOnComplete(onComplete);
	}

void onComplete()
{
   LeanTween.cancel(gameObject);
   targetObject.localPosition = targetPosition.localPosition;
	PlayTween();
}
}
