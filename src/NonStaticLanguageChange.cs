/*
 * Translates a Text by position in two parallel inspector arrays: the current text is found in one
 * array and replaced by the entry at the same index in the other. The direction follows
 * LanguagePreferenceUpdate (1 to brazil, otherwise english). It is applied at Start, on
 * OnChangeLanguage, and every 5 seconds while enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class NonStaticLanguageChange : MonoBehaviour {
	public string[] english;
	public string[] brazil;
	public bool is_choosePlayer;
	private Text UI_text;

	void OnEnable () {
		UI_text=GetComponent<Text>();
		Game.OnChangeLanguage += SetLanguage;
		InvokeRepeating ("SetLanguage", 0.1f, 5);
	}

	void OnDisable () {
		UI_text=GetComponent<Text>();
		CancelInvoke ("SetLanguage");
		Game.OnChangeLanguage -= SetLanguage;
	}

	void Start () {
		if (Game.instance.LanguagePreferenceUpdate == 1) {
				Invoke("changeLang",0.0001f);			
			}else{
				Invoke("changetoEnglish",0.0001f);
			}
		}
	void SetLanguage(){
		if(UI_text!=null){

			if (Game.instance.LanguagePreferenceUpdate == 1) {
					Invoke("changeLang",0.0001f);			
				}else{
					Invoke("changetoEnglish",0.0001f);
				}
			
		}
	}
	void changeLang()
	{
		int tempPosition=-1;
		// If a string appears twice, the last match wins; text found in neither array is left
		// unchanged. The target array must be at least as long as the source.
		for(int i=0;i<english.Length;i++)
		{
			if(english[i].Equals(UI_text.text))
			{
                tempPosition = i;
			}
		}
		
		if(tempPosition!=-1)
		{
			
			UI_text.text=string.Empty;
            UI_text.text = brazil[tempPosition];
		}
	}
	void changetoEnglish()
	{
		int tempPosition=-1;
		for(int i=0;i<brazil.Length;i++)
		{
			if(brazil[i].Equals(UI_text.text))
			{
                tempPosition = i;
			}
		}
		
		if(tempPosition!=-1)
		{
			
			UI_text.text=string.Empty;
            UI_text.text = english[tempPosition];
		}
	}
}
