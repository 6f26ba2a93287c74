/*
 * Offers a tutorial link. Until the video has been opened once, the panel shows a reward line and
 * the coin. The first open adds VideoEarnedValue to currency, plays the coin animation and sets
 * getFirstTimeVideo to 1. Either button destroys the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayTutorialVideo : MonoBehaviour {
    public string URL;
    public int VideoEarnedValue;
    public GameObject coin;
    public Text message;

	void OnEnable () {
        // This handler is subscribed even in the reward state, so a language change replaces the
        // reward line with the prompt.
        Game.OnChangeLanguage += SetLanguage;
        if (Game.instance.getFirstTimeVideo == 0)
        {
            message.text = "\u2026 =  5";
            coin.SetActive(true);
        }
        else
        {
            SetLanguage();
            coin.SetActive(false);
        }
	}
    void OnDisable()
    {
        Game.OnChangeLanguage -= SetLanguage;
    }
    void SetLanguage()
    {
        if (Game.instance.LanguagePreferenceUpdate == 0)
        {
            message.text = "TELL ME MORE?";
        }
        else
        {
            message.text = "SABER MAIS?";
        }
    }

    public void onWatchTutorial()
    {
        Application.OpenURL(URL);
        if (Game.instance.getFirstTimeVideo == 0)
        {
            Game.instance._currencyManager.addToCurrency(VideoEarnedValue);
            CoinsAnimationFromAds.CoinsAnim();
            Game.instance.getFirstTimeVideo = 1;
        }
        onClose();
        
    }
    public void onClose()
    {
        Destroy(gameObject);
    }
	
}
