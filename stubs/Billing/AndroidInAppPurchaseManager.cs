// Stand-in for the Android in-app billing plugin in the game's build. The connection always
// succeeds; the store lists the products the host registers (AddProduct), as the plugin's
// settings name them, and answers every purchase as unpaid (failed), unless a test's own call
// approves the next purchase (ApproveNextPurchase). Every answer arrives on a later frame, as the
// store's would.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoogleProductTemplate
{
	public string SKU;
	public string Title;
	public string Description;
	public float Price;
	public string LocalizedPrice;
	public string PriceCurrencyCode;
}

public class GooglePurchaseTemplate
{
	public string SKU;
	public string orderId;
	public string originalJson;
}

public class AndroidInventory
{
	readonly List<GoogleProductTemplate> products = new List<GoogleProductTemplate>();

	/// <summary>The products the last product query returned.</summary>
	public List<GoogleProductTemplate> Products { get { return products; } }
}

public class BillingResult
{
	public const int OK = 0;
	public const int USER_CANCELED = 1;
	public const int ITEM_UNAVAILABLE = 4;
	public const int ITEM_ALREADY_OWNED = 7;
	public const int ITEM_NOT_OWNED = 8;

	public BillingResult(int response, string message, GooglePurchaseTemplate purchase = null)
	{
		this.response = response;
		this.message = message;
		this.purchase = purchase;
	}

	public int response { get; private set; }
	public string message { get; private set; }
	/// <summary>The purchase the answer is about (its SKU is set on failures too).</summary>
	public GooglePurchaseTemplate purchase { get; private set; }
	public bool isSuccess { get { return response == OK; } }
}

public class AndroidInAppPurchaseManager
{
	public static event Action<BillingResult> ActionBillingSetupFinished;
	public static event Action<BillingResult> ActionRetrieveProducsFinished;
	public static event Action<BillingResult> ActionProductPurchased;
	public static event Action<BillingResult> ActionProductConsumed;

	static AndroidInAppPurchaseManager client = new AndroidInAppPurchaseManager();

	public static AndroidInAppPurchaseManager Client { get { return client; } }

	readonly List<GoogleProductTemplate> catalogue = new List<GoogleProductTemplate>();
	readonly Dictionary<string, GooglePurchaseTemplate> owned = new Dictionary<string, GooglePurchaseTemplate>();
	readonly AndroidInventory inventory = new AndroidInventory();
	int approvals;
	int orders;

	public AndroidInventory Inventory { get { return inventory; } }

	/// <summary>SKUs bought and not yet consumed.</summary>
	public ICollection<string> OwnedSKUs { get { return owned.Keys; } }

	/// <summary>Host: lists a product in the store (seen by the next product query), as the
	/// plugin's settings do (not the plugin's API).</summary>
	public void AddProduct(string sku, string title, string description, float price, string localizedPrice, string currencyCode)
	{
		catalogue.RemoveAll(p => p.SKU == sku);
		catalogue.Add(new GoogleProductTemplate {
			SKU = sku, Title = title, Description = description,
			Price = price, LocalizedPrice = localizedPrice, PriceCurrencyCode = currencyCode
		});
	}

	/// <summary>Test hook: the next purchase is paid (each call approves one purchase).</summary>
	public void ApproveNextPurchase()
	{
		approvals++;
	}

	/// <summary>Test hook: a fresh store (no products, approvals or owned items, no listeners).</summary>
	public static void Reset()
	{
		client = new AndroidInAppPurchaseManager();
		ActionBillingSetupFinished = null;
		ActionRetrieveProducsFinished = null;
		ActionProductPurchased = null;
		ActionProductConsumed = null;
	}

	public void Connect()
	{
		Answer(() => {
			Raise(ActionBillingSetupFinished, new BillingResult(BillingResult.OK, "Setup successful."));
		});
	}

	public void RetrieveProducDetails()
	{
		Answer(() => {
			inventory.Products.Clear();
			inventory.Products.AddRange(catalogue);
			Raise(ActionRetrieveProducsFinished, new BillingResult(BillingResult.OK, "Products retrieved."));
		});
	}

	public void Purchase(string SKU)
	{
		bool paid = approvals > 0;
		if (paid) approvals--;
		Answer(() => {
			var purchase = new GooglePurchaseTemplate { SKU = SKU };
			if (!catalogue.Exists(p => p.SKU == SKU))
			{
				Raise(ActionProductPurchased, new BillingResult(BillingResult.ITEM_UNAVAILABLE, "The store does not list this item.", purchase));
				return;
			}
			if (owned.ContainsKey(SKU))
			{
				Raise(ActionProductPurchased, new BillingResult(BillingResult.ITEM_ALREADY_OWNED, "Item already owned.", purchase));
				return;
			}
			if (!paid)
			{
				Raise(ActionProductPurchased, new BillingResult(BillingResult.USER_CANCELED, "The purchase was not paid.", purchase));
				return;
			}
			purchase.orderId = "ORDER." + (++orders).ToString("D4");
			purchase.originalJson = string.Format("{{\"orderId\":\"{0}\",\"productId\":\"{1}\",\"purchaseState\":0}}", purchase.orderId, SKU);
			owned[SKU] = purchase;
			Raise(ActionProductPurchased, new BillingResult(BillingResult.OK, "Purchase successful.", purchase));
		});
	}

	public void Consume(string SKU)
	{
		Answer(() => {
			GooglePurchaseTemplate purchase;
			if (!owned.TryGetValue(SKU, out purchase))
			{
				Raise(ActionProductConsumed, new BillingResult(BillingResult.ITEM_NOT_OWNED, "Item not owned.", new GooglePurchaseTemplate { SKU = SKU }));
				return;
			}
			owned.Remove(SKU);
			Raise(ActionProductConsumed, new BillingResult(BillingResult.OK, "Consumed.", purchase));
		});
	}

	/// <summary>Runs the store's answer on a later frame, unless the store was reset meanwhile.</summary>
	void Answer(Action answer)
	{
		Player.Post(() => {
			if (client == this) answer();
		});
	}

	static void Raise(Action<BillingResult> handlers, BillingResult result)
	{
		Debug.Log("Billing: " + result.response + " " + result.message + (result.purchase != null ? " " + result.purchase.SKU : ""));
		if (handlers != null) handlers(result);
	}
}
