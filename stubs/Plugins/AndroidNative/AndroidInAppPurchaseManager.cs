// Stand-in for the Android plugin's in-app billing. It answers unpaid: a purchase fails unless a
// test's own call to SetPaid has marked that product paid. It prints each call it answers.
using System;
using System.Collections.Generic;
using UnityEngine;

public class CEvent
{
	public object data;
	public CEvent(object data) { this.data = data; }
}

public class GooglePurchaseTemplate
{
	public string SKU;
}

public class BillingResult
{
	public bool isSuccess;
	public GooglePurchaseTemplate purchase;
	public BillingResult(bool isSuccess, string sku) { this.isSuccess = isSuccess; purchase = new GooglePurchaseTemplate { SKU = sku }; }
}

public class AndroidInventory
{
	internal HashSet<string> purchased = new HashSet<string>();
	public bool IsProductPurchased(string SKU) { return purchased.Contains(SKU); }
}

public class AndroidInAppPurchaseManager
{
	public static readonly AndroidInAppPurchaseManager instance = new AndroidInAppPurchaseManager();
	public readonly AndroidInventory inventory = new AndroidInventory();
	List<string> products = new List<string>();
	HashSet<string> paid = new HashSet<string>();
	Dictionary<string, List<Action<CEvent>>> listeners = new Dictionary<string, List<Action<CEvent>>>();

	/// <summary>For tests only: marks a product paid, or unpaid again.</summary>
	public void SetPaid(string SKU, bool isPaid)
	{
		if (isPaid) paid.Add(SKU);
		else paid.Remove(SKU);
	}

	public void addProduct(string SKU) { products.Add(SKU); }

	public void addEventListener(string eventName, Action<CEvent> handler)
	{
		if (!listeners.ContainsKey(eventName)) listeners[eventName] = new List<Action<CEvent>>();
		listeners[eventName].Add(handler);
	}

	public void removeEventListener(string eventName, Action<CEvent> handler)
	{
		if (listeners.ContainsKey(eventName)) listeners[eventName].Remove(handler);
	}

	void dispatch(string eventName, BillingResult result)
	{
		if (!listeners.ContainsKey(eventName)) return;
		foreach (Action<CEvent> handler in listeners[eventName].ToArray()) handler(new CEvent(result));
	}

	/// <summary>
	/// In this stub the key is ignored and setup reports success at once; the plugin instead passes
	/// the key to Google Play billing and reports back later.
	/// </summary>
	public void loadStore(string base64EncodedPublicKey)
	{
		Debug.Log("Billing: store loaded with " + products.Count + " products");
		dispatch("on_billing_setup_finished", new BillingResult(true, null));
	}

	public void retrieveProducDetails()
	{
		Debug.Log("Billing: product details retrieved");
		dispatch("on_retrieve_produc_finished", new BillingResult(true, null));
	}

	public void purchase(string SKU)
	{
		// Success here depends only on SetPaid, with no payment dialog as in the plugin.
		bool success = paid.Contains(SKU);
		if (success) inventory.purchased.Add(SKU);
		Debug.Log("Billing: purchase " + SKU + (success ? " paid" : " not paid"));
		dispatch("on_product_purchased", new BillingResult(success, SKU));
	}

	/// <summary>Succeeds only for a product bought and not yet consumed.</summary>
	public void consume(string SKU)
	{
		bool success = inventory.purchased.Remove(SKU);
		Debug.Log("Billing: consume " + SKU + (success ? " done" : " refused"));
		dispatch("on_product_consumed", new BillingResult(success, SKU));
	}
}
