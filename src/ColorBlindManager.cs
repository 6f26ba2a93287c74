using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ColorBlindManager : MonoBehaviour 
{
	public Toggle colorBlindToggle;
	private bool shouldPlayToggle = false;

	void OnEnable()
	{
		// The first change handled after enabling plays no sound, so syncing the toggle below
		// stays silent.
		shouldPlayToggle = false;
		colorBlindToggle.isOn = Game.instance.currentPlayer.isColorBlind;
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
