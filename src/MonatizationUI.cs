/*
 * Drives the store screen. When enabled it fills price labels from Game.instance.localPrices. It
 * also opens monetization popups and forwards purchase and restore buttons to IAPManager through
 * Game.instance._inAppsMAnager.
 */
using UnityEngine;
using UnityEngine.UI;

public class MonatizationUI : MonoBehaviour
{
    public Text[] pricesText;
    public MonatizationManager monatizationPoupUp;

    void OnEnable()
    {
        if (pricesText.Length == 0)
        {
            return;
        }
        // Labels are filled by index in the order getLocalPrizes stored them, so pricesText needs
        // at least as many entries as localPrices. An empty list leaves the labels unchanged.
        if (Game.instance.localPrices.Count > 0)
        {
            for (int i = 0; i < Game.instance.localPrices.Count; i++)
            {
                pricesText[i].text = Game.instance.localPrices[i];
            }
        }
    }
  
    /// <summary>
    /// All three Show methods instantiate the same monatizationPoupUp and parent it to
    /// LifeManager's popupContainer.
    /// </summary>
    public void ShowMainPopUp()
    {
        MonatizationManager popup = Instantiate(monatizationPoupUp);
        popup.transform.SetParent(Game.instance.lifeManager.popupContainer, false);
    }
    public void ShowFullUnlcokScreen()
    {
        MonatizationManager popup = Instantiate(monatizationPoupUp);
        popup.transform.SetParent(Game.instance.lifeManager.popupContainer, false);
    }
    public void ShowRemoveAdsScreen()
    {
        MonatizationManager popup = Instantiate(monatizationPoupUp);
        popup.transform.SetParent(Game.instance.lifeManager.popupContainer, false);
    }

    public void BuyRemoveAdsUI()
    {
        Game.instance._inAppsMAnager.BuyRemoveAds();

    }
    public void BuyUnlockMGUI()
    {
        Game.instance._inAppsMAnager.BuyUnlockMG();
    }
    public void BuyHackUI()
    {
        Game.instance._inAppsMAnager.BuySelectMG();
    }
    public void BuyFullUI()
    {

        Game.instance._inAppsMAnager.BuyFullGame();
    }
    public void BuyMoreCoinsUI()
    {

        Game.instance._inAppsMAnager.BuyMoreCoins();
    }
    public void Restore()
    {
        Game.instance._inAppsMAnager.Restore();
    }

    /// <summary>
    /// Opens the popup first, then destroys this screen's object.
    /// </summary>
    public void showMainUI()
    {
        ShowMainPopUp();
        Destroy(this.gameObject);
    }
    public void showFullUI()
    {
        ShowFullUnlcokScreen();
        Destroy(this.gameObject);
    }
}
