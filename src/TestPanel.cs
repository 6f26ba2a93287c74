/*
 * Debug picker for the next mini-game. On enable it disables every button and then enables the
 * first getUnlockedMGCount of them. GameSelected marks every game as played except the chosen one,
 * so PlayerActions' next draw can only land on that index.
 */
using UnityEngine;

public class TestPanel : MonoBehaviour {

public PlayerActions gamePanel;

public GameObject[] buttons;
public Color textInActiveColor;
public Color activeColor;

void OnEnable()
{
   
   gamePanel = Game.instance.singlePlayerScript.SPSwitcherUI._playerActions;
   
   for(int i =0; i < buttons.Length;i++)
   {
       buttons[i].GetComponent<UnityEngine.UI.Button>().interactable = false;
       buttons[i].transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().color =textInActiveColor;
   }
   
   // Buttons are matched to game indexes by position, so the button order must follow
   // availableGames.
   for(int i =0; i < Game.instance.getUnlockedMGCount;i++)
   {
       buttons[i].GetComponent<UnityEngine.UI.Button>().interactable = true;
       buttons[i].transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().color =activeColor;
   }
   
}


void Update()
{
	
}

public void onClose()
{
    Destroy(this.gameObject);
}

public void GameSelected(int index)
{
       for(int i = 0; i < gamePanel.availableGames.Length;i++){
			gamePanel.playedGames[i] = true;
		}
		
		gamePanel.playedGames[index] = false;

    Destroy(this.gameObject);

  
}
}
