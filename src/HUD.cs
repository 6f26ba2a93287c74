/*
 * Shows health and round as two-digit numbers, such as round 3 of 10 as "03/10", read from
 * Game.instance once per enable.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUD : MonoBehaviour {
    public Text currentHpHud;
    public Text currentRoundHud;
    
    void OnEnable()
    {
        UpdateValues();
    }
	
    void Update()
    {

    }

    void UpdateValues()
    {
        currentHpHud.text = Game.instance.currentHealth.ToString("00");
        currentRoundHud.text = Game.instance.currentTurn.ToString("00") + "/" + Game.instance.turns;
    }
}
