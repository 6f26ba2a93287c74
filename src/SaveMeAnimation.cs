/*
 * On start, slides the object linearly to local Y 750 over timeForAnimation seconds; StopTween
 * cancels any tweens running on this object.
 */
using UnityEngine;

public class SaveMeAnimation : MonoBehaviour {

    public float timeForAnimation;

	void Start () {
        LeanTween.moveLocalY(gameObject, 750, timeForAnimation)
                        .setOnComplete(setOnDone)
                        .setEase(LeanTweenType.linear);
	}
	
	// Update is called once per frame
	void Update () {
	
	}



    public void StopTween()
    {
        LeanTween.cancel(gameObject);        
    }

	void setOnDone() {
      
    }
}
