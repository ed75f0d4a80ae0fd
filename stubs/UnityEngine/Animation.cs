// Stands in for the Unity engine: animation keeps its values and moves nothing; curves and gradients evaluate for real.
using System;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public sealed class Animation : Behaviour
    {
        public bool isPlaying { get { return false; } }
        public bool Play() { return false; }
        public void Stop() { }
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
        public bool loop { get; set; } = true;
        public float time { get { return m_PlayStart >= 0f ? Time.time - m_PlayStart : 0f; } set { } }
        public bool isPlaying { get { return m_PlayStart >= 0f && (loop || Time.time - m_PlayStart < duration); } }

        public void Play() { m_PlayStart = Time.time; }
        public void Stop() { m_PlayStart = -1f; }
    }
}
