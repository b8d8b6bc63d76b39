// Stand-in for the Google Mobile Ads plug-in's InterstitialAd: a full-screen ad that loads, then
// shows once. The stand-in's viewer closes at once, so Show raises AdOpened, AdClosing and AdClosed
// in turn, and the ad must be loaded again before it can show again.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        private readonly string adUnitId;
        private bool loaded;

        public event EventHandler<EventArgs> AdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
        public event EventHandler<EventArgs> AdOpened;
        public event EventHandler<EventArgs> AdClosing;
        public event EventHandler<EventArgs> AdClosed;
        // Never raised here: the stand-in's viewer has no link that leaves the game.
#pragma warning disable 0067
        public event EventHandler<EventArgs> AdLeftApplication;
#pragma warning restore 0067

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            if (string.IsNullOrEmpty(adUnitId))
            {
                loaded = false;
                Raise(AdFailedToLoad, new AdFailedToLoadEventArgs { Message = "Invalid request: no ad unit id" });
                return;
            }

            loaded = true;
            Raise(AdLoaded, EventArgs.Empty);
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (!loaded)
            {
                Debug.Log("Interstitial ad " + adUnitId + " is not loaded yet");
                return;
            }

            // Showing uses the loaded ad up; a handler of AdClosed may load the next one.
            loaded = false;
            Raise(AdOpened, EventArgs.Empty);
            Debug.Log("Interstitial ad " + adUnitId + " shown");
            Raise(AdClosing, EventArgs.Empty);
            Raise(AdClosed, EventArgs.Empty);
        }

        private void Raise<T>(EventHandler<T> handler, T args)
        {
            if (handler != null)
            {
                handler(this, args);
            }
        }
    }
}
