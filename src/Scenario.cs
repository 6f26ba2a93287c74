using UnityEngine;
using System.Collections.Generic;

public class Scenario : MonoBehaviour
{
  public int[] neededSpecialSkills;
  public int neededGeneralSkills;
  [Header("Ignore above")]
  [Multiline()]
  public string description;
  public string Brazildescription;
  public Task[] tasks;
  [Header("Game controlled - do not edit")]
  public List<int> contributedSpecialSkills = new List<int>();
  public int contributedGeneralSkills;
  public List<Task> taskInstances;
  public bool completed;
  public bool specialWorkComplete;
  public bool generalWorkComplete;
  public int damage;
  public int shipsHealth;
  public int turn;
  public float maxScore;
  public float actualScore;
  public float scorePercentage;
  public bool shipDestroyed;

  //End turn
  public void FinishTurn()
  {
    if (completed)
    {
      Debug.LogWarning("Trying to complete a scenario multiple times");
    }
    completed = true;
    int numberOfPlayers = Game.instance.characters.Count -1;
    Game.instance.GetComponent<AudioResources>().SetVloumeMainMusic(1f);
    Camera.main.GetComponent<MiniGameMusicController>().StopMGTrack();
    maxScore = 0f;
    actualScore = 0f;
    foreach (Task task in taskInstances)
    {
        if (task.assignedPlayer != null)
        {
         if(task.bonusSkill < 0)
		 {				
         maxScore += 1;
         actualScore += (task.score/task.maxScore);
		 }
         else
		 {
         maxScore += numberOfPlayers;
         actualScore += (numberOfPlayers * (task.score/task.maxScore));
		 }
	 }
    }
	
	if(Game.instance._wildCard._isCardActive)
	{
		setRoundResultWarning();
	}

    scorePercentage = actualScore / maxScore;
  if (scorePercentage == 1f)
    {
        damage = 0;
       }
	   else if(scorePercentage > 0.8f){
        damage =  Game.instance.regularDamage;
      }
	  else if(scorePercentage > 0.7f){
        damage =  Game.instance.regularDamage * 2;
      } 
      else if(scorePercentage > 0.6f){
        damage =  Game.instance.regularDamage * 3;
      }
      else if(scorePercentage >0.5f){
        damage =  Game.instance.regularDamage * 4;
      }
      else if(scorePercentage >0.2f){
		  // setRoundResultWarning has already switched the card off; its warning flag tells
		  // that the card was active this round.
		  if(Game.instance._wildCard.showWildCardWarning)
		  {
			  Game.instance._wildCard._isCardActive = false;
              damage =  Game.instance._wildCard.wildCardDamage;
		  }
		  else
		  {
           damage =  Game.instance.specialDamage;
	      }
      }
      else if(scorePercentage <= 0.2f)
      {
		  if(Game.instance._wildCard.showWildCardWarning)
		  {
	      Game.instance._wildCard._isCardActive = false;
		  damage =  Game.instance._wildCard.wildCardDamage + Game.instance.regularDamage;
		  }else{
			  
		  damage =  Game.instance.specialDamage + Game.instance.regularDamage;
		  }
      }

	  if (Game.instance._difficultyManager.isMutated)
	  {
	  Game.instance._difficultyManager.isMutated = false;
	  }
	  
	  if(Game.instance._wildCard.roundToEffect == Game.instance.currentTurn + 1 && Game.instance._wildCard.isWaitingActivation)
	  {
	  Game.instance._wildCard.isWaitingActivation = false;
	  Game.instance._wildCard._isCardActive = true;
	  Game.instance._difficultyManager.isMutated = true;
	  }
	  
    Game.instance.currentHealth -= damage;
    if (Game.instance.currentHealth < 0) Game.instance.currentHealth = 0;
    shipsHealth = Game.instance.currentHealth;
    if(shipsHealth < 0) shipsHealth = 0;
    turn = Game.instance.currentTurn;
    if(shipsHealth <= 0){
      shipDestroyed = true;
      }else{
      Game.instance._demageFiller.percentageWorkDone = scorePercentage;
      if (Game.instance.currentTurn < Game.instance.turns)
      {
      Game.instance._demageFiller.updateUI();
      }
    }
  }
  
public string Get_Description()
  {
    int languageId = Game.instance.LanguagePreferenceUpdate;
	string localDescription = string.Empty;
    if(languageId == 0)
	{
	localDescription = description;
	}
	else if(languageId == 1)
	{
	localDescription = Brazildescription;	
	}
	return localDescription;
  }

  void setRoundResultWarning()
  {
	 Game.instance._wildCard._isCardActive = false;
	 Game.instance._wildCard.showWildCardWarning = true;
  }

  public bool IsSpecialWorkAppropriate()
  {//check to see if some one working has special skill

   foreach (Task task in taskInstances)
    {
         if(task.bonusSkill < 0)continue;
		 
        if(task.assignedPlayer.skill == task.bonusSkill)
		{
				return true;
			} 
	}
		return false;
  }

  public bool IsSpecialistWorkComplete()
  {
    foreach (Task task in taskInstances)
    {
         if(task.bonusSkill < 0)continue;
        if(task.executed == false)
		{
			return false;
		}
    }
    return true;
  }

  public bool IsGeneralWorkComplete()
  {
    foreach (Task task in taskInstances)
    {
        if(task.bonusSkill >=0 )continue;
        if(task.executed == false){
			return false;
		}	
    }
    return true;
  }

  public bool NeedsSkill(int skill)
  {
    foreach (Task task in tasks)
    {
      if (task.bonusSkill == skill)
      {
        return true;
      }
    }
    return false;
  }
}
