/*
 * Handles in-app purchasing. ProductItem is a flat record of store product fields, cached in
 * ProductList by product id. On Android, Init subscribes once to billing events, stores the
 * completion callback and connects; a successful setup requests product details. A purchase runs
 * in this order: BuyItem shows a wait dialog, the purchased event consumes the SKU and shows a new
 * dialog, and the consumed event dismisses it, invokes the callback with the SKU and reports to
 * IGAWorksManager. The iOS handlers follow a similar path in which receipt verification status 0
 * completes the purchase. The static loadingDialog is shared by every step.
 */
using System;
using System.Collections.Generic;
using JALRERA.UI;
using JALRERA.Utility;

namespace JALRERA.Manager
{
    public class ProductItem
    {
        public string id { get; set; }
        public string title { get; set; }
        public string description { get; set; }
        public string price { get; set; }
        public string localizedPrice { get; set; }
        public string currencyCode { get; set; }

        /// <summary>
        /// Gives a one-line dump of every field, used for logging.
        /// </summary>
        public override string ToString()
        {
            return string.Format("[ProductItem: id={0}, title={1}, description={2}, price={3}, localizedPrice={4}, currencyCode={5}]", id, title, description, price, localizedPrice, currencyCode);
        }
    }

    public class PurchaseManager : SingletonMonoBehaviour<PurchaseManager>
    {
        /// <summary>
        /// Filled by both the iOS and Android product handlers; an entry with an existing id
        /// overwrites the old one.
        /// </summary>
        public Dictionary<string, ProductItem> ProductList = new Dictionary<string, ProductItem>();

        /// <summary>
        /// Static and shared by every purchase step; each handler dismisses the current dialog
        /// before another one replaces it.
        /// </summary>
        static DefaultDialog loadingDialog;
        /// <summary>
        /// Makes sure the billing handlers are subscribed only once, so repeated Init calls do not
        /// make each event run its handler twice.
        /// </summary>
        private bool IsInitialized = false;
        private Action<string> _purchaseComplete;

        //---------------------------
        // PUBLIC METHODS
        //---------------------------

        public static void Init(Action<string> purchaseComplete = null)
        {
            // Reads the static instance field directly, so the singleton must already exist when
            // Init is called.
            if (instance.IsInitialized == false)
            {
                AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchasedAndroid;
                AndroidInAppPurchaseManager.ActionProductConsumed += OnProductConsumeAndroid;
                AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnectedAndroid;

                instance.IsInitialized = true;
            }

            // The callback is replaced on every call, even by null, so the most recent caller's
            // callback is the one used. Connect also runs on every call.
            instance._purchaseComplete = purchaseComplete;
            AndroidInAppPurchaseManager.Client.Connect();
        }

        public static void BuyItem(string productId)
        {
            // This dialog is dismissed by OnProductPurchasedAndroid, whether the purchase
            // succeeded or failed.
            loadingDialog = DefaultDialog.Create(DialogStyle.MessageOnly, "しばらくお待ちください...");
            loadingDialog.Show();

            AndroidInAppPurchaseManager.Client.Purchase(productId);
        }

        public static void PurchaseLog(string Platform, string ProductId, string State, string Description)
        {
        }

//=============================================================
// IOS
//=============================================================

        static void OnTransactionComplete(IOSStoreKitResult response)
        {
            // Purchased does not complete yet: it starts receipt verification against the
            // production endpoint, and completion waits for OnVerificationComplete. Restored
            // dismisses the dialog and calls back only when a callback is set. Deferred and Failed
            // only dismiss the dialog.
            switch (response.State)
            {
            case InAppPurchaseState.Purchased:
                ISN_Singleton<IOSInAppPurchaseManager>.Instance.VerifyLastPurchase(
                    "https://buy.itunes.apple.com/verifyReceipt"
                );
                break;

            case InAppPurchaseState.Restored:
                if (instance._purchaseComplete != null)
                {
                    if (loadingDialog != null) loadingDialog.Dismiss();
                    instance._purchaseComplete(response.ProductIdentifier);

                    PurchaseLog("iOS", "" + response.ProductIdentifier, "" + response.State.ToString(), "Restored");
                }
                break;

            case InAppPurchaseState.Deferred:
                if (loadingDialog != null) loadingDialog.Dismiss();
                break;

            case InAppPurchaseState.Failed:
                if (loadingDialog != null) loadingDialog.Dismiss();
                PurchaseLog("iOS", "" + response.ProductIdentifier, "" + response.Error.Code, "" + response.Error.Description);
                break;
            }
        }
        static void OnRestoreComplete (IOSStoreKitRestoreResult res)
        {
            if (res.IsSucceeded)
            {
            }
        }

        static void OnVerificationComplete(IOSStoreKitVerificationResponse response)
        {
            // Status 0 is the success path: dismiss the dialog, invoke the callback, then report
            // the product to IGAWorksManager. Status 21007 verifies again against the sandbox
            // endpoint with the dialog still open. Any other status only dismisses the dialog.
            switch(response.status)
            {
            case 0:
                if (loadingDialog != null) loadingDialog.Dismiss();

                if (instance._purchaseComplete != null)
                {
                    instance._purchaseComplete(response.productIdentifier);
                }

                JALRERA.Utility.IGAWorksManager.Buy(response.productIdentifier);

                PurchaseLog("iOS", "" + response.productIdentifier, "" + response.status, "" + response.receipt);
                break;
            case 21007:
                // 21007 はサンドボックスサーバでも実行されてしまう事がある問題の対応。
                ISN_Singleton<IOSInAppPurchaseManager>.Instance.VerifyLastPurchase(
                    "https://sandbox.itunes.apple.com/verifyReceipt");
                break;
            default:
                if (loadingDialog != null) loadingDialog.Dismiss();

                PurchaseLog("iOS", "" + response.productIdentifier, "" + response.status, "Error");
                break;
            }
        }

        static void OnStoreKitInitComplete(ISN_Result result)
        {
            if (result.IsSucceeded)
            {
                // Copies each store product into a ProductItem, turning the numeric price into a
                // string.
                for (int i=0;i<ISN_Singleton<IOSInAppPurchaseManager>.Instance.Products.Count;i++)
                {
                    ProductItem p = new ProductItem();
                    p.id = ISN_Singleton<IOSInAppPurchaseManager>.Instance.Products[i].Id;
                    p.title = ISN_Singleton<IOSInAppPurchaseManager>.Instance.Products[i].DisplayName;
                    p.description = ISN_Singleton<IOSInAppPurchaseManager>.Instance.Products[i].Description;
                    p.price = ISN_Singleton<IOSInAppPurchaseManager>.Instance.Products[i].Price.ToString();
                    p.localizedPrice = ISN_Singleton<IOSInAppPurchaseManager>.Instance.Products[i].LocalizedPrice;
                    p.currencyCode = ISN_Singleton<IOSInAppPurchaseManager>.Instance.Products[i].CurrencyCode;
                    instance.ProductList[p.id] = p;
                }
            }
        }
        
//=============================================================
// Android
//=============================================================

        static void OnBillingConnectedAndroid(BillingResult result)
        {
            // Unsubscribes straight away, and Init never subscribes it again, so later Init calls
            // reconnect without fetching products again.
            AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnectedAndroid;

            if (result.isSuccess)
            {
                // init succesful
                AndroidInAppPurchaseManager.Client.RetrieveProducDetails();
                AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetriveProductsFinisedAndroid;
            }
        }

        static void OnRetriveProductsFinisedAndroid(BillingResult result)
        {
            AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetriveProductsFinisedAndroid;

            if (result.isSuccess)
            {
                for(int i=0;i < AndroidInAppPurchaseManager.Client.Inventory.Products.Count;i++)
                {
                    ProductItem p = new ProductItem();
                    p.id = AndroidInAppPurchaseManager.Client.Inventory.Products[i].SKU;
                    p.title = AndroidInAppPurchaseManager.Client.Inventory.Products[i].Title;
                    // The title is cut at the first " (". For example, "100 Gems (My Game)"
                    // becomes "100 Gems"; a title without " (" is kept whole.
                    int idx = p.title.IndexOf(" (", 0);
                    if(idx != -1)
                    {
                        p.title = p.title.Substring(0, idx);
                    }
                    p.description = AndroidInAppPurchaseManager.Client.Inventory.Products[i].Description;
                    p.price = AndroidInAppPurchaseManager.Client.Inventory.Products[i].Price.ToString();
                    p.localizedPrice = AndroidInAppPurchaseManager.Client.Inventory.Products[i].LocalizedPrice;
                    p.currencyCode = AndroidInAppPurchaseManager.Client.Inventory.Products[i].PriceCurrencyCode;
                    instance.ProductList[p.id] = p;
                }
            }
        }

        static void OnProductPurchasedAndroid(BillingResult result)
        {
            // The dialog from BuyItem is closed before the result is checked, so it disappears on
            // both success and failure.
            if (loadingDialog != null) loadingDialog.Dismiss();

            if (result.isSuccess)
            {
                OnProcessingPurchasedProductAndroid(result.purchase);
            }
            else
            {
                PurchaseLog("android", result.purchase.SKU, result.response.ToString(), result.message);
            }
        }

        static void OnProcessingPurchasedProductAndroid(GooglePurchaseTemplate purchase)
        {
            // Consuming is the next step in the purchase. A new wait dialog stays up until
            // OnProductConsumeAndroid closes it.
            AndroidInAppPurchaseManager.Client.Consume(purchase.SKU);

            loadingDialog = DefaultDialog.Create(DialogStyle.MessageOnly, "しばらくお待ちください...");
            loadingDialog.Show();
        }
        
        static void OnProductConsumeAndroid (BillingResult result)
        {
            if (loadingDialog != null) loadingDialog.Dismiss();

            if (result.isSuccess)
            {
                OnProcessingConsumeProductAndroid(result.purchase);
            }
            else
            {
                PurchaseLog("android", result.purchase.SKU, result.response.ToString(), result.message);
            }
        }

        static void OnProcessingConsumeProductAndroid(GooglePurchaseTemplate purchase)
        {
            // The callback runs first, then analytics, and only after the consume has succeeded.
            if (instance._purchaseComplete != null)
            {
                instance._purchaseComplete(purchase.SKU);
            }

            JALRERA.Utility.IGAWorksManager.Buy(purchase.SKU);

            PurchaseLog("android", purchase.SKU, purchase.orderId, purchase.originalJson);
        }
    }
}
