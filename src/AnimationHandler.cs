using UnityEngine;

public class AnimationHandler : MonoBehaviour
{
	public GameObject targetObject;
	public RectTransform targetPosition;
	public LeanTweenType Tweentype = LeanTweenType.easeInOutBounce;
	public float tweenTime = 0.3F;
	Vector3 orignalPosition;
	public bool shouldDisableOnReach;
	// Use this for initialization
	void Awake ()
	{
	
		// The position is captured in Awake, which runs before the first OnEnable, so every reset
		// uses the position the object started at.
		orignalPosition = transform.position;
	}


     void OnEnable()
    {
		transform.position = orignalPosition;
		LeanTween.move( targetObject.GetComponent<RectTransform>(), targetPosition.anchoredPosition, tweenTime).setEase(Tweentype).setOnComplete(onComplete);
	}

   

   void onComplete()
    {
		if (shouldDisableOnReach) {
			gameObject.SetActive (false);
		}
    }
	void Update()
	{
		 
	}
}
