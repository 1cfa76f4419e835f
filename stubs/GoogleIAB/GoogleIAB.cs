// Stand-in for the Google Play in-app billing plugin (global namespace: GoogleIAB, GoogleIABManager,
// GooglePurchase, GoogleSkuInfo). Billing is supported once initialised; the store answers unpaid:
// the inventory holds only what a test reported as bought, and a purchase fails.
using System;
using System.Collections.Generic;

public class GooglePurchase
{
	public enum GooglePurchaseState
	{
		Purchased,
		Cancelled,
		Refunded
	}

	public string productId;
	public GooglePurchaseState purchaseState;

	public override string ToString()
	{
		return "GooglePurchase " + productId + " (" + purchaseState + ")";
	}
}

public class GoogleSkuInfo
{
	public string productId;
}

public static class GoogleIABManager
{
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;

	internal static void raiseBillingSupported()
	{
		if (billingSupportedEvent != null) billingSupportedEvent();
	}

	internal static void raiseQueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(purchases, skus);
	}

	internal static void raiseQueryInventoryFailed(string error)
	{
		if (queryInventoryFailedEvent != null) queryInventoryFailedEvent(error);
	}

	internal static void raisePurchaseSucceeded(GooglePurchase purchase)
	{
		if (purchaseSucceededEvent != null) purchaseSucceededEvent(purchase);
	}

	internal static void raisePurchaseFailed(string error)
	{
		if (purchaseFailedEvent != null) purchaseFailedEvent(error);
	}
}

public static class GoogleIAB
{
	static bool initialized;
	static readonly List<GooglePurchase> owned = new List<GooglePurchase>();

	public static void init(string publicKey)
	{
		initialized = true;
		GoogleIABManager.raiseBillingSupported();
	}

	/// <summary>
	/// Reports the purchases owned among skus, and an info for each sku.
	/// </summary>
	public static void queryInventory(string[] skus)
	{
		if (!initialized)
		{
			GoogleIABManager.raiseQueryInventoryFailed("billing not initialised");
			return;
		}
		List<GooglePurchase> purchases = new List<GooglePurchase>();
		List<GoogleSkuInfo> infos = new List<GoogleSkuInfo>();
		foreach (string sku in skus)
		{
			infos.Add(new GoogleSkuInfo { productId = sku });
			purchases.AddRange(owned.FindAll(p => p.productId == sku));
		}
		GoogleIABManager.raiseQueryInventorySucceeded(purchases, infos);
	}

	/// <summary>
	/// The stand-in takes no payment, so the purchase fails.
	/// </summary>
	public static void purchaseProduct(string sku)
	{
		if (!initialized)
		{
			GoogleIABManager.raisePurchaseFailed("billing not initialised");
			return;
		}
		GoogleIABManager.raisePurchaseFailed("purchase of " + sku + " not paid");
	}

	// ---- host side: only a test calls these ----

	/// <summary>
	/// Host side: the store reports sku as bought; it is owned from now on (queryInventory lists it).
	/// </summary>
	public static void ReportPurchaseForTest(string sku)
	{
		GooglePurchase purchase = new GooglePurchase { productId = sku, purchaseState = GooglePurchase.GooglePurchaseState.Purchased };
		owned.Add(purchase);
		GoogleIABManager.raisePurchaseSucceeded(purchase);
	}

	/// <summary>
	/// Host side: back to a fresh account, billing not initialised.
	/// </summary>
	public static void ResetForTest()
	{
		initialized = false;
		owned.Clear();
	}
}
