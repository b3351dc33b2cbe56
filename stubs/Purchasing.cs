// Stand-in for Unity IAP (UnityEngine.Purchasing), a billing service. Initialize answers at once with a store that lists
// the builder's products, each available. A purchase answers unpaid (OnPurchaseFailed) unless a test's own call sets
// UnityPurchasing.answersPaid; nothing else sets it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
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

    public enum ProductType { Consumable, NonConsumable, Subscription }

    /// <summary>
    /// No values here, so no failure can be reported; Unity IAP's enum names reasons such as
    /// PurchasingUnavailable and NoProductsAvailable.
    /// </summary>
    public enum InitializationFailureReason { }

    public enum PurchaseProcessingResult { Complete }

    public enum PurchaseFailureReason { PaymentDeclined }

    // Store-specific identifier to store name.
    public class IDs : Dictionary<string, string> { }

    public static class AppleAppStore { public const string Name = "AppleAppStore"; }

    public static class GooglePlay { public const string Name = "GooglePlay"; }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new();
    }

    public class ConfigurationBuilder
    {
        internal readonly List<Product> products = new();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new();

        public ConfigurationBuilder AddProduct(string id, ProductType type) => AddProduct(id, type, new IDs());

        // This store is neither Apple's nor Google's, so a product keeps its general identifier.
        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            products.Add(new Product { definition = new ProductDefinition(id, id), availableToPurchase = true });
            return this;
        }
    }

    public record ProductDefinition(string id, string storeSpecificId);

    public class Product
    {
        public ProductDefinition definition;
        public bool availableToPurchase;
    }

    public class ProductCollection
    {
        internal List<Product> all;
        public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }

    public static class UnityPurchasing
    {
        public static bool answersPaid; // set only by a test's own call

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new Store(listener, new ProductCollection { all = builder.products });
            listener.OnInitialized(store, store);
        }

        class Store(IStoreListener listener, ProductCollection products) : IStoreController, IExtensionProvider
        {
            public ProductCollection products { get; } = products;

            public void InitiatePurchase(Product product)
            {
                // The PurchaseProcessingResult returned is dropped here; Unity IAP reads it,
                // finishing the transaction on Complete and holding it on Pending.
                if (answersPaid) listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                else listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }

            public T GetExtension<T>() => this is T extension ? extension : default;
        }
    }
}
