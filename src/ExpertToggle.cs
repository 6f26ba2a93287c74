/*
 * Two-button difficulty switch. Each handler sends setNormalLevel or setExpertLevel to the Game
 * object by name, then shows the matching background and gives that button's label the active
 * color.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExpertToggle : MonoBehaviour
{
	public Button normal;
	public Button hard;

	public Color activeColor;
	public Color inActiveColor;

	public GameObject bgElementNormal;
	public GameObject BgElementHard;

	public Text textNormalButton;
	public Text textHardButton;
	// Use this for initialization
	public void OnEnable ()
	{
		// Every enable resets to normal difficulty, so choosing hard does not last after the panel
		// is reopened.
		OnNormal ();
	}

	public void OnHard()
	{
		Game.instance.SendMessage ("setExpertLevel");
		bgElementNormal.SetActive (false);
		BgElementHard.SetActive (true);
		textNormalButton.color = inActiveColor;
		textHardButton.color = activeColor;
    }

	public void OnNormal()
	{
		Game.instance.SendMessage ("setNormalLevel");
		bgElementNormal.SetActive (true);
		BgElementHard.SetActive (false);
		textNormalButton.color = activeColor;
		textHardButton.color = inActiveColor;
    }
}
