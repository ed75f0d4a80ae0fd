// Stand-in for the Java class com.unity3d.player.UnityPlayer: the current activity and UnitySendMessage.
using UnityEngine;

namespace com.unity3d.player
{
    public class UnityPlayer
    {
        public static android.app.Activity currentActivity = new android.app.Activity();

        // As on a device, the message reaches GameObject.Find(obj) on a later frame.
        public static void UnitySendMessage(string obj, string method, string msg)
        {
            UnitySendMessageQueue.Add(obj, method, msg);
        }
    }
}
