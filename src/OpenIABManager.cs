/*
 * Runs in-app coin purchases through OpenIAB and routes each billing callback to the Market window
 * and the saved game data. Start maps the coin SKUs for SlideME once, adds store keys, builds the
 * billing window and initializes OpenIAB. A billing-supported callback then queries inventory, and
 * any owned coin purchase found there is consumed. A purchase started through purchaseProduct is
 * consumed on success in the same way, and only a successful consume credits coins, turns off ads
 * and saves. The static marketScript and _processingPayment are shared across these steps, so
 * purchaseProduct needs Start to have set marketScript first.
 */
using System;
using OnePF;
using UnityEngine;

public class OpenIABManager : MonoBehaviour
{
    /// <summary>
    /// Each SKU string is also the store product ID and matches the amount credited in
    /// OnConsumePurchaseSucceeded. A new pack needs a constant here plus entries in Start,
    /// OnBillingSupported, OnQueryInventorySucceeded and both switches.
    /// </summary>
    public const string SKU_COINS_15000 = "coins_15000";

    public const string SKU_COINS_35000 = "coins_35000";

    public const string SKU_COINS_60000 = "coins_60000";

    public const string SKU_COINS_100000 = "coins_100000";

    public const string SKU_COINS_200000 = "coins_200000";

    public const string SKU_COINS_1000000 = "coins_1000000";

    /// <summary>
    /// Static so the static purchaseProduct can reach it; every Start assigns it, so the most
    /// recently started instance's Market gets all UI calls.
    /// </summary>
    private static Market marketScript;

    public GameObject TestText;

    public GameObject MarketObject;

    /// <summary>
    /// Set true when a purchase starts; cleared on purchase failure, on an unrecognized purchased
    /// SKU, and on consume success or failure.
    /// </summary>
    public static bool _processingPayment;

    /// <summary>
    /// The handlers stay attached to the static OpenIAB events only while this component is
    /// enabled. OnDisable detaches exactly the same set so that callbacks stop reaching a disabled
    /// object.
    /// </summary>
    private void OnEnable()
    {
        #region events
        OpenIABEventManager.billingSupportedEvent += OnBillingSupported;
        OpenIABEventManager.billingNotSupportedEvent += OnBillingNotSupported;
        OpenIABEventManager.queryInventorySucceededEvent += OnQueryInventorySucceeded;
        OpenIABEventManager.queryInventoryFailedEvent += OnQueryInventoryFailed;
        OpenIABEventManager.purchaseSucceededEvent += OnPurchaseSucceeded;
        OpenIABEventManager.purchaseFailedEvent += OnPurchaseFailed;
        OpenIABEventManager.consumePurchaseSucceededEvent += OnConsumePurchaseSucceeded;
        OpenIABEventManager.consumePurchaseFailedEvent += OnConsumePurchaseFailed;
        OpenIABEventManager.transactionRestoredEvent += OnTransactionRestored;
        OpenIABEventManager.restoreSucceededEvent += OnRestoreSucceeded;
        OpenIABEventManager.restoreFailedEvent += OnRestoreFailed;
        #endregion events
    }

    private void OnDisable()
    {
        #region events
        OpenIABEventManager.billingSupportedEvent -= OnBillingSupported;
        OpenIABEventManager.billingNotSupportedEvent -= OnBillingNotSupported;
        OpenIABEventManager.queryInventorySucceededEvent -= OnQueryInventorySucceeded;
        OpenIABEventManager.queryInventoryFailedEvent -= OnQueryInventoryFailed;
        OpenIABEventManager.purchaseSucceededEvent -= OnPurchaseSucceeded;
        OpenIABEventManager.purchaseFailedEvent -= OnPurchaseFailed;
        OpenIABEventManager.consumePurchaseSucceededEvent -= OnConsumePurchaseSucceeded;
        OpenIABEventManager.consumePurchaseFailedEvent -= OnConsumePurchaseFailed;
        OpenIABEventManager.transactionRestoredEvent -= OnTransactionRestored;
        OpenIABEventManager.restoreSucceededEvent -= OnRestoreSucceeded;
        OpenIABEventManager.restoreFailedEvent -= OnRestoreFailed;
        #endregion events
    }

    /// <summary>
    /// Static, so the SKU mapping in Start runs once per process even if this object is created
    /// again. The store keys and init still repeat on every Start.
    /// </summary>
    public static bool firstTime = true;

    private void Start()
    {
        if (firstTime)
        {
            firstTime = false;
            OpenIAB.mapSku(SKU_COINS_15000, "SlideME", SKU_COINS_15000);
            OpenIAB.mapSku(SKU_COINS_35000, "SlideME", SKU_COINS_35000);
            OpenIAB.mapSku(SKU_COINS_60000, "SlideME", SKU_COINS_60000);
            OpenIAB.mapSku(SKU_COINS_100000, "SlideME", SKU_COINS_100000);
            OpenIAB.mapSku(SKU_COINS_200000, "SlideME", SKU_COINS_200000);
            OpenIAB.mapSku(SKU_COINS_1000000, "SlideME", SKU_COINS_1000000);
        }
        var options = new Options();

        options.storeKeys.Add(OpenIAB_Android.STORE_GOOGLE, "YOUR_GOOGLE_PLAY_PUBLIC_KEY");
        options.storeKeys.Add("SlideME", "YOUR_SLIDEME_PUBLIC_KEY");

        // marketScript must be set before OpenIAB.init, because the billing callbacks that init
        // leads to call into it.
        marketScript = MarketObject.GetComponent<Market>();
        marketScript.makeBillingWindow();
        OpenIAB.init(options);
    }

    /// <summary>
    /// Marks a payment in progress and disables the market buttons, then hands the SKU to OpenIAB
    /// with an empty developer payload. The result comes back later through OnPurchaseSucceeded or
    /// OnPurchaseFailed.
    /// </summary>
    public static void purchaseProduct(string sku)
    {
        _processingPayment = true;
        marketScript.disableButtons();
        OpenIAB.purchaseProduct(sku, string.Empty);
    }

    private bool VerifyDeveloperPayload(string developerPayload)
    {
        return true;
    }

    /// <summary>
    /// Once billing is available, the method queries ownership of all six coin SKUs. Any owned
    /// purchase that was never consumed is then finished in OnQueryInventorySucceeded.
    /// </summary>
    private void OnBillingSupported()
    {
        marketScript.updateBillingWindow();
        OpenIAB.queryInventory(new string[]
        {
            SKU_COINS_15000, 
            SKU_COINS_35000, 
            SKU_COINS_60000, 
            SKU_COINS_100000, 
            SKU_COINS_200000, 
            SKU_COINS_1000000
        });
    }

    private void OnBillingNotSupported(string error)
    {
        marketScript.makeNoBillingWindow();
    }

    /// <summary>
    /// Checks each coin SKU in turn and starts a consume for every owned one, so two pending packs
    /// lead to two consumes and two credits. flag records whether any consume began. If none did,
    /// the window is closed and the buttons re-enabled here; otherwise the consume callbacks finish
    /// the flow.
    /// </summary>
    private void OnQueryInventorySucceeded(Inventory inventory)
    {
        bool flag = false;
        Purchase purchase = inventory.GetPurchase(SKU_COINS_15000);
        if (purchase != null && VerifyDeveloperPayload(purchase.DeveloperPayload))
        {
            flag = true;
            marketScript.makeLoadingWindow();
            OpenIAB.consumeProduct(inventory.GetPurchase(SKU_COINS_15000));

        }
        purchase = inventory.GetPurchase(SKU_COINS_35000);
        if (purchase != null && VerifyDeveloperPayload(purchase.DeveloperPayload))
        {
            flag = true;
            marketScript.makeLoadingWindow();
            OpenIAB.consumeProduct(inventory.GetPurchase(SKU_COINS_35000));
        }
        purchase = inventory.GetPurchase(SKU_COINS_60000);
        if (purchase != null && VerifyDeveloperPayload(purchase.DeveloperPayload))
        {
            flag = true;
            marketScript.makeLoadingWindow();
            OpenIAB.consumeProduct(inventory.GetPurchase(SKU_COINS_60000));
        }
        purchase = inventory.GetPurchase(SKU_COINS_100000);
        if (purchase != null && VerifyDeveloperPayload(purchase.DeveloperPayload))
        {
            flag = true;
            marketScript.makeLoadingWindow();
            OpenIAB.consumeProduct(inventory.GetPurchase(SKU_COINS_100000));
        }
        purchase = inventory.GetPurchase(SKU_COINS_200000);
        if (purchase != null && VerifyDeveloperPayload(purchase.DeveloperPayload))
        {
            flag = true;
            marketScript.makeLoadingWindow();
            OpenIAB.consumeProduct(inventory.GetPurchase(SKU_COINS_200000));
        }
        purchase = inventory.GetPurchase(SKU_COINS_1000000);
        if (purchase != null && VerifyDeveloperPayload(purchase.DeveloperPayload))
        {
            flag = true;
            marketScript.makeLoadingWindow();
            OpenIAB.consumeProduct(inventory.GetPurchase(SKU_COINS_1000000));
        }
        if (!flag)
        {
            marketScript.closeWindow();
            marketScript.enableButtons();
        }
    }

    private void OnQueryInventoryFailed(string error)
    {
    }

    /// <summary>
    /// Coins are not added here. A recognized SKU is only consumed, and the credit happens once
    /// that consume succeeds. An unrecognized SKU ends the payment with an error window and nothing
    /// is consumed.
    /// </summary>
    private void OnPurchaseSucceeded(Purchase purchase)
    {
        if (!VerifyDeveloperPayload(purchase.DeveloperPayload))
        {
            return;
        }
        marketScript.makeLoadingWindow();
        switch (purchase.Sku)
        {
            case SKU_COINS_15000:
                OpenIAB.consumeProduct(purchase);
                break;
            case SKU_COINS_35000:
                OpenIAB.consumeProduct(purchase);
                break;
            case SKU_COINS_60000:
                OpenIAB.consumeProduct(purchase);
                break;
            case SKU_COINS_100000:
                OpenIAB.consumeProduct(purchase);
                break;
            case SKU_COINS_200000:
                OpenIAB.consumeProduct(purchase);
                break;
            case SKU_COINS_1000000:
                OpenIAB.consumeProduct(purchase);
                break;
            default:
                _processingPayment = false;
                marketScript.makeErrorWindow();
                break;
        }
    }

    /// <summary>
    /// A message containing lowercase "cancel" counts as the user backing out and only re-enables
    /// the buttons; any other failure shows the error window. The match is case-sensitive.
    /// </summary>
    private void OnPurchaseFailed(int errcode, string error)
    {
        if (error.Contains("cancel"))
        {
            marketScript.enableButtons();
        }
        else
        {
            marketScript.makeErrorWindow();
        }
        _processingPayment = false;
    }

    /// <summary>
    /// GameData is re-read first so the credit is added to the stored values; for example, stored
    /// money 1000 plus coins_35000 gives 36000. Every coin pack also sets noAds and removes ads.
    /// Data is saved and the loading window updated only for a known SKU.
    /// </summary>
    private void OnConsumePurchaseSucceeded(Purchase purchase)
    {
        _processingPayment = false;
        bool flag = true;
        GameData.readAllData();
        switch (purchase.Sku)
        {
            case SKU_COINS_15000:
                GameData.gameMoney += 15000;
                GameData.noAds = true;
                AdsManager.removeAds();
                marketScript.updateMoney();
                break;
            case SKU_COINS_35000:
                GameData.gameMoney += 35000;
                GameData.noAds = true;
                AdsManager.removeAds();
                marketScript.updateMoney();
                break;
            case SKU_COINS_60000:
                GameData.gameMoney += 60000;
                GameData.noAds = true;
                AdsManager.removeAds();
                marketScript.updateMoney();
                break;
            case SKU_COINS_100000:
                GameData.gameMoney += 100000;
                GameData.noAds = true;
                AdsManager.removeAds();
                marketScript.updateMoney();
                break;
            case SKU_COINS_200000:
                GameData.gameMoney += 200000;
                GameData.noAds = true;
                AdsManager.removeAds();
                marketScript.updateMoney();
                break;
            case SKU_COINS_1000000:
                GameData.gameMoney += 1000000;
                GameData.noAds = true;
                AdsManager.removeAds();
                marketScript.updateMoney();
                break;
            default:
                flag = false;
                marketScript.makeErrorWindow();
                break;
        }
        if (flag)
        {
            GameData.saveAllData();
            marketScript.updateLoadingWindow();
        }
    }

    /// <summary>
    /// Only shows the error window and ends the payment; nothing is credited.
    /// </summary>
    private void OnConsumePurchaseFailed(string error)
    {
        marketScript.makeErrorWindow();
        _processingPayment = false;
    }

    private void OnTransactionRestored(string sku)
    {
    }

    private void OnRestoreSucceeded()
    {
    }

    private void OnRestoreFailed(string error)
    {
    }
}
