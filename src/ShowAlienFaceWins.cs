/*
 * On Start, hides itself when a secondary alien is still alive. Otherwise it shows the master
 * alien's skill name and portrait, animated or static according to
 * Game.instance.hasImprovePerformanceEnabled, and starts Fill_In. Fill_In loops without end: it
 * fills alienAvatar while a reflection tweens down, briefly shows the animated alien, then drains
 * the fill while the reflection tweens up, and restarts itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShowAlienFaceWins : MonoBehaviour
{

    public float timeForAlienAvatar;
    public float timeForAnimation;
    public GameObject alienAnimated;
    public GameObject reftelection;
    public GameObject TwoAliensResult;
    public Image alienAvatar;
    public float Delay;

    [Header("[ Master Alien Only ]")]
    public PlayMovie playerPortraitAnimated;


    public RawImage playerPortrait;
    public Text playerSkillName;
    public LeanTweenType tweenType;
    // Use this for initialization
    void Start()
    {
       

        // A missing secondary alien is treated like a dead one, so the master alien is shown.
        if (Game.instance.currentSecondaryAlien != null)
        {
            if (Game.instance.currentSecondaryAlien.isAlive == true)
            {
                gameObject.SetActive(false);
            }
            else
            {
                AlienMasterShow();
            }
        }
        else
        {
            AlienMasterShow();
        }
    }

    void AlienMasterShow()
    {
        TwoAliensResult.SetActive(false);
        playerSkillName.text = Game.instance.currentAlien.skillName;
        if(Game.instance.hasImprovePerformanceEnabled == 0)
        {
            playerPortraitAnimated.videoToPlay = Game.instance.GetComponent<PortraitResources>().animatedPortraits[Game.instance.currentAlien.skill];
            playerPortraitAnimated.PlayVideoCaller();
        }
        else
        {
            playerPortrait.texture = Game.instance.GetComponent<PortraitResources>().portraits[Game.instance.currentAlien.skill].texture;
        }
       
        StartCoroutine(Fill_In());
    }


    IEnumerator Fill_In()
    {
        yield return new WaitForSeconds(Delay);

        LeanTween.moveLocalY(reftelection, -280f, timeForAnimation).setOnComplete(setOnDone).setEase(tweenType);
        while (alienAvatar.fillAmount < 1)
        {
            reftelection.SetActive(true);
            // fillAmount grows by timeForAlienAvatar per second, e.g. a rate of 0.5 fills from 0
            // in about 2 s; a rate of 0 or less never leaves this loop.
            alienAvatar.fillAmount += timeForAlienAvatar * Time.deltaTime;
            yield return null;
        }
        reftelection.SetActive(false);
        if(Game.instance.hasImprovePerformanceEnabled == 0)
        {
            alienAnimated.SetActive(true);
        }
       
        yield return new WaitForSeconds(Delay);

        LeanTween.moveLocalY(reftelection, 400, timeForAnimation).setOnComplete(setOnDone).setEase(tweenType);
        if (Game.instance.hasImprovePerformanceEnabled == 0)
        {
            alienAnimated.SetActive(false);
        }
        while (alienAvatar.fillAmount > 0)
        {
            reftelection.SetActive(true);
            alienAvatar.fillAmount -= timeForAlienAvatar * Time.deltaTime;
            yield return null;
        }
        reftelection.SetActive(false);

        // Restarting as a new coroutine lets this one end, so only one loop runs at a time; it
        // stops when the object is deactivated or destroyed.
        StartCoroutine(Fill_In());
    }

    void setOnDone()
    {

    }
}
