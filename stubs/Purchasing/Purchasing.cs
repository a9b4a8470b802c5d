// Stand-in for the Unity IAP billing service (UnityEngine.Purchasing): no store is reached and
// nothing is paid. Initialize hands the listener a controller holding the products the builder
// added (available, no store price known); every purchase answers unpaid through OnPurchaseFailed
// unless a test has called CompleteNextPurchaseForTest, which lets the next one complete through
// ProcessPurchase. Restore answers false.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
    public enum PurchaseProcessingResult { Complete, Pending }

    public interface IStoreExtension { }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public class ProductDefinition
    {
        public string id { get; internal set; }
        public string storeSpecificId { get; internal set; }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get { return ""; } }
        public string isoCurrencyCode { get { return ""; } }
    }

    public class Product
    {
        public ProductDefinition definition { get; internal set; }
        public ProductMetadata metadata { get; } = new ProductMetadata();
        public bool availableToPurchase { get { return true; } }
    }

    public class ProductCollection
    {
        internal readonly List<Product> list = new List<Product>();

        public Product[] all { get { return list.ToArray(); } }

        public Product WithID(string id) { return list.Find(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; internal set; }
    }

    public interface IPurchasingModule { }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<string> ids = new List<string>();

        /// <summary>
        /// The module argument is ignored, while Unity IAP sets up the builder from it.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule module) { return new ConfigurationBuilder(); }

        /// <summary>
        /// The product type is dropped and only the id is kept, so every product behaves alike
        /// here.
        /// </summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            ids.Add(id);
            return this;
        }
    }

    public static class UnityPurchasing
    {
        static bool completeNext;

        /// <summary>Test hook: the next purchase completes instead of answering unpaid.</summary>
        public static void CompleteNextPurchaseForTest() { completeNext = true; }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Store store = new Store(listener);
            foreach (string id in builder.ids)
                store.products.list.Add(new Product { definition = new ProductDefinition { id = id, storeSpecificId = id } });
            // OnInitialized runs before Initialize returns, while in Unity IAP it comes later,
            // once the store has answered.
            listener.OnInitialized(store, store);
        }

        class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            readonly IStoreListener listener;

            public Store(IStoreListener listener) { this.listener = listener; }

            public ProductCollection products { get; } = new ProductCollection();

            public void InitiatePurchase(Product product)
            {
                if (completeNext)
                {
                    completeNext = false;
                    // The listener's returned result is ignored, while in Unity IAP a Pending
                    // result keeps the transaction open until it is confirmed.
                    listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                }
                else listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }

            public T GetExtension<T>() where T : IStoreExtension { return this is T extension ? extension : default; }

            public void RestoreTransactions(Action<bool> callback) { callback(false); }
        }
    }
}
