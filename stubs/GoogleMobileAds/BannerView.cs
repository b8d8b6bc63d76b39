// Stand-in for the Google Mobile Ads plug-in's BannerView: a banner ad that loads and is shown or
// hidden on the screen. The last banner made is BannerView.current, so the host can tell whether
// it is showing.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class BannerView
    {
        static BannerView()
        {
            Engine.resetting += () => current = null;
        }

        public static BannerView current { get; private set; }

        public BannerView(string adUnitId, AdSize size, AdPosition position)
        {
            current = this;
        }

        public bool isShowing { get; private set; }

        public void LoadAd(AdRequest request)
        {
        }

        public void Show()
        {
            isShowing = true;
        }

        public void Hide()
        {
            isShowing = false;
        }
    }
}
