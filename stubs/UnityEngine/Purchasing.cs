// Stand-in for Unity IAP (UnityEngine.Purchasing), the store's billing service. Every product added is
// on sale at 0 USD; a purchase answers unpaid (OnPurchaseFailed) unless a test's own call to
// UnityPurchasing.PayNextPurchase() lets the next one through as paid (ProcessPurchase).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable }
    public enum PurchaseProcessingResult { Complete }
    public enum PurchaseFailureReason { PaymentDeclined }
    public enum InitializationFailureReason { } // the stand-in's store always starts

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>();
    }

    public interface IAppleExtensions
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public class ProductDefinition
    {
        public string id, storeSpecificId;
    }

    public class ProductMetadata
    {
        public decimal localizedPrice;
        public string isoCurrencyCode = "USD";
    }

    public class Product
    {
        public ProductDefinition definition;
        public bool availableToPurchase = true;
        public ProductMetadata metadata = new ProductMetadata();
    }

    public class ProductCollection
    {
        internal readonly List<Product> all = new List<Product>();
        public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly ProductCollection products = new ProductCollection();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.all.Add(new Product { definition = new ProductDefinition { id = id, storeSpecificId = id } });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        private static bool payNext;

        /// <summary>Makes the next purchase paid. Only tests call it.</summary>
        public static void PayNextPurchase() => payNext = true;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new Store { products = builder.products };
            // Answers at once inside Initialize; Unity IAP calls back later, once the store
            // replies.
            listener.OnInitialized(store, store);
        }

        private class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            public ProductCollection products { get; set; }
            public T GetExtension<T>() => (T)(object)this;
            /// <summary>
            /// Reports success at once and replays no purchases; Unity's restore can call
            /// ProcessPurchase for each one.
            /// </summary>
            public void RestoreTransactions(Action<bool> callback) => callback(true);

            /// <summary>The store outlives scenes, so it answers the store listener of the running scene.</summary>
            public void InitiatePurchase(Product product)
            {
                IStoreListener listener = EngineLoop.ActiveObjects().SelectMany(g => g.components).OfType<IStoreListener>().First();
                bool paid = payNext;
                payNext = false;
                if (paid) listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                else listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }
    }
}
