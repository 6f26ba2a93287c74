/*
 * Keeps separate single-player and multiplayer energy counts in PlayerPrefs, adds and spends them,
 * grants rewards after a watched video ad, and creates the popups that report these events. The
 * getSPLives and getMPLives properties are the storage; while AdsManager.isAdUnlock is 1 both read
 * as 3. Adding raises the static OnAdded event through updatText, and spending raises OnConsumed.
 * The first time a mode reaches exactly zero, a remove-ads offer is shown once, tracked by flags
 * on Game.instance.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LifeManager : MonoBehaviour
{
    public Transform popupContainer;
    public ShowAdManager simpleTextPopupTemplate;
    /// <summary>
    /// Caps used when adding; the stored default and the ads-unlocked reading are a fixed 3
    /// regardless of these.
    /// </summary>
    public int totalLivesMultiPlayer = 3;
    public int totalLivesSinglePlayer = 3;
    private int spAdded, mpAdded;
    private string TOTAL_LIVES_SP = "TOTAL_LIVES_SP";
    private string TOTAL_LIVES_MP = "TOTAL_LIVES_MP";

    public bool isSpFull = true;
    public bool isMpFull = true;
    public delegate void EnergyAction();
    public static event EnergyAction OnConsumed;

    public delegate void EnergyAdded();
    public static event EnergyAction OnAdded;

    void Start()
    {
    }

  /// <summary>
  /// OnConsumed fires before the count changes. The offer appears only when this call leaves the
  /// count exactly at zero and hasOfferedRemoveAdsMP is still 0; setting it to 1 stops repeats.
  /// Example: 1 life, count 1, gives 0 and one popup.
  /// </summary>
  public void ReduceMPLife(int count)
    {
        if (OnConsumed != null)
            OnConsumed();
        getMPLives = getMPLives - count;
        Debug.Log("************ Lives MP" + getMPLives);
        if (Game.instance.hasOfferedRemoveAdsMP == 0)
        {
            if (getMPLives == 0)
            {
                Debug.Log("y u No buy??");
                ShowRemoveAdsPopUp();
                Game.instance.hasOfferedRemoveAdsMP = 1;
            }
        }
    }

    /// <summary>
    /// isMpFull reflects the count before this call, and mpAdded is the part that fit under the
    /// cap. Example: cap 3, 2 lives, count 2 gives mpAdded 1 and 3 lives, with isMpFull false.
    /// </summary>
    public void AddToMPLife(int count)
    {
        if (getMPLives == totalLivesMultiPlayer)
        {
            isMpFull = true;
        }
        else
        {
            isMpFull = false;
        }
        if ((getMPLives + count) > totalLivesMultiPlayer)
        {
            mpAdded = (totalLivesMultiPlayer - getMPLives);
        }
        else
        {
            mpAdded = count;
        }

        getMPLives = getMPLives + count > totalLivesMultiPlayer ? totalLivesMultiPlayer : getMPLives + count;
        updatText();
        Debug.Log("Added");

    }

    /// <summary>
    /// Single-player mirror of ReduceMPLife, with its own flag hasOfferedRemoveAdsSP.
    /// </summary>
    public void ReduceSPLife(int count)
    {
        if (OnConsumed != null)
            OnConsumed();
        getSPLives = getSPLives - count;
        Debug.Log("************ Lives SP" + getSPLives);
        if (Game.instance.hasOfferedRemoveAdsSP == 0)
        {
            if (getSPLives == 0)
            {
                Debug.Log("y u No buy??");
                ShowRemoveAdsPopUp();
                Game.instance.hasOfferedRemoveAdsSP = 1;
            }
        }
    }

    public void AddToSPLife(int count)
    {
        if (getSPLives == totalLivesSinglePlayer)
        {
            isSpFull = true;
        }
        else
        {
            isSpFull = false;
        }
        if ((getSPLives + count) > totalLivesSinglePlayer)
        {
            spAdded = (totalLivesSinglePlayer - getSPLives);
        }
        else
        {
            spAdded = count;
        }

        getSPLives = getSPLives + count > totalLivesSinglePlayer ? totalLivesSinglePlayer : getSPLives + count;
        updatText();

    }

    /// <summary>
    /// currentAdWatchType picks the reward. Values 0 and 1 add random multiplayer or single-player
    /// energy, reset shouldAddLife and switch to that mode. Value 2 adds the fixed currency reward,
    /// 3 doubles the single-player result coins, and other values grant nothing.
    /// </summary>
    public void giveVideoReward()
    {
        if (Game.instance.currentAdWatchType == 0)
        {
            Game.instance.lifeTimer.shouldAddLife = 0;
            int reward = calculateReward();
            Game.instance.lifeManager.AddToMPLife(reward);
            if (Game.instance.LanguagePreferenceUpdate == 1)
            {
                // ToUpper applies only to the literal, not the number before it.
                // LanguagePreferenceUpdate 1 selects the alternate-language text.
                Game.instance.lifeManager.ShowRefillPopUpAds(reward.ToString() + " Grupo local TUBOS DE ENERGIA".ToUpper(),reward);
            }
            else
            {
                Game.instance.lifeManager.ShowRefillPopUpAds(reward.ToString() + " LOCAL PARTY ENERGY TUBES",reward);
            }
             Game.instance.GetComponent<PlayerMode>().onMultiPlayer();
        }else if (Game.instance.currentAdWatchType == 1)
        {
            Game.instance.lifeTimer.shouldAddLife = 0;
            int reward = calculateReward();
            Game.instance.lifeManager.AddToSPLife(reward);
            if (Game.instance.LanguagePreferenceUpdate == 1)
            {
                Game.instance.lifeManager.ShowRefillPopUpAds(reward.ToString() + " Missão solo TUBOS DE ENERGIA".ToUpper(),reward);
            }
            else
            {
                Game.instance.lifeManager.ShowRefillPopUpAds(reward.ToString() + " SINGLE PLAYER ENERGY TUBES",reward);
            }
             Game.instance.GetComponent<PlayerMode>().onSinglePlayer();
         }else if (Game.instance.currentAdWatchType == 2)
        {
            Game.instance._currencyManager.addToCurrency( Game.instance._currencyManager.watchAdCurrencyReward);
        }
        else if(Game.instance.currentAdWatchType == 3)
        {
            Game.instance.singlePlayerScript.results.doubleTheCoins();
        }

    }
         

    private int calculateReward()
    {
        // Integer Random.Range excludes the upper bound, so rand is 0 to 99: 0–50 gives 1 (51%),
        // 51–85 gives 2 (35%), 86–99 gives 3 (14%).
        int rand = UnityEngine.Random.Range(0, 100);
        if (rand >= 0 && rand <= 50)
        {
            return 1;
        }
        if (rand >= 51 && rand <= 85)
        {
            return 2;
        }
        if (rand >= 86 && rand <= 100)
        {
            return 3;
        }
        return 1;
    }
    /// <summary>
    /// Unlike ShowRefillPopUp, this also passes the numeric count to the popup's _arm and sets its
    /// Tween flag.
    /// </summary>
    public  void ShowRefillPopUpAds(string reward, int rewardCount)
    {
        ShowAdManager popup =  Game.instance.lifeManager.showPopUP();
        popup.RewardsPanel.SetActive(true);
        popup.videoAdsRewardText.text = reward;
        popup._arm.Reward = rewardCount;
        popup._arm.Tween = true;
        // Passing false keeps the popup's local layout relative to popupContainer rather than its
        // world position.
        popup.transform.SetParent(Game.instance.lifeManager.popupContainer, false);
    }
    public void ShowRefillPopUp(int reward)
    {
        ShowAdManager popup = Game.instance.lifeManager.showPopUP();
        popup.RewardsPanel.SetActive(true);
        if (Game.instance.LanguagePreferenceUpdate == 1)
        {
            popup.videoAdsRewardText.text = reward.ToString() + " tubos de energia".ToUpper();
        }
        else
        {
            popup.videoAdsRewardText.text = reward.ToString() + " ENERGY TUBE(s)";
        }
        popup.transform.SetParent(Game.instance.lifeManager.popupContainer, false);
    }
    public void ShowComeBackRewardPopUp()
    {
        ShowAdManager popup = Game.instance.lifeManager.showPopUP();
        popup.ComeBackReward.SetActive(true);
        popup.transform.SetParent(Game.instance.lifeManager.popupContainer, false);
    }
    public void ShowRemoveAdsPopUp()
    {
        ShowAdManager popup = Game.instance.lifeManager.showPopUP();
        popup.BuyRemoveAdsPanel.SetActive(true);
        popup.transform.SetParent(Game.instance.lifeManager.popupContainer, false);
    }
    public void ShowFreeRemoveAdsPopUp()
    {
        ShowAdManager popup = Game.instance.lifeManager.showPopUP();
        popup.FreeRemoveAds.SetActive(true);
        popup.transform.SetParent(Game.instance.lifeManager.popupContainer, false);
    }
    private ShowAdManager popup;
    /// <summary>
    /// Makes a new popup on every call and keeps the latest in the popup field; callers parent it
    /// to popupContainer themselves.
    /// </summary>
    public ShowAdManager showPopUP()
    {
        return popup = Instantiate(simpleTextPopupTemplate);
    }

    public int getMPLives
    {
        get
        {
            // While ads are unlocked reads always give 3, but the setter still writes PlayerPrefs,
            // so spending changes the stored value without changing what is read.
            if (AdsManager.isAdUnlock == 1)
            {
                return 3;
            }
            else
            {
                // 3 is also what a first launch with no saved key reads.
                return PlayerPrefs.GetInt(TOTAL_LIVES_MP, 3);
            }
        }
        set
        {
            PlayerPrefs.SetInt(TOTAL_LIVES_MP, value);
        }
    }

    public int getSPLives
    {
        get
        {
            if (AdsManager.isAdUnlock == 1)
            {
                return 3;
            }
            else
            {
                return PlayerPrefs.GetInt(TOTAL_LIVES_SP, 3);
            }
        }
        set
        {
            PlayerPrefs.SetInt(TOTAL_LIVES_SP, value);
        }
    }

    /// <summary>
    /// Only raises OnAdded, so listeners refresh after an unlock.
    /// </summary>
    public void setBarsFalse()
    {
         updatText(); 
    }

    public void updatText()
    {
        if (OnAdded != null)
            OnAdded();
    }


}
