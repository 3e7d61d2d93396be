// Stand-in for the OpenIAB in-app billing plug-in (namespace OnePF). Billing is a paid service
// and is not rebuilt: this store connects and answers at once, owns nothing and takes no payment,
// so every purchase fails. It holds no way to pay.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace OnePF
{
	public enum OptionsVerifyMode { VERIFY_EVERYTHING }

	public class Options
	{
		public int checkInventoryTimeoutMs, discoveryTimeoutMs;
		public bool checkInventory;
		public OptionsVerifyMode verifyMode;
		public string[] prefferedStoreNames;
		public Dictionary<string, string> storeKeys;
	}

	public static class OpenIAB_Android
	{
		public const string STORE_GOOGLE = "com.google.play";
	}

	public class Purchase
	{
		public string Sku { get; private set; }
		public static Purchase CreateFromSku(string sku) { return new Purchase { Sku = sku }; }
	}

	// What the player owns: nothing, in this store.
	public class Inventory
	{
		public override string ToString() { return "{purchases: []}"; }
	}

	public static class OpenIABEventManager
	{
		public static event Action billingSupportedEvent;
		public static event Action<string> billingNotSupportedEvent;
		public static event Action<Inventory> queryInventorySucceededEvent;
		public static event Action<string> queryInventoryFailedEvent;
		public static event Action<Purchase> purchaseSucceededEvent;
		public static event Action<int, string> purchaseFailedEvent;
		public static event Action<Purchase> consumePurchaseSucceededEvent;
		public static event Action<string> consumePurchaseFailedEvent;

		internal static void BillingSupported() { billingSupportedEvent?.Invoke(); }
		internal static void InventoryQueried() { queryInventorySucceededEvent?.Invoke(new Inventory()); }
		internal static void PurchaseFailed(string message) { purchaseFailedEvent?.Invoke(-1005, message); }
		internal static void ConsumeFailed(string message) { consumePurchaseFailedEvent?.Invoke(message); }
	}

	public static class OpenIAB
	{
		static readonly Dictionary<string, string> skus = new Dictionary<string, string>();

		public static void mapSku(string sku, string storeName, string storeSku) { skus[sku] = storeName + "/" + storeSku; }

		public static void init(Options options)
		{
			Debug.Log("Billing stand-in: connected to " + string.Join(",", options.prefferedStoreNames));
			// init raises billingSupportedEvent at once and ignores the options' keys and
			// timeouts, where OpenIAB connects to a store in the background.
			OpenIABEventManager.BillingSupported();
		}

		/// <summary>
		/// The skus are ignored and the inventory is always empty, where OpenIAB asks the store.
		/// </summary>
		public static void queryInventory(string[] skus) { OpenIABEventManager.InventoryQueried(); }

		public static void purchaseProduct(string sku, string developerPayload)
		{
			OpenIABEventManager.PurchaseFailed("Billing stand-in: " + Store(sku) + " was not paid");
		}

		public static void consumeProduct(Purchase purchase)
		{
			OpenIABEventManager.ConsumeFailed("Billing stand-in: " + Store(purchase.Sku) + " is not owned");
		}

		static string Store(string sku) { return skus.TryGetValue(sku, out string s) ? s : sku; }
	}
}
