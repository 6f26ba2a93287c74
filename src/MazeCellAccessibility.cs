/*
 * For color-blind players, shows a marker on maze cells whose parent MazeCell state string
 * contains Target or Start. Target uses spriteList[0] with targetSize, and Start uses
 * spriteList[1] with startSize. OnEnable calls Start, so the check repeats each time the cell is
 * enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class MazeCellAccessibility : MonoBehaviour
{
    public bool isActive;
    public List<Sprite> spriteList;
    public Vector2 targetSize;
    public Vector2 startSize;
    private int index;

    void OnEnable()
	{
		Start ();
	}

    void Start ()
    {
        if(Game.instance.characters[Game.instance.currentPlayerIndex].isColorBlind)
            isActive = true;
        else
            isActive = false;

        if(isActive)
        {
            string str = GetComponentInParent<MazeCell>().stateString;
            if(str.Contains("Target"))
            {
                this.GetComponent<Image>().enabled = true;
                index = 0;
                this.GetComponent<Image>().sprite = spriteList[index];
                this.GetComponent<RectTransform>().sizeDelta = targetSize;
            }
            // If the state string contains both words, the Start branch runs second, so its sprite
            // and size win.
            if(str.Contains("Start"))
            {
                this.GetComponent<Image>().enabled = true;
                index = 1;
                this.GetComponent<Image>().sprite = spriteList[index];
                this.GetComponent<RectTransform>().sizeDelta = startSize;
            }
        }
    } 
}
