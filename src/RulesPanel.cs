/*
 * Forwards each rules-menu button to its matching handler on the Tutorial component of the Game
 * object. That component is looked up each time the panel is enabled, so the handlers depend on
 * OnEnable having run first.
 */
using UnityEngine;

public class RulesPanel : MonoBehaviour {
public GameObject rulesPanelMain;
public GameObject rulesPanelSub;
public GameObject[] subPanels;
 private Tutorial tutorialScript;
	
	
	void OnEnable()
	{
		tutorialScript = Game.instance.gameObject.GetComponent<Tutorial>();
    }
  
    public void onGeneral () {

	tutorialScript.onSetupInfoPressed();
   

   
	}
	public void onCharacter () {
		
	
		tutorialScript.onCharacterInfoPressed();
	}
	public void onMission () {
	
        tutorialScript.onObjectiveInfoPressed();
	}
	

    public void onScore(){
		
		tutorialScript.onRoundResultInfoPressed();
	}
   
   public void onAlienInvite()
   {
	   tutorialScript.onAlienInfoRulePressed();
   }

   public void onAlienWild()
   {
       tutorialScript.onAlienWildPressed();
   }
   
   public void onMutation()
   {
       tutorialScript.onMutationInfoPressed();
   }

	public void onBack () {
		rulesPanelMain.SetActive(false);
	}

    /// <summary>
    /// Uses activeSelf, so a sub-panel counts as open even when one of its parents is inactive.
    /// </summary>
    bool checkActive(){

	  bool state = false; 

	  for(int i =0; i< subPanels.Length;i++)
	  {
		  if(subPanels[i].activeSelf)
		  {
			  state = true; 
		  }
	  }

	  return state;
	}
}
