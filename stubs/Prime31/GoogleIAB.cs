/*
 * Stand-in for the Prime31 Google billing plug-in: GoogleIAB and GooglePurchase, with the events the
 * plug-in's manager raises as hooks. The store is reachable (init answers BillingSupported) but
 * answers unpaid: every purchase ends in failure through the PurchaseFailed hook, and the
 * inventory holds nothing. TestPaid (set by tests alone) makes a purchase end through
 * PurchaseSucceeded instead, and the products so bought are in the inventory.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GooglePurchase
{
	public string orderId = "";
	public string productId = "";
	public long purchaseTime;
}

public static class GoogleIAB
{
	/// <summary>Called by init once the store answers that billing is supported.</summary>
	public static Action BillingSupported;
	/// <summary>Called with the product id when a purchase fails or is cancelled (every purchase).</summary>
	public static Action<string> PurchaseFailed;
	/// <summary>Called with the purchase when TestPaid is on.</summary>
	public static Action<GooglePurchase> PurchaseSucceeded;
	/// <summary>Called by queryInventory with the ids of the products the player owns.</summary>
	public static Action<string[]> QueryInventorySucceeded;
	/// <summary>Tests only: purchases end paid.</summary>
	public static bool TestPaid;

	static bool s_Logging;
	static int s_Orders;
	static readonly List<string> s_Owned = new List<string>();

	public static void init(string publicKey)
	{
		Log("init");
		if (BillingSupported != null) BillingSupported();
	}

	public static void enableLogging(bool shouldEnable)
	{
		s_Logging = shouldEnable;
	}

	/// <summary>Answers the products owned: only those paid while TestPaid was on.</summary>
	public static void queryInventory(string[] skus)
	{
		List<string> owned = new List<string>();
		if (skus != null)
			foreach (string sku in skus)
				if (s_Owned.Contains(sku)) owned.Add(sku);
		Log("queryInventory " + (skus == null ? "" : string.Join(",", skus)) + ": owned " + owned.Count);
		if (QueryInventorySucceeded != null) QueryInventorySucceeded(owned.ToArray());
	}

	public static void purchaseProduct(string sku)
	{
		if (TestPaid)
		{
			GooglePurchase purchase = new GooglePurchase();
			purchase.orderId = "TEST." + (++s_Orders);
			purchase.productId = sku;
			purchase.purchaseTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			if (!s_Owned.Contains(sku)) s_Owned.Add(sku);
			Log("purchaseProduct " + sku + ": paid (test)");
			if (PurchaseSucceeded != null) PurchaseSucceeded(purchase);
			return;
		}
		Log("purchaseProduct " + sku + ": failed, not paid");
		if (PurchaseFailed != null) PurchaseFailed(sku);
	}

	static void Log(string message)
	{
		if (s_Logging) Debug.Log("GoogleIAB " + message);
	}
}
