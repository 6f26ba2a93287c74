/*
 * Shows a character's portrait, indexed by character.skill in PortraitResources. It uses a static
 * texture on a RawImage when isAnimated is off or Game.instance.hasImprovePerformanceEnabled is 1,
 * and otherwise plays an animated portrait through PlayMovie. With hasSkillChild, the first
 * child's Image also receives a skill icon.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayerPortrait : MonoBehaviour
{
	public RawImage playerPortrait;
	public bool hasSkillChild;
	public PlayMovie playerPortraitAnimated;
    public bool isAnimated;

	public void SetPlayer(Character character)
	{
        if (!isAnimated || Game.instance.hasImprovePerformanceEnabled == 1)
        {
            if (playerPortrait == null) {
                playerPortrait = GetComponent<RawImage>();
            }
            playerPortrait.texture = Game.instance.GetComponent<PortraitResources>().portraits[character.skill].texture;
            if (hasSkillChild)
            {
                // The icon comes from the character at Game.instance.currentPlayerIndex, not from
                // the character passed in, so the two can differ.
                playerPortrait.transform.GetChild(0).GetComponent<Image>().sprite = Game.instance.GetComponent<SkillResources>().skillIcons[Game.instance.characters[Game.instance.currentPlayerIndex].skill].GetComponent<Image>().sprite;
            }
        }
        else
        {
            playerPortraitAnimated.videoToPlay = Game.instance.GetComponent<PortraitResources>().animatedPortraits[character.skill];
            playerPortraitAnimated.PlayVideoCaller();
            if (hasSkillChild)
            {
                playerPortraitAnimated.transform.GetChild(0).GetComponent<Image>().sprite = Game.instance.GetComponent<SkillResources>().skillIcons[Game.instance.characters[Game.instance.currentPlayerIndex].skill].GetComponent<Image>().sprite;
            }
        }
	}

 

}
