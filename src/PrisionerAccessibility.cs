/*
 * For color-blind players, shows a color marker on a prisoner, choosing spriteList[0-3] for Red,
 * Green, Yellow or Blue. The color comes from colorTypeOverride, or from the parent PrisonerLogic
 * colour when the override is empty. Otherwise the Image is hidden. OnEnable calls Start, so the
 * marker follows the current setting each time it is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PrisionerAccessibility : MonoBehaviour
{
    public bool isActive;
    public List<Sprite> spriteList;
    public string colorTypeOverride;
    private int index;

    void OnEnable()
    {
        Start();
    }

    void Start()
    {
        if (Game.instance.characters[Game.instance.currentPlayerIndex].isColorBlind)
            isActive = true;
        else
        {
            isActive = false;
            GetComponent<Image>().enabled = false;
        }

            

        if (isActive)
        {
            this.GetComponent<Image>().enabled = true;
            string str = string.Empty;

            if (colorTypeOverride == string.Empty)
            {
                str = GetComponentInParent<PrisonerLogic>().colour;
            }
            else
            {
                str = colorTypeOverride;
            }

            // The checks are not exclusive, so a string naming several colors takes the last match
            // in Red, Green, Yellow, Blue order. With no match, index keeps its previous value,
            // starting at 0.
            if (str.Contains("Red"))
            {
                index = 0;
            }
            if (str.Contains("Green"))
            {
                index = 1;
            }
            if (str.Contains("Yellow"))
            {
                index = 2;
            }
            if (str.Contains("Blue"))
            {
                index = 3;
            }

            this.GetComponent<Image>().sprite = spriteList[index];


        }
    }
}
