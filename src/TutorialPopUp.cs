/*
 * Holds a tutorial popup with several sub-panels, either opened singly by Tutorial or picked from
 * buttonsContainer. Each show method activates one panel and swaps the button menu for the back
 * button; goBack restores the menu and hides every panel. gotIt plays a closing animation and
 * destroys the object after that animation's time, while setClose restores normal time and
 * destroys it at once.
 */
using System.Collections;
using UnityEngine;

public class TutorialPopUp : MonoBehaviour
{
    public GameObject characterPanel;
    public GameObject objectivePanel;
    public GameObject AlienPanel;
    public GameObject setupPanel;
    public GameObject roundResultInfoPanel;
    public GameObject alienWildCardPanel;
    public GameObject mutationPanel;
    public AudioSource alienAlertSound;
    public AudioSource AppearingSound;

    public PanelsAnimations animScript;

    public GameObject buttonsContainer;
    public GameObject backButton;


    void OnEnable()
    {
      
    }


    void Start()
    {
        // The appearing sound is skipped when sound effects are off and for the alien popups,
        // which play their own alert from Tutorial. Start runs after the instantiating code has
        // activated the sub-panel, so the check sees that choice.
        if (!AlienPanel.activeSelf && !alienWildCardPanel.activeSelf && Game.instance.GetComponent<AudioResources>().sfx)
            AppearingSound.Play();
    }



    // Update is called once per frame
    void Update()
    {

    }

    public void gotIt()
    {
        // minScale is copied into maxScale and easing switched to linear before replaying
        // animScript, so the replay runs with both scales equal to minScale.
        animScript.maxScale = animScript.minScale;
        animScript.tweenType = LeanTweenType.linear;
        animScript.PlayTween();
        // BroadcastMessage reaches every component on this object and its children that defines
        // SetTweenFadeOut.
        BroadcastMessage("SetTweenFadeOut");
        StartCoroutine(DestroyAfterShrink());
    }

    IEnumerator DestroyAfterShrink()
    {
        
        // The wait length is animScript.timeToAnimate, the closing animation's duration, so the
        // animation can play out before the object is destroyed.
        yield return StartCoroutine(CustomRoutineHandler.WaitForRealSeconds(animScript.timeToAnimate));
       
        Destroy(gameObject);
    }

    void setSubPanelContent(bool _backbuttton, bool _container)
    {
        backButton.SetActive(_backbuttton);
        buttonsContainer.SetActive(_container); 
    }

    public void showGameSetup()
    {
        setupPanel.SetActive(true);
        setSubPanelContent(true, false);
    }

    public void showMissionPanel()
    {
        objectivePanel.SetActive(true);
        setSubPanelContent(true, false);
    }

    public void showMutationPanel()
    {
        mutationPanel.SetActive(true);
        setSubPanelContent(true, false);
    }

    public void showCharactersPanel()
    {
        characterPanel.SetActive(true);
        setSubPanelContent(true, false);
    }

    public void showResultsPanel()
    {
        roundResultInfoPanel.SetActive(true);
        setSubPanelContent(true, false);
    }

    public void showDisruptionPanel()
    {
        alienWildCardPanel.SetActive(true);
        setSubPanelContent(true, false);
    }

    public void showAlienAbilitiesPanel()
    {
        AlienPanel.SetActive(true);
        setSubPanelContent(true, false);
    }

    public void goBack()
    {
       
        // The button menu and the back button swap back, and every sub-panel is hidden, whichever
        // one was open.
        setSubPanelContent(false, true);
        setAllFalse();
    }

    void setAllFalse()
    {
        setupPanel.SetActive(false);
        objectivePanel.SetActive(false);
        mutationPanel.SetActive(false);
        characterPanel.SetActive(false);
        roundResultInfoPanel.SetActive(false);
        AlienPanel.SetActive(false);
        alienWildCardPanel.SetActive(false);
    }







    public void setClose()
    {
        // Normal time is restored before closing, because the popup may have been opened while the
        // game was paused.
        Time.timeScale = 1;
        Game.instance.SendMessage("PlayBackButtonX");
        Destroy(gameObject);
    }

  


}
