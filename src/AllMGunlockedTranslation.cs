/*
 * Swaps a Text label between "100% Unlocked" and "100% DESBLOQUEADO" to match
 * Game.instance.LanguagePreferenceUpdate, where 0 selects the first text and 1 the second. It
 * subscribes to Game.OnChangeLanguage only while enabled, so a language change rewrites the label
 * in place, and it does nothing while the object is inactive in the hierarchy.
 */
using UnityEngine;
using UnityEngine.UI;

public class AllMGunlockedTranslation : MonoBehaviour
{
    Text dialog;

	// Use this for initialization

	private void OnEnable()
	{
        dialog = GetComponent<Text>();
        Game.OnChangeLanguage += SetLanguage;
        // The call 0.1 s later repeats the swap, which catches label text that other code sets
        // after this OnEnable has run.
        Invoke("SetLanguage", 0.1f);
        SetLanguage();
    }
	private void OnDisable()
	{
        dialog = GetComponent<Text>();
        Game.OnChangeLanguage -= SetLanguage;
    }

    void SetLanguage()
    {
        if (gameObject.activeInHierarchy)
        {
            dialog = GetComponent<Text>();
            if (dialog.text.Equals("100% Unlocked"))
            {
                if (Game.instance.LanguagePreferenceUpdate == 1)
                {
                    dialog.text = "100% DESBLOQUEADO";
                }
            }
            else if (dialog.text.Equals("100% DESBLOQUEADO"))
            {
                if (Game.instance.LanguagePreferenceUpdate == 0)
                {
                    dialog.text = "100% Unlocked";
                }
            }
        }
    }

    void Update()
	{
		
	}
}
