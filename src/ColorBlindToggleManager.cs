/*
 * Keeps a color-blind toggle and the current character's isColorBlind flag in step, and shows the
 * matching state. OnEnable copies the flag into the toggle in single-player mode. setGameColorMode
 * copies the toggle back into the flag, hides the off image and sets the ON/OFF label to match,
 * then calls ShowText. ShowText makes both labels fully visible and schedules TweenAlpha to fade
 * them out.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ColorBlindToggleManager : MonoBehaviour
{
    public Toggle colorBlindToggle;
    public Image cbImageOff;
    public Image cbImageOn;

	public Text staticText;
	public Text detailText;

	public Color fullAlpha;
	public Color noAlpha;
	public float fadeTime;
	public float waitTime;

	private Sprite savedOffImage;
    private bool imageChanged = false;
    public bool isLockScreenToggle = false;
    public bool isCharacterLockscreen = false;
	public bool isSPMode;

    void OnEnable()
    {
        // On a character lock screen the toggle always starts off, and every running LeanTween is
        // cancelled, not only this object's.
        if (isCharacterLockscreen)
        {
            colorBlindToggle.isOn = false;
			LeanTween.cancelAll ();
        }    

		if (isSPMode)
		{
			colorBlindToggle.isOn = Game.instance.characters[Game.instance.currentPlayerIndex].isColorBlind;
			if(colorBlindToggle.isOn)
			{
				cbImageOff.enabled = false;
				detailText.text = "ON";
			}
			else
			{
				cbImageOff.enabled = true;
				detailText.text = "OFF";
			}
		}
    }

	void ShowText()
	{
        // Lock-screen toggles skip the global cancel, so other tweens on that screen keep running
        // while the labels reappear.
        if (!isLockScreenToggle)
    		LeanTween.cancelAll();

		staticText.color = fullAlpha;
		detailText.color = fullAlpha;

		// The labels stay fully opaque for waitTime seconds, then TweenAlpha fades both to noAlpha
		// over fadeTime.
		Invoke ("TweenAlpha", waitTime);
	}

	void TweenAlpha()
	{
		LeanTween.textColor(staticText.rectTransform, noAlpha, fadeTime);
		LeanTween.textColor(detailText.rectTransform, noAlpha, fadeTime);
	}

	public void setGameColorMode()
    {
		Game.instance.characters[Game.instance.currentPlayerIndex].isColorBlind = colorBlindToggle.isOn;

		if(colorBlindToggle.isOn)
		{
			cbImageOff.enabled = false;
			detailText.text = "ON";
		}
		else
		{
			cbImageOff.enabled = true;
			detailText.text = "OFF";
		}

		ShowText();
	}
}
