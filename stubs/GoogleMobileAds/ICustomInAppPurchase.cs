// Stand-in for the Google Mobile Ads plug-in's in-app purchase interface, which
// src/GoogleMobileAds/Android/CustomInAppPurchase.cs implements, and the resolutions it records.
namespace GoogleMobileAds.Api
{
    public interface ICustomInAppPurchase
    {
        string ProductId { get; }

        void RecordResolution(PurchaseResolutionType resolution);
    }

    // Sent to Java as the number, so the numbers follow Android's purchase result codes.
    public enum PurchaseResolutionType
    {
        Success = 0,
        Failure = 1,
        InvalidProduct = 2,
        Canceled = 3
    }
}
