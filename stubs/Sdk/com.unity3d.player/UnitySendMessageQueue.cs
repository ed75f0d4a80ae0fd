// Stand-in for the player's message queue: delivers UnitySendMessage calls from the next frame on.
using System.Collections.Generic;
using UnityEngine;

namespace com.unity3d.player
{
    public class UnitySendMessageQueue : MonoBehaviour
    {
        static UnitySendMessageQueue mSelf;
        List<string[]> mMessages = new List<string[]>();

        public static void Add(string obj, string method, string msg)
        {
            if (mSelf == null)
            {
                GameObject go = new GameObject("UnitySendMessageQueue");
                Object.DontDestroyOnLoad(go);
                mSelf = go.AddComponent<UnitySendMessageQueue>();
            }
            mSelf.mMessages.Add(new string[] { obj, method, msg });
        }

        void Update()
        {
            string[][] messages = mMessages.ToArray();
            mMessages.Clear();
            foreach (string[] m in messages)
            {
                GameObject go = GameObject.Find(m[0]);
                if (go == null)
                {
                    Debug.LogWarning("UnitySendMessage: no GameObject " + m[0] + " for " + m[1]);
                    continue;
                }
                go.SendMessage(m[1], m[2], SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
