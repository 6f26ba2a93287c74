/*
 * Shows one of two inspector strings on a Text: English for preference 0 and Brazil for 1,
 * upper-cased, with "$" turned into line breaks. Other preference values leave the text alone. It
 * applies at enable, again after 0.1 s and 2 s, and on each OnChangeLanguage event.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguageChange : MonoBehaviour {
	public string English=string.Empty;
	public string Brazil=string.Empty;
	private int Current_Language;
	private Text dialog;

	void OnEnable () {
		dialog=GetComponent<Text>();
		SetLanguage ();
		Invoke ("SetLanguage", 0.1f);
		Invoke ("SetLanguage", 2f);
		Game.OnChangeLanguage += SetLanguage;
	}
	
	void OnDisable () {
		CancelInvoke ("SetLanguage");
		Game.OnChangeLanguage -= SetLanguage;
	}

	void SetLanguage()
	{
		Current_Language = Game.instance.LanguagePreferenceUpdate;
		switch (Current_Language) {
				case 0 :
						OnEnglish ();
						break;

				case 1 :
						OnBrazil ();
						break;
				
				default :

						break;
				
				}
	}

	void OnEnglish()
	{
		dialog = GetComponent<Text> ();
		if (dialog != null) {
			// The replaced string is written back to the field, so later calls find no "$" left.
			English = English.Replace("$","\n");
			dialog.text = English.ToUpper ();
		}
	}

	void OnBrazil()
	{
		dialog = GetComponent<Text> ();
		if (dialog != null) {
			Brazil = Brazil.Replace("$","\n");
			dialog.text = Brazil.ToUpper ();
		}
	}
}
