/*
 * Colors a row of health-bar images from the game's health values. Starting at the last image, it
 * marks bars lost before this scenario as disabled, then the current scenario's damage as red, and
 * the rest as green. updateUI runs on each enable and can be called again after health or damage
 * changes.
 */
using UnityEngine;
using UnityEngine.UI;
 
public class DemageBarFiller : MonoBehaviour {
	
    float workDone;
    float counter = 0;
    int totalBars =15;
    private int currentRedBars;
    private int alreadyDisabledBars;

    public Image[] bars;
    public Sprite disabledSprite;
    public Sprite redSprite;
    public Sprite greenSprite;
    [Header("Run Time Data")]
    public float percentageWorkDone;

    void OnEnable()
    {

        updateUI();
    }

    public void updateUI()
    {
        workDone = Mathf.Round(percentageWorkDone * 100);

        // Bars lost before this scenario: e.g. health 15, currentHealth 10 and damage 3 give 15 -
        // (10 + 3) = 2 disabled bars.
        alreadyDisabledBars = Game.instance.health - (Game.instance.currentHealth + Game.instance.currentScenario.damage);
        currentRedBars = Game.instance.currentScenario.damage;


        // Walking backwards fills disabled and then red bars from the right. With the example
        // above and 15 images, indexes 14-13 are disabled, 12-10 red and 9-0 green.
        for (int i = bars.Length - 1; i >= 0; i--)
        {
            if (alreadyDisabledBars > 0)
            {
                bars[i].sprite = disabledSprite;
                alreadyDisabledBars--;
            }
            else if (currentRedBars > 0)
            {
                bars[i].sprite = redSprite;
                currentRedBars--;
            }
            else 
            {
                bars[i].sprite = greenSprite;
            }
        }

    }
}
