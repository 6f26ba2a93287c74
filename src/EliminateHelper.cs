/*
 * Per-avatar elimination panel tied to a character index. In Awake the index becomes -1 when it is
 * not below the player count, which blocks showing the panel. Opening a panel reports +1 to the
 * button and closing reports -1. Confirming hands the character to RoundResult and toggles the
 * button.
 */
using UnityEngine;

public class EliminateHelper : MonoBehaviour {

    public GameObject eliminatePanel;
    public RoundResult _roundResult;
    public EliminateButton _eliminatedButton;
	private bool sentByMe;
    public int myId;
  

    
    void Start()
    {
    }
    
    void Awake()
    {
        if (myId >= Game.instance.numberOfPlayers)
        {
            this.myId = -1;

        }
    }
    public void showElimination()
    {
		// Also requires the character to be alive and no one to be eliminated yet this round.
		if (this.myId != -1 && Game.instance.characters[this.myId].isAlive && !Game.instance.isSomeoneEliminated)
		{
			show();
			sentByMe = true;
			// The broadcast reaches this helper too. sentByMe lets it skip its own broadcast,
			// while every sibling closes its open panel, leaving only this one open.
			transform.parent.BroadcastMessage("disbaleEliminatePanel",SendMessageOptions.DontRequireReceiver);
		}
	}
	public void show(){
        if (this.myId != -1 && this.gameObject.activeSelf && !eliminatePanel.activeSelf && Game.instance.characters[this.myId].isAlive && !Game.instance.isSomeoneEliminated)
        {
            eliminatePanel.SetActive(true);
            _eliminatedButton.setCountForActivePanels(1);
        }
     
	}

    public void onYes(int id)
    {
        eliminatePanel.SetActive(false);
        _roundResult.ConfirmKill(Game.instance.characters[this.myId]);
        _eliminatedButton.Eliminate();
      


    }
    public void onNo()
    {
        if (eliminatePanel.activeSelf && Game.instance.characters[this.myId].isAlive)
        {
            eliminatePanel.SetActive(false);
            _eliminatedButton.setCountForActivePanels(-1);
          
        }
    }

	public void disbaleEliminatePanel(){
      if(!sentByMe)
			onNo();
		else
			sentByMe = false;
	}
}
