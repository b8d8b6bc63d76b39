// Stand-in for the Google Mobile Ads plug-in's AdSize and AdPosition: a banner's size (the smart
// banner takes the screen's width) and where on the screen it sits.
namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public enum AdPosition
    {
        Top
    }
}
