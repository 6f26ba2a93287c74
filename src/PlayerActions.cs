/*
 * Chooses one mini-game for each new scenario and records the actions a player performs.
 * OnScenarioChanged reads the unlocked count, draws a random unlocked index whose played flag is
 * false, marks it played, sends DeactivateAll to every other unlocked game and ActivateAll to the
 * chosen one. playedGames works as a shuffle bag: once every unlocked flag is true they are all
 * cleared, so each unlocked game comes up once per cycle. The action methods update the current
 * scenario or task and then send OnActionPerformed to Game.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerActions : MonoBehaviour
{
    /// <summary>
    /// Indexed the same way as availableGames; both arrays need at least getUnlockedMGCount
    /// entries.
    /// </summary>
    public bool[] playedGames;
    public GameObject[] availableGames;
    public string[] GameNames;
    /// <summary>
    /// True when the last drawn index was 3, 7, 9 or 10.
    /// </summary>
    public bool wasNumberVarient;

    private int countForUnlockedGames;
    public int currentGame;
  
    private void OnEnable()
    {
    }
  //called by singlemessage listener
    public void OnScenarioChanged(Scenario scenario)
    {
        // The unlocked count is read again for every scenario, so newly unlocked games join the
        // draw straight away.
        countForUnlockedGames = Game.instance.getUnlockedMGCount;
        Debug.Log("Total Games are " +countForUnlockedGames);
         int indexToActivate =  drawGame();
        
        // Overwrites the flag with whether this draw falls in the set 3, 7, 9, 10.
        markIfWasNumberBefore(indexToActivate);
        currentGame = indexToActivate;

        playedGames[indexToActivate] = true;
        GameObject activateGameObject = null;

        // Only the unlocked entries are visited, so game objects at higher indexes are left as
        // they are.
        for (int i = 0; i < countForUnlockedGames;i++)
        {
                if (i == indexToActivate)
                {
                    activateGameObject = availableGames[i];
                }
                else
                {
                  availableGames[i].SendMessage("DeactivateAll");
                }  
        }

        activateGameObject.SendMessage("ActivateAll");
    }

    int drawGame()
    {
        Camera.main.GetComponent<MiniGameMusicController>().PlayRandomMGTrack();
        // This must run before the retry loop below: if every unlocked flag were true, the loop
        // could never find a free index. For example, with 4 unlocked games and flags T,T,F,T,
        // Random.Range(0,4) is retried until it returns 2, since the integer upper bound is
        // exclusive.
        checkIfAllPlayed();
        int index = Random.Range(0, countForUnlockedGames);

        if(playedGames[index])
        {
            while(playedGames[index])
            {
                index = Random.Range(0, countForUnlockedGames); 
            }
            
        }
        
        return index; 
    }
    bool checkIfWasNumberBefore(int index)
    {
        // Returns true only when this index is in the set and the previous draw was in it too.
        if(index == 3 || index == 7 || index == 9 || index ==10)
        {
                if(wasNumberVarient)
                {
                  return true;
                }
        }
        return false;
    }

    void markIfWasNumberBefore(int index)
    {
        if(index == 3 || index == 7 || index == 9 || index ==10)
        {
                wasNumberVarient = true;
        }
        else
        {
            wasNumberVarient = false;
        }

    }
    /// <summary>
    /// Clears the flags only when none of the unlocked entries is still false.
    /// </summary>
    void checkIfAllPlayed()
    {
        bool hasUnplayedGame = false;
        for(int i = 0;i < countForUnlockedGames ; i++)
        {
            if(!(playedGames[i]))
            {
             hasUnplayedGame = true;
            }
        }
        if(!hasUnplayedGame)
        {
            for(int i = 0;i < countForUnlockedGames ; i++)
            {
                playedGames[i] = false; 
            }
        }
    }

    void safteyCheckForNumberGamesOnlyAvailable()
    {
       
        if(!(playedGames[3]) && !(playedGames[7]) && !(playedGames[9]) && !(playedGames[10]))
        {
            for(int i = 0;i < countForUnlockedGames; i++)
            {
                 // Random.Range(0,2) returns 0 or 1, so this can only clear those two entries.
                 playedGames[Random.Range(0,2)] = false;
            }
        }
      
    }

    public void LinkWithData()
    {

     

    }


    // performed actions
    public void ContributeSpecialSkill()
    {
        // Each action changes the current scenario or task first and then notifies Game, so the
        // OnActionPerformed handler already sees the change.
        Game.instance.currentScenario.contributedSpecialSkills.Add(Game.instance.currentPlayer.skill);
        Game.instance.SendMessage("OnActionPerformed");
    }

    public void ContributeGeneralSkill()
    {
        Game.instance.currentScenario.contributedGeneralSkills++;
        Game.instance.SendMessage("OnActionPerformed");
    }
    public void CompleteTask ()
    {
        Game.instance.currentPlayer.currentTask.executed = true;
        Game.instance.SendMessage("OnActionPerformed");
    }

    //if the player decides to sabotage during his turn
    public void Sabotage()
    {
        // Sabotage changes no scenario data; it only sends the notification.
        Game.instance.SendMessage("OnActionPerformed");
    }
}
