// Stand-in for Google Play's in-app billing plug-in: no store is reached and no key is checked.
// Billing is reported supported, every asked product has a price from this file's own table, and a
// purchase is refused as unpaid unless a test's own call has set the store to accept payment.
// See README.
#pragma warning disable CS0067 // events the game subscribes to that this stand-in never raises
using System;
using System.Collections.Generic;
using System.Linq;

public class GoogleSkuInfo
{
	public string productId;
	public string price;
}

public class GooglePurchase
{
	public string productId;
}

public static class GoogleIABManager
{
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;

	internal static void BillingSupported() { billingSupportedEvent?.Invoke(); }
	internal static void QueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) { queryInventorySucceededEvent?.Invoke(purchases, skus); }
	internal static void PurchaseSucceeded(GooglePurchase purchase) { purchaseSucceededEvent?.Invoke(purchase); }
	internal static void PurchaseFailed(string error) { purchaseFailedEvent?.Invoke(error); }
}

public static class GoogleIAB
{
	private static readonly Dictionary<string, string> prices = new Dictionary<string, string>
	{
		{ "horsecoins1200", "$0.99" }, { "horsecoins2500", "$1.99" }, { "horsecoins4000", "$2.99" },
		{ "horsecoins5500", "$3.99" }, { "horsepack", "$1.99" }
	};
	private static List<GooglePurchase> purchases = new List<GooglePurchase>();
	private static bool acceptsPayment;

	/// <summary>Test API only: makes the store take payment (true) or refuse it as unpaid (false).</summary>
	public static void SetAcceptsPaymentForTests(bool accepts)
	{
		acceptsPayment = accepts;
		purchases.Clear();
	}

	public static void init(string publicKey)
	{
		GoogleIABManager.BillingSupported();
	}

	public static void queryInventory(string[] skus)
	{
		GoogleIABManager.QueryInventorySucceeded(purchases.ToList(),
			skus.Where(prices.ContainsKey).Select(s => new GoogleSkuInfo { productId = s, price = prices[s] }).ToList());
	}

	public static void purchaseProduct(string sku)
	{
		if (!acceptsPayment)
		{
			GoogleIABManager.PurchaseFailed("payment not completed (unpaid)");
			return;
		}
		GooglePurchase purchase = new GooglePurchase { productId = sku };
		purchases.Add(purchase);
		GoogleIABManager.PurchaseSucceeded(purchase);
	}

	public static void unbindService()
	{
	}
}
