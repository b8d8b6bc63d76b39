// Stand-in for the Java side's com.unity3d.player.UnityPlayer: UnitySendMessage finds the object by
// its path and sends it the message in the next frame, as Unity delivers messages from Java.
using UnityEngine;

namespace com.unity3d.player
{
    public static class UnityPlayer
    {
        public static void UnitySendMessage(string objectPath, string methodName, string message)
        {
            Engine.Post(() =>
            {
                GameObject go = GameObject.Find(objectPath);
                if (go == null) Debug.LogWarning("UnitySendMessage: no object " + objectPath);
                else go.SendMessage(methodName, message);
            });
        }
    }
}
