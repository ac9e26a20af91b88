// Billing stand-in (not Unity IAP): the catalog and builder types the game's IAP helpers and its
// Purchaser call. No store is reached; it answers unpaid.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }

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
