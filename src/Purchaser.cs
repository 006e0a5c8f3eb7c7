using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class Purchaser : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Instance is set in Start, so it stays null until this object's first frame.
    /// </summary>
    public static Purchaser Instance;
    private static IStoreController m_StoreController; // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.
    /// <summary>
    /// These ids must match the products set up in each store. The coin amount credited for each id
    /// is set in ProcessPurchase.
    /// </summary>
    public static string PACK_0_99 = "robinhood0.99_1000";
    public static string PACK_1_99 = "robinhood1.99_2060";
    public static string PACK_2_99 = "robinhood2.99_3150";
    public static string PACK_4_99 = "robinhood4.99_5500";
    public static string PACK_9_99 = "robinhood9.99_11500";
    public static string PACK_19_99 = "robinhood19.99_24000";
    public static string PRODUCT_REMOVEADS = "robinhood0.99_removeads";
    
    void Start()
    {
        // The store references are static, so a Purchaser created later skips initialization and
        // reuses them.
        Instance = this;
        DontDestroyOnLoad(gameObject);
        // If we haven't set up the Unity Purchasing reference
        if (m_StoreController == null)
        {
            // Begin to configure our connection to Purchasing
            InitializePurchasing();
        }
    }
    /// <summary>
    /// This returns at once if already initialized. Otherwise it registers six consumable coin
    /// packs and one non-consumable product, then starts asynchronous initialization; OnInitialized
    /// or OnInitializeFailed reports the result.
    /// </summary>
    public void InitializePurchasing()
    {
        // If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            // ... we are done here.
            return;
        }

        // Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        
        //add product
        builder.AddProduct(PACK_0_99, ProductType.Consumable);
        builder.AddProduct(PACK_1_99, ProductType.Consumable);
        builder.AddProduct(PACK_2_99, ProductType.Consumable);
        builder.AddProduct(PACK_4_99, ProductType.Consumable);
        builder.AddProduct(PACK_9_99, ProductType.Consumable);
        builder.AddProduct(PACK_19_99, ProductType.Consumable);
        builder.AddProduct(PRODUCT_REMOVEADS, ProductType.NonConsumable);
        
                
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }
    
    // Purchasing
    // Buy Normal
    public void BuyPack099()
    {
        // Buy the consumable product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(PACK_0_99);
    }

    /// <summary>
    /// Each wrapper only names a product, and all the checks happen in BuyProductID.
    /// </summary>
    public void BuyPack199()
    {
        BuyProductID(PACK_1_99);
    }
    
    public void BuyPack299()
    {
        BuyProductID(PACK_2_99);
    }
    
    public void BuyPack499()
    {
        BuyProductID(PACK_4_99);
    }
    
    public void BuyPack999()
    {
        BuyProductID(PACK_9_99);
    }
    
    public void BuyPack1999()
    {
        BuyProductID(PACK_19_99);
    }
    
    public void BuyRemoveAds()
    {
        // Buy the non-consumable product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(PRODUCT_REMOVEADS);
    }
    /// <summary>
    /// Nothing is bought, only logged, unless purchasing is initialized and the product exists and
    /// is available. The outcome arrives later in ProcessPurchase or OnPurchaseFailed.
    /// </summary>
    void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                // asynchronously.
                m_StoreController.InitiatePurchase(product);
                // This runs right after the request is sent, before ProcessPurchase credits any
                // coins for it.
                ShopContainer.Instance.DisplayGemCollected();
            }
            // Otherwise ...
            else
            {
                // ... report the product look-up failure situation  
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        // Otherwise ...
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
            // retrying initialization.
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }
    // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
    // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            // ... begin restoring purchases
            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) => {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        // Otherwise ...
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }
    //  
    // --- IStoreListener
    //

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        Debug.Log("OnInitialized: PASS");

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;
    }


    /// <summary>
    /// There is no retry here. BuyProductID and RestorePurchases keep failing until
    /// InitializePurchasing is called again and succeeds.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    /// <summary>
    /// Each matched pack id adds its coins, saves the player data and records the sale price with
    /// FBManager. Every id, matched or not, is reported Complete, so the store does not deliver it
    /// again.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // The comparison is ordinal, so ids must match exactly, including case.
        if (String.Equals(args.purchasedProduct.definition.id, PACK_0_99, StringComparison.Ordinal))
        {
            // For example, a player holding 500 coins has 1500 after this pack.
            PlayerBaseManager.Instance.playerInfo.coin += 1000;
            PlayerBaseManager.Instance.SaveData();

            // FACEBOOK //
            FBManager.Instance.FbPostIAPRecord("Buy099", 0.99f, "1000_gem");
        }
        
        if (String.Equals(args.purchasedProduct.definition.id, PACK_1_99, StringComparison.Ordinal))
        {
            PlayerBaseManager.Instance.playerInfo.coin += 2060;
            PlayerBaseManager.Instance.SaveData();

            // FACEBOOK //
            FBManager.Instance.FbPostIAPRecord("Buy199", 1.99f, "2060_gem");
        }
        
        if (String.Equals(args.purchasedProduct.definition.id, PACK_2_99, StringComparison.Ordinal))
        {
            PlayerBaseManager.Instance.playerInfo.coin += 3150;
            PlayerBaseManager.Instance.SaveData();

            // FACEBOOK //
            FBManager.Instance.FbPostIAPRecord("Buy299", 2.99f, "3150_gem");
        }
        
        if (String.Equals(args.purchasedProduct.definition.id, PACK_4_99, StringComparison.Ordinal))
        {
            PlayerBaseManager.Instance.playerInfo.coin += 5500;
            PlayerBaseManager.Instance.SaveData();

            // FACEBOOK //
            FBManager.Instance.FbPostIAPRecord("Buy499", 4.99f, "5500_gem");
        }
        
        if (String.Equals(args.purchasedProduct.definition.id, PACK_9_99, StringComparison.Ordinal))
        {
            PlayerBaseManager.Instance.playerInfo.coin += 11500;
            PlayerBaseManager.Instance.SaveData();

            // FACEBOOK //
            FBManager.Instance.FbPostIAPRecord("Buy999", 9.99f, "11500_gem");
        }
        
        if (String.Equals(args.purchasedProduct.definition.id, PACK_19_99, StringComparison.Ordinal))
        {
            PlayerBaseManager.Instance.playerInfo.coin += 24000;
            PlayerBaseManager.Instance.SaveData();

            // FACEBOOK //

            FBManager.Instance.FbPostIAPRecord("Buy1999", 19.99f, "24000_gem");
        }

        // This callback notifies the store that this purchase was successfully processed 
        // in the app. Until the purchase is confirmed, the store will not provide 
        // any further callbacks with purchase updates, such as for a subscription renewal.
        return PurchaseProcessingResult.Complete;
    }


    /// <summary>
    /// This only logs the failure. No coins are added for the failed product.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
            product.definition.storeSpecificId, failureReason));
    }

}
