// Stand-in for the EasyMotion2D plug-in's SpriteAnimationClip: bones, key frames and events over a length.
using UnityEngine;

namespace EasyMotion2D
{
    public class SpriteAnimationClip : ScriptableObject
    {
        public float length;
        public WrapMode wrapMode = WrapMode.Once;
        public SpriteAnimationComponent root = new SpriteAnimationComponent();
        public SpriteAnimationComponent[] subComponents = new SpriteAnimationComponent[0];
        public SpriteAnimationEvent[] events = new SpriteAnimationEvent[0];
        public SpriteAnimationParticleKeyFrame[] particleKeyFrames = new SpriteAnimationParticleKeyFrame[0];

        // A clip no file holds is blank: it lasts half a second, with one bone and no frames, the
        // chest ("xiong") the code places damage numbers at. One that stands for an attack (its
        // name says Attack) sends the hit the art's attack clips send (AttackHandler, the attack's
        // first emitter) at its middle.
        internal void Blank()
        {
            if (length > 0f || events.Length > 0 || root.keyFrames.Length > 0 || subComponents.Length > 0)
            {
                return;
            }
            root.name = "xiong";
            length = 0.5f;
            if (name != null && name.Contains("Attack"))
            {
                events = new SpriteAnimationEvent[] { new SpriteAnimationEvent { time = 0.25f, functionName = "AttackHandler" } };
            }
        }

        public static SpriteAnimationClip Duplicate(SpriteAnimationClip clip)
        {
            return Duplicate(clip, false);
        }

        // A copy whose key frames can be changed without touching the original; with
        // includeRefClips the clips the key frames refer to are copied too.
        public static SpriteAnimationClip Duplicate(SpriteAnimationClip clip, bool includeRefClips)
        {
            SpriteAnimationClip copy = ScriptableObject.CreateInstance<SpriteAnimationClip>();
            copy.name = clip.name;
            copy.length = clip.length;
            copy.wrapMode = clip.wrapMode;
            copy.root = clip.root.Copy();
            copy.subComponents = new SpriteAnimationComponent[clip.subComponents.Length];
            for (int i = 0; i < clip.subComponents.Length; i++)
            {
                copy.subComponents[i] = clip.subComponents[i].Copy();
            }
            if (includeRefClips)
            {
                SpriteAnimationClipUtility.EnumComponent(copy, com =>
                {
                    foreach (SpriteAnimationKeyFrame kf in com.keyFrames)
                    {
                        if (kf.refClip != null)
                        {
                            kf.refClip = Duplicate(kf.refClip, true);
                        }
                    }
                    return true;
                }, false);
            }
            copy.events = (SpriteAnimationEvent[])clip.events.Clone();
            copy.particleKeyFrames = (SpriteAnimationParticleKeyFrame[])clip.particleKeyFrames.Clone();
            return copy;
        }
    }
}
