// Stand-in for the EasyMotion2D plug-in's SpriteAnimationState: one clip's play time, speed and wrap mode.
using System.Collections.Generic;
using UnityEngine;

namespace EasyMotion2D
{
    [System.Serializable]
    public class SpriteAnimationState
    {
        public string name;
        public SpriteAnimationClip clip;
        public float time;
        public float speed = 1f;
        public WrapMode wrapMode;
        public bool enabled;
        public bool isPaused;

        public SpriteAnimationState(string stateName, SpriteAnimationClip stateClip)
        {
            name = stateName;
            clip = stateClip;
            wrapMode = stateClip.wrapMode;
        }

        public float length
        {
            get { return clip != null ? clip.length : 0f; }
        }

        public bool isLooping
        {
            get { return wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong; }
        }

        // Time within the clip that the pose is taken at.
        public float localTime
        {
            get
            {
                float len = length;
                if (len <= 0f)
                {
                    return 0f;
                }
                if (wrapMode == WrapMode.Loop)
                {
                    return Mathf.Repeat(time, len);
                }
                if (wrapMode == WrapMode.PingPong)
                {
                    return Mathf.PingPong(time, len);
                }
                return Mathf.Clamp(time, 0f, len);
            }
        }

        // Moves the time on and collects the events passed on the way; a clip that does not loop
        // stops at its end.
        public void Advance(float deltaTime, List<SpriteAnimationEvent> fired)
        {
            if (!enabled || isPaused || clip == null)
            {
                return;
            }
            float from = time;
            float to = time + deltaTime * speed;
            if (to <= from)
            {
                return;
            }
            time = to;
            float len = length;
            bool ended = !isLooping && to >= len;
            foreach (SpriteAnimationEvent evt in clip.events)
            {
                if (evt == null)
                {
                    continue;
                }
                if (isLooping && len > 0f)
                {
                    for (float t = evt.time + Mathf.Ceil((from - evt.time) / len) * len; t < to; t += len)
                    {
                        fired.Add(evt);
                    }
                }
                else if (evt.time >= from && (evt.time < to || ended))
                {
                    fired.Add(evt);
                }
            }
            if (ended)
            {
                enabled = wrapMode == WrapMode.ClampForever;
                time = len;
            }
        }
    }
}
