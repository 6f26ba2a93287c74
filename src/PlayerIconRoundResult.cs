/*
 * Shows one character's name, portrait and status on a round-result icon, filled from the shared
 * Game instance 0.6 seconds after enabling; depending on the performance setting it plays an
 * animated portrait or shows a still texture.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerIconRoundResult : MonoBehaviour {

    public PlayMovie Avatar;
    public RawImage playerPortrait;
    public Text _skillName;
    public GameObject specialistIcon;
    public GameObject cross;
    public int id;
    /// <summary>
    /// True until the first OnDisable, which therefore skips StopVideoPlay.
    /// </summary>
    private bool isFirstTime = true;

    void OnEnable()
    {
        // Invoke finds the method by name, so renaming setValues breaks this.
        Invoke("setValues", 0.6f);
    }

    void OnDisable()
    {
        // Setting 0 is the mode in which setValues plays a video.
        if(Game.instance.hasImprovePerformanceEnabled == 0 && !isFirstTime)
        {
            Avatar.StopVideoPlay();
        }
        isFirstTime = false;
    }

    void setValues()
    {
        // With 3 players, any id of 3 or more hides the icon.
        if (id >= Game.instance.numberOfPlayers)
        {
            gameObject.SetActive(false);
        }
        else
        {
            _skillName.text = Game.instance.characters[id].playerName;
            if (Game.instance.hasImprovePerformanceEnabled == 0)
            {
                Avatar.videoToPlay = Game.instance.GetComponent<PortraitResources>().animatedPortraits[Game.instance.characters[id].skill];
                // Playing the video for display.
                Avatar.PlayVideoCaller();
            }
            else
            {
                playerPortrait.texture = Game.instance.GetComponent<PortraitResources>().portraits[Game.instance.characters[id].skill].texture;
            }
            // A negative bonusSkill hides the specialist badge.
            if (Game.instance.characters[id].currentTask.bonusSkill >= 0)
            {
                specialistIcon.SetActive(true);
            }
            else
            {
                specialistIcon.SetActive(false);
            }

            if(Game.instance.characters[id].isAlive)
            {
                cross.SetActive(false);
            }
            else
            {
                cross.SetActive(true);
            }
        }
    }
}
