/*
 * Stand-in for the Prime31 Google billing plug-in: GoogleIAB and GooglePurchase, with the events the
 * plug-in's manager raises as hooks. The store is reachable (init answers BillingSupported) but
 * answers unpaid: every purchase ends in failure through the PurchaseFailed hook, and the
 * inventory holds nothing.
 */
using System;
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
	/// <summary>Called with a paid purchase (never by this stand-in).</summary>
	public static Action<GooglePurchase> PurchaseSucceeded;
	/// <summary>Called by queryInventory with the ids of the products the player owns.</summary>
	public static Action<string[]> QueryInventorySucceeded;

	static bool s_Logging;

	public static void init(string publicKey)
	{
		Log("init");
		if (BillingSupported != null) BillingSupported();
	}

	public static void enableLogging(bool shouldEnable)
	{
		s_Logging = shouldEnable;
	}

	/// <summary>Answers the products owned: none.</summary>
	public static void queryInventory(string[] skus)
	{
		Log("queryInventory " + (skus == null ? "" : string.Join(",", skus)) + ": owned 0");
		if (QueryInventorySucceeded != null) QueryInventorySucceeded(new string[0]);
	}

	public static void purchaseProduct(string sku)
	{
		Log("purchaseProduct " + sku + ": failed, not paid");
		if (PurchaseFailed != null) PurchaseFailed(sku);
	}

	static void Log(string message)
	{
		if (s_Logging) Debug.Log("GoogleIAB " + message);
	}
}
