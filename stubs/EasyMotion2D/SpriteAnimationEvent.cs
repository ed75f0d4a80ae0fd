// Stand-in for the EasyMotion2D plug-in's SpriteAnimationEvent: a message a clip sends at a time.
using UnityEngine;

namespace EasyMotion2D
{
    [System.Serializable]
    public class SpriteAnimationEvent
    {
        public float time;
        public string functionName = string.Empty;
        public int intParameter;
        public float floatParameter;
        public string stringParameter = string.Empty;
        public Object objectReferenceParameter;
    }
}
