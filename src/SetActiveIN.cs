/*
 * Each time it is enabled, waits activeTime seconds, then hides one object if it is set and shows
 * another.
 */
using UnityEngine;

public class SetActiveIN : MonoBehaviour {
	public float activeTime;
	public GameObject target;
    public GameObject targetToDisable;

    void OnEnable() {
		Invoke("setActive", activeTime);		
	}

	void setActive(){

        if (targetToDisable != null ){
		  targetToDisable.SetActive (false); 
        }

		target.SetActive (true);
		
	}
}
