/*
 * For colour-blind players in the cable game, shows a sprite that stands in for the parent
 * ScoreIndicator's colour. Start reads the current character's isColorBlind flag, then matches the
 * parent colour against seven configured colours and shows the sprite at the matching position in
 * spriteList.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ScoreIndicatorAccessibility : MonoBehaviour {

    public bool isActive;
    public List<Sprite> spriteList;
    /// <summary>
    /// Stays 0 when no colour matches, so the first sprite is used.
    /// </summary>
    private int index = 0;

    public Color redValue;
    public Color yellowValue;
    public Color lightGreenValue;
    public Color blueValue;
    public Color tealValue;
    public Color purpleValue;
    public Color darkGreenValue;


	// Use this for initialization
	void Start () {
	    if(Game.instance.characters[Game.instance.currentPlayerIndex].isColorBlind){
            isActive = true;
        }else{
            isActive = false;
        }

        if(isActive && GetComponentInParent<ScoreIndicator>().isCablegame){
            GetComponent<Image>().enabled = true;

            Color colorToBeCheched = GetComponentInParent<ScoreIndicator>().myColor;

            // Colours are compared by their text form, and the checks do not exclude each other:
            // when several match, the last matching check wins.
            if(colorToBeCheched.ToString().Contains(redValue.ToString())){
                index = 0;
            }

            if(colorToBeCheched.ToString().Contains(yellowValue.ToString())){
                index = 1;
            }
            if(colorToBeCheched.ToString().Contains(lightGreenValue.ToString())){
                index = 2;
            }

            if(colorToBeCheched.ToString().Contains(blueValue.ToString())){
                index = 3;
            }

            if(colorToBeCheched.ToString().Contains(tealValue.ToString())){
                index = 4;
            }

            if(colorToBeCheched.ToString().Contains(purpleValue.ToString())){
                index = 5;
            }
            if(colorToBeCheched.ToString().Contains(darkGreenValue.ToString())){
                index = 6;
            }

            // spriteList must hold an entry for every index the checks can pick, up to 6.
            GetComponent<Image>().sprite = spriteList[index];
        }
	}
	
}
