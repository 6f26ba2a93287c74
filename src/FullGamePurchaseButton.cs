/*
 * On enable, hides target once all 16 mini-games, the select button and the ad unlock are
 * unlocked, unless ShouldStayOnScreen is set.
 */
using UnityEngine;

public class FullGamePurchaseButton : MonoBehaviour
{
    public bool ShouldStayOnScreen = true;
    public GameObject target;
	// Use this for initialization
	void OnEnable ()
    {
        // The check runs only on enable, so unlocks made while the object is active take effect
        // the next time it is enabled.
        if(Game.instance.getUnlockedMGCount == 16 
        && Game.instance.getUnlockedMGSelectButton == 1
        && AdsManager.isAdUnlock == 1
        )
        {
            Debug.Log("Full Game");
            if(!ShouldStayOnScreen)
            {
                target.SetActive(false);
            }
        }   
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
