/*
 * Shows an end-of-round popup in one of two layouts chosen by isElimnatedPopup. The elimination
 * layout reveals the eliminated role after a delay and, when the alien was eliminated, can reveal
 * a still-living secondary alien a second later. The score layout fills in the player and game
 * names, colours everything green or red depending on whether wellDoneText contains SUCCESS, and
 * animates the progress bar toward the score in Update after StartDelay. Callers set text and the
 * flags, then call UpdateText; Dismiss raises onDismissed and destroys the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class SimpleTextPopup : MonoBehaviour
{

    public UnityEvent onDismissed = new UnityEvent();

    [Header("Score")]
    public GameObject scorePanel;
    public Text textContainer;
    public Text wellDoneText;
    public Text scorePercentage;
    public float scoreNumber;
    public Text playerName;
    public Text gameName;
    public bool isWellDone;
    public Image ProgressBar;
    public float StartDelay = 0.8f;
    public float SpeedForScoreBar = 0.05f;

    /// <summary>
    /// Target fill for the bar, equal to scoreNumber / 100.
    /// </summary>
    private float scoreBarFillAmout;
    /// <summary>
    /// Set by startScoreBarAnimation after the delay, and cleared by Update once the bar reaches
    /// its target.
    /// </summary>
    private bool canFillScoreBar;
    public Color loseColor;
    public GameObject specialistText;

    public Image UpLight;
    public Image DownLight;

    public Gradient winTextGradient;
    public Gradient percentageGradient;
    public Color darkWinColor;
    public Color darkLoseColor;

    [Header("Elimination")]
    public GameObject eliminatedPanel;
    public bool isElimnatedPopup;
    public bool isAlienEmilnated;
    public Text eliminatedText;
    public Text eliminatedTitle;
    public Text findMaster;
    public Text eliminated2ndText;
    public Text eliminated2ndTitle;
    public GameObject corruptAlienWasText;
    public Image Avatar;
    public Image Skills;
    public GameObject alienAvatar;
    public Color alienTitleColor;
    public Color innocentColor;
    public Color eliminationColor;
    public Color eliminationColorDark;
    public float timeForEliminationText = 2f;
    public Image button;

    [Header("Shared")]
    public string text;
    public Button clickable;

    void OnEnable()
    {
 
    }

    /// <summary>
    /// Must be called after text and the mode flags are set, and for scores after scoreNumber and
    /// wellDoneText are set too.
    /// </summary>
    public void UpdateText()
    {
        if (isElimnatedPopup)
        {
            textContainer.gameObject.SetActive(false);
            eliminatedPanel.SetActive(true);
            // The eliminated text is hidden now and shown by setEliminatedText after
            // timeForEliminationText seconds, 2 by default.
            eliminatedText.gameObject.SetActive(false);
            eliminatedText.text = text;
            Invoke("setEliminatedText", timeForEliminationText);
            
           

            scorePanel.SetActive(false);

            if (isAlienEmilnated)
            {
                Avatar.gameObject.GetComponent<PanelsAnimations>().enabled = true;
                // Cleared here, so a later UpdateText on the same popup uses the innocent layout
                // unless the flag is set again.
                isAlienEmilnated = false;
                if (Game.instance.currentSecondaryAlien != null)
                {
                    if (Game.instance.currentSecondaryAlien.isAlive)
                    {
                        // When the shown text is itself CORRUPTED ALIEN, the second block is
                        // hidden. Otherwise the living secondary alien's name is shown, and its
                        // label appears one second after the main text, at 3 seconds with the
                        // default delay.
                        if (text.Equals("CORRUPTED ALIEN"))
                        {
                            eliminated2ndText.gameObject.SetActive(false);
                            corruptAlienWasText.SetActive(false);
                            eliminated2ndTitle.gameObject.SetActive(false);
                        }
                        else
                        {
                            eliminated2ndTitle.text = Game.instance.currentSecondaryAlien.playerName;
                            eliminated2ndTitle.gameObject.SetActive(true);
                            eliminated2ndText.text = "CORRUPTED ALIEN";
                            corruptAlienWasText.SetActive(true);
                            eliminated2ndText.color = alienTitleColor;
                            eliminated2ndText.gameObject.SetActive(false);
                            Invoke("setEliminated2ndAlienText", timeForEliminationText + 1);
                        }

                    }
                    else
                    {
                        // A dead secondary alien hides the second block; with no secondary alien
                        // at all, the block is left as it was.
                        eliminated2ndText.gameObject.SetActive(false);
                        corruptAlienWasText.SetActive(false);
                        eliminated2ndTitle.gameObject.SetActive(false);
                    }
                }
                eliminatedText.color = alienTitleColor;
                alienAvatar.SetActive(true);
            }
            else
            {

                eliminatedText.color = innocentColor;
                alienAvatar.SetActive(false);
            }

        }
        else
        {
            textContainer.text = text;
            SetUpScores();
            scorePanel.SetActive(true);
        }
        // CHECK WIN OR LOSE

        if (!(wellDoneText.text.Contains("SUCCESS")) && !isElimnatedPopup)
        {
            // Any score popup whose wellDoneText lacks SUCCESS gets loseColor on the button and
            // both texts, replacing the fail colour set in SetUpScores.
            button.color =  loseColor;
            wellDoneText.color = loseColor;
            scorePercentage.color = loseColor;
        }

    }

    private void setEliminatedText()
    {
        eliminatedText.gameObject.SetActive(true);
    }

    private void setEliminated2ndAlienText()
    {
        eliminated2ndText.gameObject.SetActive(true);
    }

    public void Dismiss()
    {
        onDismissed.Invoke();
        Destroy(gameObject);
    }

    /// <summary>
    /// Raises onDismissed without destroying the popup.
    /// </summary>
    void fireCallBack()
    {
        onDismissed.Invoke();
    }

    void SetUpScores()
    {
        playerName.text = Game.instance.currentPlayer.playerName;
        gameName.text = Game.instance.singlePlayerScript.playerAction.GameNames[Game.instance.singlePlayerScript.playerAction.currentGame];

        // A score of 75 shows "%75" and sets the bar target to 0.75.
        scorePercentage.text = "%" + scoreNumber.ToString();
        scoreBarFillAmout = scoreNumber / 100;

        // The bar starts empty. Every colour and gradient is first set to the fail palette, then
        // switched to the win palette when wellDoneText contains SUCCESS.
        ProgressBar.fillAmount = 0;
       
        ProgressBar.color = Game.instance.RedFailColor;
        wellDoneText.color = Game.instance.RedFailColor;
        scorePercentage.color = Game.instance.RedFailColor;
        UpLight.color = Game.instance.RedFailColor;
        DownLight.color = Game.instance.RedFailColor;

        winTextGradient.topColor = Game.instance.RedFailColor;
        winTextGradient.bottomColor = darkLoseColor;

        percentageGradient.topColor = Game.instance.RedFailColor;
        percentageGradient.bottomColor = darkLoseColor;

        if (wellDoneText.text.Contains("SUCCESS"))
        {
            ProgressBar.color = Game.instance.GreenWinColor;
            wellDoneText.color = Game.instance.GreenWinColor;
            scorePercentage.color = Game.instance.GreenWinColor;
            UpLight.color = Game.instance.GreenWinColor;
            DownLight.color = Game.instance.GreenWinColor;

            winTextGradient.topColor = Game.instance.GreenWinColor;
            winTextGradient.bottomColor = darkWinColor;

            percentageGradient.topColor = Game.instance.GreenWinColor;
            percentageGradient.bottomColor = darkWinColor;
        }

        
      
        // The bar starts filling StartDelay seconds later, 0.8 by default.
        Invoke("startScoreBarAnimation",StartDelay);
        // The specialist note shows when the current task's bonusSkill is 0 or more.
        if (Game.instance.currentPlayer.currentTask.bonusSkill >= 0)
        {
            specialistText.SetActive(true);
        }
        else
        {
            specialistText.SetActive(false);
        }
    }

    void startScoreBarAnimation()
    {
        canFillScoreBar = true;
    }

    /// <summary>
    /// Each call closes SpeedForScoreBar of the remaining gap. Toward 0.75 at 0.05, the fill goes
    /// 0, 0.0375, about 0.073 and so on, slowing as it nears the target.
    /// </summary>
    public void UpdateScoreBar()
    {
        ProgressBar.fillAmount = Mathf.Lerp(ProgressBar.fillAmount,scoreBarFillAmout, SpeedForScoreBar);
    }

    // Update is called once per frame
    void Update()
    {

        // Fills only after the delay flag is set; once the fill reaches the target, the flag is
        // cleared and filling stops.
        if (ProgressBar.fillAmount < scoreBarFillAmout && canFillScoreBar)
        {
            UpdateScoreBar();
        }
        else if (ProgressBar.fillAmount >= scoreBarFillAmout)
        {
            canFillScoreBar = false;
        }
    }

    /// <summary>
    /// Both open their panels through the PopupManager on the Game object.
    /// </summary>
    public void Get_Rules()
    {
        Game.instance.GetComponent<PopupManager>().DisplayRules();
    }

    public void Get_Settings()
    {
        Game.instance.GetComponent<PopupManager>().DisplaySettings();
    }


}
