// Billing stand-in (not Unity IAP): the catalog, builder and store types the game's IAP helpers and
// its Purchaser call. No store is reached; it answers unpaid: every purchase is declined unless a
// test's own call sets StandardPurchasingModule.Instance().useFakeStoreAlways.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable }

    /// <summary>Store-specific ids of one product: id to the stores that use it.</summary>
    public class IDs : Dictionary<string, string[]>
    {
        public new void Add(string id, string[] stores) => this[id] = stores;
    }

    public class ProductDefinition
    {
        public string id;
        public ProductType type;
        public IDs storeIDs;
    }

    public class ConfigurationBuilder
    {
        public readonly List<ProductDefinition> products = new List<ProductDefinition>();
        internal StandardPurchasingModule module;
        public static ConfigurationBuilder Instance(IPurchasingModule module) =>
            new ConfigurationBuilder { module = module as StandardPurchasingModule };
        public ConfigurationBuilder AddProduct(string id, ProductType type) => AddProduct(id, type, null);
        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            products.Add(new ProductDefinition { id = id, type = type, storeIDs = storeIDs });
            return this;
        }
    }

    public class StoreID
    {
        public string store, id;
        public StoreID(string store, string id) { this.store = store; this.id = id; }
    }

    public class ProductCatalogItem
    {
        public string id;
        public ProductType type;
        public List<StoreID> allStoreIDs = new List<StoreID>();
    }

    public class ProductCatalog
    {
        public List<ProductCatalogItem> allValidProducts = new List<ProductCatalogItem>();
    }
}

namespace UnityEngine.Purchasing
{
    public interface IPurchasingModule { }

    /// <summary>The store module. It pays only when useFakeStoreAlways is set, which only a
    /// test's own call does; otherwise every purchase is declined.</summary>
    public class StandardPurchasingModule : IPurchasingModule
    {
        static readonly StandardPurchasingModule instance = new StandardPurchasingModule();
        public bool useFakeStoreAlways;
        public static StandardPurchasingModule Instance() => instance;
    }

    /// <summary>
    /// Unity IAP also has Pending; in this stub, Complete is the only result.
    /// </summary>
    public enum PurchaseProcessingResult { Complete }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined }
    public enum InitializationFailureReason { }

    public class Product
    {
        public ProductDefinition definition { get; internal set; }
    }

    public class ProductCollection
    {
        internal readonly List<Product> list = new List<Product>();
        public Product WithID(string id) => list.Find(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; internal set; }
    }

    public interface IExtensionProvider { }
    public interface IStoreController
    {
        void InitiatePurchase(string productId);
    }
    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public static class UnityPurchasing
    {
        /// <summary>Initialises at once with the builder's products.</summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new Store { listener = listener, module = builder.module };
            foreach (var d in builder.products) store.products.list.Add(new Product { definition = d });
            listener.OnInitialized(store, store);
        }

        class Store : IStoreController, IExtensionProvider
        {
            internal IStoreListener listener;
            internal StandardPurchasingModule module;
            public ProductCollection products { get; } = new ProductCollection();
            /// <summary>
            /// ProcessPurchase or OnPurchaseFailed runs inside this call, before InitiatePurchase
            /// returns. Unity IAP instead reports the outcome later, from the store.
            /// </summary>
            public void InitiatePurchase(string productId)
            {
                var p = products.WithID(productId);
                if (p == null) listener.OnPurchaseFailed(null, PurchaseFailureReason.ProductUnavailable);
                else if (module != null && module.useFakeStoreAlways) listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = p });
                else listener.OnPurchaseFailed(p, PurchaseFailureReason.PaymentDeclined);
            }
        }
    }
}
