/*
 * Hides monetization offer panels on enable, based on what the player has already unlocked, and
 * can start the ScaleRepeate effect on each panel. With all three unlocks, every panel except
 * MoreCoins_Panel is hidden. Otherwise the else-if chain hides only the panel for the first unlock
 * it finds, checking mini-games, then the select button, then ads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MonatizationPanels : MonoBehaviour
{

    public GameObject Ads_Panels;
    public GameObject MG_UnlockPanels;
    public GameObject Hack_Panels;
    public GameObject FullGame_Panels;
    public GameObject MoreCoins_Panel;

	void OnEnable ()
    {
        if(Game.instance.getUnlockedMGCount == 16 
        && Game.instance.getUnlockedMGSelectButton == 1
        && AdsManager.isAdUnlock == 1
        )
        {
            Ads_Panels.SetActive(false);
            Hack_Panels.SetActive(false);
            MG_UnlockPanels.SetActive(false);
            FullGame_Panels.SetActive(false);
        }
        else if(Game.instance.getUnlockedMGCount == 16)
        {
            MG_UnlockPanels.SetActive(false);
        }
        else if(Game.instance.getUnlockedMGSelectButton == 1)
        {
            Hack_Panels.SetActive(false);
        }
        else if(AdsManager.isAdUnlock == 1)
        {
            Ads_Panels.SetActive(false);
        }
        
    }

    public void AdPanel_tween() 
    {
        Ads_Panels.GetComponent<ScaleRepeate>().enabled = true;
    }
    public void HackPanel_tween() 
    {
        Hack_Panels.GetComponent<ScaleRepeate>().enabled = true;
    }
    public void MGPanel_tween() 
    {
        MG_UnlockPanels.GetComponent<ScaleRepeate>().enabled = true;
    }
    
     public void FullGamePanel_tween() 
     {
        // Starts the full-game panel's effect and then every other offer panel's, each by enabling
        // its ScaleRepeate component.
        FullGame_Panels.GetComponent<ScaleRepeate>().enabled = true;
        AdPanel_tween();
        HackPanel_tween();
        MGPanel_tween();
    }
	// Update is called once per frame
	void Update ()
    {
	
	}
}
