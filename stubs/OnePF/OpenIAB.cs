// Stand-in for the in-app billing plug-in: no store. Billing is supported, the inventory holds
// nothing paid and every purchase is answered unpaid. Only a test's own call (payForTest,
// billingSupportedForTest) changes that. Events fire at once, from the call.
using System.Collections.Generic;

namespace OnePF {
	public static class OpenIAB {
		static bool supported = true;
		static bool paid;
		// Paid purchases not yet consumed.
		static List<Purchase> owned = new List<Purchase>();

		// Tests only: purchases are paid (purchase and consume succeed) or answered unpaid.
		public static void payForTest(bool pay) {
			paid = pay;
		}

		// Tests only: billing supported or not on this device.
		public static void billingSupportedForTest(bool isSupported) {
			supported = isSupported;
		}

		// Tests: supported, unpaid, nothing owned, no listeners.
		public static void resetForTest() {
			supported = true;
			paid = false;
			owned.Clear();
			OpenIABEventManager.clearForTest();
		}

		public static void mapSku(string sku, string storeName, string storeSku) { }

		public static void init(Options options) {
			if(supported) {
				OpenIABEventManager.fireBillingSupported();
			} else {
				OpenIABEventManager.fireBillingNotSupported("Billing service unavailable on device");
			}
		}

		public static void queryInventory(string[] skus) {
			if(!supported) {
				OpenIABEventManager.fireQueryInventoryFailed("Billing not supported");
				return;
			}
			Inventory inventory = new Inventory();
			foreach(Purchase p in owned) {
				if(System.Array.IndexOf(skus, p.Sku) >= 0) {
					inventory.addPurchase(p);
				}
			}
			OpenIABEventManager.fireQueryInventorySucceeded(inventory);
		}

		public static void purchaseProduct(string sku, string developerPayload) {
			if(!supported || !paid) {
				OpenIABEventManager.firePurchaseFailed(6, "Purchase failed: the payment was not made");
				return;
			}
			Purchase purchase = new Purchase(sku, developerPayload);
			owned.Add(purchase);
			OpenIABEventManager.firePurchaseSucceeded(purchase);
		}

		public static void consumeProduct(Purchase purchase) {
			if(purchase != null && owned.Remove(purchase)) {
				OpenIABEventManager.fireConsumePurchaseSucceeded(purchase);
			} else {
				OpenIABEventManager.fireConsumePurchaseFailed("Item not owned");
			}
		}
	}

	public class Options {
		public Dictionary<string, string> storeKeys = new Dictionary<string, string>();
	}

	public static class OpenIAB_Android {
		public const string STORE_GOOGLE = "com.google.play";
	}

	public class Inventory {
		List<Purchase> purchases = new List<Purchase>();

		internal void addPurchase(Purchase purchase) {
			purchases.Add(purchase);
		}

		// The owned purchase of that sku, or null.
		public Purchase GetPurchase(string sku) {
			foreach(Purchase p in purchases) {
				if(p.Sku == sku) return p;
			}
			return null;
		}
	}

	public class Purchase {
		public string Sku { get; private set; }
		public string DeveloperPayload { get; private set; }
		public Purchase(string sku, string developerPayload) {
			Sku = sku;
			DeveloperPayload = developerPayload;
		}
	}
}
