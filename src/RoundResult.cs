/*
 * Fills the round result screen and runs the elimination flow. On enable it schedules showSplash
 * and a mutation tutorial check with Invoke. LinkWithData writes the damage, health and turn text,
 * sends an analytics event, refreshes the kill list and lose bars, asks Game to CheckGameOver, and
 * then shows the alien notice panels according to Game flags, clearing the one-shot flags as it
 * goes. An elimination runs DisplayEliminateScreen, then a PlayerChooser, then ConfirmKill, then a
 * DecisionConfirmation, then DisplayConfirmation, which shows the reveal and calls
 * Game.KillCharacter only when that popup is dismissed. The next-round button stays locked while a
 * wild card force activation is pending and is unlocked once an elimination is confirmed.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class RoundResult : MonoBehaviour
{

	
	public Text shipResult;
	public Text damageHpTitle;
	public Text shipHP;
	public Text workDone;
	public PlayerChooser playerChooserTemplate;
	public DecisionConfirmation decisionConfirmationTemplate;
	public SimpleTextPopup simpleTextTemplate;
	public Color positiveColor = Color.green;
	public Color negativeColor = Color.red;
	public Color cyanColor = Color.cyan;
	public LoseBarStatus loseBars;
	public RoundsShipIndicator roundShipIndicator;
	public string completeString = "Complete";
	public string incompleteString = "Incomplete";
	public Text joinedText;
	public float timeToShowPopUp = 1;
	public GameObject alienDeclineParent;
	public GameObject alienWarningParent;
	public GameObject alienWildCardParent;
	public GameObject alienForceEliminateParent;
	public int RoundsAfterAdShows = 3;
	public Button nextRoundButton;
	public Text nextRoundButtonText;
	public Image nextRoundButtonArrow1;
	public Image nextRoundButtonArrow2;
	public Color nextButtonActiveColor;
	public Color NextButtonInActiveColor;
	public GameObject eliminateButton;
	public float delaySplash =1;
	public GameObject specialSkill;
	public GameObject GeneralSkill;
	public AlienInvite alienInvite;
    public AudioSource popUpSound;
	
	public GameObject RoundResults;

	void OnEnable()
	{
		// Both calls are made by name after fixed delays, so the methods they name must keep those
		// exact names.
		Invoke ("showSplash",delaySplash);
		Invoke("checkMutationPanel",2f);
		eliminateButton.SetActive(true);
	}

	void checkMutationPanel()
	{
		// The mutation tutorial check runs only on turn 2 and only while its tutorial state is
		// still 0.
		if(Game.instance.currentTurn == 2 && Game.instance.getTutorialMutationState ==0)
		{
			Game.instance.GetComponent<Tutorial>().checkIfMutationTextShown();
		}
	}

	public void LinkWithData()
	{
        PlaySound();
		// Positive damage is shown with a minus sign in the negative colour, for example 5 becomes
		// "-5", and zero is shown as "0" in cyan. A negative value matches neither branch, so the
		// text and colours keep what they had.
		if(Game.instance.currentScenario.damage >0)
		{
			shipResult.text = "-"+ Game.instance.currentScenario.damage.ToString();
			shipResult.color = negativeColor;
			damageHpTitle.color = negativeColor;
		}
		else if(Game.instance.currentScenario.damage ==0)
		{
			shipResult.text = Game.instance.currentScenario.damage.ToString();
			shipResult.color = cyanColor;
			damageHpTitle.color = cyanColor;
		}
		
		shipResult.gameObject.SetActive (true);
		damageHpTitle.gameObject.SetActive (true);
        shipHP.text = Game.instance.currentScenario.shipsHealth + "/" + Game.instance.health;
        // The "00" format pads to two digits, so turn 3 of 10 reads "03/10".
        workDone.text = (Game.instance.currentTurn).ToString ("00") + "/" + Game.instance.turns;
		// This appends to the shared GAManager.EventString, so the string grows with every call
		// rather than starting fresh.
		GAManager.EventString += ":RoundResultHealth"+ Game.instance.currentHealth + "Damage"+ (Game.instance.currentScenario.damage).ToString("00");
		GAManager.SendDesignEvent(GAManager.EventString);
		UpdateKillList();
		loseBars.fillBars();
        // SendMessage is synchronous, so CheckGameOver finishes before the alien panels are set
        // below.
        Game.instance.SendMessage ("CheckGameOver");

        // All three notice panels are hidden first, so only panels chosen by the flags below end
        // up visible.
        alienDeclineParent.gameObject.SetActive(false);
        alienWarningParent.gameObject.SetActive(false);
        alienWildCardParent.gameObject.SetActive(false);

       // Both inner branches show the decline panel; the not-invited branch also clears
       // declinedPrevious so this notice appears only once. Clearing alienDeclined here also stops
       // the else-if below from firing for the same decline.
       if(Game.instance.declinedPrevious && !(Game.instance.alienJoined))
       {
           Debug.Log ("Declined Previous");
        
            if(Game.instance.alienInvited)
            {
                Debug.Log ("Invited Again ");
                alienDeclineParent.gameObject.SetActive(true);
                alienWarningParent.gameObject.SetActive(false);
            }
            else if(!(Game.instance.alienInvited))
            {
                  Debug.Log (" Not Invited Again ");
                Game.instance.declinedPrevious = false;
                alienDeclineParent.gameObject.SetActive(true);
                alienWarningParent.gameObject.SetActive(false);
            }
            Game.instance.alienDeclined = false;
       }
        // alienJoined is consumed here, so the warning shows for one round only.
        if(Game.instance.alienJoined)
            {
                
                    alienWarningParent.gameObject.SetActive(true);
                    alienDeclineParent.gameObject.SetActive(false);
                    Game.instance.alienJoined = false;
              
           
            }
            else if(Game.instance.alienDeclined)
            {
                  alienDeclineParent.gameObject.SetActive(true);
                  alienWarningParent.gameObject.SetActive(false);
            }
       
	     // The wild card warning is one-shot: its flag is cleared as soon as the panel is shown.
	     if(Game.instance._wildCard.showWildCardWarning)
	    {
			Game.instance._wildCard.showWildCardWarning=false;   
		    alienWildCardParent.SetActive(true);   
	    }
     
		// The next button is disabled and dimmed until DisplayConfirmation runs, which clears
		// isWaitingForceActivation and restores the white colours.
		if(Game.instance._wildCard.isWaitingForceActivation)
	    {
		       nextRoundButton.interactable = false;
		       nextRoundButtonText.color = NextButtonInActiveColor;
		       nextRoundButtonArrow1.color = NextButtonInActiveColor;
		       nextRoundButtonArrow2.color = NextButtonInActiveColor;
		       alienForceEliminateParent.SetActive(true);
	    }
	    else
	    {
             alienForceEliminateParent.SetActive(false);
	    }
    
		GeneralSkill.SetActive(false);
		specialSkill.SetActive(false);
		
		// The failure icons are shown and then both flags are reset, so each icon appears only for
		// the round in which it was set. The special icon copies its sprite from skillIcons at
		// Game.instance.specialSkill.
		if(Game.instance.didGeneralFailed)
		{
			 GeneralSkill.SetActive(true);
		}
		
		if(Game.instance.didSpecialFailed)
		{
			specialSkill.SetActive(true);
			specialSkill.GetComponent<Image>().sprite = Game.instance.GetComponent<SkillResources>().skillIcons[Game.instance.specialSkill].GetComponent<Image>().sprite;
		}
		
		Game.instance.didGeneralFailed = false;
		Game.instance.didSpecialFailed = false;
        
      Game.instance.gameObject.GetComponent<Tutorial>().checkIfRoundResultTextShown(); 
	}



  System.Collections.IEnumerator showAlienPopup( string s, float delayTime)
  {

	    // After the delay this clears alienJoined, builds a popup headed "ALERT" with the given
	    // text and hands its transform to Game's DisplayPopup.
	    yield return new WaitForSeconds(delayTime);
	    Game.instance.alienJoined = false;
		SimpleTextPopup textPopup = Instantiate(simpleTextTemplate);
		textPopup.text = s;
		textPopup.UpdateText();

		textPopup.wellDoneText.text = "ALERT";
		

		Game.instance.SendMessage ("DisplayPopup", textPopup.transform);
  }

 
	/// <summary>
	/// Builds the reveal popup for the eliminated character. An alien whose skill equals the
	/// current alien's skill is labelled "MASTER ALIEN", any other alien "CORRUPTED ALIEN", and a
	/// non-alien "INNOCENT".
	/// </summary>
	public void DisplayConfirmation (Character c)
	{	
		SimpleTextPopup textPopup = Instantiate(simpleTextTemplate);
        textPopup.isElimnatedPopup = true;
        textPopup.findMaster.gameObject.SetActive(false);

        textPopup.Skills.sprite = Game.instance.GetComponent<SkillResources>().skillIcons[c.skill].GetComponent<Image>().sprite;
        textPopup.Avatar.sprite = Game.instance.GetComponent<PortraitResources>().bgPortraits[c.skill];
        textPopup.eliminatedTitle.text =  c.playerName;

		if(c.isAlien)
         { 
           textPopup.isAlienEmilnated = true;
            if(c.skill == Game.instance.currentAlien.skill)
            {
               textPopup.text = "MASTER ALIEN";
            }     
            else
            {
                   textPopup.text = "CORRUPTED ALIEN";
            }

         }
         else
         {
             textPopup.isAlienEmilnated = false;
             textPopup.text = "INNOCENT";
         }
       
        textPopup.UpdateText();
        
            // The kill is deferred: the delegate captures c, and Game.KillCharacter runs only when
            // the popup is dismissed.
            textPopup.onDismissed.AddListener (delegate {Game.instance.KillCharacter(c); });
        

		Game.instance.SendMessage ("DisplayPopup", textPopup.transform);

        nextRoundButton.interactable = true;
        nextRoundButtonText.color = Color.white;
        nextRoundButtonArrow1.color = Color.white;
		nextRoundButtonArrow2.color = Color.white;

        Game.instance._wildCard.isWaitingForceActivation = false;
	
		GAManager.EventString += ":EliminatedPlayer" + c.skillName;
		GAManager.SendDesignEvent(GAManager.EventString);
       
       enableHudAndResults();
		
		// ScenarioPanel.checkIfMutationValid reads this list to decide whether mutation applies.
		Game.instance._difficultyManager.charactersEliminated.Add(c.skill);
	}

	public void ConfirmKill (Character c)
	{
		// toBeKilled is set before any confirmation, so it still holds c even when the player
		// cancels.
		Game.instance.toBeKilled = c;
		DecisionConfirmation confirmation = Instantiate(decisionConfirmationTemplate);
        confirmation.OnConfirmedEvent.AddListener (delegate {DisplayConfirmation (c); });
        confirmation.OnCanceledEvent.AddListener (delegate {enableHudAndResults (); });
		Game.instance.SendMessage ("DisplayPopup", confirmation.transform);
		// Results are hidden while the confirmation is open, and both the confirm and the cancel
		// path bring them back through enableHudAndResults.
		RoundResults.SetActive(false);
	}
	/// <summary>
	/// Does the same as ConfirmKill after a one-second wait, but leaves RoundResults visible.
	/// </summary>
	System.Collections.IEnumerator displayEliminationConfirmation(Character c)
	{
		
		

		yield return new WaitForSeconds(1f);
		Game.instance.toBeKilled = c;
		DecisionConfirmation confirmation = Instantiate(decisionConfirmationTemplate);
        confirmation.OnConfirmedEvent.AddListener (delegate {DisplayConfirmation (c); });
        confirmation.OnCanceledEvent.AddListener (delegate {enableHudAndResults (); });
		Game.instance.SendMessage ("DisplayPopup", confirmation.transform);
	}
	void enableHudAndResults()
	{
		RoundResults.SetActive(true);
	}

	public void DisplayEliminateScreen ()
	{
		// isSomeoneEliminated blocks a second chooser from opening.
		if (Game.instance.isSomeoneEliminated)
			// Do not open two popup decisions at the same time.
			return;

		PlayerChooser playerChooser = Instantiate(playerChooserTemplate);
		// The chooser passes the chosen Character straight to ConfirmKill.
		playerChooser.onPlayerChosen.AddListener (ConfirmKill);

		playerChooser.cancelable = true;
		playerChooser.choosePlayerText.SetActive(false);
		playerChooser.eliminationGlow.SetActive(true);
		playerChooser.EliminationText.SetActive(true);
        
        for(int i = 0;i < playerChooser.elimanateColoringSprites.Length; i++)
        {
             playerChooser.elimanateColoringSprites[i].color =  playerChooser.eliminateColor;
        }
        playerChooser.bg.color =  playerChooser.eliminateColorDark;
        playerChooser.cancelButton.color =  playerChooser.eliminateColor;
        Game.instance.SendMessage ("DisplayPopup", playerChooser.transform);
		
	}

	public void UpdateKillList() {
		// Passing true also gathers inactive children, so hidden entries are refreshed as well.
		HideIfCharacterDead[] hideOnDeath = GetComponentsInChildren<HideIfCharacterDead>(true);
		foreach(HideIfCharacterDead hod in hideOnDeath) {
			hod.UpdateDeadCharacters();
		}
	}
	
    public void OnNextPressed()
	{
        Debug.Log("OnNext Round Results");
        // The alien tutorial check runs on turn 1 while its tutorial state is 0.
        if(Game.instance.currentTurn ==1 && Game.instance.getTutorialAlienState ==0)
        {
            Game.instance.GetComponent<Tutorial>().checkIfAlienTextShown();
        }

		Game.instance.SendMessage("OnNextPressed");
       // SendMessage is synchronous, so the HUD refresh sees whatever Game's OnNextPressed has
       // changed.
       Game.instance.gameObject.GetComponent<SimpleHUDUpdater>().updateUI();
	}

	public void KillCharacterWithSkill(int skill)
	{
		// Only the first character with a matching skill is killed; the loop stops there.
		foreach(Character target in Game.instance.characters)
		{
			if (target.skill == skill)
			{
				Game.instance.KillCharacter(target);
				break;
			}
		}
        UpdateKillList();
	}

    public void PlaySound()
    {
       // When sound effects are turned off in AudioResources, no sound is played.
       if(!Game.instance.GetComponent<AudioResources>().sfx)
            return;
        popUpSound.Play();
    }

	void showSplash()
	{
	}
}
