/*
 * Shows one name entry when enabled; AddName stores its text uppercased under the given index and
 * hides the entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerNameSinglePlayer : MonoBehaviour {

    public PlayerNameEntity playerNameEntitie;
	// Use this for initialization
	void OnEnable () {
        playerNameEntitie.gameObject.SetActive(true);
	}

    public void AddName(int id)
    {
        Game.playerNames[id] = playerNameEntitie._text.text.ToUpper();
        playerNameEntitie.gameObject.SetActive(false);
    }

}
