/*
 * Shows the single-player level label, hides it in other modes, and rewrites it when the game's
 * language changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpLevelNumberDisplayer : MonoBehaviour {

    public Text levelText;


    // Use this for initialization
    void OnEnable () {
        levelText = GetComponent<Text>();
        Game.OnChangeLanguage += SetLanguage;
        // Start also runs here, so visibility is refreshed on every enable, not just the first.
        Start();

	}
	
    void OnDisable(){
        levelText = GetComponent<Text>();
        Game.OnChangeLanguage -= SetLanguage;
    }

    public void Start () {
        if(Game.instance.isSinglePlayer){
            levelText.enabled = true;
        }else{
            levelText.enabled = false;
        }

	}


    void SetLanguage(){
        int playerGames = Game.instance.getSP_playedGames();
        // Subtracts 1 because UpdateLevelText adds 1 back: with 4 played games the label shows 4.
        UpdateLevelText(playerGames-1);
    }


    public void UpdateLevelText(int playedGames){
        
        int curLang = Game.instance.LanguagePreferenceUpdate;

        // Language codes other than 0 and 1 leave the text unchanged.
        if(curLang == 0){
            levelText.text = "LEVEL " + ( playedGames + 1 ).ToString();    
        }else if(curLang == 1){
            levelText.text = "Nível " + ( playedGames + 1 ).ToString().ToUpper();    
        }
    }
}
