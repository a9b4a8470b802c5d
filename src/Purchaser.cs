/*
 * Connects to Unity IAP for ten consumable products, five coin packs and five packages, and acts
 * as the store's listener. Start registers every ID only while the static controller is still
 * null. OnInitialized stores the controller and extension provider in static fields shared by all
 * instances, copies the catalog into productList, and sets isInitialized. UI code calls
 * BuyConsumable with a number from 1 to 10, which is turned into a product ID and passed to
 * InitiatePurchase. The store later calls ProcessPurchase, which adds coins through storeScript or
 * asks it to grant a package.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

public class Purchaser : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// In the code here it is only ever set, and only to empty, when ProcessPurchase meets an
    /// unknown product.
    /// </summary>
    public static string currentPurchase = string.Empty;
    public StorePanelScript storeScript;
    /// <summary>
    /// Static, so a second Purchaser reuses an existing connection; IsInitialized needs both fields
    /// to be set.
    /// </summary>
    private static IStoreController m_StoreController; 
    private static IExtensionProvider m_StoreExtensionProvider; 

    /// <summary>
    /// These IDs must match the products set up in the store; each one is registered below as a
    /// consumable.
    /// </summary>
    public static string pack1gold = "com.wanderer.coinspack1";
    public static string pack2gold = "com.wanderer.coinspack2";
    public static string pack3gold = "com.wanderer.coinspack3";
    public static string pack4gold = "com.wanderer.coinspack4";
    public static string pack5gold = "com.wanderer.coinspack5";

    public static string package1 = "com.wanderer.packages1";
    public static string package2 = "com.wanderer.packages2";
    public static string package3 = "com.wanderer.packages3";
    public static string package4 = "com.wanderer.packages4";
    public static string package5 = "com.wanderer.packages5";

    /// <summary>
    /// Filled once by LoadProducts after initialization succeeds; it stays empty if initialization
    /// fails.
    /// </summary>
    public List<Product> productList;

    public Product product;
    public bool isInitialized;

    // Use this for initialization
    void Start()
    {
        isInitialized = false;
        productList = new List<Product>();
        storeScript = GetComponent<StorePanelScript>();

        if (m_StoreController == null)
        {
            this.InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {
        // Repeat calls do nothing once both static fields are set.
        if (IsInitialized())
        {
            return;
        }
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        builder.AddProduct(pack1gold, ProductType.Consumable);
        builder.AddProduct(pack2gold, ProductType.Consumable);
        builder.AddProduct(pack3gold, ProductType.Consumable);
        builder.AddProduct(pack4gold, ProductType.Consumable);
        builder.AddProduct(pack5gold, ProductType.Consumable);

        builder.AddProduct(package1, ProductType.Consumable);
        builder.AddProduct(package2, ProductType.Consumable);
        builder.AddProduct(package3, ProductType.Consumable);
        builder.AddProduct(package4, ProductType.Consumable);
        builder.AddProduct(package5, ProductType.Consumable);

        // Initialization is asynchronous, and the outcome arrives through OnInitialized or
        // OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }


    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void BuyConsumable(int type)
    {
        // The analytics event is sent only when an object named Firebase exists in the scene.
        if (GameObject.Find("Firebase"))
        {
            GameObject.Find("Firebase").GetComponent<FirebaseDataController>().SendStringData("Inapp", "Start buy Consumable", "Package-" + type);
        }

        // 1 to 5 map to coin packs and 6 to 10 map to packages; any other number only sends the
        // analytics event.
        switch (type)
        {
            case 1:
                BuyProductID(pack1gold);
                break;

            case 2:
                BuyProductID(pack2gold);
                break;

            case 3:
                BuyProductID(pack3gold);
                break;
            case 4:
                BuyProductID(pack4gold);
                break;
            case 5:
                BuyProductID(pack5gold);
                break;

            case 6:
                BuyProductID(package1);
                break;

            case 7:
                BuyProductID(package2);
                break;

            case 8:
                BuyProductID(package3);
                break;
            case 9:
                BuyProductID(package4);
                break;
            case 10:
                BuyProductID(package5);
                break;


        }
    }

    private void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);

            // WithID returns null for an ID that is not in the catalog, so both conditions are
            // checked before buying.
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // The purchase is asynchronous; the result comes back through ProcessPurchase or
                // OnPurchaseFailed.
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

        // Restoring is attempted only on iOS and macOS players, through the Apple extension.
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");

            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();

            // The callback only reports whether the restore ran; restored transactions themselves
            // are delivered through ProcessPurchase.
            apple.RestoreTransactions(
                (result) => { 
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
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;

        // The product list is filled before isInitialized becomes true, so code that waits on the
        // flag sees a complete list.
        LoadProducts();

        isInitialized = true;
    }

    private void LoadProducts()
    {
        // It appends without clearing, which relies on it running only from OnInitialized.
        for (int i = 0; i < m_StoreController.products.all.Length; i++)
        {
            productList.Add(m_StoreController.products.all[i]);
        }

    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    /// <summary>
    /// Product IDs are compared exactly and case-sensitively. Coin packs one to five add 7500,
    /// 45000, 90000, 300000 and 750000 coins; packages one to five are passed to BuyPackage by
    /// number.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {

        if (String.Equals(args.purchasedProduct.definition.id, pack1gold, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            // The old total is read before adding so UpdateCoin gets both the new and the previous
            // count.
            int previousCoinCount = storeScript.gameController.gamePref.coinCount;
            storeScript.gameController.gamePref.coinCount += 7500;
            storeScript.UpdateCoin(storeScript.gameController.gamePref.coinCount, previousCoinCount);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, pack2gold, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            int previousCoinCount = storeScript.gameController.gamePref.coinCount;
            storeScript.gameController.gamePref.coinCount += 45000;
            storeScript.UpdateCoin(storeScript.gameController.gamePref.coinCount, previousCoinCount);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, pack3gold, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            int previousCoinCount = storeScript.gameController.gamePref.coinCount;
            storeScript.gameController.gamePref.coinCount += 90000;
            storeScript.UpdateCoin(storeScript.gameController.gamePref.coinCount, previousCoinCount);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, pack4gold, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            int previousCoinCount = storeScript.gameController.gamePref.coinCount;
            storeScript.gameController.gamePref.coinCount += 300000;
            storeScript.UpdateCoin(storeScript.gameController.gamePref.coinCount, previousCoinCount);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, pack5gold, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            int previousCoinCount = storeScript.gameController.gamePref.coinCount;
            storeScript.gameController.gamePref.coinCount += 750000;
            storeScript.UpdateCoin(storeScript.gameController.gamePref.coinCount, previousCoinCount);
        }

        else if (String.Equals(args.purchasedProduct.definition.id, package1, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            // The package number passed here is the product's position, 1 to 5, among the package
            // IDs.
            storeScript.BuyPackage(1);
        }

        else if (String.Equals(args.purchasedProduct.definition.id, package2, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            storeScript.BuyPackage(2);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, package3, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            storeScript.BuyPackage(3);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, package4, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            storeScript.BuyPackage(4);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, package5, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            storeScript.BuyPackage(5);
        }



        else
        {
            currentPurchase = string.Empty;
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }
        // Complete is returned on every path, including unknown IDs, so the store finishes each
        // transaction here and leaves none pending.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // Logs the store-specific ID rather than the general product ID.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }


}
