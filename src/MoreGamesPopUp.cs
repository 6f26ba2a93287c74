/*
 * Shows which extra minigames have been unlocked and sells the next one for coins. The first eight
 * games count as base games, so the unlocked count minus eight drives the ticks, the single
 * buyable button and a price counter kept in PlayerPrefs. The price is
 * startingPriceForCurrencyUnlocker plus 10 for each extra game already bought, and the button
 * label and lock image follow the language setting. A purchase deducts the price, raises the
 * unlocked count and repaints the popup; a shortfall opens the refill popup instead.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class MoreGamesPopUp : MonoBehaviour {

    public MoreGamesPopUp MoreGamesPrefab;
    public List<GameObject> ticks;
    public List<Button> buttons;
    public List<Button> buttonsMG;
    public Text buyWithCoinsButton;
    public int startingPriceForCurrencyUnlocker;
    /// <summary>
    /// Price added for each extra game already bought.
    /// </summary>
    private int value = 10;
    private string GAME_COUNTER_UNLOCK = "GAME_COUNTER_UNLOCK";
    /// <summary>
    /// The stored counter defaults to 1 when nothing is saved; the setter writes whatever number is
    /// assigned.
    /// </summary>
    public int getCurrentCounter {
        get { return PlayerPrefs.GetInt(GAME_COUNTER_UNLOCK, 1); }
        set { PlayerPrefs.SetInt(GAME_COUNTER_UNLOCK, value); }
    }

    public GameObject EnglishLock;
    public GameObject BrazilLock;


    public void ShowMGPopUp()
    {
        MoreGamesPopUp popUp = Instantiate(MoreGamesPrefab);
        popUp.transform.SetParent(Game.instance.lifeManager.popupContainer, false);
    }
 
    void OnEnable()
    {
        ShowTicks();
        // Syncs the stored counter with the unlocked count: 11 unlocked games gives 3, so the
        // price becomes startingPriceForCurrencyUnlocker + 30.
        int gameunlock = (Game.instance.getUnlockedMGCount - 8);
        getCurrentCounter = gameunlock;
        if (Game.instance.LanguagePreferenceUpdate == 1)
        {
            int priceUnlock = (value * getCurrentCounter);
            priceUnlock = startingPriceForCurrencyUnlocker + priceUnlock;
            buyWithCoinsButton.text = "HABILITE MINIGAME = " + priceUnlock;
            EnglishLock.SetActive(false);
            BrazilLock.SetActive(true);
        } else
        {  
            int priceUnlock = (value * getCurrentCounter);
            priceUnlock = startingPriceForCurrencyUnlocker + priceUnlock;
            buyWithCoinsButton.text = "UNLOCK 1 MG = " + priceUnlock;
            EnglishLock.SetActive(true);
            BrazilLock.SetActive(false);
        }
        Debug.Log(getCurrentCounter);

    }

    /// <summary>
    /// Repeats OnEnable's label and lock logic without touching the counter; it is called after a
    /// purchase so the new price shows.
    /// </summary>
    void changeLang()
    {
        if (Game.instance.LanguagePreferenceUpdate == 1)
        {
            int priceUnlock = (value * getCurrentCounter);
            priceUnlock = startingPriceForCurrencyUnlocker + priceUnlock;
            buyWithCoinsButton.text = "HABILITE MINIGAME = " + priceUnlock;
            EnglishLock.SetActive(false);
            BrazilLock.SetActive(true);
        }
        else
        {
            int priceUnlock = (value * getCurrentCounter);
            priceUnlock = startingPriceForCurrencyUnlocker + priceUnlock;
            buyWithCoinsButton.text = "UNLOCK 1 MG = " + priceUnlock;
            EnglishLock.SetActive(true);
            BrazilLock.SetActive(false);
        }
    }

    /// <summary>
    /// Hides every tick and disables every button first, so buttons and buttonsMG must be at least
    /// as long as ticks. Then one tick is shown per extra game: with 11 unlocked, ticks 0 to 2 turn
    /// on.
    /// </summary>
    public void ShowTicks()
    {
        for(int i = 0; i < ticks.Count; i++)
        {
            ticks[i].SetActive(false);
            buttons[i].enabled = false;
            buttonsMG[i].interactable = false;
            buttonsMG[i].enabled = false;
        }
        int count = Game.instance.getUnlockedMGCount;

        ShowBoughtGames();
        Debug.Log("Unlocked Games: " + count);
        for(int i = 8; i < count; i++)
        {
            ticks[i-8].SetActive(true);
        }
    }

    public void GoBack()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Enables only the button for the next game in order, for example index 3 when 11 are
    /// unlocked; once that index reaches the list length, no button is enabled.
    /// </summary>
    void ShowBoughtGames()
    {
        int childset = Game.instance.getUnlockedMGCount;
        childset -= 8;
        if (childset < buttonsMG.Count)
        {
            buttonsMG[childset].enabled = true;
            buttonsMG[childset].interactable = true;
        }
    }

    public void buyWithCurrency()
    {
        int priceUnlock = (value * getCurrentCounter);
        priceUnlock = startingPriceForCurrencyUnlocker + priceUnlock;
        // Buying needs enough coins and fewer than 16 unlocked games. The stored counter and the
        // unlocked count each go up by one, which keeps the counter equal to unlocked minus eight.
        if (Game.instance._currencyManager.getCurrentCurrency >= priceUnlock && (Game.instance.getUnlockedMGCount < 16))
        {
            getCurrentCounter++;
            
            ShowAdManager auxPopup = Game.instance.lifeManager.showPopUP();
            auxPopup.UnlockMG.SetActive(true);
            // This index uses the unlocked count from before the increment below.
            auxPopup.MgArray[(Game.instance.getUnlockedMGCount - Game.instance.numberOfunlockedGames)].SetActive(true);
            Game.instance._gameCentre.ReportAchievement(Game.instance.getUnlockedMGCount);

            auxPopup.transform.SetParent(Game.instance.lifeManager.popupContainer, false);
            Game.instance._currencyManager.removeFromCurrency(priceUnlock);
            Game.instance.getUnlockedMGCount += 1;
            ShowTicks();
            changeLang();
            Debug.Log("Game Unlocked");
            // Keeps the unlocked count at 16 or less.
            if(Game.instance.getUnlockedMGCount > 16)
            {
                Game.instance.getUnlockedMGCount = 16;
            }
        }
        else
        {

            ShowAdManager auxPopup = Game.instance.lifeManager.showPopUP();
            auxPopup.RefillPanelCoins.SetActive(true);
            auxPopup.transform.SetParent(Game.instance.lifeManager.popupContainer, false);
        }
    }
}
