// Stand-in for the maker's Java Google Play billing bridge com.ixmezo.billing.PlayStorePlugin. It
// answers through UnitySendMessage(listener, "onPaymetComplete", json), delivered in the next
// frame. No payment can be made here, so every purchase is answered unpaid; only a test's own
// completePurchase call plays a paid, signed purchase, which is then owned until it is consumed.
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace com.ixmezo.billing
{
    public class PlayStorePlugin
    {
        private static PlayStorePlugin instance;

        static PlayStorePlugin()
        {
            // A fresh start of the engine (Engine.Reset) is a fresh device.
            Engine.resetting += () => instance = null;
        }

        private readonly List<Purchase> owned = new List<Purchase>();
        private string listener;

        public static PlayStorePlugin getInstance()
        {
            if (instance == null)
            {
                instance = new PlayStorePlugin();
            }

            return instance;
        }

        public void setListenerObjct(string objectPath)
        {
            listener = objectPath;
        }

        public void initPaymentPlayStore()
        {
        }

        public void googlePurchaseItem(string itemId, string payload)
        {
            Answer(false, "Purchase of " + itemId + " not paid", "REQ_BUY_ITEM", new List<Purchase>());
        }

        public void restoreGoogleInAppPurchase()
        {
            Answer(true, "Owned purchases: " + owned.Count, "REQ_MISSING_PURCHASE", owned);
        }

        public void confirmOrderID(string orderId)
        {
            owned.RemoveAll(p => p.orderId == orderId);
        }

        public void confirmSKU(string sku)
        {
            owned.RemoveAll(p => p.productId == sku);
        }

        // Test only: a paid purchase with Google's purchase data and its signature.
        public void completePurchase(string purchaseData, string signature)
        {
            JObject data = JObject.Parse(purchaseData);
            Purchase purchase = new Purchase
            {
                purchaseData = purchaseData,
                signature = signature,
                orderId = (string)data["orderId"],
                productId = (string)data["productId"]
            };
            owned.Add(purchase);
            Answer(true, "Purchase of " + purchase.productId + " paid", "REQ_BUY_ITEM", new List<Purchase> { purchase });
        }

        private void Answer(bool isSuccess, string message, string request, List<Purchase> purchases)
        {
            JArray payments = new JArray();
            foreach (Purchase p in purchases)
            {
                payments.Add(new JObject
                {
                    { "store", "GOOGLE_PLAY_STORE" },
                    { "purchaseData", p.purchaseData },
                    { "signature", p.signature }
                });
            }

            JObject answer = new JObject
            {
                { "isSuccess", isSuccess },
                { "message", message },
                { "request", request },
                { "payments", payments }
            };

            if (!string.IsNullOrEmpty(listener))
            {
                global::com.unity3d.player.UnityPlayer.UnitySendMessage(listener, "onPaymetComplete", answer.ToString(Formatting.None));
            }
        }

        private class Purchase
        {
            public string purchaseData;
            public string signature;
            public string orderId;
            public string productId;
        }
    }
}
