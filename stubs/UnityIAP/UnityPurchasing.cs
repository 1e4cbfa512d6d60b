// Stand-in for Unity IAP (UnityEngine.Purchasing), only what Purchaser uses: the store knows the products added to its
// builder, has no prices, declines every purchase (OnPurchaseFailed) and restores nothing.
// Stand-in-only, for tests: UnityPurchasing.TestOnlyLetNextPurchaseThrough() makes the next purchase go through once
// (the listener's ProcessPurchase).
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public static class UnityPurchasing
    {
        private static bool letNextPurchaseThrough;

        /// <summary>
        /// OnInitialized or OnInitializeFailed runs before Initialize returns here, whereas Unity
        /// IAP answers later, after it has reached the store.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (builder.products.Count == 0)
            {
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                return;
            }
            Store store = new Store(listener, builder.products);
            listener.OnInitialized(store, store);
        }

        // Stand-in-only: a test's own call lets the next purchase through (once).
        public static void TestOnlyLetNextPurchaseThrough()
        {
            letNextPurchaseThrough = true;
        }

        private class Store : IStoreController, IExtensionProvider, IGooglePlayStoreExtensions
        {
            private readonly IStoreListener listener;
            private readonly ProductCollection collection;

            public Store(IStoreListener listener, List<ProductDefinition> definitions)
            {
                this.listener = listener;
                List<Product> list = new List<Product>();
                foreach (ProductDefinition definition in definitions)
                {
                    list.Add(new Product(definition));
                }
                collection = new ProductCollection(list);
            }

            public ProductCollection products
            {
                get { return collection; }
            }

            public void InitiatePurchase(Product product)
            {
                if (product == null || collection.WithID(product.definition.id) != product)
                {
                    Debug.Log("Store: unknown product, purchase failed");
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
                    return;
                }
                if (letNextPurchaseThrough)
                {
                    letNextPurchaseThrough = false;
                    Debug.Log("Store: " + product.definition.id + " bought (let through by a test)");
                    // The PurchaseProcessingResult that the listener returns is ignored here;
                    // Unity IAP keeps a Pending purchase and delivers it again until it is
                    // confirmed.
                    listener.ProcessPurchase(new PurchaseEventArgs(product));
                    return;
                }
                Debug.Log("Store: " + product.definition.id + " declined");
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PurchasingUnavailable);
            }

            public T GetExtension<T>() where T : IStoreExtension
            {
                return (T)(object)this;
            }

            public void RestoreTransactions(Action<bool> callback)
            {
                Debug.Log("Store: restore, nothing to restore");
                if (callback != null) callback(true);
            }
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        private ConfigurationBuilder()
        {
        }

        /// <summary>
        /// The module is ignored here; in Unity IAP it decides which stores the builder configures.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    public interface IPurchasingModule
    {
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        private static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

        public static StandardPurchasingModule Instance()
        {
            return instance;
        }
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);

        void OnInitializeFailed(InitializationFailureReason error);

        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);

        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }

        void InitiatePurchase(Product product);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IStoreExtension
    {
    }

    public interface IGooglePlayStoreExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public enum ProductType
    {
        Consumable,
        NonConsumable
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable,
        NoProductsAvailable
    }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable,
        ProductUnavailable
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            this.type = type;
        }

        public string id { get; private set; }

        public ProductType type { get; private set; }
    }

    /// <summary>
    /// The store here knows no prices: the price string is empty.
    /// </summary>
    public class ProductMetadata
    {
        public string localizedPriceString
        {
            get { return ""; }
        }
    }

    public class Product
    {
        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
            metadata = new ProductMetadata();
        }

        public ProductDefinition definition { get; private set; }

        public ProductMetadata metadata { get; private set; }

        /// <summary>
        /// This is always true here; in Unity IAP it reflects whether the store actually offers the
        /// product.
        /// </summary>
        public bool availableToPurchase
        {
            get { return true; }
        }
    }

    public class ProductCollection
    {
        private readonly List<Product> list;

        internal ProductCollection(List<Product> list)
        {
            this.list = list;
        }

        /// <summary>
        /// Null when the store does not hold the product.
        /// </summary>
        public Product WithID(string id)
        {
            foreach (Product product in list)
            {
                if (product.definition.id == id)
                {
                    return product;
                }
            }
            return null;
        }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; private set; }
    }
}
