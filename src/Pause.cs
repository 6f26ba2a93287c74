/*
 * Runs the pause and settings panel: when it is enabled it copies the current settings from
 * Game.instance into its toggles, and each toggle handler writes the new value back, either by a
 * named SendMessage call or by setting a field directly. Close and Yes both set Time.timeScale
 * back to 1 and clear isPausePanelUp before the panel is destroyed or the scene reloads. The
 * rules, confirm, credits, games and language sub-panels are only switched on here; hiding them is
 * left to their own buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pause : MonoBehaviour {
	public Toggle sfxToggle;
	public Toggle musicToggle;
    public Toggle notifcationToggle;
    public Toggle colorBlindToggle;
    public Toggle EliminationToggle;
    public Toggle PerformanceToggle;
    public GameObject confirmDialogue;
    public GameObject rulesPanel;
    public GameObject PauseText;
    public GameObject SettingsText;
    public GameObject creditsPanel;
    public GameObject OurGamesPanel;
    public GameObject LanguagePanel;
    
     public void OnMusicToggleChanged()
    {
        // SendMessage is synchronous, so SetMusic has already applied the new flag by the time
        // SavePreferences runs.
        Game.instance.SendMessage("SetMusic",musicToggle.isOn);
        Game.instance.SendMessage("SavePreferences");
        Game.instance.SendMessage("PlayToggleSound");
       
    }
    public void OnColorBlindToggleChanged()
    {
        Game.instance.SendMessage("ToggleColorBlind",colorBlindToggle.isOn);
        Game.instance.SendMessage("PlayToggleSound");
    }
    public void OnSFXToggleChanged()
    {
        Game.instance.SendMessage("SetSFX",sfxToggle.isOn);
        Game.instance.SendMessage("SavePreferences");
        Game.instance.SendMessage("PlayToggleSound");
    }
    public void OnEliminationStyleChanged()
    {
       
        Game.instance.SendMessage("ToggleMultiTouch",EliminationToggle.isOn);
        Game.instance.SendMessage("PlayToggleSound");
    }

    public void OnPerformanceSettings()
    {
        
        // The setting is stored as an int, 1 for on and 0 for off; unlike the other handlers, this
        // one sends no sound or save message.
        if(PerformanceToggle.isOn)
        {
             Game.instance.hasImprovePerformanceEnabled = 1;
        }
        else
        {
            Game.instance.hasImprovePerformanceEnabled = 0;
        }
    }
    public void OnNotifcationToggleChanged()
    {
        // The mapping is reversed: a checked toggle writes 0 and an unchecked one writes 1.
        // OnEnable reads it back the same way, so the two places must be changed together.
        if(notifcationToggle.isOn)
        {
            Game.instance.canSendNotifcation = 0; 
        }
        else
        {
            Game.instance.canSendNotifcation = 1; 
        }
       Game.instance.SendMessage("PlayToggleSound");
    }

    public void CallLanguageChange(int lang)
    {
     // The language index goes to Game.SetLanguage unchanged, and the language panel closes once a
     // choice is made.
     Game.instance.SetLanguage(lang);
     Game.instance.SendMessage("PlayToggleSound");
     LanguagePanel.SetActive(false);
    }

    void OnEnable()
    {
        // OnEnable runs every time the panel is shown, so the toggles always match the state held
        // on Game.instance and its AudioResources component at that moment.
        sfxToggle.isOn = Game.instance.GetComponent<AudioResources>().sfx;
        musicToggle.isOn = Game.instance.GetComponent<AudioResources>().music;
        colorBlindToggle.isOn = Game.instance.isColorBlindMode;
        if(Game.instance.canSendNotifcation == 0)
        {
            notifcationToggle.isOn = true;
        }
        else
        {
            notifcationToggle.isOn = false;
        }
        if(Game.instance.isMultiTouchToggle)
        {
            EliminationToggle.isOn = true;
        }
        else
        {
           EliminationToggle.isOn =  false;
        }

        // Only 0 counts as off; any other value checks the toggle.
        if(Game.instance.hasImprovePerformanceEnabled == 0)
        {
            PerformanceToggle.isOn = false;
        }
        else
        {
             PerformanceToggle.isOn = true;
        }

    }

    public void Close () {
       
        Game.instance.SendMessage("PlayBackButtonX");
        // Setting the time scale back to 1 restarts time-driven updates before the panel is
        // destroyed.
        Time.timeScale = 1;
        Game.instance.isPausePanelUp = false;
        Destroy(this.gameObject);
		
	}
    public void onRules () {
		rulesPanel.SetActive(true);
        
	}

    /// <summary>
    /// Unlike Close, this destroys the panel without restoring Time.timeScale or clearing
    /// isPausePanelUp.
    /// </summary>
    public void disappear () {
		Destroy(this.gameObject);
	}

    public void QuitGame()
    {
        confirmDialogue.SetActive(true);
    }

    public void ActiveLanguagePanel()
    {
        LanguagePanel.SetActive(true);
    }

    public void Yes()
    {
        // Time and the pause flag are reset and two launch-state fields are zeroed before the
        // loading display is shown and the current scene is reloaded through the legacy
        // Application.LoadLevel.
        Time.timeScale = 1;
        Game.instance.isPausePanelUp = false;
        Game.instance.wasLastSP = 0;
        Game.instance.getLaunchState = 0;
        Game.instance.showLoading();
        Application.LoadLevel(Application.loadedLevel);
        
    }
    /// <summary>
    /// No and onBack only clear the pause flag; they neither hide a dialogue nor touch
    /// Time.timeScale.
    /// </summary>
    public void No()
    {
        Game.instance.isPausePanelUp = false;
    }
    public void onBack()
    {
        Game.instance.isPausePanelUp = false;
    }

    public void resetGame()
    {
       // PlayerPrefs.DeleteAll removes every stored preference for the app before the scene
       // reloads, so all saved settings are lost.
       PlayerPrefs.DeleteAll();
       Application.LoadLevel(Application.loadedLevel);
    }
    public  void AboutGame()
    {
        creditsPanel.SetActive(true);
    }
    public void OurGames()
    {
        OurGamesPanel.SetActive(true);
    }

    
}
