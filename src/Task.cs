/*
 * Describes a scenario task. createInstance clones it for the current turn under one shared
 * container, so runtime fields never change the source. A bonusSkill below 0 marks general work;
 * any other value names the skill that task needs. GetPoints turns score into points, and
 * getMaxPoints gives the most a task can award.
 */
using UnityEngine;


public class Task : MonoBehaviour
{
	[Header("Lore data")]
	public string title = "Do work. What else?";
	public string Braziltitle = string.Empty;
    public int bonusSkill = -1;
    public int damage;
    public bool filler = false;
    public bool isPicked;
    
    [Header("Runtime info")]
    public Character assignedPlayer;
    public bool executed;
    public int turn;
    public float maxScore;
    public float score;

  Transform getContainer()
  {
    // The container is looked up by name and created only if absent, so all instances share it.
    GameObject container = GameObject.Find(containerName);
    if (container == null)
    {
      container = new GameObject(containerName);
    }
    return container.transform;
  }

  static string containerName = "Game - Task Container";

  //Create an instance of a task so we don't edit the original
  public Task createInstance()
  {
    Task task = Instantiate(this);
    task.turn = Game.instance.currentTurn;
    task.transform.SetParent(getContainer());
    return task;
  }
//geting points from task to be aded to the individual character
    public float GetPoints()
    {
    // This is one less than the number of characters.
    int numberOfPlayers = Game.instance.characters.Count -1;
    float points = 0;
    if (bonusSkill < 0)
    {
    // 50/numberOfPlayers is integer division: with 4, it gives 12, and score/maxScore of 0.5 gives
    // 6 points. A skill task gives 50 times the same ratio. If numberOfPlayers is 0, the integer
    // division throws.
    points += ((50/numberOfPlayers) * (score/maxScore));
    }
    else{
    points += 50 * (score/maxScore);
    }
    if (points < 0 ){
    points = 0;
    }
    
    return points;
    }

public string Get_Title()
   {
    int languageId = Game.instance.LanguagePreferenceUpdate;
	string localTitle = string.Empty;
    // Language 0 gives title and language 1 gives Braziltitle; any other id gives an empty string.
    if(languageId == 0)
	{
	localTitle = title;
	}
	else if(languageId == 1)
	{
	localTitle = Braziltitle;	
	}
	return localTitle;
   }
    //maxPoints that can be gained from task
    public float getMaxPoints(){
    int numberOfPlayers = Game.instance.characters.Count -1;
    float points;

    if (bonusSkill < 0)
    {
    // For any nonzero maxScore, maxScore/maxScore is 1, so the result is the full share.
    points = ((50/numberOfPlayers) * (maxScore/maxScore));
    }else{
    points = 50 * (maxScore/maxScore);
    }
    if (points < 0 ){
    points = 0;
    }
    
    return points;
    }
}
