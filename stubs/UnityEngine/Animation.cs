// Stands in for the Unity engine: animation keeps its values and moves nothing; curves and gradients evaluate for real.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

    public sealed class AnimationClip : Object
    {
        public float length { get; set; }
        public float frameRate { get; set; } = 60f;
        public WrapMode wrapMode { get; set; }
    }

    public sealed class AnimationState
    {
        internal AnimationClip m_Clip;
        public string name { get; set; }
        public bool enabled { get; set; }
        public float weight { get; set; }
        public float time { get; set; }
        public float normalizedTime { get { return length > 0f ? time / length : 0f; } set { time = value * length; } }
        public float speed { get; set; } = 1f;
        public float length { get { return m_Clip != null ? m_Clip.length : 0f; } }
        public WrapMode wrapMode { get; set; }
        public AnimationClip clip { get { return m_Clip; } }
    }

    public sealed class Animation : Behaviour, IEnumerable
    {
        readonly List<AnimationState> m_States = new List<AnimationState>();

        public AnimationClip clip { get; set; }
        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode { get; set; }
        public bool isPlaying { get { return false; } }

        public AnimationState this[string name] { get { return m_States.Find(s => s.name == name); } }
        public IEnumerator GetEnumerator() { return m_States.GetEnumerator(); }
        public int GetClipCount() { return m_States.Count; }

        public void AddClip(AnimationClip clip, string newName)
        {
            m_States.RemoveAll(s => s.name == newName);
            m_States.Add(new AnimationState { name = newName, m_Clip = clip, wrapMode = clip != null ? clip.wrapMode : WrapMode.Default });
        }

        public bool Play() { return clip != null || m_States.Count > 0; }
        public bool Play(string animation) { return this[animation] != null; }
        public bool Play(PlayMode mode) { return Play(); }
        public bool Play(string animation, PlayMode mode) { return Play(animation); }
        public void CrossFade(string animation) { }
        public void CrossFade(string animation, float fadeLength) { }
        public bool IsPlaying(string name) { return false; }
        public void Stop() { }
        public void Stop(string name) { }
        public void Sample() { }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> m_Parameters = new Dictionary<string, object>();

        public float speed { get; set; } = 1f;
        public void Play(string stateName) { }
        public void Play(string stateName, int layer) { }
        public void SetTrigger(string name) { m_Parameters[name] = true; }
        public void SetBool(string name, bool value) { m_Parameters[name] = value; }
        public bool GetBool(string name) { return m_Parameters.TryGetValue(name, out object v) && (bool)v; }
        public void SetFloat(string name, float value) { m_Parameters[name] = value; }
        public float GetFloat(string name) { return m_Parameters.TryGetValue(name, out object v) ? (float)v : 0f; }
        public void SetInteger(string name, int value) { m_Parameters[name] = value; }
        public int GetInteger(string name) { return m_Parameters.TryGetValue(name, out object v) ? (int)v : 0; }
    }

    [Serializable]
    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;

        public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }
        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time;
            this.value = value;
            this.inTangent = inTangent;
            this.outTangent = outTangent;
        }
    }

    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys = new Keyframe[0];
        public WrapMode preWrapMode = WrapMode.ClampForever;
        public WrapMode postWrapMode = WrapMode.ClampForever;

        public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }
        public AnimationCurve() { }

        public int length { get { return keys.Length; } }
        public Keyframe this[int index] { get { return keys[index]; } }

        public int AddKey(float time, float value) { return AddKey(new Keyframe(time, value)); }

        public int AddKey(Keyframe key)
        {
            List<Keyframe> list = new List<Keyframe>(keys);
            int i = list.FindIndex(k => k.time > key.time);
            if (i < 0) i = list.Count;
            list.Insert(i, key);
            keys = list.ToArray();
            return i;
        }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            float t = (valueEnd - valueStart) / (timeEnd - timeStart);
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, t), new Keyframe(timeEnd, valueEnd, t, 0f));
        }

        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, 0f), new Keyframe(timeEnd, valueEnd, 0f, 0f));
        }

        // Cubic Hermite between the keys, with the wrap modes outside them.
        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0f;
            Keyframe first = keys[0], last = keys[keys.Length - 1];
            float span = last.time - first.time;
            if (span > 0f)
            {
                if (time > last.time) time = Wrap(time, first.time, span, postWrapMode);
                else if (time < first.time) time = Wrap(time, first.time, span, preWrapMode);
            }
            if (time <= first.time) return first.value;
            if (time >= last.time) return last.value;
            int i = 1;
            while (keys[i].time < time) i++;
            Keyframe a = keys[i - 1], b = keys[i];
            float dt = b.time - a.time, t = (time - a.time) / dt, t2 = t * t, t3 = t2 * t;
            return (2f * t3 - 3f * t2 + 1f) * a.value + (t3 - 2f * t2 + t) * a.outTangent * dt + (-2f * t3 + 3f * t2) * b.value + (t3 - t2) * b.inTangent * dt;
        }

        static float Wrap(float time, float start, float span, WrapMode mode)
        {
            if (mode == WrapMode.Loop) return start + Mathf.Repeat(time - start, span);
            if (mode == WrapMode.PingPong) return start + Mathf.PingPong(time - start, span);
            return time;
        }
    }

    [Serializable]
    public struct GradientColorKey
    {
        public Color color;
        public float time;
        public GradientColorKey(Color col, float time) { color = col; this.time = time; }
    }

    [Serializable]
    public struct GradientAlphaKey
    {
        public float alpha;
        public float time;
        public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; }
    }

    [Serializable]
    public class Gradient
    {
        public GradientColorKey[] colorKeys { get; set; } = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
        public GradientAlphaKey[] alphaKeys { get; set; } = { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };

        public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys) { this.colorKeys = colorKeys; this.alphaKeys = alphaKeys; }

        public Color Evaluate(float time)
        {
            Color c = Sample(colorKeys.Length, i => colorKeys[i].time, i => colorKeys[i].color, time);
            c.a = Sample(alphaKeys.Length, i => alphaKeys[i].time, i => new Color(0f, 0f, 0f, alphaKeys[i].alpha), time).a;
            return c;
        }

        static Color Sample(int n, Func<int, float> at, Func<int, Color> value, float t)
        {
            if (n == 0) return Color.white;
            if (t <= at(0)) return value(0);
            for (int i = 1; i < n; i++)
                if (t <= at(i)) return Color.Lerp(value(i - 1), value(i), (t - at(i - 1)) / (at(i) - at(i - 1)));
            return value(n - 1);
        }
    }

    public sealed class ParticleSystem : Component
    {
        float m_PlayStart = -1f;

        public float duration { get; set; } = 5f;
        public float startLifetime { get; set; } = 5f;
        public float startDelay { get; set; }
        public float playbackSpeed { get; set; } = 1f;
        public float emissionRate { get; set; } = 10f;
        public bool loop { get; set; } = true;
        public bool playOnAwake { get; set; } = true;
        public bool enableEmission { get; set; } = true;
        public float time { get { return m_PlayStart >= 0f ? Time.time - m_PlayStart : 0f; } set { } }
        public bool isPlaying { get { return m_PlayStart >= 0f && (loop || Time.time - m_PlayStart < duration); } }
        public bool isStopped { get { return !isPlaying; } }

        public void Play() { Play(true); }
        public void Play(bool withChildren) { m_PlayStart = Time.time; }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { m_PlayStart = -1f; }
        public void Pause() { }
        public void Clear() { }
        public void Simulate(float t) { }
    }
}
