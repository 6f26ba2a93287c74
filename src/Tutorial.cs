/*
 * Shows one-time tutorial popups. Each checkIf method tests a tutorial state counter on
 * Game.instance and, while it is still 0, invokes the matching on...Pressed method after a delay.
 * That method clones the TutorialPopUp template, activates one sub-panel, sends the popup to
 * Game's DisplayPopup handler and sets the counter to 1. The on...Pressed methods are public, and
 * a direct call shows the popup regardless of the counter. enableSelectPanel shows a clone of the
 * selection panel the same way and hides the flash object.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour
{
    public TutorialPopUp tutorialPopupTemplate;
    public TestPanel mgSelect;
    public bool clearPref;
    public GameObject flash;

    void Start()
    {
        // clearPref wipes every PlayerPrefs key at startup, not only tutorial ones.
        if (clearPref)
            PlayerPrefs.DeleteAll();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void enableSelectPanel()
    {
        TestPanel newselect;
        newselect = Instantiate(mgSelect);        
        Game.instance.SendMessage("DisplayPopup", newselect.transform); 
        flash.SetActive(false);
    }



    public void checkIfChracterTextShown()
    {
        // This check sets the state to 1 before the delayed popup appears, so a second call within
        // the 0.5 s wait queues nothing. The other checks set their state only when the popup is
        // shown, so each repeat during their 1 s delay queues another.
        if (Game.instance.getTutorialCharacterState == 0)
        {
            Invoke("onCharacterInfoPressed", 0.5f);
            Game.instance.getTutorialCharacterState = 1;
        }
    }

    public void onCharacterInfoPressed()
    {
        TutorialPopUp newpopup = getPopup();
        newpopup.characterPanel.SetActive(true);
        Game.instance.getTutorialCharacterState = 1;
        Game.instance.SendMessage("DisplayPopup", newpopup.transform);
    }

    public void checkIfObjectiveTextShown()
    {
        if (Game.instance.getTutorialObjectiveState == 0)
        {
            Invoke("onObjectiveInfoPressed", 1f);
        }
    }

    public void onObjectiveInfoPressed()
    {
        TutorialPopUp newpopup = getPopup();
        newpopup.objectivePanel.SetActive(true);
        Game.instance.SendMessage("DisplayPopup", newpopup.transform);
        Game.instance.getTutorialObjectiveState = 1;
    }

    public void checkIfAlienTextShown()
    {
        // On turn 1 exactly one branch fires: more than 4 players gives the alien panel, fewer
        // than 5 the wild-card panel.
        if (Game.instance.getTutorialAlienState == 0 && Game.instance.currentTurn == 1 && Game.instance.numberOfPlayers > 4)
        {
            Invoke("onAlienInfoPressed", 1f);
        }
        
        if (Game.instance.getTutorialAlienState == 0 && Game.instance.currentTurn == 1 && Game.instance.numberOfPlayers < 5)
        {
            Invoke("onAlienWildPressed", 1f);
        }
    }

    public void onAlienInfoPressed()
    {
        TutorialPopUp newpopup = getPopup();

        // Same split as in checkIfAlienTextShown: 5 or more players shows the alien panel,
        // otherwise the wild-card one.
        if(Game.instance.numberOfPlayers >= 5)
            newpopup.AlienPanel.SetActive(true);
        else
            newpopup.alienWildCardPanel.SetActive(true);

        // The alert plays only when the sound-effects flag is on.
        if (Game.instance.GetComponent<AudioResources>().sfx)   
            newpopup.alienAlertSound.Play();

        Game.instance.SendMessage("DisplayPopup", newpopup.transform);
        Game.instance.getTutorialAlienState = 1;

    }

    /// <summary>
    /// Shows the alien panel without any player-count check.
    /// </summary>
    public void onAlienInfoRulePressed()
    {
        TutorialPopUp newpopup = getPopup();
        newpopup.AlienPanel.SetActive(true);
        if (Game.instance.GetComponent<AudioResources>().sfx)
            newpopup.alienAlertSound.Play();
        Game.instance.SendMessage("DisplayPopup", newpopup.transform);
        Game.instance.getTutorialAlienState = 1;
    }

    public void onAlienWildPressed()
    {
        TutorialPopUp newpopup = getPopup();
        newpopup.alienWildCardPanel.SetActive(true);
        if (Game.instance.GetComponent<AudioResources>().sfx)
            newpopup.alienAlertSound.Play();
        Game.instance.SendMessage("DisplayPopup", newpopup.transform);
        Game.instance.getTutorialAlienState = 1;
    }

    public void checkIfSetupTextShown()
    {
        if (Game.instance.getTutorialSetupState == 0)
        {
            Invoke("onSetupInfoPressed", 1f);
        }
    }

    public void onSetupInfoPressed()
    {
        TutorialPopUp newpopup = getPopup();
        newpopup.setupPanel.SetActive(true);
        Game.instance.SendMessage("DisplayPopup", newpopup.transform);
        Game.instance.getTutorialSetupState = 1;
    }

    public void checkIfRoundResultTextShown()
    {
        if (Game.instance.getTutorialRoundResultState == 0)
        {
            Invoke("onRoundResultInfoPressed", 1f);
        }
    }

    public void onRoundResultInfoPressed()
    {
        TutorialPopUp newpopup = getPopup();
        newpopup.roundResultInfoPanel.SetActive(true);
        Game.instance.SendMessage("DisplayPopup", newpopup.transform);
        Game.instance.getTutorialRoundResultState = 1;
    }

    public void checkIfMutationTextShown()
    {
        if (Game.instance.getTutorialMutationState == 0)
        {
            Invoke("onMutationInfoPressed", 1f);
        }
    }

    public void onMutationInfoPressed()
    {
        TutorialPopUp newpopup = getPopup();
        newpopup.mutationPanel.SetActive(true);
        Game.instance.SendMessage("DisplayPopup", newpopup.transform);
        Game.instance.getTutorialMutationState = 1;
    }

  

    TutorialPopUp getPopup()
    {
        // The buttons container is hidden so the popup shows only the chosen sub-panel, not the
        // menu of sub-panel buttons. DisplayPopup is sent here and again by each caller after it
        // activates a panel, so Game receives it twice per popup.
        TutorialPopUp newpopup = Instantiate(tutorialPopupTemplate);
        newpopup.buttonsContainer.SetActive(false);
        Game.instance.SendMessage("DisplayPopup", newpopup.transform);
        return newpopup;
    }

    

 
}
