/*
 * Registers the store's products in Awake and then waits for the store to answer. Awake also
 * restores the revive count saved by ProcessPurchase. Initialization runs with this object as the
 * listener, and the controller it hands back is what Buy needs. Each purchase the store reports is
 * matched to its item by rebuilding every id string and comparing.
 */
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// The game's store: the menus reach it through StoreObject or send it "BuyNonConsumable" and
/// "BuyConsumable". Non-consumable n grants GameStat.ConstantItems[n]; consumable 0 grants a revive,
/// GameStat.UsableItems[0], kept under the "UsableItems0" key.
/// </summary>
public class Purchaser : MonoBehaviour, IStoreListener
{
	public static GameObject StoreObject;
	public string NonConsumableID = "nonconsumable";
	public string ConsumableID = "consumable";
	private IStoreController Controller;

	void Awake()
	{
		StoreObject = gameObject;
		GameStat.UsableItems[0] = PlayerPrefs.GetInt("UsableItems0");
		ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		// An id is the prefix plus the slot number, so with the default prefix slot 2 is
		// "nonconsumable2". ProcessPurchase rebuilds the same strings to find the slot.
		for (int n = 0; n < GameStat.ConstantItems.Length; n++)
			builder.AddProduct(NonConsumableID + n, ProductType.NonConsumable);
		builder.AddProduct(ConsumableID + 0, ProductType.Consumable);
		UnityPurchasing.Initialize(this, builder);
	}

	public void BuyNonConsumable(int n)
	{
		Buy(NonConsumableID + n);
	}

	public void BuyConsumable(int n)
	{
		Buy(ConsumableID + n);
	}

	void Buy(string productId)
	{
		// Controller is set only in OnInitialized. A buy sent before initialization has answered
		// is logged and dropped, not queued.
		if (Controller == null)
			Debug.Log("Purchaser: the store is not initialized.");
		else
			Controller.InitiatePurchase(productId);
	}

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		Controller = controller;
	}

	public void OnInitializeFailed(InitializationFailureReason error)
	{
		Debug.Log("Purchaser: initialization failed: " + error);
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
		string id = args.purchasedProduct.definition.id;
		for (int n = 0; n < GameStat.ConstantItems.Length; n++)
			if (id == NonConsumableID + n)
				GameStat.ConstantItems[n] = 1;
		if (id == ConsumableID + 0) {
			GameStat.UsableItems[0] = GameStat.UsableItems[0] + 1;
			// "UsableItems" + 0 is the same key Awake reads, so the new count survives a restart.
			PlayerPrefs.SetInt("UsableItems" + 0, GameStat.UsableItems[0]);
		}
		// Complete tells the store that the grant is done, so the store does not deliver this
		// purchase again.
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
	{
		Debug.Log("Purchaser: purchase failed: " + reason);
	}
}
