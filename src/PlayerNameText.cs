/*
 * Writes the character's playerName into a Text label when SetPlayer is called, falling back to
 * this object's Text if no label was assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerNameText : MonoBehaviour
{
	public Text playerNameLabel;


    private Text getPlayerNameLabel()
	{
        if (playerNameLabel == null)
        {
            playerNameLabel = GetComponent<Text>();
        }

		return playerNameLabel;
	}



	private void SetPlayer(Character character)
	{
		GameObject panel = GameObject.FindGameObjectWithTag ("PlayerChoosePanel");
		// A panel tagged PlayerChoosePanel must carry a PlayerChooser, because pc.cancelable is
		// read directly; every branch writes the same name.
		if (panel != null) {
			PlayerChooser pc = panel.GetComponent<PlayerChooser> ();
			if (!pc.cancelable) {
				getPlayerNameLabel ().text = character.playerName;
			} else {
				getPlayerNameLabel ().text = character.playerName;
			}
		} else {
			getPlayerNameLabel ().text = character.playerName;
		}
	}
}
