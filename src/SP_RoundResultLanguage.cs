/*
 * Translates a round-result label between four English phrases and their Portuguese forms by exact
 * match, leaving any other text unchanged. The direction follows LanguagePreferenceUpdate (1 to
 * Portuguese, otherwise English). It is applied 0.1 s after Start, after each OnChangeLanguage
 * event, and every 5 seconds while enabled, so a result written into the label later is converted
 * at the next check.
 */
using UnityEngine;
using UnityEngine.UI;

public class SP_RoundResultLanguage : MonoBehaviour {
	
	private Text ui_text;

	void OnEnable () {
		if(gameObject.activeInHierarchy)
		ui_text=GetComponent<Text>();
		
		Game.OnChangeLanguage += SetLanguage;
		InvokeRepeating ("SetLanguage", 0.1f, 5);
	}
	
	void OnDisable () {
		CancelInvoke ("SetLanguage");
		Game.OnChangeLanguage -= SetLanguage;
	}
	void Start () {
		ui_text=GetComponent<Text>();
		if (Game.instance.LanguagePreferenceUpdate == 1) {
			Invoke("changeTexttoBrazil",0.1f);			
		}else{
			Invoke("changeTexttoEnglish",0.1f);
		}
	}
	
	void SetLanguage(){
		if(gameObject!=null && gameObject.activeInHierarchy){
			ui_text=GetComponent<Text>();
			if (Game.instance.LanguagePreferenceUpdate == 1) {
				Invoke("changeTexttoBrazil",0.1f);			
			}else{
				Invoke("changeTexttoEnglish",0.1f);
			}
			
			
		}
	
	}

	void changeTexttoEnglish()
	{
		if(gameObject!=null && gameObject.activeInHierarchy){
			// Reads from the component directly but writes through ui_text, which Start and
			// SetLanguage assign to that same component before either method is invoked.
			string temp = GetComponent<Text> ().text;
			if (temp.Equals ("TEMPO ESGOTADO")) {
				ui_text.text=string.Empty;
				ui_text.text="TIME'S UP";
			}else if (temp.Equals ("ESCOLHA ERRADA")) {
				ui_text.text=string.Empty;
				ui_text.text="WRONG CHOICE";
			}else if (temp.Equals ("SUCESSO"))
			{
				ui_text.text="SUCCESS";
			}else if(temp.Equals ("FALHA"))
			{
				ui_text.text="FAILURE";
			}		
		}

	}

	void changeTexttoBrazil()
	{
		if(gameObject!=null && gameObject.activeInHierarchy){
			string temp = GetComponent<Text> ().text;
			if (temp.Equals ("TIME'S UP")) {
				ui_text.text=string.Empty;
				ui_text.text="TEMPO ESGOTADO";
			}else if (temp.Equals ("WRONG CHOICE")) {
				ui_text.text=string.Empty;
				ui_text.text="ESCOLHA ERRADA";
			}else if (temp.Equals ("SUCCESS"))
			{
				ui_text.text="SUCESSO";
			}else if(temp.Equals ("FAILURE"))
			{
				ui_text.text="FALHA";
			}					
			}
	}
	
	// Update is called once per frame
	void Update () {


	}
}
