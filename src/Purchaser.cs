/*
 * Acts as the Unity IAP store listener for the shop screen. Start wires the buttons and starts
 * initialization once per process; the controller is kept in static fields, so later scenes reuse
 * it. When OnInitialized succeeds, it fills each ShopItem's labels, shows the IAP button and opens
 * the shop if REQUEST_DIALOG was set. Buy shows a loading overlay, which ProcessPurchase,
 * OnPurchaseFailed or a failed BuyProductID later closes. ProcessPurchase maps the bought product
 * id back to an Item and lets that item's ShopItem grant the reward.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

/// <summary>
/// Example code for In-App-Purchase.
/// </summary>
public class Purchaser : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Other code can set this to have the shop panel open as soon as the store is ready; each path
    /// that handles it resets it, so the panel opens only once.
    /// </summary>
    public static bool REQUEST_DIALOG = false;

    [Serializable]
    public struct Item
    {
        public string productId;
        public int coins;
        public LANG.Key description;
        public ShopItem shopItem;
        public ProductType productType;
    }

    /// <summary>
    /// These are static so the initialized store outlives this component, and a Start in a later
    /// scene skips initialization.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;

    public GameObject btnIAP;
    public GameObject ShopPanel;

    /// <summary>
    /// Every entry's productId is registered with the store, and each entry needs a shopItem
    /// because SetPriceLabels and ProcessPurchase call into it.
    /// </summary>
    public Item[] items;

    // Use this for initialization
    private void Start()
    {
        //Init UI
        btnIAP.GetComponent<Button>().onClick.AddListener(() => {
            OnOpenShopClicked();
        });
        // The button stays hidden until the store is ready, because prices and purchases need the
        // controller.
        btnIAP.SetActive(false);

        // This needs a child at "Panel/Close" with a Button on it; if Find returns null,
        // GetComponent throws.
        Button btnClose = ShopPanel.transform.Find("Panel/Close").GetComponent<Button>();
        btnClose.onClick.AddListener(() => {
            OnCloseClicked();
        });

        //init purchase
        if (m_StoreController == null)
            InitializePurchasing();
        else
        {
            // The store was already initialized in an earlier scene, so OnInitialized will not
            // fire again; this scene's ShopItems get their labels here instead.
            SetPriceLabels();

            if (REQUEST_DIALOG)
            {
                ShopPanel.SetActive(true);
                REQUEST_DIALOG = false;
            }
            btnIAP.SetActive(true);
        }
    }

    public void InitializePurchasing()
    {
        // If the store is already ready, this repeats OnInitialized's UI steps instead of
        // initializing again.
        if (IsInitialized())
        {
            btnIAP.SetActive(true);
            if (REQUEST_DIALOG)
            {
                ShopPanel.SetActive(true);
                REQUEST_DIALOG = false;
            }
            return;
        }
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // Each product is registered with its type, and the result arrives asynchronously through
        // OnInitialized or OnInitializeFailed.
        for (int i = 0; i < items.Length; i++)
            builder.AddProduct(items[i].productId, items[i].productType);

        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void Buy(string productId)
    {
        // The overlay stays up until the purchase callbacks or a BuyProductID failure branch close
        // it.
        UILoading.Show(Localizator.Instance().GetString(LANG.Key.LOADING));
        BuyProductID(productId);
    }

    private void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);

            // For an unknown id or an unavailable product, no purchase starts, so the overlay must
            // be closed here.
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                UILoading.Close();
            }
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
            UILoading.Close();
        }
    }

    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // Restore is attempted only on iPhone and macOS players; other platforms only log.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");

            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // The DONE message is shown whatever result the callback reports.
            apple.RestoreTransactions((result) => {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
                UIMessage.Show(Localizator.Instance().GetString(LANG.Key.DONE));
            });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    //  
    // --- IStoreListener
    //
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");

        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;

        SetPriceLabels();
        btnIAP.SetActive(true);

        if (REQUEST_DIALOG)
        {
            ShopPanel.SetActive(true);
            REQUEST_DIALOG = false;
        }
    }

    private void SetPriceLabels()
    {
        for (int i = 0; i < items.Length; i++)
        {
            // The cost label is the localized price, a space, then the ISO code; for example, 0.99
            // and "USD" give "0.99 USD".
            items[i].shopItem.Init(items[i].productId, Localizator.Instance().GetString(items[i].description), string.Empty + m_StoreController.products.WithID(items[i].productId).metadata.localizedPrice + " " + m_StoreController.products.WithID(items[i].productId).metadata.isoCurrencyCode);
        }
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
        btnIAP.SetActive(false);
        if (REQUEST_DIALOG)
        {
            ShopPanel.SetActive(false);
            REQUEST_DIALOG = false;
        }
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        bool valid = false;

        for (int i = 0; i < items.Length; i++)
        {
            // The comparison is ordinal, so the store id must match productId exactly, case
            // included, and only the first match is applied because of the break.
            if (string.Equals(args.purchasedProduct.definition.id, items[i].productId, StringComparison.Ordinal))
            {
                items[i].shopItem.ApplyPurchase(items[i]);
                valid = true;
                break;
            }
        }

        UILoading.Close();
        if (!valid)
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        // Complete is returned even for unrecognized ids, so the store treats every delivered
        // purchase as finished.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        UILoading.Close();

        // This logs the store-specific id, not the definition id that ProcessPurchase matches on.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }

    public void OnOpenShopClicked()
    {
        ShopPanel.SetActive(true);
    }

    public void OnCloseClicked()
    {
        ShopPanel.SetActive(false);
    }
}
