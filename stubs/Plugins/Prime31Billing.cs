// Stand-in for the Prime31 Google billing plug-in: init and the inventory answer a frame later; nothing is ever paid;
// tests may raise a paid purchase.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
    public class GooglePurchase
    {
        public string productId { get; set; }

        public GooglePurchase(Dictionary<string, object> dict)
        {
            object id;
            if (dict.TryGetValue("productId", out id)) productId = id as string;
        }

        public override string ToString()
        {
            return "<GooglePurchase> productId: " + productId;
        }
    }

    public class GoogleSkuInfo
    {
        public string productId { get; }
        public string price { get; }
        public string priceCurrencyCode { get; }
        public long priceAmountMicros { get; }
    }

    // The plug-in's object, which the device's answers reach on a later frame than the call.
    public class GoogleIABManager : MonoBehaviour
    {
        public static event Action billingSupportedEvent;
        public static event Action<string> billingNotSupportedEvent;
        public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
        public static event Action<string> queryInventoryFailedEvent;
        public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
        public static event Action<GooglePurchase> purchaseSucceededEvent;
        public static event Action<string, int> purchaseFailedEvent;
        public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
        public static event Action<string> consumePurchaseFailedEvent;

        // Products paid for (only through RaisePurchaseSucceeded) and not consumed yet.
        internal static readonly List<string> owned = new List<string>();

        // The answers waiting, each with the frame it was asked on.
        static readonly Queue<KeyValuePair<int, Action>> answers = new Queue<KeyValuePair<int, Action>>();
        static GoogleIABManager instance;

        internal static void Later(Action answer)
        {
            if (instance == null)
            {
                instance = new GameObject("GoogleIABManager").AddComponent<GoogleIABManager>();
                DontDestroyOnLoad(instance.gameObject);
            }
            answers.Enqueue(new KeyValuePair<int, Action>(Time.frameCount, answer));
        }

        void Update()
        {
            while (answers.Count > 0 && answers.Peek().Key < Time.frameCount)
                answers.Dequeue().Value();
        }

        // For tests: the store answers that productId was paid; it is owned until consumed.
        public static void RaisePurchaseSucceeded(string productId)
        {
            owned.Add(productId);
            GooglePurchase p = new GooglePurchase(new Dictionary<string, object>());
            p.productId = productId;
            if (purchaseSucceededEvent != null) purchaseSucceededEvent(p);
        }

        internal static void BillingSupported() { if (billingSupportedEvent != null) billingSupportedEvent(); }

        internal static void InventoryQueried()
        {
            List<GooglePurchase> purchases = owned.ConvertAll(id => new GooglePurchase(new Dictionary<string, object> { { "productId", id } }));
            if (queryInventorySucceededEvent != null)
                queryInventorySucceededEvent(purchases, new List<GoogleSkuInfo>());
        }

        internal static void PurchaseFailed(string error, int response) { if (purchaseFailedEvent != null) purchaseFailedEvent(error, response); }

        internal static void ConsumeSucceeded(GooglePurchase p) { if (consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(p); }

        internal static void ConsumeFailed(string error) { if (consumePurchaseFailedEvent != null) consumePurchaseFailedEvent(error); }
    }

    public static class GoogleIAB
    {
        public static void init(string publicKey)
        {
            Debug.Log("GoogleIAB.init");
            GoogleIABManager.Later(GoogleIABManager.BillingSupported);
        }

        /// <summary>
        /// The skus are only logged, and the inventory carries no product details, while the
        /// plug-in returns the details of the skus asked for.
        /// </summary>
        public static void queryInventory(string[] skus)
        {
            Debug.Log("GoogleIAB.queryInventory: " + string.Join(", ", skus));
            GoogleIABManager.Later(GoogleIABManager.InventoryQueried);
        }

        /// <summary>
        /// Fails at once, on the calling frame, and opens no store screen, while the plug-in starts
        /// the purchase flow and answers through an event later.
        /// </summary>
        public static void purchaseProduct(string sku, int developerPayload)
        {
            Debug.Log("GoogleIAB.purchaseProduct: " + sku + " (not paid)");
            GoogleIABManager.PurchaseFailed("Purchase failed: not paid", 1);
        }

        /// <summary>
        /// Answers on the calling frame and checks only the in-memory owned list, while the plug-in
        /// asks the store and answers later.
        /// </summary>
        public static void consumeProduct(string sku)
        {
            Debug.Log("GoogleIAB.consumeProduct: " + sku);
            if (GoogleIABManager.owned.Remove(sku))
            {
                GooglePurchase p = new GooglePurchase(new Dictionary<string, object>());
                p.productId = sku;
                GoogleIABManager.ConsumeSucceeded(p);
            }
            else
            {
                GoogleIABManager.ConsumeFailed("Consume failed: item not owned");
            }
        }
    }

    public static class Utils
    {
        public static void logObject(object obj)
        {
            Debug.Log(Newtonsoft.Json.JsonConvert.SerializeObject(obj));
        }
    }
}
