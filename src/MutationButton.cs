/*
 * Flips the difficulty manager's isMutated flag on click and shows its current value as True or
 * False text.
 */
using UnityEngine;
using UnityEngine.UI;

public class MutationButton : MonoBehaviour
{
    public Text _text;
    void OnEnable()
	{
		_text.text = ""+ Game.instance._difficultyManager.isMutated ;	
	}
	
	public void OnClicked()
	{
		Game.instance._difficultyManager.isMutated = !Game.instance._difficultyManager.isMutated;
        _text.text = ""+ Game.instance._difficultyManager.isMutated ;
	}
}
