using UnityEngine;
using UnityEngine.UI;

public class ParrallaxAnimation : MonoBehaviour
{
	public RectTransform targetObject;
	public RectTransform targetPosition;
	public float timeToAnimate;
	private Vector3 orignalPosition;

	void OnEnable()
	{
		// The start position is recorded on each enable, before the tween starts.
		orignalPosition = targetObject.localPosition;
        PlayTween();
	}

	void OnDisable()
	{
		// Stops the endless tween and puts the object back, so the next enable starts one tween
		// from the true start position.
		LeanTween.cancel(targetObject.gameObject);
		targetObject.localPosition = orignalPosition;
	}

    public void PlayTween()
    {

		// Moves back and forth between the start position and targetPosition's local position
		// until the tween is cancelled.
		LeanTween.move(targetObject, targetPosition.localPosition, timeToAnimate).setEase(LeanTweenType.linear).setLoopPingPong();

    }	

	void onComplete()
    {
		targetObject.localPosition = orignalPosition;
		PlayTween();
    }
}
