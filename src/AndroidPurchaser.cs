using UnityEngine;
using System;
#if UNITY_PURCHASING
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

public class AndroidPurchaser : Purchaser, IStoreListener
{

    private static IStoreController _storeController;
    private static IExtensionProvider _storeExtensionProvider;

    ////////////////////////////////Public Methods
    ///
    public override void Init()
    {
        if (!IsReady())
        {
            InitializePurchasing();
        }
    }

    private void InitializePurchasing()
    {
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // register vehicles
        for (int i = 0; i < Catalog.Instance.vehicleProducts.Length; i++)
        {
            builder.AddProduct(Catalog.Instance.vehicleProducts[i].id, Catalog.Instance.vehicleProducts[i].type);
        }
        
        // register coins
        for (int i = 0; i < Catalog.Instance.moneyProducts.Length; i++)
        {
            builder.AddProduct(Catalog.Instance.moneyProducts[i].id, Catalog.Instance.moneyProducts[i].type);
        }

        builder.AddProduct(Catalog.Instance.unlockAds, ProductType.NonConsumable); // register ads removal !!! keep this at the end !!! 
        builder.AddProduct(Catalog.Instance.unlockAllVehicles, ProductType.NonConsumable); // register all vehicles unlock !!! keep this at the end !!! 
        

        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// Called when Unity IAP is ready to make purchases.
    /// </summary>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        _storeController = controller;
        _storeExtensionProvider = extensions;

        for (int i = 0; i < Catalog.Instance.vehicleProducts.Length; i++)
        {
            string cost = _storeController.products.WithID(Catalog.Instance.vehicleProducts[i].id).metadata.isoCurrencyCode +
                " " + _storeController.products.WithID(Catalog.Instance.vehicleProducts[i].id).metadata.localizedPrice;
            Catalog.Instance.vehicleProducts[i].cost = cost;
        }

        for (int i = 0; i < Catalog.Instance.moneyProducts.Length; i++)
        {
            string cost = _storeController.products.WithID(Catalog.Instance.moneyProducts[i].id).metadata.isoCurrencyCode +
                " " + _storeController.products.WithID(Catalog.Instance.moneyProducts[i].id).metadata.localizedPrice;
            Catalog.Instance.moneyProducts[i].cost = cost;
        }

        if (onPurchaserInitialized != null)
        {
            onPurchaserInitialized();
        }
	
	Log ("Purchaser init completed");
    }

    /// <summary>
    /// Called when Unity IAP encounters an unrecoverable initialization error.
    ///
    /// Note that this will not be called if Internet is unavailable; Unity IAP
    /// will attempt initialization until it becomes available.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        this.Log("Purchaser init failed: " + error);
    }

    public override bool IsReady()
    {
        return _storeController != null && _storeExtensionProvider != null; // Return true if Unity IAP have initialized

    }

    /// <summary>
    /// Check if a product is listed and available for purchase
    /// Used by external script to check purchase status 
    /// </summary>
    public bool IsProductAvailable(string productId)
    {
        Product product = _storeController.products.WithID(productId);

        if (product != null && product.availableToPurchase)
        {
            return true;    // Purchase available
        }

        return false;   // Purchase is not available
    }

    /// <summary>
    /// Unity IAP Call to buy listed products
    /// </summary>
    public override void Buy(string productID)
    {
        if (IsReady())
        {
            if (onPurchaseStarted != null)
            {
                onPurchaseStarted();
            }

            if (IsProductAvailable(productID))
            {
                _storeController.InitiatePurchase(_storeController.products.WithID(productID));
                Log("starting transaction => " + productID);
            }
            else
            {
                if (onPurchaseCompleted != null)
                {
                    onPurchaseCompleted(false);
                }
                
                Log("Purchase failed! Product is not found or is not available for purchase");
            }
        }
        else
        {
            if (onPurchaseCompleted != null)
            {
                onPurchaseCompleted(false);
            }
            
            Log("Purchase failed! Not initialized.");
        }
    }

    /// <summary>
    /// Restore purchase
    /// </summary>
    public override void RestorePurchases()
    {
        if (!IsReady())
        {
			Log("Purchaser not ready");
            if (onPurchasesRestored != null)
            {
                onPurchasesRestored(false);
            }
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Log("Restoration started...");

            // Fetch the Apple store-specific subsystem.
            var apple = _storeExtensionProvider.GetExtension<IAppleExtensions>();
            
            // Begin the asynchronous process of restoring purchases.
            apple.RestoreTransactions((result) => {
                
                if (onPurchasesRestored != null)
                {
                    onPurchasesRestored(true);
                }

                this.Log("Restoration done");
            });
        }
        else
        {
            Log("Restoration supported on this platform.");

            if (onPurchasesRestored != null)
            {
                onPurchasesRestored(false);
            }
        }
    }


    /// <summary>
    /// Called when a purchase completes.
    ///
    /// May be called at any time after OnInitialized().
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs purchaseData)
    {

        for (int i = 0; i < Catalog.Instance.vehicleProducts.Length; i++)
        {
            if (Catalog.Instance.vehicleProducts[i].id.Equals(purchaseData.purchasedProduct.definition.id, StringComparison.Ordinal))
            {
                Catalog.Instance.vehicleProducts[i].ApplyPurchase();
                break;
            }
        }

        if (Catalog.Instance.unlockAllVehicles.Equals(purchaseData.purchasedProduct.definition.id, StringComparison.Ordinal))
        {
            PlayerData.Instance.allVehiclesUnlocked = true;
            PlayerData.Instance.Save();
        }

        if (Catalog.Instance.unlockAds.Equals(purchaseData.purchasedProduct.definition.id, StringComparison.Ordinal))
        {
            PlayerData.Instance.adsRemoved = true;
            PlayerData.Instance.Save();
        }


        bool validPurchase = true; // Presume valid for platforms with no R.V.

        bool productFound = false;
        // Unity IAP's validation logic is only included on these platforms.
        CrossPlatformValidator validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), Application.identifier);
        try
        {
            // On Google Play, result has a single product ID.
            // On Apple stores, receipts contain multiple products.
            IPurchaseReceipt[] result = validator.Validate(purchaseData.purchasedProduct.receipt);

            // For informational purposes, we list the receipt(s)
            Log("Receipt is valid. Contents:");
            foreach (IPurchaseReceipt receipt in result)
            {
                Log(receipt.productID);
                Log("" + receipt.purchaseDate);
                Log(receipt.transactionID);

                if (receipt.productID.Equals(purchaseData.purchasedProduct.definition.id, StringComparison.Ordinal))
                {
                    productFound = true;
                    Log("Product found.");
                    break;
                }
            }

        }
        catch (IAPSecurityException)
        {
            Log("Invalid receipt.");
            validPurchase = false;
        }

        if (validPurchase && productFound)
        {
            for (int i = 0; i < Catalog.Instance.moneyProducts.Length; i++)
            {
                if (Catalog.Instance.moneyProducts[i].id.Equals(purchaseData.purchasedProduct.definition.id, StringComparison.Ordinal))
                {
                    Catalog.Instance.moneyProducts[i].ApplyPurchase();
                    NativeHandler.TrackPurchase(purchaseData.purchasedProduct.definition.id, 
                        purchaseData.purchasedProduct.transactionID, purchaseData.purchasedProduct.receipt);
                    break;
                }
            }
        }

        if (onPurchaseCompleted != null)
        {
            onPurchaseCompleted(true);
        }

        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }

    /// <summary>
    /// Called when a purchase fails.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        this.Log("purchase failed: " + failureReason);

        if (onPurchaseCompleted != null)
        {
            onPurchaseCompleted(false);
        }
    }
}
#endif
