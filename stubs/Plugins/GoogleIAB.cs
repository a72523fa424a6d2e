// Stand-in for the Google Play billing plug-in (GoogleIAB, GoogleIABManager, GooglePurchase, GoogleSkuInfo).
// The store is not rebuilt: it always answers unpaid, and holds no purchase unless a test's own call adds one.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GooglePurchase
{
	public string productId;
}

public class GoogleSkuInfo
{
	public string productId;
}

// The store stand-in never reports these; the scripts still listen for them.
#pragma warning disable CS0067
public static class GoogleIABManager
{
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;

#pragma warning restore CS0067

	internal static void BillingSupported() { if (billingSupportedEvent != null) billingSupportedEvent(); }
	internal static void InventoryQueried(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(purchases, skus);
	}
	internal static void PurchaseFailed(string error) { if (purchaseFailedEvent != null) purchaseFailedEvent(error); }
}

public static class GoogleIAB
{
	static readonly List<string> owned = new List<string>();

	/// <summary>For tests only: the store then reports this product as bought earlier.</summary>
	public static void OwnProductForTest(string productId) { owned.Add(productId); }
	public static void ForgetOwnedProductsForTest() { owned.Clear(); }

	public static void setAutoVerifySignatures(bool verify) { }

	public static void init(string publicKey)
	{
		Engine.Print("Billing: init");
		GoogleIABManager.BillingSupported();
	}

	public static void queryInventory(string[] skus)
	{
		Engine.Print("Billing: queryInventory " + string.Join(",", skus));
		GoogleIABManager.InventoryQueried(
			owned.Where(skus.Contains).Select(id => new GooglePurchase { productId = id }).ToList(),
			skus.Select(id => new GoogleSkuInfo { productId = id }).ToList());
	}

	public static void purchaseProduct(string productId)
	{
		Engine.Print("Billing: purchaseProduct " + productId + " -> not paid");
		GoogleIABManager.PurchaseFailed("not paid");
	}
}
