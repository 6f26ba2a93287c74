/*
 * On enable, makes target non-interactable once the ad unlock flag equals 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class InteractiveFalse : MonoBehaviour
{
    public Button target;
	void OnEnable ()
    {
        if(AdsManager.isAdUnlock == 1)
        {
            Debug.Log("Full Game");

            target.interactable = false;
        }    
    }
}
