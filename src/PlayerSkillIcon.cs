/*
 * Sets the icon sprite to the Image sprite of the skill icon object at index character.skill.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerSkillIcon : MonoBehaviour
{
	public Image playerSkillIcon;

    public void SetPlayer(Character character)
    {
        playerSkillIcon.sprite = Game.instance.GetComponent<SkillResources>().skillIcons[character.skill].GetComponent<Image>().sprite;
    }
}
