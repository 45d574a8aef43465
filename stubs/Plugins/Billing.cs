// Stand-in for the in-app billing plugin (IAP, IAPProduct, GoogleIAB). It answers unpaid: a
// purchase fails with an error and nothing is owned or restored. Only a test's own call may set
// userPays. Its catalogue is what example/ or a test gives it.
using System;
using System.Collections.Generic;
using UnityEngine;

public class IAPProduct {
	public string productId;
	public string price;
}

public static class IAP {
	public static List<IAPProduct> catalogue = new List<IAPProduct>();
	public static List<IAPProduct> androidPurchasedItems = new List<IAPProduct>();
	public static bool userPays;

	public static void init (string androidPublicKey) { Debug.Log("IAP init"); }

	// Answers with the products of the catalogue that were asked for.
	public static void requestProductData (string[] iosProductIdentifiers, string[] androidSkus, Action<List<IAPProduct>> completionHandler) {
		completionHandler(catalogue.FindAll(p => Array.IndexOf(androidSkus, p.productId) >= 0));
	}

	public static void purchaseNonconsumableProduct (string productId, Action<bool, string> completionHandler) {
		Purchase(productId, completionHandler);
	}

	public static void purchaseConsumableProduct (string productId, Action<bool, string> completionHandler) {
		Purchase(productId, completionHandler);
	}

	static void Purchase (string productId, Action<bool, string> completionHandler) {
		if (!userPays) {
			completionHandler(false, "Billing unavailable");
			return;
		}
		IAPProduct product = new IAPProduct();
		product.productId = productId;
		androidPurchasedItems.Add(product);
		completionHandler(true, null);
	}

	public static void restoreCompletedTransactions (Action<string> productRestored) {
		foreach (IAPProduct product in androidPurchasedItems.ToArray()) {
			productRestored(product.productId);
		}
	}
}

public static class GoogleIAB {
	public static void consumeProduct (string sku) {
		IAP.androidPurchasedItems.RemoveAll(p => p.productId == sku);
	}
}
