/*
 * Runs the countdown for choosing on the wild-card and forced-elimination panels and records the
 * player's choice. runTimer starts the countdown. Update ticks it each frame and draws the number
 * and ring of the panel that isForcedPanel selects. When time runs out, it calls notNow or
 * notForcedNow as if the player had declined. Each choice method stops the timer and hides its
 * panel, then appends a tag to GAManager.AlienString and sends it as a design event.
 */
using UnityEngine;
using UnityEngine.UI;

public class WildCard : MonoBehaviour {

    public GameObject alienWildCardPanel;
    public GameObject alienInvitePanel;
    public GameObject alienForcedEliminatePanel;
    public AlienInvite alienInvite;
    bool isTimming;
    float countDown;

    public int wildCardDamage = 7;
    public float timeToChoose = 3;

    public Image _timeToChooseRing;
    public Text timeChooseTimer;

    public Image _timeToChooseRingForced;
    public Text timeChooseTimerForced;

    [Header("Runtime Data")]
    public bool _isCardActive;
    public int roundToEffect;
    public bool _hasUsedWildCard;
    public bool _hasUsedForcedElimination;
    public bool isWaitingForceActivation;

    public bool isWaitingActivation;
    public bool showWildCardWarning;

    public bool isForcedPanel;

    /// <summary>
    /// The card takes effect on the next turn, while setCorupttionWildCard targets the current
    /// turn.
    /// </summary>
    public void useWildCard(){
        alienInvite.isTimming = false;
        isTimming = false;
        isWaitingActivation = true;
        roundToEffect = Game.instance.currentTurn+1;
        _hasUsedWildCard = true;
        alienInvite.isAlienChosen = true;
        alienWildCardPanel.SetActive(false);
        alienInvitePanel.SetActive(false);
        Debug.Log("Wild Card: Used");

        // Appends to AlienString instead of replacing it, so the sent event also carries any tags
        // already in the string.
        GAManager.AlienString += ":DisruptionUsed";
        GAManager.SendDesignEvent(GAManager.AlienString);
    }

    public void setCorupttionWildCard(){
        roundToEffect = Game.instance.currentTurn;
        _hasUsedWildCard = true;
    }

    public void notNow(){
        isTimming = false;
        _isCardActive = false;
        alienWildCardPanel.SetActive(false);
        Debug.Log("Wild Card: Not Now");

        GAManager.AlienString += ":DisruptionNotNow";
        GAManager.SendDesignEvent(GAManager.AlienString);
    }

    public void useForceElimination(){
        isTimming  = false;
        _hasUsedForcedElimination = true;
        isWaitingForceActivation = true;
        alienForcedEliminatePanel.SetActive(false);

        GAManager.AlienString += ":Eliminate:Round" + Game.instance.currentTurn.ToString();
        GAManager.SendDesignEvent(GAManager.AlienString);
    }

    public void notForcedNow(){
        isTimming  = false;
        alienForcedEliminatePanel.SetActive(false);

        GAManager.AlienString += ":EliminateNowNow:Round" + Game.instance.currentTurn.ToString();
        GAManager.SendDesignEvent(GAManager.AlienString);
    }



    /// <summary>
    /// Only sets the remaining time; the ring fill is still measured against timeToChoose, not
    /// against this value.
    /// </summary>
    public void runTimer(float time){
        countDown = time;
        isTimming = true;
    }

	// Update is called once per frame
	void Update () {
	    if(isTimming){
            countDown -= Time.deltaTime;
            if(isForcedPanel){
                timeChooseTimerForced.text = countDown.ToString("0");
                // The ring fills as time runs out: with timeToChoose 3 and countDown 1.5, the fill
                // is 1 - 1.5/3 = 0.5.
                _timeToChooseRingForced.fillAmount = 1 - (countDown * (1/timeToChoose));    
            }else{
                timeChooseTimer.text = countDown.ToString("0");
                _timeToChooseRing.fillAmount = 1 - (countDown * (1/timeToChoose));
            }

            // Both handlers clear isTimming, so the timeout fires only once per runTimer call.
            if(countDown < 0 ){
                if(isForcedPanel){
                    notForcedNow();
                }else{
                    notNow();
                }
                
            }
        }
	}
}
