/*
 * Copies each valid catalog product, together with any per-store IDs, into a purchasing
 * ConfigurationBuilder.
 */
using UnityEngine;
using UnityEngine.Purchasing;

namespace UnityEngine.Purchasing
{
public static class IAPConfigurationHelper
{
    public static void PopulateConfigurationBuilder(ref ConfigurationBuilder builder, ProductCatalog catalog)
	{
		foreach (var item in catalog.allValidProducts)
		{
		    IDs ids = null;
		    // Products without store-specific IDs are added with null IDs.
		    if (item.allStoreIDs.Count > 0)
		    {
		        ids = new IDs();
		        foreach (var storeID in item.allStoreIDs)
		        {
		            // Each store-specific ID maps to its one store name.
		            ids.Add(storeID.id, new string[] {storeID.store});
		        }
		    }
		    builder.AddProduct(item.id, item.type, ids);
		}
	}
}
}
