using GoogleMobileAds.Api;
using UnityEngine;

namespace GoogleMobileAds.Android
{
    /// <summary>
    /// Android implementation of ICustomInAppPurchase.
    /// </summary>
    class CustomInAppPurchase : ICustomInAppPurchase
    {
        /// <summary>
        /// AndroidJavaObject which encapsulates the Java purchase object.
        /// </summary>
        private AndroidJavaObject purchase;

        public CustomInAppPurchase(AndroidJavaObject purchase)
        {
            this.purchase = purchase;
        }

        /// <summary>
        /// Returns the product id of this purchase.
        /// </summary>
        public string ProductId
        {
            get
            {
                // Each read calls into Java, because the id is not cached on this side.
                return purchase.Call<string>("getProductId");
            }
        }

        /// <summary>
        /// Records the resolution of this purchase.
        /// </summary>
        public void RecordResolution(PurchaseResolutionType resolution)
        {
            // The enum is sent as its integer value, so its numbering must match what the Java
            // recordResolution method expects.
            purchase.Call("recordResolution", (int) resolution);
        }
    }
}
