/*
 * Fills a panel for the current player in multiplayer games. It shows that character's avatar and
 * skill icon, syncs the colour-blind toggle and game-wide flag with the character's setting, and
 * shows the info button only from turn 2 on. It also tints the borders and background by whether
 * the current task has a bonus skill.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

[System.Serializable]
public class UpdateCharacterUIEvent : UnityEvent<Character> { }

public class LockScreenUI : MonoBehaviour {

    public Image Character;
    public Sprite[] sprites;
    /// <summary>
    /// The index is captured in SetAvatarAndSkill and reused by the toggle handlers, so those rely
    /// on it having run first.
    /// </summary>
    int playerIndex;
    public GameObject infoButton;
    public Color specialColor;
    public Color generalColor,darkSpecial,darkGeneral;
    public Image MG_color_border0, MG_color_border1, bg;
    public Toggle colorBlindToggle;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnEnable()
    {
        // Single-player skips the setup, though the public SetAvatarAndSkill can still be called
        // directly.
        if (Game.instance.isSinglePlayer)
            return;
        SetAvatarAndSkill();
    }
    public void SetAvatarAndSkill()
    {
        playerIndex = Game.instance.currentPlayerIndex;
        // The skill number indexes both skillIcons and sprites, so both arrays need an entry for
        // every skill value.
        Character.transform.GetChild(0).GetComponent<Image>().sprite=Game.instance.GetComponent<SkillResources>().skillIcons[Game.instance.characters[playerIndex].skill].GetComponent<Image>().sprite;
        Character.sprite = sprites[Game.instance.characters[playerIndex].skill];
        if (Game.instance.characters[playerIndex].isColorBlind)
        {
            colorBlindToggle.isOn = true;
        }else
        {
            colorBlindToggle.isOn = false;
        }
        Game.instance.isColorBlindMode = Game.instance.characters[playerIndex].isColorBlind;
        if (Game.instance.currentTurn > 1 && infoButton!=null)
        {
            infoButton.SetActive(true);
        }else if(Game.instance.currentTurn < 2 && infoButton!=null)
        {
            infoButton.SetActive(false);
        }
        // A bonusSkill above -1 selects the special colours; -1 or lower selects the general ones.
        if (Game.instance.currentPlayer.currentTask.bonusSkill > -1)
        {
            MG_color_border1.color = MG_color_border0.color = specialColor;
            bg.color = darkSpecial;
        }else
        {
            MG_color_border1.color = MG_color_border0.color = generalColor;
            bg.color = darkGeneral;
        }
       
    }
    public void setColorBlind()
    {
        Game.instance.characters[playerIndex].isColorBlind = colorBlindToggle.isOn;
        Game.instance.isColorBlindMode = Game.instance.characters[playerIndex].isColorBlind;
    }
    public void setGameColorMode()
    {
        Game.instance.isColorBlindMode = Game.instance.characters[playerIndex].isColorBlind;
    }
}
