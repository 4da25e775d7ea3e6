/*
 * Stand-in for the Prime31 Google billing plug-in: GoogleIAB and GooglePurchase. Billing answers
 * unpaid: every purchase ends in failure through the PurchaseFailed hook. TestPaid (set by tests
 * alone) makes a purchase end through PurchaseSucceeded instead.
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
	/// <summary>Called with the product id when a purchase fails or is cancelled (every purchase).</summary>
	public static Action<string> PurchaseFailed;
	/// <summary>Called with the purchase when TestPaid is on.</summary>
	public static Action<GooglePurchase> PurchaseSucceeded;
	/// <summary>Tests only: purchases end paid.</summary>
	public static bool TestPaid;

	static string s_PublicKey;
	static bool s_Logging;
	static int s_Orders;

	public static void init(string publicKey)
	{
		s_PublicKey = publicKey;
		Log("init");
	}

	public static void enableLogging(bool shouldEnable)
	{
		s_Logging = shouldEnable;
	}

	/// <summary>The store is not reached, so no inventory comes back.</summary>
	public static void queryInventory(string[] skus)
	{
		Log("queryInventory " + (skus == null ? "" : string.Join(",", skus)) + ": no store");
	}

	public static void purchaseProduct(string sku)
	{
		if (TestPaid)
		{
			GooglePurchase purchase = new GooglePurchase();
			purchase.orderId = "TEST." + (++s_Orders);
			purchase.productId = sku;
			purchase.purchaseTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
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
