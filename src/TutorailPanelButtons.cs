/*
 * Steps back and forth through the screens array by deactivating the current screen and activating
 * its neighbour. currentScreen stays between 0 and Length-1, so Back does nothing on the first
 * screen and Next does nothing on the last.
 */
using UnityEngine;

public class TutorailPanelButtons : MonoBehaviour
{
    public int currentScreen;
    public GameObject[] screens;

    public void onBack()
    {
        
        if (currentScreen > 0)
        {
            screens[currentScreen].SetActive(false);
            screens[currentScreen - 1].SetActive(true);
            currentScreen--;
        }
       
    }

    public void onNext()
    {

        if (currentScreen < screens.Length - 1)
        {
            screens[currentScreen].SetActive(false);
            screens[currentScreen + 1].SetActive(true);
            currentScreen++;
        }
    
    }

    public void playButtonSound()
    {
        Game.instance.gameObject.GetComponent<AudioResources>().PlayTutorialButtonSound();
    }


}
