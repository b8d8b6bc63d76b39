// Stand-in for the Google Mobile Ads plug-in's AdSize and AdPosition: a banner's size (the smart
// banner takes the screen's width) and where on the screen it sits.
namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize(0, 0, true);

        private AdSize(int width, int height, bool isSmartBanner)
        {
            Width = width;
            Height = height;
            IsSmartBanner = isSmartBanner;
        }

        public int Width { get; private set; }

        public int Height { get; private set; }

        public bool IsSmartBanner { get; private set; }
    }

    public enum AdPosition
    {
        Top
    }
}
