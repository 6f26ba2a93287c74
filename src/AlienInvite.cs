/*
 * Runs the alien recruitment flow for the turn. checkIfInviteValid chooses what to show: the
 * invite panel for an alien, a wild card or forced elimination panel, or the accept panel for an
 * invited player. Update drives one countdown for two phases. Choosing (isInviteTimer) calls
 * choosePlayer when time runs out, and accepting (isAcceptTimer) calls onInviteNo. Accepting turns
 * the current character into the secondary alien in Game, and a decline is recorded so the next
 * invite shows declineMessage. isCancelTimer keeps a late timeout from undoing an accepted invite.
 */
using UnityEngine;
using UnityEngine.UI;
using Boomlagoon.JSON;
using UnityEngine.Events;

public class AlienInvite : MonoBehaviour {

    [Header ("Invite Trigger Parameters")]
    public int minInviteTurnLevel = 2;
    public int minInviteHealthLevel = 5; 
    public int minNumberOfPlayers = 5;
    public bool isAlienChosen = false;

    public GameObject invitePanelAlien;
    public GameObject invitePanelPlayer;

    public GameObject[] players;
    public int targetAlienIndex = 0 ;
    public Transform playerChooserTemplate;
   
    public float timeToChoose = 3;
    public float timeToAccept = 5;

    public bool isTimming = false;
    private float countDown = 0;
    public Image  _timeToChooseRing;
    public Image _timeToAcceptRing;
    public Text timeToAcceptText;
    private bool isAcceptTimer = false;
    private bool isInviteTimer = false;
    private bool isPlayerChoosen = false;
    private bool isCancelTimer = false;

    public GameObject declineMessage; 
    public GameObject descriptionMessage;

    public WildCard wildCard;
    private bool hasChooseInvite = false;
    public GameObject wildCardButton;
    
    void Start () {	
	}
	
	// Update is called once per frame
	void Update () {
	  // The rings fill as time runs out, because fillAmount = 1 - countDown/total: with
	  // timeToChoose 3 and countDown 1.5, the ring is half full. If neither phase flag is set, the
	  // countdown still runs and only stops.
	  if (isTimming) {
			countDown -= Time.deltaTime;
			if(isInviteTimer)
			{
			_timeToChooseRing.fillAmount = 1 - countDown * (1.0f / timeToChoose);
			}
			else if(isAcceptTimer)
			{
			timeToAcceptText.text = countDown.ToString ("0");
			_timeToAcceptRing.fillAmount = 1 - countDown * (1.0f / timeToAccept);
			}

			// Clearing isTimming and the phase flag before the callback makes each timeout fire
			// only once.
			if (countDown < 0) {
				isTimming = false;
				if(isInviteTimer)
				{
					isInviteTimer = false;
					choosePlayer ();			
				}
				else if(isAcceptTimer)
				{
				isAcceptTimer = false;
				onInviteNo ();
				}
			} 

		}
	}

	public void checkIfInviteValid()
	{
			
		// The checks are nested, so all must pass: turn and health at their minimums, no alien
		// chosen yet, the current character is an alien, and enough players. With
		// minInviteTurnLevel 2 on turn 1, no invite panel appears.
		if(minInviteTurnLevel <= Game.instance.currentTurn ) 
		{	
		if(minInviteHealthLevel <= Game.instance.currentHealth ) 
		{ 
		if(isAlienChosen ==  false ) 
		{
		if (Game.instance.characters [Game.instance.currentPlayerIndex].isAlien) 
		{
		if(minNumberOfPlayers <= Game.instance.numberOfPlayers)
		{	
			if(Game.instance.alienDeclined == true)
			{declineMessage.SetActive(true);
			 descriptionMessage.SetActive(false);
			}
			else{
				declineMessage.SetActive(false);
				descriptionMessage.SetActive(true);
				Game.instance.declinedPrevious = false;
			}

			// The 0.6 second delay applies to the panel only; the messages above are switched at
			// once.
			Invoke("ShowInvitePanel",0.6f);
		 }
		}
		}
		}
		}

		// This check needs fewer than minNumberOfPlayers, and the invite block needs at least that
		// many, so the two never both open. The wild card panel is offered only until
		// _hasUsedWildCard is set.
		if(Game.instance.characters[Game.instance.currentPlayerIndex].isAlien && minNumberOfPlayers > Game.instance.numberOfPlayers && wildCard._hasUsedWildCard == false && minInviteTurnLevel <= Game.instance.currentTurn)
		{
			wildCard.alienWildCardPanel.SetActive(true);
			wildCard.isForcedPanel = false;
			wildCard.runTimer(wildCard.timeToChoose);
		}
		// Forced elimination comes only after the wild card has been used, and only for the
		// character whose skill matches currentAlien. It also waits until the turn is past the
		// card's roundToEffect.
		if(Game.instance.characters[Game.instance.currentPlayerIndex].isAlien && Game.instance.characters[Game.instance.currentPlayerIndex].skill == Game.instance.currentAlien.skill &&  wildCard._hasUsedWildCard &&  wildCard._hasUsedForcedElimination == false && Game.instance.currentTurn > Game.instance._wildCard.roundToEffect ){
			
			wildCard.alienForcedEliminatePanel.SetActive(true);
			wildCard.isForcedPanel = true;
			wildCard.runTimer(wildCard.timeToChoose);
		}

		// This check is independent of the alien checks above, so an invited player gets the
		// accept panel after the same delay.
		if(Game.instance.currentPlayer.isInvited == true)
		{
		Invoke("showInviteToPlayer",0.6f);
		}
	}

	private void ShowInvitePanel()
	{
		if(hasChooseInvite == true)
		{
		wildCardButton.SetActive(false);
		}

		isPlayerChoosen = false;
		// The previous decline is copied before alienDeclined is reset on the next line.
		Game.instance.declinedPrevious = Game.instance.alienDeclined;
		isCancelTimer = Game.instance.alienJoined = Game.instance.alienDeclined = false;
		Game.instance.alienInvited = false;
		invitePanelAlien.SetActive(true);
		isAcceptTimer = false;
		isInviteTimer = true;
		runTimer(timeToChoose);

		GAManager.AlienString = "AlienInviteShow";
		GAManager.SendDesignEvent(GAManager.AlienString);

	}

 public void choosePlayer()
	{
	// Both a click and the choose timeout reach here, so the flag lets only the first one open the
	// chooser. Nothing opens while a wild card waits to activate.
	if(isPlayerChoosen == false && wildCard.isWaitingActivation == false)
	{
	hasChooseInvite = true;
	Transform popUpTransform = Instantiate(playerChooserTemplate);
	Game.instance.SendMessage("DisplayPopup", popUpTransform);

	isPlayerChoosen = true;
	invitePanelAlien.SetActive(false);

	// Suffixes are appended to the string from ShowInvitePanel, giving
	// "AlienInviteShow:SendInvite".
	GAManager.AlienString +=  ":SendInvite";
	GAManager.SendDesignEvent(GAManager.AlienString);
	}
	}

	public void Cancel()
	{
	invitePanelAlien.SetActive(false);
	// Marking a player as chosen makes the still-running choose timeout do nothing in
	// choosePlayer.
	isPlayerChoosen = true;
	Game.instance.alienInvited = false; 
	}

	public void showInviteToPlayer()
	{	
	// The flags must be set before runTimer, because Update reads them on the next frame.
	isAcceptTimer = true;
	isInviteTimer = false;
	runTimer(timeToAccept);
	invitePanelPlayer.SetActive(true);
	}

	public void onInviteYes()
	{
	// The accept timer keeps running; this flag makes its timeout return early in onInviteNo.
	isCancelTimer = true;
	isAlienChosen = true;  
	Game.instance.currentPlayer.isInvited = false;
	Game.instance.alienInvited = false;
	Game.instance.characters[Game.instance.currentPlayerIndex].isAlien = true;
	GameObject player = Game.instance.characters[Game.instance.currentPlayerIndex].gameObject;
	player.name = player.name + " (Alien)1";
	Game.instance.currentSecondaryAlien = Game.instance.characters[Game.instance.currentPlayerIndex];
	invitePanelPlayer.SetActive(false);
	Game.instance.alienJoined = true;
	Game.instance.declinedPrevious = false;
	Game.instance._wildCard.setCorupttionWildCard();

	GAManager.AlienString +=  ":AcceptInvite";
	GAManager.SendDesignEvent(GAManager.AlienString);
	}

	/// <summary>
	/// Does nothing once the invite has been accepted; a decline stops the accept timer.
	/// </summary>
	public void onInviteNo()
	{if(isCancelTimer)
	{	return;}else{
	// Setting alienDeclined makes the next checkIfInviteValid show declineMessage instead of the
	// description.
	isTimming = false;
	invitePanelPlayer.SetActive(false);
	Game.instance.currentPlayer.isInvited = false;
	Game.instance.alienDeclined = true;
	Game.instance.alienInvited = false;

	GAManager.AlienString +=  ":DeclineInvite";
	GAManager.SendDesignEvent(GAManager.AlienString);
	}
	}

	/// <summary>
	/// Only restarts the countdown; callers choose the phase through isInviteTimer and
	/// isAcceptTimer first.
	/// </summary>
	public void runTimer(float time)
{

	countDown = time;
	isTimming = true;

}
}
