// Stand-in for the OpenIAB billing plugin and its store: no network, no signature check, no inventory query.
// The store answers every purchase unpaid; only a test's own call sets OpenIAB.storePays.
using System;
using System.Collections.Generic;

namespace OnePF
{
	public enum OptionsVerifyMode { VERIFY_ONLY_KNOWN }

	public enum SearchStrategy { INSTALLER_THEN_BEST_FIT }

	public class OpenIAB_Android
	{
		public const string STORE_GOOGLE = "com.google.play";
	}

	public class Options
	{
		public int checkInventoryTimeoutMs;
		public int discoveryTimeoutMs;
		public bool checkInventory;
		public OptionsVerifyMode verifyMode;
		public string[] prefferedStoreNames;
		public string[] availableStoreNames;
		public Dictionary<string, string> storeKeys;
		public SearchStrategy storeSearchStrategy;
	}

	public class Inventory { }

	public class Purchase
	{
		public string Sku;

		public override string ToString() { return "Purchase sku: " + Sku; }
	}

	public class OpenIABEventManager
	{
		public static event Action billingSupportedEvent;
		public static event Action<string> billingNotSupportedEvent;
		public static event Action<Inventory> queryInventorySucceededEvent;
		public static event Action<string> queryInventoryFailedEvent;
		public static event Action<Purchase> purchaseSucceededEvent;
		public static event Action<int, string> purchaseFailedEvent;
		public static event Action<Purchase> consumePurchaseSucceededEvent;
		public static event Action<string> consumePurchaseFailedEvent;

		internal static void billingSupported() { billingSupportedEvent?.Invoke(); }
		internal static void billingNotSupported(string error) { billingNotSupportedEvent?.Invoke(error); }
		internal static void purchaseSucceeded(Purchase purchase) { purchaseSucceededEvent?.Invoke(purchase); }
		internal static void purchaseFailed(int errorCode, string errorMessage) { purchaseFailedEvent?.Invoke(errorCode, errorMessage); }
		internal static void consumePurchaseSucceeded(Purchase purchase) { consumePurchaseSucceededEvent?.Invoke(purchase); }
	}

	public class OpenIAB
	{
		// the store answers paid only while a test sets this
		public static bool storePays;
		// store name, then SKU: the store's SKU
		static Dictionary<string, string> skus = new Dictionary<string, string>();
		static string store;

		public static void mapSku(string sku, string storeName, string storeSku) { skus[storeName + " " + sku] = storeSku; }

		public static void init(Options options)
		{
			store = null;
			string key;
			foreach (string name in options.availableStoreNames ?? new string[0])
				if (options.storeKeys != null && options.storeKeys.TryGetValue(name, out key) && !string.IsNullOrEmpty(key)) {
					store = name;
					break;
				}
			if (store != null) OpenIABEventManager.billingSupported();
			else OpenIABEventManager.billingNotSupported("no store key for an available store");
		}

		public static void purchaseProduct(string sku, string developerPayload)
		{
			if (store == null) OpenIABEventManager.purchaseFailed(-1, "billing is not initialised");
			else if (!skus.ContainsKey(store + " " + sku)) OpenIABEventManager.purchaseFailed(-1, sku + " is not mapped to " + store);
			else if (storePays) OpenIABEventManager.purchaseSucceeded(new Purchase { Sku = sku });
			else OpenIABEventManager.purchaseFailed(-1, sku + " was not paid");
		}

		/// <summary>
		/// Reports the consume as succeeded at once for any purchase, with no store call and no
		/// check that the purchase was made.
		/// </summary>
		public static void consumeProduct(Purchase purchase) { OpenIABEventManager.consumePurchaseSucceeded(purchase); }
	}
}
