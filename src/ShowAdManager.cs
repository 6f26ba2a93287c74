/*
 * Drives a panel for the life refill wait and its alternatives. When isTimer is set, it reads the
 * stored wait flag and start time from Game's lifeTimer. It then shows a TIME LEFT countdown each
 * physics step and grants one multiplayer and one single-player life when the wait is over.
 * waitForRefill starts the wait, watchAd shows an ad, and tradeWithCoins buys a life with coins.
 * The countdown is held in hours, minutes and seconds, which getDiffrence recomputes from the
 * stored time.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class ShowAdManager : MonoBehaviour
{
    private DateTime currentDate;
    private DateTime oldDate;
    public Text timeString;
    public Text videoAdsRewardText;
    public Text ScoreLevel;
    public bool stop;
    private float hours;
    private float minutes;
    /// <summary>
    /// Starts at 60 so that the all-zero check in getDiffrence does not block the first
    /// computation.
    /// </summary>
    private float seconds = 60;
    private float totalTime;
    private bool hasGotDiffrence;
    public GameObject RefillPanelMp;
    public GameObject RefillPanelSp;
    public GameObject RefillPanelCoins;
    public GameObject RewardsPanel;
    public GameObject NoAdsPanel;
    public GameObject NoAdsText;
    public GameObject NoInternetText;
    public GameObject UnlockMG;
    public GameObject UnlockMGMaxLimit;
    public GameObject TubesFullPanel;
    public GameObject IapUnlockPanel;
    public GameObject ComeBackReward;
    public GameObject BuyRemoveAdsPanel;
    public GameObject FreeRemoveAds;
    public GameObject WatchAdChoice;

    public GameObject[] MgArray;
    public GameObject[] IapArray;

    public GuageArm _arm;
    /// <summary>
    /// Without isTimer, OnApplicationPause, getStamp and FixedUpdate return at once.
    /// </summary>
    public bool isTimer;
    /// <summary>
    /// When set, granting the life also destroys this panel through onClose.
    /// </summary>
    public bool isPopup;


    private void OnDisable()
    {
        if (Game.instance.lifeTimer.shouldAddLife == 1)
        {
        }
    }

    void Start()
    {
        if (isTimer)
        {
            getStamp();
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (!isTimer) return;

        // Time passed while the app was paused, so the stamp and life text are refreshed on
        // resume.
        if (!pauseStatus)
        {
            getStamp();
            Game.instance.lifeManager.updatText();
        }
    }

    void getStamp()
    {
        if (!isTimer) return; ;

        // shouldAddLife 1 marks a running wait: the timer text is shown and the remaining time
        // computed, while 0 hides the text and clears it.
        if (Game.instance.lifeTimer.shouldAddLife == 1)
        {
            timeString.gameObject.SetActive(true);
        }
        else
        {

            timeString.gameObject.SetActive(false);
            if(Game.instance.lifeTimer.shouldAddLife==0)
                timeString.text = string.Empty;
        }
        if (Game.instance.lifeTimer.shouldAddLife == 1)
        {
            getDiffrence();
        }

    }

    public void watchAd()
    {
        AdsManager.Show_Ads();
    }

    public void waitForRefill()
    {
        // Only starts a wait when none is running; while one runs, a press does nothing.
        if (Game.instance.lifeTimer.shouldAddLife == 0)
        {
            // SaveDate stores now as the start. The notification is then scheduled, and ":Wait" is
            // appended to the analytics event name before sending.
            Game.instance.lifeTimer.shouldAddLife = 1;
            Game.instance.lifeTimer.SaveDate();
            Game.instance._notifcationManager.ScheduleLifeRefillNotifcation();
            GAManager.EventString += ":Wait";
            GAManager.SendDesignEvent(GAManager.EventString);
        }
        else
        {

        }
    }

    void FixedUpdate()
    {

        if (!isTimer) return;

        if (Game.instance.lifeTimer.shouldAddLife == 1)
        {
            getDiffrence();
            if (hours < 1)
            {
                hours = 0;
                if (minutes <= 0)
                {
                    minutes = 0;
                }
            }
            else if (minutes <= 0)
            {
                minutes = 0;
            }

            // seconds is 60 minus a whole-second count, so with refillHoursPerOneLife 24 the life
            // is granted at 23 min 59 s elapsed, when minutes is 24 - 24 = 0 and seconds is 1.
            if (hours <= 0 && (minutes <= 0 && seconds == 1))
            {

                Game.instance.lifeTimer.shouldAddLife = 0;
                Game.instance.lifeManager.AddToMPLife(1);
                Game.instance.lifeManager.AddToSPLife(1);

                Game.instance.lifeManager.ShowRefillPopUp(1);
                Game.instance.lifeManager.updatText();
                if (isPopup)
                {
                    onClose();
                }
            }

            // Wraps a negative seconds value back to 60 while minutes remain.
            if (seconds < 0 && minutes > 0)
            {
                seconds = 60;
            }
            if(minutes<=0 && seconds <=0)
            {
                seconds = 0;
            }
            // Formats hours 0, minutes 13, seconds 45 as TIME LEFT 00:13:45.
            timeString.text = "TIME LEFT " + String.Format("{0:00}:{1:00}:{2:00}", hours, minutes, seconds);
        }
        else
        {
            timeString.text = string.Empty;
            hasGotDiffrence = false;
        }


    }


    void getDiffrence()
    {
        if (Game.instance.lifeTimer.shouldAddLife == 0)
        {
            return;
        }
        // Once all three fields are zero, they are held there and getDiffrence returns without
        // reading the stored time.
        if (minutes <= 0 && seconds <= 0 && hours <= 0)
        {
            minutes = 0;
            seconds = 0;
            hours = 0;

            return;
        }
        hasGotDiffrence = true;
        currentDate = System.DateTime.Now;
        // The start time is stored as DateTime.ToBinary text and decoded back here.
        long temp = Convert.ToInt64(Game.instance.lifeTimer.getTime);
        DateTime sinceLastTime = DateTime.FromBinary(temp);
        TimeSpan difference = currentDate - sinceLastTime;
        // The whole time passed is checked, so a gap of a day or more always triggers the refill.
        if (difference.TotalMinutes >= Game.instance.lifeTimer.refillHoursPerOneLife || (difference.TotalHours >= 1 && Game.instance.lifeTimer.shouldAddLife == 1))
        {
            Game.instance.lifeTimer.shouldAddLife = 0;
            Game.instance.lifeManager.AddToMPLife(1);
            Game.instance.lifeManager.AddToSPLife(1);

            Game.instance.lifeManager.ShowRefillPopUp(1);
            Game.instance.lifeManager.updatText();
            if (isPopup)
            {
                onClose();
            }

        }
        else
        {
            // Remaining time comes from the elapsed Minutes and Seconds components. With
            // refillHoursPerOneLife 24 and 10 min 15 s elapsed, minutes = 24 - 11 = 13 and seconds
            // = 60 - 15 = 45.
            minutes = (Game.instance.lifeTimer.refillHoursPerOneLife - (difference.Minutes + 1));
            hours = 0;
            seconds = 60 - difference.Seconds;
        }
    }

    public void Dismiss()
    {
        Debug.Log("Dismissed");
    }
    public void BuyRemoveAds()
    {
    }

    public void onClose()
    {
        Destroy(gameObject);
    }

    public void tradeWithCoins(bool isSP)
    {
        if (isSP)
        {
            // Nothing happens if coins are short; otherwise the coins buy one life, the chosen
            // mode starts and the panel closes.
            if (Game.instance._currencyManager.getCurrentCurrency >= Game.instance._currencyManager.coinsToEnergyRate)
            {
                Game.instance._currencyManager.removeFromCurrency(Game.instance._currencyManager.coinsToEnergyRate);
                Game.instance.lifeManager.AddToSPLife(1);
                Game.instance.GetComponent<PlayerMode>().onSinglePlayer();
                onClose();
            }
        }
        else
        {
            if (Game.instance._currencyManager.getCurrentCurrency >= Game.instance._currencyManager.coinsToEnergyRate)
            {
                Game.instance._currencyManager.removeFromCurrency(Game.instance._currencyManager.coinsToEnergyRate);
                Game.instance.lifeManager.AddToMPLife(1);
                Game.instance.GetComponent<PlayerMode>().onMultiPlayer();
                onClose();
            }

        }
    }


}
