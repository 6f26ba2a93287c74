/*
 * Labels a character "Alien" or "Human" from its isAlien flag when SetPlayer is called, using this
 * object's Text if no label was assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerAffiliationText : MonoBehaviour
{
	public Text playerAffiliationLabel;

    private Text getPlayerAffiliationLabel()
    {
        if (playerAffiliationLabel == null)
        {
            playerAffiliationLabel = GetComponent<Text>();
        }

        return playerAffiliationLabel;
    }

    private void SetPlayer(Character character)
    {
        getPlayerAffiliationLabel().text = character.isAlien ? "Alien" : "Human";
    }
}
