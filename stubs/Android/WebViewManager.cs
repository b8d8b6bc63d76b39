// Stand-in for the maker's Java web view com.ixmezo.webview.WebViewManager: "opens" a page (prints
// its address and size) and tells the listener object that the page loaded, through
// UnitySendMessage(listener, "onWebMessage", url), delivered in the next frame.
using UnityEngine;

namespace com.ixmezo.webview
{
    public class WebViewManager
    {
        private static WebViewManager instance;

        static WebViewManager()
        {
            // A fresh start of the engine (Engine.Reset) is a fresh device.
            Engine.resetting += () => instance = null;
        }

        private string listener;

        public static WebViewManager getInstance()
        {
            if (instance == null)
            {
                instance = new WebViewManager();
            }

            return instance;
        }

        public void setListenerObjct(string objectPath)
        {
            listener = objectPath;
        }

        public void initWebView()
        {
        }

        public void openURL(string url, int width, int height)
        {
            Debug.Log("WebView opens " + url + " (" + width + "x" + height + ")");

            if (!string.IsNullOrEmpty(listener))
            {
                global::com.unity3d.player.UnityPlayer.UnitySendMessage(listener, "onWebMessage", url);
            }
        }
    }
}
