/*
 * Shows the result screen for two aliens when a living secondary alien exists, and otherwise
 * deactivates itself in Awake. Each alien gets a portrait indexed by skill: a video, or a still
 * texture when hasImprovePerformanceEnabled is nonzero. Two separate coroutines then loop without
 * end, one per alien. Each fills the avatar while a reflection tweens down, shows the animated
 * alien, waits, then tweens the reflection up while the fill drains.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using Boomlagoon.JSON;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;

public class TwoAlienFaceWins : MonoBehaviour
{
	public GameObject MasterAlien_Result;
	public GameObject DisableText, EnableText;
	public Text AlienText;

	[Header ("[ Two Alien Wins ]")]

	[Header("[ Master Alien ]")]
	public PlayMovie playerPortraitAnimated;
	public RawImage playerPortrait;	
	public Text playerSkillName;

	public float timeForAlienAvatar;
	public float timeForAnimation;
	public GameObject alienAnimated;
	public GameObject reftelection;
	public Image alienAvatar;
	public float Delay;
	public LeanTweenType tweenType;

	[Header("[ Secondary Alien ]")]
	public PlayMovie playerSecondPortraitAnimated;
	public RawImage playerSecondaryPortrait;	
	public Text playerSecondSkillName;

	public float timeForSecondAlienAvatar;
	public float timeForSecondAnimation;
	public GameObject alienSecondAnimated;
	public GameObject reftelectionSecond;
	public Image alienSecondAvatar;
	public float DelaySecond;
	public LeanTweenType tweenSecondType;

    /// <summary>
    /// Swaps the single-alien texts for the two-alien ones, naming the master alien.
    /// </summary>
    void ShowTwoAlienTexts()
	{
		DisableText.SetActive(false);
		MasterAlien_Result.SetActive(false);
		EnableText.SetActive(true);     	 
		AlienText.text = Game.instance.currentAlien.playerName;
	}

   void Awake ()
	{
		if (Game.instance.currentSecondaryAlien != null)
		{
			if (Game.instance.currentSecondaryAlien.isAlive)
			{
			ShowTwoAlienTexts();
			Master_alien();
			Secondary_alien();
			StartCoroutine(Fill_In_Master());
		    StartCoroutine(Fill_In_Secondary());
			}
			else
			{
				gameObject.SetActive(false);
			}
		}
		else
		{
			gameObject.SetActive(false);
		}
	}

	void Master_alien()
	{
        if (Game.instance.hasImprovePerformanceEnabled == 0)
		{
        // The alien's skill is used as an array index, so it must be within the portrait arrays.
        playerPortraitAnimated.videoToPlay = Game.instance.GetComponent<PortraitResources>().animatedPortraits[Game.instance.currentAlien.skill];
	    playerPortraitAnimated.PlayVideoCaller();
		}else{	
	    playerPortrait.texture = Game.instance.GetComponent<PortraitResources>().portraits[Game.instance.currentAlien.skill].texture;
		}
		
		playerSkillName.text = Game.instance.currentAlien.skillName;
	}

	void Secondary_alien()
	{       
        if (Game.instance.hasImprovePerformanceEnabled == 0)
		{
        playerSecondPortraitAnimated.videoToPlay = Game.instance.GetComponent<PortraitResources>().animatedPortraits[Game.instance.currentSecondaryAlien.skill];
	    playerSecondPortraitAnimated.PlayVideoCaller();
		}else{
	    playerSecondaryPortrait.texture = Game.instance.GetComponent<PortraitResources>().portraits[Game.instance.currentSecondaryAlien.skill].texture;
		}
	    playerSecondSkillName.text = Game.instance.currentSecondaryAlien.skillName;
	}

IEnumerator Fill_In_Master()
{
	yield return new WaitForSeconds(Delay);		
	LeanTween.moveLocalY(reftelection , -175, timeForAnimation).setOnComplete(setOnDone).setEase(tweenType);
	while(alienAvatar.fillAmount < 1f)
	{		
	reftelection.SetActive(true);
	// timeForAlienAvatar is a fill rate per second: 0.5 fills the avatar in about 2 seconds.
	alienAvatar.fillAmount += timeForAlienAvatar * Time.deltaTime;
	yield return null;	
	}
	
	reftelection.SetActive(false);
    if (Game.instance.hasImprovePerformanceEnabled == 0)
	{
		alienAnimated.SetActive(true);
	}
		
	// The animated alien stays visible for this second Delay before the drain starts.
	yield return new WaitForSeconds(Delay);
	LeanTween.moveLocalY(reftelection , 310, timeForAnimation).setOnComplete(setOnDone) .setEase(tweenType);
	if (Game.instance.hasImprovePerformanceEnabled == 0)
	{
	alienAnimated.SetActive(false);
	}
	while(alienAvatar.fillAmount > 0f)
	{		
	reftelection.SetActive(true);
	alienAvatar.fillAmount -= timeForAlienAvatar * Time.deltaTime;
	yield return null;	
	}
	reftelection.SetActive(false);

	// Restarting through a new coroutine keeps the cycle going until the object is disabled or
	// destroyed.
	StartCoroutine(Fill_In_Master());
}

IEnumerator Fill_In_Secondary()
{
	yield return new WaitForSeconds(DelaySecond);		
	LeanTween.moveLocalY(reftelectionSecond , -175, timeForSecondAnimation).setOnComplete(setOnDone).setEase(tweenType);
	while(alienSecondAvatar.fillAmount < 1f)
	{		
	reftelectionSecond.SetActive(true);
	alienSecondAvatar.fillAmount += timeForSecondAlienAvatar * Time.deltaTime;
	yield return null;	
	}
	
	reftelectionSecond.SetActive(false);
    if (Game.instance.hasImprovePerformanceEnabled == 0)
	{
		alienSecondAnimated.SetActive(true);
	}
	yield return new WaitForSeconds(DelaySecond);
	LeanTween.moveLocalY(reftelectionSecond , 310, timeForSecondAnimation).setOnComplete(setOnDone).setEase(tweenType);

	if (Game.instance.hasImprovePerformanceEnabled == 0)
	{
	alienSecondAnimated.SetActive(false);
	}
	while(alienSecondAvatar.fillAmount > 0f)
	{		
	reftelectionSecond.SetActive(true);
	alienSecondAvatar.fillAmount -= timeForSecondAlienAvatar * Time.deltaTime;
	yield return null;	
	}
	reftelectionSecond.SetActive(false);

	// The secondary cycle restarts itself the same way, independent of the master timing.
	StartCoroutine(Fill_In_Secondary());
}

/// <summary>
/// Passed as the completion callback for every reflection tween; it does nothing.
/// </summary>
void setOnDone()
{
}
}
