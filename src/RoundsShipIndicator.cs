/*
 * Renders the game's turn progress onto a fixed row of slot images. traverseRounds reads turns and
 * currentTurn from Game and fits them to the slot count. It then styles each slot as played,
 * current or upcoming and hides the unused slots.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoundsShipIndicator : MonoBehaviour {
    
    public Image[] Rounds;
    public Sprite Played;
    public Sprite unPlayed;
    private int totalRounds;
    private int currentRound;
    
	void Start () {
	
	}
	
	void Update () {
	
	}
    public void traverseRounds(){
        totalRounds = Game.instance.turns;
        currentRound = Game.instance.currentTurn;
    
        // Both values are fitted to the slots. With 5 slots, 8 turns shows 5 slots and currentTurn
        // 7 becomes 7 % 5 = 2. A currentTurn of exactly 5 is kept, so no slot matches it and every
        // shown slot takes the played branch.
        totalRounds=totalRounds<= Rounds.Length ? Game.instance.turns : Rounds.Length;
        currentRound=currentRound<= Rounds.Length ? Game.instance.currentTurn :(Game.instance.currentTurn% Rounds.Length);
        
	    for (int i=0;i<totalRounds;i++){
            Rounds[i].gameObject.SetActive(true);
            
            if(i < currentRound){
			    Rounds[i].sprite = Played;
                Rounds[i].transform.GetChild(0).gameObject.SetActive(true);
                Rounds[i].transform.GetChild(1).gameObject.SetActive(false);
            }else if(i == currentRound){
                Rounds[i].sprite=unPlayed;
                Rounds[i].transform.GetChild(0).gameObject.SetActive(true);
                // Marks the previous slot; a round wrapped to 0 has none before it.
                if(i > 0)
                Rounds[i-1].transform.GetChild(1).gameObject.SetActive(true);
                Rounds[i].transform.GetChild(1).gameObject.SetActive(false);
            }
            else{
                Rounds[i].sprite = unPlayed;
                Rounds[i].transform.GetChild(0).gameObject.SetActive(false);
                Rounds[i].transform.GetChild(1).gameObject.SetActive(false);
            }
             
            
        }
	    for (int j=totalRounds;j<Rounds.Length;j++){
             Rounds[j].gameObject.SetActive(false);
        }
    }
}
