/*
 * Applies each in-app purchase to Game.instance state and shows a confirmation popup.
 * IAPManager.ProcessPurchase reaches it through Game.instance.GetComponent, and MonatizationUI
 * also instantiates this component type as a popup. Unlocks set flags such as
 * AdsManager.isAdUnlock, refresh listeners through LifeManager.setBarsFalse, and schedule a panel
 * tween 2.3 seconds later with Invoke, which finds the method by its string name.
 */
using UnityEngine;

public class MonatizationManager : MonoBehaviour
{
    public delegate void OnAdsRemoved();
    public static event OnAdsRemoved OnRemoved;

     public delegate void OnIAPBought();
    public static event OnIAPBought setLock;

    public bool isGameFree = true;

    void OnEnable()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }


    /// <summary>
    /// Unlike Unlock_Ads, the confirmation shows every time and no tween is scheduled; it also
    /// records that the free offer was used.
    /// </summary>
    public void Unlock_Ads_Free()
    {
        Debug.Log("Ads Unlocked");
        Game.instance.hasShowedRemoveAds = 1;
        ShowConfirmation(0);
        AdsManager.isAdUnlock = 1;
        Game.instance.lifeManager.setBarsFalse();
        Game.instance.hasOfferedFreeRemoveAds = 1;
    }
    public void Unlock_Ads()
    {
        Debug.Log("Ads Unlocked");

        // The confirmation shows only on the first grant, so a restore that replays this purchase
        // does not show it again.
        if (Game.instance.hasShowedRemoveAds == 0)
        {
            Game.instance.hasShowedRemoveAds = 1;
            ShowConfirmation(0);
        }
        AdsManager.isAdUnlock = 1;
        Game.instance.lifeManager.setBarsFalse();

        Invoke("tweenAds",2.3f);
    }
    /// <summary>
    /// Invoke finds these helpers by name, so renaming one breaks its delayed call. Each does
    /// nothing when no MonatizationPanels exists.
    /// </summary>
    void tweenAds()
    {
        if (FindObjectOfType<MonatizationPanels>())
        { 
            FindObjectOfType<MonatizationPanels>().AdPanel_tween();
        }
    }
    void tweenHack()
    {
        if (FindObjectOfType<MonatizationPanels>())
        {
            FindObjectOfType<MonatizationPanels>().HackPanel_tween();
        }
    }
    void tweenMG()
    {
        if (FindObjectOfType<MonatizationPanels>())
        {
            FindObjectOfType<MonatizationPanels>().MGPanel_tween();
        }
    }
    void tweenFullGame()
    {
        if (FindObjectOfType<MonatizationPanels>())
        {
            FindObjectOfType<MonatizationPanels>().FullGamePanel_tween();
        }
    }
    public void Unlock_MiniGame()
    {
        Debug.Log("MG Unlocked");
        // Unlocks one minigame per purchase up to 16. MgArray is indexed by unlocked count minus
        // numberOfunlockedGames; count 5 with 4 picks MgArray[1]. The achievement uses the count
        // before the increment, and the tween runs only on the purchase that reaches 16.
        if (Game.instance.getUnlockedMGCount < 16)
        {
            ShowAdManager popup = Game.instance.lifeManager.showPopUP();
            popup.UnlockMG.SetActive(true);
            popup.MgArray[(Game.instance.getUnlockedMGCount - Game.instance.numberOfunlockedGames)].SetActive(true);
            Game.instance._gameCentre.ReportAchievement(Game.instance.getUnlockedMGCount);
            popup.transform.SetParent(Game.instance.lifeManager.popupContainer, false);
            Game.instance.getUnlockedMGCount += 1;
            Debug.Log("MG count" + Game.instance.getUnlockedMGCount);
            if (Game.instance.getUnlockedMGCount == 16)
            {
                Invoke("tweenMG", 2.3f);
            }
        }
    }

    public void Unlock_Select_Button()
    {
        Debug.Log("Select MG Unlocked");
        if (Game.instance.hasShowedHack == 0)
        {
            Game.instance.hasShowedHack = 1;
            ShowConfirmation(1);
        }
        Game.instance.getUnlockedMGSelectButton = 1;
        AdsManager.isAdUnlock = 1;
        Game.instance.lifeManager.setBarsFalse();
        Game.instance.showFlash = true;
        Invoke("tweenHack", 2.3f);
    }

    /// <summary>
    /// Grants everything at once: ads removed, select button unlocked and the minigame count set
    /// straight to 16.
    /// </summary>
    public void Unlock_Full_Bundle_Game()
    {
        Debug.Log("FUll Bundle Unlocked");
        if (Game.instance.hasShowedFullBundle == 0)
        {
            Game.instance.hasShowedFullBundle = 1;
            ShowConfirmation(2);
        }
        AdsManager.isAdUnlock = 1;
        Game.instance.lifeManager.setBarsFalse();
        Game.instance.getUnlockedMGSelectButton = 1;
        Game.instance.getUnlockedMGCount = 16;
        Game.instance.showFlash = true;

        Invoke("tweenFullGame", 2.3f);
    }
    public void Unlock_BUY_MORE_COINS()
    {
        Debug.Log("More coins bought here Unlocked..success");
        Game.instance._currencyManager.addToCurrency(Game.instance._inAppsMAnager.AmountOfCoinsToBuy);
        Game.instance.showFlash = true;

        // More Coins is Consumable, so this confirmation shows on every purchase.
        ShowConfirmation(3);
    }
    void setFreeGame()
    { }

    /// <summary>
    /// n picks the IapArray entry: 0 remove ads, 1 select button, 2 full bundle, 3 coins, matching
    /// the calls above.
    /// </summary>
    void ShowConfirmation(int n)
    {
        ShowAdManager popup = Game.instance.lifeManager.showPopUP();
        popup.IapUnlockPanel.SetActive(true);
        popup.IapArray[n].SetActive(true);
        popup.transform.SetParent(Game.instance.lifeManager.popupContainer, false);
    }
    void ShowMainPanel()
    {
        SetAllFalse();
    }
    void ShowAdsPanel()
    {
        SetAllFalse();
    }
    void ShowSelectPanel()
    {
        SetAllFalse();
    }
    void ShowFullPanel()
    {
        SetAllFalse();
    }
    void SetRestore()
    {
        Debug.Log("Restore");
        Game.instance._inAppsMAnager.Restore();
    }
    void SetAllFalse()
    {
    }

     

    void OnBack()
    {
        SetAllFalse();
        
    }

    /// <summary>
    /// Destroys the object this component is on, which is the popup instance when called from one.
    /// </summary>
    public void onClose()
    {
        Destroy(this.gameObject);
    }

}
