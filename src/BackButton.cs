/*
 * Watches for the Escape key and, while no pause popup is open, spawns one from a template under a
 * shared popup container. A flag blocks a second popup. The flag is cleared when the popup raises
 * its static disappear event, which this component subscribes to only while enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackButton : MonoBehaviour {

    //BackButton Pop up Template
    public BackButtonPoup backButtonPopupTemplate;
    public bool isPopUpActive;

    BackButtonPoup popup;

    void Start()
    {
        
    }

    void OnEnable()
    {
        BackButtonPoup.setIsDisappear += new BackButtonPoup.OnPopUp(setDisappear);
    }

    void OnDisable()
    {
        BackButtonPoup.setIsDisappear -= new BackButtonPoup.OnPopUp(setDisappear);
    }


    void setDisappear()
    {
        isPopUpActive = false;
    }


    void Update()
    {

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Debug.Log("Back Button");
            // The flag is set before spawning, so repeated Escape presses open only one popup.
            // ShowPausedPopUp itself does not check the flag.
            if (isPopUpActive == false)
            {
                isPopUpActive = true;
                ShowPausedPopUp();
            }
        }

    }

    public void ShowPausedPopUp()
    {
        BackButtonPoup poup = showPopUP();
        poup.transform.SetParent(Game.instance.lifeManager.popupContainer, false);    // If you want to show pop up at the centre of the canvas
    }


    public BackButtonPoup showPopUP()
    {
        popup = Instantiate(backButtonPopupTemplate);
        return popup;
    }

}
