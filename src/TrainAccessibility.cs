/*
 * Draws a colour-blind pattern over a coloured box. When the current player has colour-blind mode
 * on, the overlay Image shows the sprite whose entry matches; otherwise Reroll hides the overlay.
 * patterns and colors are parallel lists indexed together, so colors must have at least as many
 * entries as patterns. Start, which OnEnable also runs, matches by the parent box's colour; Reroll
 * matches by a pattern-name string.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class TrainAccessibility : MonoBehaviour
{
    public List<Sprite> patterns;
    public List<Color> colors;
    public bool isActive;
    private int index;

    public bool isDirectlyControlled;

    // Use this for initialization
    void Start()
    {
        if (Game.instance.characters[Game.instance.currentPlayerIndex].isColorBlind)
        {
            isActive = true;
        }
        else
        {
            isActive = false;
        }

        if (isActive)
        {
            GetComponent<Image>().enabled = true;

            // The box's colour: this overlay's own Image is skipped.
            Color boxColor = transform.parent.GetComponentInParent<Image>().color;

            for (int i = 0; i < patterns.Count; i++)
            {
                // Colours are compared through their ToString text, which rounds each component to
                // a few decimals, so nearly equal colours also match. If several entries match,
                // the last one wins.
                if (boxColor.ToString().Contains(colors[i].ToString()))
                {
                    GetComponent<Image>().sprite = patterns[i];
                }
            }
        }
    }

    void OnEnable()
    {
        // Start is called directly here so an overlay re-checks the player's setting every time it
        // is enabled. On first activation, Unity also calls Start, so the check runs twice.
        Start();
    }

    public void Reroll(string colorText, Color assignedColor)
    {
        // The overlay is enabled first and switched off again below when colour-blind mode is off.
        GetComponent<Image>().enabled = true;
        if (Game.instance.characters[Game.instance.currentPlayerIndex].isColorBlind)
        {
            isActive = true;
        }
        else
        {
            isActive = false;
        }

        if (isActive)
        {
            if (!isDirectlyControlled)
            {
                for (int i = 0; i < patterns.Count; i++)
                {

                    // colorText must contain a colour's ToString text to match. If nothing
                    // matches, the sprite stays as it was.
                    if (colorText.Contains(colors[i].ToString()))
                    {
                        GetComponent<Image>().sprite = patterns[i];
                    }

                }
            }
            else
            {
                // Under direct control, digits 1 to 5 select patterns 0 to 4. For example, "2"
                // picks patterns[1]. Every check runs, so a string containing several digits ends
                // on the highest one.
                if (colorText.Contains("1"))
                {
                    GetComponent<Image>().sprite = patterns[0];
                }
                if (colorText.Contains("2"))
                {
                    GetComponent<Image>().sprite = patterns[1];
                }
                if (colorText.Contains("3"))
                {
                    GetComponent<Image>().sprite = patterns[2];
                }
                if (colorText.Contains("4"))
                {
                    GetComponent<Image>().sprite = patterns[3];
                }
                if (colorText.Contains("5"))
                {
                    GetComponent<Image>().sprite = patterns[4];
                }
            }
        }
        else
        {
            GetComponent<Image>().enabled = false;
        }
    }
}
