/*
 * Stores the life refill timestamps and flag in PlayerPrefs and grants lives for time spent away.
 * getTime and shouldAddLife hold the start and state of a refill wait begun by SaveDate, and
 * GetStamp grants the waiting life on resume once enough time has passed. getTimeReward holds when
 * the app was last paused or quit. checkComeBackReward grants one life in each mode on start or
 * resume after a long enough absence, once between pauses.
 */
using System;
using UnityEngine;

public class TimeManager : MonoBehaviour
{
    private DateTime currentDate;
    private DateTime oldDate;


    /// <summary>
    /// Stored as DateTime.ToBinary text; with no key saved yet it returns now, which makes the
    /// elapsed time zero.
    /// </summary>
    public string getTime
    {
        get
        {
            return PlayerPrefs.GetString("sysString", System.DateTime.Now.ToBinary().ToString());
        }
        set
        {
            PlayerPrefs.SetString("sysString", value);
        }
    }

    public string getTimeReward
    {
        get
        {
            return PlayerPrefs.GetString("sysStringReward", System.DateTime.Now.ToBinary().ToString());
        }
        set
        {
            PlayerPrefs.SetString("sysStringReward", value);
        }
    }

    public float getLastMinutes
    {
        get
        {
            return PlayerPrefs.GetFloat("sysMinute",3);
        }
        set
        {
            PlayerPrefs.SetFloat("sysMinute", value);
        }
    }

    public float getLastSeconds
    {
        get
        {
            return PlayerPrefs.GetFloat("sysSecond", 60);
        }
        set
        {
            PlayerPrefs.SetFloat("sysSecond", value);
        }
    }
    /// <summary>
    /// 1 while a refill wait is running and 0 otherwise; defaults to 0.
    /// </summary>
    public int shouldAddLife
    {
        get
        {
            return PlayerPrefs.GetInt("shouldAdd",0);
        }
        set
        {
            PlayerPrefs.SetInt("shouldAdd", value);
        }
    }


    /// <summary>
    /// GetStamp compares this against elapsed minutes, not hours.
    /// </summary>
    public float refillHoursPerOneLife = 24;
    /// <summary>
    /// Minutes of absence needed for the come-back reward.
    /// </summary>
    public float refillMinutesPerReward = 24; 
    /// <summary>
    /// Set once the come-back check has run; cleared on pause and quit so that the next resume
    /// checks again.
    /// </summary>
    bool isRewarded;

    void Start()
    {
        

        
        checkComeBackReward();


    }



    void OnApplicationPause(bool pauseStatus)
    {

        if (!pauseStatus)
        {
          
                GetStamp();
          
           
            checkComeBackReward();
        }
        else
        {
            // Pausing re-arms the come-back check and records when the player left.
            isRewarded = false;
            Game.instance.lifeTimer.SaveDateNow();
        }
    }

    void GetStamp()
    {
        currentDate = System.DateTime.Now;
        long temp = Convert.ToInt64(getTime);
        DateTime sinceLastTime = DateTime.FromBinary(temp);
        TimeSpan difference = currentDate - sinceLastTime;
        // Uses the whole time passed, like ShowAdManager: one hour or more gives the life, as do
        // refillHoursPerOneLife minutes.
        if (difference.TotalMinutes >= refillHoursPerOneLife || difference.TotalHours >= 1)
        {
            // Only a running wait is granted, and the flag drops to 0 so the life is not added
            // twice.
            if (shouldAddLife == 1)
            {
                shouldAddLife = 0;
                Game.instance.lifeManager.AddToMPLife(1);
                Game.instance.lifeManager.AddToSPLife(1);

                Game.instance.lifeManager.ShowRefillPopUp(1);

                Debug.Log("Added-TimeManager");
            }
        }
    }


    void checkComeBackReward()
    {
        if (isRewarded) return;


        isRewarded = true;
        // No reward is given while both life pools are full.
        if (Game.instance.lifeManager.getMPLives == Game.instance.lifeManager.totalLivesMultiPlayer && Game.instance.lifeManager.getSPLives == Game.instance.lifeManager.totalLivesSinglePlayer)
        {
            return;
        }
        currentDate = System.DateTime.Now;
        long temp = Convert.ToInt64(getTimeReward);
        DateTime sinceLastTime = DateTime.FromBinary(temp);
        TimeSpan difference = currentDate.Subtract(sinceLastTime);

        // The whole time passed counts, so any gap of refillMinutesPerReward minutes or more,
        // days included, gives the reward.
        if (difference.TotalMinutes >= refillMinutesPerReward || difference.TotalHours >= 12)
        {
             // With refillMinutesPerReward 24, a 30-minute absence adds one life to each pool and
             // shows the come-back popup.
             Game.instance.lifeManager.AddToMPLife(1);
            Game.instance.lifeManager.AddToSPLife(1);
            Game.instance.lifeManager.ShowComeBackRewardPopUp();

        }
    }



    public void SaveDate()
    {
        PlayerPrefs.SetString("sysString", System.DateTime.Now.ToBinary().ToString());
        // Right after storing now, the gap is near zero, so with a positive refillHoursPerOneLife
        // this grants nothing.
        GetStamp();
    }

    public void SaveDateNow()
    {
        PlayerPrefs.SetString("sysStringReward", System.DateTime.Now.ToBinary().ToString());
    }

    void OnApplicationQuit()
    {
        isRewarded = false;
        // Quitting records the leave time through Game's lifeTimer, as a pause does, so the next
        // start can check the come-back reward.
        Game.instance.lifeTimer.SaveDateNow();
    }
    public void getRemainingTime()
    {
     
    }
}
