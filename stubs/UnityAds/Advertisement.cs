// Stand-in for the Unity Ads plug-in (UnityEngine.Advertisements): a video ad service whose ad is
// ready and, when shown, plays to the end. A test may set isReady and nextResult to play an ad
// that is not ready, skipped or failed.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static bool isReady = true;
        public static ShowResult nextResult = ShowResult.Finished;

        static Advertisement()
        {
            // A fresh start of the engine (Engine.Reset) brings the plain service back.
            Engine.resetting += () =>
            {
                isReady = true;
                nextResult = ShowResult.Finished;
            };
        }

        public static bool IsReady(string zoneId)
        {
            return isReady;
        }

        public static void Show(string zoneId, ShowOptions options)
        {
            ShowResult result;

            if (!isReady)
            {
                Debug.Log("Unity Ads: no ad ready in zone " + zoneId);
                result = ShowResult.Failed;
            }
            else
            {
                Debug.Log("Unity Ads: playing an ad in zone " + zoneId + ": " + nextResult);
                result = nextResult;
            }

            if (options != null && options.resultCallback != null)
            {
                options.resultCallback(result);
            }
        }
    }
}
