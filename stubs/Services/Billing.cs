// Stand-in for the billing part of Stan's Android Native plug-in, an app store: it answers unpaid.
// A purchase is never paid and grants nothing; the inventory has no product, and no purchase unless
// a test's own (internal) call put one there. GPaymnetManagerExample is the plug-in's helper.
using System.Collections.Generic;
using UnityEngine;

public class GoogleProductTemplate {

	public string SKU { get; private set; }
	public string LocalizedPrice { get; private set; }
}

public class AndroidInventory {

	List<string> purchased = new List<string>();

	public bool IsProductPurchased(string sku) {
		return purchased.Contains(sku);
	}

	// no store answers: no product
	public List<GoogleProductTemplate> Products { get { return new List<GoogleProductTemplate>(); } }

	// Test only.
	internal void MarkPurchased(string sku) {
		if (!purchased.Contains(sku))
			purchased.Add(sku);
	}

	internal bool Consume(string sku) {
		return purchased.Remove(sku);
	}
}

public class AndroidInAppPurchaseManager : SA_Singleton<AndroidInAppPurchaseManager> {

	AndroidInventory inventory = new AndroidInventory();

	public AndroidInventory Inventory { get { return inventory; } }

	public void Purchase(string sku) {
		if (!GPaymnetManagerExample.isInited)
			Debug.Log("Billing: store not connected, no purchase of " + sku);
		else
			Debug.Log("Billing: purchase of " + sku + " not paid");
	}
}

public static class GPaymnetManagerExample {

	static bool inited;

	public static bool isInited { get { return inited; } }

	public static void init() {
		if (!inited)
			Debug.Log("Billing: store connected");
		inited = true;
	}

	public static void consume(string sku) {
		if (SA_Singleton<AndroidInAppPurchaseManager>.Instance.Inventory.Consume(sku))
			Debug.Log("Billing: " + sku + " consumed");
	}
}
