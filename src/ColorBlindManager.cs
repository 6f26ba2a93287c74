using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ColorBlindManager : MonoBehaviour 
{
	public Toggle colorBlindToggle;
	private bool shouldPlayToggle = false;

	void OnEnable()
	{
		// Syncing the toggle below plays no sound; the player's own changes after it do.
		shouldPlayToggle = false;
		colorBlindToggle.isOn = Game.instance.currentPlayer.isColorBlind;
		shouldPlayToggle = true;
	}

	public void OnColorBlindToggleChanged () 
	{
		Game.instance.currentPlayer.isColorBlind = colorBlindToggle.isOn;
		if (shouldPlayToggle)
			Game.instance.GetComponent<AudioResources>().PlayToggleSound ();
		// Every later change plays the toggle sound.
		shouldPlayToggle = true;
	}
}
