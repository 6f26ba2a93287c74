/*
 * Shows the spriteOverlay image only when the current character is color-blind, and hides the
 * Image otherwise. Reroll applies this on each enable and can be called again after the setting
 * changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class GeneralAccessibility : MonoBehaviour
{
	public bool isActive;
	public Sprite spriteOverlay;

	void Start ()
	{
		if(Game.instance.characters[Game.instance.currentPlayerIndex].isColorBlind)
			isActive = true;
		else
			isActive = false;

		if(isActive)
		{
			this.GetComponent<Image>().enabled = true;
			this.GetComponent<Image>().sprite = spriteOverlay;
		}

	}

	public void OnEnable()
	{
		Reroll();
	}

	public void Reroll()
	{
		this.GetComponent<Image>().enabled = true;
		if(Game.instance.characters[Game.instance.currentPlayerIndex].isColorBlind)
		{
			this.GetComponent<Image>().sprite = spriteOverlay;
		}
		else
		{
			this.GetComponent<Image>().enabled = false;
		}

	}
}
