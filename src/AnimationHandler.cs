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
	void Start ()
	{
	
		// The position is captured in Start. OnEnable runs before Start on the first enable, so
		// that first reset uses a zero vector.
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
