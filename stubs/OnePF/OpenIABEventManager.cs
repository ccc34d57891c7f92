// Stand-in for the in-app billing plug-in: the events the store's answers arrive by.
using System;

namespace OnePF {
	/// <summary>
	/// A plain static class, unlike the plug-in's MonoBehaviour that the store's native messages
	/// reach: the fire methods raise each event at once, on the caller, and the three restore
	/// events have no fire method here, so they are never raised.
	/// </summary>
	public static class OpenIABEventManager {
		public static event Action billingSupportedEvent;
		public static event Action<string> billingNotSupportedEvent;
		public static event Action<Inventory> queryInventorySucceededEvent;
		public static event Action<string> queryInventoryFailedEvent;
		public static event Action<Purchase> purchaseSucceededEvent;
		public static event Action<int, string> purchaseFailedEvent;
		public static event Action<Purchase> consumePurchaseSucceededEvent;
		public static event Action<string> consumePurchaseFailedEvent;
		public static event Action<string> transactionRestoredEvent;
		public static event Action restoreSucceededEvent;
		public static event Action<string> restoreFailedEvent;

		internal static void fireBillingSupported() { if(billingSupportedEvent != null) billingSupportedEvent(); }
		internal static void fireBillingNotSupported(string error) { if(billingNotSupportedEvent != null) billingNotSupportedEvent(error); }
		internal static void fireQueryInventorySucceeded(Inventory inventory) { if(queryInventorySucceededEvent != null) queryInventorySucceededEvent(inventory); }
		internal static void fireQueryInventoryFailed(string error) { if(queryInventoryFailedEvent != null) queryInventoryFailedEvent(error); }
		internal static void firePurchaseSucceeded(Purchase purchase) { if(purchaseSucceededEvent != null) purchaseSucceededEvent(purchase); }
		internal static void firePurchaseFailed(int errorCode, string error) { if(purchaseFailedEvent != null) purchaseFailedEvent(errorCode, error); }
		internal static void fireConsumePurchaseSucceeded(Purchase purchase) { if(consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(purchase); }
		internal static void fireConsumePurchaseFailed(string error) { if(consumePurchaseFailedEvent != null) consumePurchaseFailedEvent(error); }

		// Drops every listener (a reset engine may not have disabled the old ones).
		internal static void clearForTest() {
			billingSupportedEvent = null;
			billingNotSupportedEvent = null;
			queryInventorySucceededEvent = null;
			queryInventoryFailedEvent = null;
			purchaseSucceededEvent = null;
			purchaseFailedEvent = null;
			consumePurchaseSucceededEvent = null;
			consumePurchaseFailedEvent = null;
			transactionRestoredEvent = null;
			restoreSucceededEvent = null;
			restoreFailedEvent = null;
		}
	}
}
