/*
 * Shows the current player's role card between turns. LinkCurrentCharacter loads the player and
 * locks the Next/Start button. ShowAffiliation plays a short press tween on the reveal button,
 * then shows either the human text or the alien avatar animation, and only those completion
 * callbacks unlock the button. hasStarted blocks overlapping reveals and is cleared by setOnDone
 * or hideAffiliation. canFillAlien lets Update grow the avatar fill each frame. OnNextPressed
 * hides everything, stores the colour-blind choice and hands control to the Game object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CharacterSheet : MonoBehaviour
{
    public Character character;
    Text revealAffiliationButtonText;

    public Button NextButton;
    public Text NextText;
    public Image roundBg;
    public Color ActiveColor;
    public Color inactiveColor;
    public Color textInactiveColor;

    public Toggle colorBlindToggle;
    [Header("Info Displays")]
    [Header("Reveal Button Strings")]
    public string reveal = "Reveal";
    public string hide = "Hide";

    public GameObject alienAffiliationText;
    public GameObject humanAffiliationText;
    [Header("Alien Avatar Animation")]
    public GameObject reftelection;
    public Image alienAvatar;
    public GameObject alienAnimated;
    public float timeForAnimation;
    public float timeForAlienAvatar;
    public Image glow;
    public Color green;
    public Color red;
    public GameObject revealButton;
    private bool affiliationVisible = true;
    public LeanTweenType tweenType;
    public AudioSource _revealButtonSound;

    bool hasStarted;

    Vector3 reflectionPos;
    bool canFillAlien;

    public bool show;

    private bool shouldPlayToggle;

    void Start()
    {
        // Caches where the reflection starts, because the alien tween moves it and each new reveal
        // puts it back here.
        reflectionPos = reftelection.transform.position;
    }

    public void LinkCurrentCharacter()
    {
        // Setting isOn below may raise the change callback; this flag mutes the toggle sound for
        // that programmatic change, and is set again after it for the player's own changes.
        shouldPlayToggle = false;

        colorBlindToggle.isOn = Game.instance.currentPlayer.isColorBlind;
        shouldPlayToggle = true;

        // ShowAffiliation reads isAlien from this reference to choose the reveal path.
        character = Game.instance.currentPlayer;
        // The button stays locked until a reveal finishes and setButtonActive runs.
        NextButton.interactable = false;
        NextText.color = inactiveColor;
        NextButton.GetComponent<Image>().color = inactiveColor;

        // The last player gets START with a round background; the others get NEXT without it.
        if (Game.instance.currentPlayerIndex == Game.instance.numberOfPlayers - 1)
        {
            NextText.text = "START";
            roundBg.gameObject.SetActive(true);
            roundBg.color = inactiveColor;
            NextText.color = textInactiveColor;
        }
        else
        {
            NextText.text = "NEXT";
            roundBg.gameObject.SetActive(false);
        }
    }

    public void ShowAffiliation()
    {
        affiliationVisible = !affiliationVisible;

        // Alien players get the red glow and avatar animation; everyone else gets the green glow
        // and text.
        if(character.isAlien)
        {
            showAlienAffiliation();
        }
        else
        {
            showHumansAffiliation();
        }
    }

    private void showHumansAffiliation()
    {
        // hasStarted guards against replays while an animation runs; hideAffiliation or setOnDone
        // clears it.
        if (!hasStarted)
        {
            if (Game.instance.GetComponent<AudioResources>().sfx)
            {
                _revealButtonSound.Play();
            }
            hasStarted = true;
            glow.color = green;
            glow.gameObject.SetActive(true);
            // Presses the button down to 0.9 scale over 0.2 s, then reveals the text and unlocks
            // Next. hasStarted stays set until hideAffiliation.
            LeanTween.scale(revealButton, new Vector3(.9f, .9f, 1f), .2f).setOnComplete(showHumanText);
        }
    }

    private void showHumanText()
    {
        humanAffiliationText.SetActive(true);
        setButtonActive();
    }

    private void showAlienAffiliation()
    {
        if (!hasStarted)
        {
            if (Game.instance.GetComponent<AudioResources>().sfx)
            {
                _revealButtonSound.Play();
            }
            hasStarted = true;
            glow.color = red;
            glow.gameObject.SetActive(true);
            // The alien path uses a 0.3 s press and chains into the avatar animation instead of
            // the plain text.
            LeanTween.scale(revealButton, new Vector3(.9f, .9f, 1f), .3f).setOnComplete(startAlienAvatarAnimation);
        }
    }

    private void setButtonActive()
    {
        NextButton.interactable = true;
        NextButton.GetComponent<Image>().color = ActiveColor;
        NextText.color = ActiveColor;

        // This mirrors the last-player check in LinkCurrentCharacter: START gets an active round
        // background with white text.
        if (Game.instance.currentPlayerIndex == Game.instance.numberOfPlayers - 1)
        {
            roundBg.color = ActiveColor;
            NextText.color = Color.white;
        }
    }
    
    void Update()
    {
        // show is a one-shot switch; setting it true runs one alien reveal on the next frame and
        // clears it.
        if (show)
        {
            show = false;
            showAlienAffiliation();
        }

        // The fill grows by timeForAlienAvatar per second. With 0.5, the avatar fills from 0 in
        // about 2 s, after which canFillAlien is cleared.
        if(canFillAlien && alienAvatar.fillAmount < 1)
        {
          UpdateAlienImage();      
        }
        else if(alienAvatar.fillAmount >= 1)
        {
            canFillAlien = false;
        }
    }

    public void UpdateAlienImage()
    {
       alienAvatar.fillAmount += timeForAlienAvatar * Time.deltaTime;
    }

    private void startAlienAvatarAnimation()
    {
        // If hideAffiliation reset the sheet before the press tween completed, hasStarted is false
        // and the animation is skipped.
        if (hasStarted)
        {
            alienAffiliationText.SetActive(true);
            reftelection.transform.position = reflectionPos;
            alienAvatar.gameObject.SetActive(true);
            reftelection.SetActive(true);
            alienAvatar.fillAmount = 0;
            canFillAlien = true;
            // Slides the reflection to local y -300 over timeForAnimation using tweenType, then
            // finishes the reveal in setOnDone.
            LeanTween.moveLocalY(reftelection, -300, timeForAnimation).setOnComplete(setOnDone).setEase(tweenType);
        }
    }
    
    private void setOnDone()
    {
        setButtonActive();
        reftelection.SetActive(false);
        hasStarted = false;
        if (character.isAlien)
        {
            // When hasImprovePerformanceEnabled is 0, the animated alien is shown; any other value
            // shows the static avatar instead.
            if (Game.instance.hasImprovePerformanceEnabled == 0)
            {
                alienAnimated.SetActive(true);
            }
            else
            {
                alienAvatar.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Returns the sheet to its unrevealed state. The tweens are cancelled before reuse so their
    /// completion callbacks cannot reveal anything after the reset, and the button scales back to 1
    /// over 0.1 s.
    /// </summary>
    public void hideAffiliation()
    {
        hasStarted = false;
        canFillAlien = false;
        glow.gameObject.SetActive(false);
        LeanTween.cancel(reftelection);
        alienAffiliationText.SetActive(false);
        humanAffiliationText.SetActive(false);
        alienAvatar.gameObject.SetActive(false);
        alienAnimated.SetActive(false);
        reftelection.SetActive(false);
        LeanTween.cancel(revealButton);
        LeanTween.scale(revealButton, new Vector3(1, 1, 1), .1f);
    }

    public void OnColorBlindToggleChanged()
    {
        Game.instance.currentPlayer.isColorBlind = colorBlindToggle.isOn;

        // The sound plays only for changes the player makes. The flag is set true again so later
        // clicks are heard.
        if(shouldPlayToggle)
        {
            Game.instance.GetComponent<AudioResources>().PlayToggleSound();
        }

        shouldPlayToggle = true;
    }

    public void OnNameChanged()
    {
    }

    public void OnNextPressed()
    {
        // Hiding first ensures the next player never sees the previous reveal. SendMessage then
        // calls OnNextPressed on components of the Game object.
        hideAffiliation();
        Game.instance.currentPlayer.isColorBlind = colorBlindToggle.isOn;
        Game.instance.SendMessage("OnNextPressed");
    }
}
