/*
 * Wraps Unity IAP for five store products. It registers them, receives the store callbacks and
 * turns each completed purchase into an unlock on the MonatizationManager attached to
 * Game.instance. Start calls InitializePurchasing once per process, since the controller lives in
 * a static field. OnInitialized then stores the controller, starts an Apple restore and copies the
 * localized prices into named fields and Game.instance.localPrices. Buy methods go through
 * BuyProductID, and the store answers later through ProcessPurchase or OnPurchaseFailed.
 */
using System;
using System.Linq;
using Facebook.Unity;
using UnityEngine.Advertisements;
using UnityEngine;
using UnityEngine.Purchasing;

public class IAPManager : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// General product IDs. InitializePurchasing overwrites each one with its _Android counterpart,
    /// so after initialization both fields of a pair hold the same string.
    /// </summary>
    private static string ID_REMOVE_ADS = "com.brivirio.wholurks.IAP_removeAds";
    private static string ID_UNLOCK_MG = "com.brivirio.wholurks.IAP_mgunlock";
    private static string ID_SELECT_MG = "com.brivirio.wholurks.IAP_hackSystem";
    private static string ID_FULL_GAME = "com.brivirio.wholurks.IAP_unlockFullGame";
    private static string ID_REMOVE_ADS_Android = "com.brivirio.wholurks.iap_removeads";
    private static string ID_UNLOCK_MG_Android = "com.brivirio.wholurks.iap_mgunlock";

    private static string ID_SELECT_MG_Android = "com.brivirio.wholurks.iap_hacksystem";
    private static string ID_FULL_GAME_Android = "com.brivirio.wholurks.iap_unlockfullgame";
    private static string ID_MORE_COINS = "com.brivirio.wholurks.IAP_moreCoins";

    private static string ID_MORE_COINS_Android = "com.brivirio.wholurks.iap_morecoins";

    public const string AndroidKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
    /// <summary>
    /// Static, so these are shared by every IAPManager. IsInitialized treats both being non-null as
    /// ready.
    /// </summary>
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.
    private bool canMakePayments = false;
    public string priceRemoveAds;
    public string priceMgUnlock;
    public string priceHack;
    public string priceFullBundle;
    public string priceMoreCoins;
    /// <summary>
    /// Coins granted per More Coins purchase. MonatizationManager.Unlock_BUY_MORE_COINS reads this
    /// through Game.instance._inAppsMAnager.
    /// </summary>
    public int AmountOfCoinsToBuy = 100;
    void Start()
    {
        // Skips setup when another instance has already filled the shared static controller.
        if (m_StoreController == null)
        {
            this.InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }

        // Replaces the general IDs before AddProduct, so the store is configured only with the
        // _Android strings, which are the same ones the Buy methods pass to WithID.
        ID_REMOVE_ADS = ID_REMOVE_ADS_Android;
        ID_UNLOCK_MG = ID_UNLOCK_MG_Android;
        ID_SELECT_MG = ID_SELECT_MG_Android;
        ID_FULL_GAME = ID_FULL_GAME_Android;
        ID_MORE_COINS = ID_MORE_COINS_Android;

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        var _builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        // Each product registers one ID under both the GooglePlay and MacAppStore names. Unlock MG
        // and More Coins are Consumable so they can be bought repeatedly; each Unlock MG purchase
        // opens one more minigame, up to 16.
        builder.AddProduct(ID_REMOVE_ADS, ProductType.NonConsumable, new IDs
        {
            {ID_REMOVE_ADS, GooglePlay.Name},
        {ID_REMOVE_ADS, MacAppStore.Name}
        });
        builder.AddProduct(ID_UNLOCK_MG, ProductType.Consumable, new IDs
        {
            {ID_UNLOCK_MG, GooglePlay.Name},
        {ID_UNLOCK_MG, MacAppStore.Name}
        });
        builder.AddProduct(ID_SELECT_MG, ProductType.NonConsumable, new IDs
        {
            {ID_SELECT_MG, GooglePlay.Name},
        {ID_SELECT_MG, MacAppStore.Name}
        });
        builder.AddProduct(ID_FULL_GAME, ProductType.NonConsumable, new IDs
        {
            {ID_FULL_GAME, GooglePlay.Name},
        {ID_FULL_GAME, MacAppStore.Name}
        });

        builder.AddProduct(ID_MORE_COINS, ProductType.Consumable, new IDs
        {
            {ID_MORE_COINS, GooglePlay.Name},
        {ID_MORE_COINS, MacAppStore.Name}
        });

        Debug.Log("Building IAP's");

        var gp_config = builder.Configure<IGooglePlayConfiguration>();
        gp_config.SetPublicKey(AndroidKey);

        // Asynchronous: the result arrives in OnInitialized or OnInitializeFailed. Until
        // OnInitialized runs, buy and restore calls only log and return.
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    private bool canMakePaymentsiOS()
    {
        return canMakePayments;
    }
    /// <summary>
    /// Requires m_StoreController; it is called from OnInitialized after that assignment. Prices
    /// map to fields only by position in products.all, not by product ID: the first goes to
    /// priceRemoveAds, the second to priceMgUnlock, on through the fifth to priceMoreCoins. Any
    /// further product only lands in localPrices, which MonatizationUI reads by the same index.
    /// </summary>
    public void getLocalPrizes()
    {
        int i = 0;
        // Cleared first so a repeated call rebuilds the list instead of appending duplicates.
        Game.instance.localPrices.Clear();
        foreach (Product product in m_StoreController.products.all)
        {
            Debug.Log("IAP Title" + ":" + product.metadata.localizedTitle);
            Debug.Log("IAP Description" + product.metadata.localizedDescription);
            Debug.Log("IAP Price" + ":" + product.metadata.localizedPriceString);
            Game.instance.localPrices.Add(product.metadata.localizedPriceString);
     if (i == 0)
            {
                priceRemoveAds = product.metadata.localizedPriceString;
            }
            else if (i == 1)
            {
                priceMgUnlock = product.metadata.localizedPriceString;
            }
            else if (i == 2)
            {
                priceHack = product.metadata.localizedPriceString;
            }
            else if (i == 3)
            {
                priceFullBundle = product.metadata.localizedPriceString;
            }
            else if (i == 4)
            {
                Debug.Log("== geting local from store.");
                priceMoreCoins = product.metadata.localizedPriceString;
            }
            i++;
        }
        
    }
    private void BuyProductID(string productId)
    {
        // Buy the product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        Debug.Log("Buying product " + productId);
        if (IsInitialized())
        {
            // WithID returns null for an ID not registered in InitializePurchasing. That case
            // falls into the log below, and no failure callback is raised, so callers get no
            // signal beyond the log.
            Product product = m_StoreController.products.WithID(productId);

            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // Restore runs only on iOS and macOS players. Restored items come back through
        // ProcessPurchase, which reapplies the unlocks; the callback here only logs.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            apple.RestoreTransactions((bool result) => {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }


    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");
        // Assigning both makes IsInitialized true. This must come before getLocalPrizes, which
        // reads m_StoreController.
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;

       // Requests an Apple restore after each successful initialization, without the platform
       // check RestorePurchases uses; the result is only logged.
       var apple = extensions.GetExtension<IAppleExtensions>();
       apple.RestoreTransactions((result) => {
            if (result)
            {
                Debug.Log("Restored Success");
            }
            else
            {
                Debug.Log("Restored Fail");
            }
        });
        getLocalPrizes();
    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    /// <summary>
    /// Compares the purchased definition ID ordinally against each general and _Android ID and
    /// calls the matching MonatizationManager unlock. Complete is returned on every path, including
    /// an unrecognized ID.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (String.Equals(args.purchasedProduct.definition.id, ID_REMOVE_ADS, StringComparison.Ordinal) || String.Equals(args.purchasedProduct.definition.id, ID_REMOVE_ADS_Android, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            Game.instance.GetComponent<MonatizationManager>().Unlock_Ads();
             Debug.Log("Bought Remove Ads");
        }
        else if (String.Equals(args.purchasedProduct.definition.id, ID_UNLOCK_MG, StringComparison.Ordinal) || String.Equals(args.purchasedProduct.definition.id, ID_UNLOCK_MG, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            Game.instance.GetComponent<MonatizationManager>().Unlock_MiniGame();
            Debug.Log("Bought Unlock MG");
        }
        else if (String.Equals(args.purchasedProduct.definition.id, ID_SELECT_MG, StringComparison.Ordinal) || String.Equals(args.purchasedProduct.definition.id, ID_SELECT_MG_Android, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            Game.instance.GetComponent<MonatizationManager>().Unlock_Select_Button();
            Debug.Log("Bought Select MG");
        }
        else if (String.Equals(args.purchasedProduct.definition.id, ID_FULL_GAME, StringComparison.Ordinal) || String.Equals(args.purchasedProduct.definition.id, ID_FULL_GAME_Android, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            Debug.Log("Bought Full GAME");
            Game.instance.GetComponent<MonatizationManager>().Unlock_Full_Bundle_Game();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, ID_MORE_COINS, StringComparison.Ordinal) || String.Equals(args.purchasedProduct.definition.id, ID_MORE_COINS_Android, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            Debug.Log("Bought MORE COINS");
            Game.instance.GetComponent<MonatizationManager>().Unlock_BUY_MORE_COINS();
        }
        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }


    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
{
    Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
}


    /// <summary>
    /// Each Buy method passes the _Android ID, which matches what InitializePurchasing registered.
    /// </summary>
    public void BuyRemoveAds()
    {
        BuyProductID(ID_REMOVE_ADS_Android);
    }
    public void BuyUnlockMG()
    {
        BuyProductID(ID_UNLOCK_MG_Android);
    }
    public void BuySelectMG()
    {
        BuyProductID(ID_SELECT_MG_Android);
    }

    public void BuyFullGame()
    {
        BuyProductID(ID_FULL_GAME_Android);
    }
    public void BuyMoreCoins()
    {
        BuyProductID(ID_MORE_COINS_Android);
    }
    /// <summary>
    /// Entry point used by MonatizationManager and MonatizationUI; RestorePurchases applies the
    /// initialization and platform checks.
    /// </summary>
    public void Restore()
    {
        RestorePurchases();
    }
}
