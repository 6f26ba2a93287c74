/*
 * Shows the briefing for the current scenario and builds its task instances. LinkCurrentScenario
 * sets up the buttons from an unlock flag, shows the description, clears the old special-task
 * icons and disables the play buttons until OnTaskAssigned enables them. It then creates one
 * instance per non-filler task, each with an icon, fills the remaining player slots with filler
 * instances, and stores the whole list on currentScenario.taskInstances. The title getters read
 * the tasks cached during that pass.
 */
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class ScenarioPanel : MonoBehaviour
{
    public Text scenarioDescription;
    public Text specialTaskDescription;
    public Transform specialTaskContainer;
    public Text generalTaskDescription;
    public Text generalTaskCount;
    public Transform generalTaskContainer;
    
    public Transform chooseSkillIcon;

    public Button playButton;
    public Text playButtonText;

    public Button playButtonLarge;
    public Text playButtonLargeText;
    public Color active;
    public Color inactive;

    [Header ("Widget Templates")]
    public Transform taskTitleTemplate;
	
	public Transform skillContainerTemplate;
	
	public GameObject selectMGButton;
	
	public GameObject flash;
	
	
	 Task fillerTask;
     Task specialistTask;
    
    
    Transform getSkillIndicator(int skill)
    {
    	// The skill argument is not used; every call clones the same chooseSkillIcon template.
    	return Instantiate(chooseSkillIcon);
    }

	Transform getGeneralistSkillIndicator()
	{
		return Instantiate(Game.instance.GetComponent<SkillResources>().generalIcon);
	}
	
    public void OnTaskAssigned()
	{
		Debug.Log("Task assigned scenario panel");
		playButton.interactable = true;
		playButton.GetComponent<Image>().color = active;
                playButtonText.color = new Color(playButtonText.color.r, playButtonText.color.g, playButtonText.color.b, 1.0f);
                 playButtonLarge.interactable = true;
        playButtonLarge.GetComponent<Image> ().color = active;
                playButtonLargeText.color = new Color(playButtonLargeText.color.r, playButtonLargeText.color.g, playButtonLargeText.color.b, 1.0f);
	}

    void checkIfMutationValid()
    {
        // Mutation is switched on when the scenario's first needed special skill belongs to an
        // eliminated character. This only ever sets the flag to true and never clears it.
        if(Game.instance._difficultyManager.charactersEliminated.Contains(Game.instance.currentScenario.neededSpecialSkills[0]))
        {
            Debug.Log("Mutation is Enabled");
            Game.instance._difficultyManager.isMutated = true;
        }
    }

    public void LinkCurrentScenario()
	{	
		
		// Any value other than 0 or 1 leaves the buttons as they were.
		if( Game.instance.getUnlockedMGSelectButton ==0)
		{
			selectMGButton.SetActive(false);
			playButton.gameObject.SetActive(false);
			playButtonLarge.gameObject.SetActive(true);
		}
		else if(Game.instance.getUnlockedMGSelectButton ==1)
		{
			selectMGButton.SetActive(true);
			playButton.gameObject.SetActive(true);
			playButtonLarge.gameObject.SetActive(false);
		}

		if (scenarioDescription!=null)
        {
			scenarioDescription.text = Game.instance.currentScenario.Get_Description ();
		}
		
		// Clear task images

		foreach(Transform t in specialTaskContainer)
		{
			Destroy(t.gameObject);
		}
		
		// Both play buttons stay disabled until OnTaskAssigned runs; the large button keeps its
		// active colour, and only its text fades to 0.4 alpha.
		playButton.interactable = false;
		playButton.GetComponent<Image>().color = inactive;
		playButtonText.color = new Color(playButtonText.color.r, playButtonText.color.g, playButtonText.color.b, 0.4f);
		playButtonLarge.interactable = false;
		playButtonLarge.GetComponent<Image>().color = active;
		playButtonLargeText.color = new Color(playButtonLargeText.color.r, playButtonLargeText.color.g, playButtonLargeText.color.b, 0.4f);

		
		int countSpecial = 0;
		
		Task filler = null;

		Task task = null;
		
		System.Collections.Generic.List<Task> tasks = new System.Collections.Generic.List<Task>();
		 

		// If there are several fillers, the last one wins, and specialistTask and the special
		// description end up holding the last non-filler task.
		foreach (Task t in Game.instance.currentScenario.tasks) 
		{
			if(t.filler )
			{
				filler = t;
			}else{
				task = t.createInstance();
				
				tasks.Add(task);
				
				Transform skillIndicator = getSkillIndicator(t.bonusSkill);
				skillIndicator.GetComponent<TaskIndicator>().referencedTask = task;
				skillIndicator.SetParent(specialTaskContainer, false);

                specialistTask = task;
                specialTaskDescription.text = task.Get_Title();
                countSpecial++;
                checkIfMutationValid();
			}
		}

        fillerTask = filler;

		// Create generals
        generalTaskDescription.text = filler.Get_Title();
                   // With 5 players and 1 special task, the count shows "4" and the loop below
                   // adds 4 filler instances, giving 5 tasks in all.
                   generalTaskCount.text = (Game.instance.numberOfPlayers - countSpecial).ToString();
		// countSpecial doubles as the loop counter; when there are as many special tasks as
		// players or more, no filler is added.
		for( ; countSpecial < Game.instance.numberOfPlayers; countSpecial++)
		{
			Task t = filler.createInstance();
			tasks.Add(t);
		}
		
		
		Game.instance.currentScenario.taskInstances = tasks;

        if(Game.instance.getTutorialObjectiveState ==0)
        {
        Game.instance.gameObject.GetComponent<Tutorial>().checkIfObjectiveTextShown();
        }
	}
	
	public void checkFlash()
	{
		// showFlash is one-shot: it is cleared the first time the flash is shown.
		if(Game.instance.showFlash)
		{
			Game.instance.showFlash=false;
			flash.SetActive(true);
		}
		else
		{
			flash.SetActive(false);
		}
	}

    public void OnPlayPressed () {
		// The round number is appended to the shared GAManager.EventString before the event is
		// sent.
		GAManager.EventString +=":Round"+ Game.instance.currentTurn;
		GAManager.SendDesignEvent(GAManager.EventString);
		Game.instance.SendMessage("OnPlayPressed");
		 
		 
     }
    
     
     public void Updatetitles () {
		
		scenarioDescription.text = Game.instance.currentScenario.Get_Description ().ToUpper();
    
     }

    public string SS_desc_update(){
	
		// Holds a value only after LinkCurrentScenario has found a non-filler task.
		return specialistTask.Get_Title();
	}
	
	public string General_desc_update(){
		
		 return fillerTask.Get_Title();
	}
	
}
