/*
 * Manages up to six player name slots. Adding fills the first inactive slot, removing hides a slot
 * and brings back the add button, and count is recomputed from the slots' isActive flags after
 * each change. Entered names are stored in Game.playerNames by slot index, and reset restores the
 * default names.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;

public class PlayerNameSetup : MonoBehaviour {

    public PlayerNameEntity[] playerNameEntities;
    public int count;
    public GameObject addButton;
	// Use this for initialization
	void Start () {
        count = getCurrentCount();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void AddName(int id)
    {
        // The pattern accepts only letters, digits and whitespace, but its result is only logged;
        // storing below depends solely on the text being non-empty.
        Regex rgx = new Regex(@"^[a-zA-Z0-9\s]+$");
        if (rgx.IsMatch(playerNameEntities[id]._text.text))
        {

            Debug.Log("Valid");
        }
        else
        {

            Debug.Log("Not valid");
        }

        if (playerNameEntities[id]._text.text != string.Empty)
        {
            // Stored uppercased, so "abc" becomes "ABC".
            Game.playerNames[id] = playerNameEntities[id]._text.text.ToUpper();

        }
        else
        {
            Debug.Log("Empty is no man's name");
        }
    }

    public void RemovePlayers(int id)
    {

        playerNameEntities[id].gameObject.SetActive(false);
        playerNameEntities[id].isActive = false;
        if (addButton.activeSelf == false)
            addButton.SetActive(true);
        count = getCurrentCount();

        // Asks the Game object, by message name, to play its back-button sound.
        Game.instance.SendMessage("PlayBackButtonX");

    }

    public void AddPlayer()
    {
        count = getCurrentCount();
        // Six is the slot limit. With six active nothing changes, and the add button is hidden
        // once the sixth slot is filled below.
        if (count >= 6)
        {
            return;
        }
        // First inactive slot in array order, or -1 when all are active.
        int indexID = getCurrentIndex();
        if (indexID == -1 || indexID >= playerNameEntities.Length)
        {
            return;
        }

        playerNameEntities[indexID].gameObject.SetActive(true);
        playerNameEntities[indexID].isActive = true;
        if (getCurrentCount() == 6)
        {
            addButton.SetActive(false);
        }
        count = getCurrentCount();
    }

    public  int getCurrentCount()
    {
        int count = 0;
        for (int i = 0; i < playerNameEntities.Length; i++)
        {
            if (playerNameEntities[i].isActive)
            {
                count += 1;
            }
        }
        return count;
    }

    public int getCurrentIndex()
    {
         int index = -1;
        for(int i = 0; i < playerNameEntities.Length; i++)
        {
            if(!playerNameEntities[i].isActive)
            {
                index = i;
                break;
            }
        }
        return index;
    }

    public void reset()
    {
        for(int i = 0; i < playerNameEntities.Length ; i ++)
        {
            // Slot i gets "PLAYER " plus i+1, so slot 0 becomes PLAYER 1; its field is then
            // cleared and its placeholder refreshed.
            Game.playerNames[i] = "PLAYER " + (i + 1).ToString();
            playerNameEntities[i]._inputField.text = string.Empty;
            Debug.Log("PLAYER " + (i + 1).ToString());
            playerNameEntities[i].setValues();
        }

    }
}
