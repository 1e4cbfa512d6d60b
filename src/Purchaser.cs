/*
 * Handles in-app purchases through Unity IAP for the main menu object it shares with MainMenu.
 * Start asks UnityPurchasing to initialize with three consumable donations and a non-consumable
 * remove_ads. The store answers later through OnInitialized, which stores the controller and
 * extensions that every other method checks before doing anything. Button handlers start
 * purchases, and their results come back asynchronously to ProcessPurchase or OnPurchaseFailed.
 * ProcessPurchase raises the ads-removed event or logs a donation to analytics, and updatePrices
 * copies store prices onto MainMenu's donate buttons.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

/// <summary>
/// The game's billing, on the main menu object beside MainMenu: three donations and the removal
/// of ads. Only what the store reports as bought changes anything; a declined purchase is only
/// logged.
/// </summary>
public class Purchaser : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// These IDs are both what the store is configured with and what ProcessPurchase compares the
    /// bought product against.
    /// </summary>
    public const string donate1 = "donate1";
    public const string donate2 = "donate2";
    public const string donate3 = "donate3";
    public const string removeAds = "remove_ads";

    private IStoreController storeController;
    private IExtensionProvider storeExtensionProvider;

    void Start()
    {
        InitializePurchasing();
    }

    private void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(donate1, ProductType.Consumable);
        builder.AddProduct(donate2, ProductType.Consumable);
        builder.AddProduct(donate3, ProductType.Consumable);
        // NonConsumable means the store keeps remove_ads as owned and can restore it. The
        // donations are consumable, so they can be bought again once ProcessPurchase completes
        // them.
        builder.AddProduct(removeAds, ProductType.NonConsumable);
        // Initialization is asynchronous: the result arrives at OnInitialized or
        // OnInitializeFailed, and IsInitialized refuses any call made before then.
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        return storeController != null && storeExtensionProvider != null;
    }

    /// <summary>
    /// True when the started store holds the product.
    /// </summary>
    public bool hasProductData(string productId)
    {
        if (!IsInitialized())
        {
            return false;
        }
        Product product = storeController.products.WithID(productId);
        // WithID gives null for an unknown ID. A product the store lists but cannot sell also
        // gives false here.
        return product != null && product.availableToPurchase;
    }

    /// <summary>
    /// Writes each donation's store price on its donate button's label. A product without a price
    /// leaves its label as it is.
    /// </summary>
    public void updatePrices()
    {
        MainMenu mainMenu = GetComponent<MainMenu>();
        if (!IsInitialized() || mainMenu == null)
        {
            Debug.Log("Purchaser: store not ready, prices not updated");
            return;
        }
        showPrice(donate1, mainMenu.donate1Button);
        showPrice(donate2, mainMenu.donate2Button);
        showPrice(donate3, mainMenu.donate3Button);
    }

    private void showPrice(string productId, GameObject button)
    {
        Product product = storeController.products.WithID(productId);
        // A donate button left unset on MainMenu is skipped without a log line.
        if (product == null || button == null)
        {
            return;
        }
        string price = product.metadata.localizedPriceString;
        if (string.IsNullOrEmpty(price))
        {
            Debug.Log("Purchaser: no store price for " + productId);
            return;
        }
        // The buttons are hidden until the donations are shown, so the label is looked up
        // through the children directly, inactive ones included.
        Text label = findText(button.transform);
        if (label != null)
        {
            label.text = price;
        }
    }

    private Text findText(Transform parent)
    {
        // The search is depth first: the object's own Text wins, then each child subtree in order.
        // A button built like GameHost's Labeled Donate1 therefore finds its Donate1Text child.
        Text text = parent.GetComponent<Text>();
        if (text != null)
        {
            return text;
        }
        for (int i = 0; i < parent.childCount; i++)
        {
            text = findText(parent.GetChild(i));
            if (text != null)
            {
                return text;
            }
        }
        return null;
    }

    public void Donate1()
    {
        BuyProductID(donate1);
    }

    public void Donate2()
    {
        BuyProductID(donate2);
    }

    public void Donate3()
    {
        BuyProductID(donate3);
    }

    public void RemoveAds()
    {
        BuyProductID(removeAds);
    }

    private void BuyProductID(string productId)
    {
        if (!IsInitialized())
        {
            Debug.Log("Purchaser: store not initialized, " + productId + " not bought");
            return;
        }
        Product product = storeController.products.WithID(productId);
        if (product == null || !product.availableToPurchase)
        {
            Debug.Log("Purchaser: " + productId + " is not in the store");
            return;
        }
        Debug.Log("Purchaser: buying " + productId);
        // This only starts the purchase; the outcome comes back later to ProcessPurchase or
        // OnPurchaseFailed.
        storeController.InitiatePurchase(product);
    }

    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            Debug.Log("Purchaser: store not initialized, nothing restored");
            return;
        }
        // A restored remove-ads comes back through ProcessPurchase.
        storeExtensionProvider.GetExtension<IGooglePlayStoreExtensions>().RestoreTransactions((bool result) =>
        {
            // The result is only logged; nothing here changes when a restore fails.
            Debug.Log("Purchaser: restore finished: " + result);
        });
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Both fields are set together, so IsInitialized turns true only here.
        storeController = controller;
        storeExtensionProvider = extensions;
        Debug.Log("Purchaser: store initialized");
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // The fields stay null, and InitializePurchasing runs only from Start. Purchases, restores
        // and prices therefore stay refused for the rest of this object's life.
        Debug.Log("Purchaser: store initialization failed: " + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        string productId = args.purchasedProduct.definition.id;
        if (productId == removeAds)
        {
            Debug.Log("Purchaser: ads removed");
            // MainMenu stores the flag and relabels the button.
            GUIEventsManager.FireAdsRemovedEvent();
        }
        else if (productId == donate1 || productId == donate2 || productId == donate3)
        {
            Debug.Log("Purchaser: thank you for the donation " + productId);
            MyAnalytics.SimpleEvent(MyAnalytics.EVENT_DONATE_SUCCESSFULL);
        }
        else
        {
            Debug.Log("Purchaser: unknown product " + productId);
        }
        // Complete tells the store the purchase is handled, so it is not delivered again. It is
        // returned for every product, unknown ones included.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // product can be null here, so its ID is read only when it is present.
        string productId = product != null ? product.definition.id : "unknown product";
        Debug.Log("Purchaser: purchase of " + productId + " failed: " + failureReason);
    }
}
