using UnityEngine;


/// <summary>
/// This class is responsble for handling calls when
/// user initiates watching an Ad.
/// <para/>
/// This class is NOT responsibe for trigering watch ads automatically.
/// </summary>
public class WatchAdButton : MonoBehaviour {

    public bool shouldPause;  
   
    

	// Use this for initialization
	void Start () {
        disableButton();
	}


    void disableButton() {
        
	}

    void OnEnable() {
      
    }

    void OnDisable() {
       
    }

    public void watchAd(){

        ShowAdManager popup = Game.instance.lifeManager.showPopUP();
        popup.WatchAdChoice.SetActive(true);
        // false keeps the popup's local layout under popupContainer instead of its world position.
        popup.transform.SetParent(Game.instance.lifeManager.popupContainer, false);
    }

    public void watchAd(int type){

        // The ad type is stored on Game before the ad is shown.
        Game.instance.currentAdWatchType = type;
        AdsManager.Show_Ads();
        // Time is resumed for the ad, and Game is flagged to pause again afterwards.
        if(shouldPause){
            Time.timeScale = 1;
            Game.instance.shouldPauseAfter = true;
        }  
    }
    
}
