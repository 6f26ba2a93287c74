/*
 * Records each player's result on the current task in arrays indexed by player slot, which
 * LoseBarStatus reads to draw its bars. Awake publishes the component as a static instance, so the
 * last one to wake is the one used. SaveProgress copies the current task's score and max score for
 * the current player, shows a red or green flash, plays the matching sound and sends an analytics
 * event. A loss also adds a wrong attempt and sets a general or special fail flag on Game.
 */
using UnityEngine;

public class PlayerProgressScore : MonoBehaviour {

    public int MaxAttempts=4;
    public static PlayerProgressScore instance;
    public int[] wrongAttempts;
    private int currentPlayerIndex;
    public float[] currentScore;
    public float[] maxScore;

    // Use this for initialization
    void Awake()
    {
        instance = this;
    }
     void Update () {
	
	}
    public void SaveProgress(bool isWin)
    {
         if(!isWin){
             Game.instance.redFlash.SetActive(true);
            currentPlayerIndex=Game.instance.currentPlayerIndex;
            // The arrays must be sized for every player index; an index past their length throws.
            wrongAttempts[currentPlayerIndex] = wrongAttempts[currentPlayerIndex] + 1;

            maxScore[currentPlayerIndex] = Game.instance.currentPlayer.currentTask.maxScore;
            currentScore[currentPlayerIndex] = Game.instance.currentPlayer.currentTask.score;
			
             // The sign of bonusSkill tells apart a general fail (negative) and a special fail
             // (a skill, 0 included).
             if(Game.instance.currentPlayer.currentTask.bonusSkill < 0) {
			 		Game.instance.didGeneralFailed = true;
				 	Debug.Log("General Fail");
			 }
             else if (Game.instance.currentPlayer.currentTask.bonusSkill >= 0) {
			 		Game.instance.didSpecialFailed = true;
					// A special fail stores the current player's skill, not the task's bonusSkill.
					Game.instance.specialSkill = Game.instance.currentPlayer.skill;
				 	Debug.Log("Special Fail");
			 }
				 // Appends to the event string that PlayerMode began, e.g. ":Player2:Fail", then
				 // sends the combined string.
				 GAManager.EventString += ":Player"+Game.instance.currentPlayerIndex+":Fail";
				 Game.instance.GetComponent<AudioResources>().PlayMGFailure();
			GAManager.SendDesignEvent(GAManager.EventString);
    }else{
			Game.instance.GreenFlash.SetActive(true);
            currentPlayerIndex=Game.instance.currentPlayerIndex;
			maxScore[currentPlayerIndex] = Game.instance.currentPlayer.currentTask.maxScore;
			currentScore[currentPlayerIndex] = Game.instance.currentPlayer.currentTask.score;
			GAManager.EventString += ":Player"+Game.instance.currentPlayerIndex+":Win";
			Game.instance.GetComponent<AudioResources>().PlayMGWin();
			GAManager.SendDesignEvent(GAManager.EventString);
		}
    }
}
