/*
 * Swaps a Text label between English and Portuguese game names by exact match against fixed
 * tables. changeLanguage maps English to Portuguese and changetoEnglish maps back; each leaves
 * unmatched text unchanged. The direction follows Game.instance.LanguagePreferenceUpdate: 1
 * selects Portuguese and any other value English. It runs at Start, on every OnChangeLanguage
 * event and every 5 seconds while enabled, each time through a 0.1 s delayed Invoke, so text
 * written into the label later is converted within about five seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class GameNamesOtherLanguage : MonoBehaviour {
	private string data = string.Empty;
	private Text ui_text;
	
	
	static Dictionary<string, int> gameNameIds;
	
	static Dictionary<string, int> translatedNameIds;


	void OnEnable () {
		ui_text=GetComponent<Text>();
		Game.OnChangeLanguage += SetLanguage;
		// The repeat starts 0.1 s after enabling and runs at 5 s intervals; OnDisable cancels it
		// by the same method name.
		InvokeRepeating ("SetLanguage", 0.1f, 5);
	}
	
	void OnDisable () {
		ui_text=GetComponent<Text>();
		CancelInvoke ("SetLanguage");
		Game.OnChangeLanguage -= SetLanguage;
	}

	void Start () {
		ui_text=GetComponent<Text>();
		if (Game.instance.LanguagePreferenceUpdate==1) {
			Invoke("changeLanguage",0.1f);
		}else {
			Invoke("changetoEnglish",0.1f);
		}
	}

	void SetLanguage(){
		if(gameObject.activeInHierarchy){
			ui_text=GetComponent<Text>();
			if(ui_text!=null){
				if (Game.instance.LanguagePreferenceUpdate==1) {
					Invoke("changeLanguage",0.1f);
				}else {
					Invoke("changetoEnglish",0.1f);
				}
			}
		}
	}

	void changeLanguage(){
		// Input must match a key exactly, including case and punctuation. For example, "DECS.
		// NUMBERS" becomes "ORDEM DECRESCENTE", while "Pulse" is left as it is.
		data = ui_text.text;
		
		
		switch (data)
		{
		case "PULSE":
			// ToUpper turns "Pulso" into "PULSO", which is the key changetoEnglish expects.
			data="Pulso".ToUpper ();
			break;
			
			
		case "STACKS":
			data="JOGO DE EMPILHAR".ToUpper ();
			break;
			
			
		case "PATTERNS":
			data="PADRÕES".ToUpper ();
			break;
			
			
		case "DECS. NUMBERS":
			data="ORDEM DECRESCENTE".ToUpper ();
			break;
			
		case "TRAIN":
			data="TREM".ToUpper ();
			break;
		case "CONNECT DOTS":
			data="LIGUE OS PONTOS".ToUpper ();
			break;
		case "GUITAR":
			data="GUITARRA".ToUpper ();
			break;
		case "ODD NUMBERS":
			data="NÚMEROS ÍMPARES".ToUpper ();
			break;
		case "POWER TAP":
			data="TOQUE PODEROSO".ToUpper ();
			break;
		case "ASC. NUMBERS":
			data="ORDEM CRESCENTE".ToUpper ();
			break;
		case "EVEN NUMBERS":
			data="NÚMEROS PARES".ToUpper ();
			break;
		case "COUPLING":
			data="PARCEIROS".ToUpper ();
			break;
		case "STICKS":
			data="BARRAS".ToUpper ();
			break;
		case "MAZE":
			data="LABIRINTO".ToUpper ();
			break;
		case "PRISONERS":
			data="PRISIONEIROS".ToUpper ();
			break;
		case "MATCH":
			data="PARTIDA".ToUpper ();
			break;
		default:
			break; 
			
			
		}
		ui_text.text = data;
	}
	
	void changetoEnglish(){
		// This is the reverse table. Its keys are the upper-cased forms produced by
		// changeLanguage, so a round trip restores the original English name.
		data = ui_text.text;
		
		
		switch (data)
		{
		case "PULSO":
			data="PULSE".ToUpper ();
			break;
			
			
		case "JOGO DE EMPILHAR":
			data="STACKS".ToUpper ();
			break;
			
			
		case "PADRÕES":
			data="PATTERNS".ToUpper ();
			break;
			
			
		case "ORDEM DECRESCENTE":
			data="DECS. NUMBERS".ToUpper ();
			break;
			
		case "TREM":
			data="TRAIN".ToUpper ();
			break;
		case "LIGUE OS PONTOS":
			data="CONNECT DOTS".ToUpper ();
			break;
		case "GUITARRA":
			data="GUITAR".ToUpper ();
			break;
		case "NÚMEROS ÍMPARES":
			data="ODD NUMBERS".ToUpper ();
			break;
		case "TOQUE PODEROSO":
			data="POWER TAP".ToUpper ();
			break;
		case "ORDEM CRESCENTE":
			data="ASC. NUMBERS".ToUpper ();
			break;
		case "NÚMEROS PARES":
			data="EVEN NUMBERS".ToUpper ();
			break;
		case "PARCEIROS":
			data="COUPLING".ToUpper ();
			break;
		case "BARRAS":
			data="STICKS".ToUpper ();
			break;
		case "LABIRINTO":
			data="MAZE".ToUpper ();
			break;
		case "PRISIONEIROS":
			data="PRISONERS".ToUpper ();
			break;
		case "PARTIDA":
			data="MATCH".ToUpper ();
			break;
		default:
			break; 
			
			
		}
		ui_text.text = data;
		
	}
}
