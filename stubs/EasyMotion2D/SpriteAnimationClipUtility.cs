// Stand-in for the EasyMotion2D plug-in's SpriteAnimationClipUtility: walks a clip's components.
using System;
using System.Collections.Generic;

namespace EasyMotion2D
{
    public static class SpriteAnimationClipUtility
    {
        // Visits the root, then the sub components, then (when asked) the clips their key frames
        // refer to; stops when the callback returns false.
        public static void EnumComponent(SpriteAnimationClip clip, Func<SpriteAnimationComponent, bool> callback, bool includeRefClips = true)
        {
            EnumComponent(clip, callback, includeRefClips, new HashSet<SpriteAnimationClip>());
        }

        private static bool EnumComponent(SpriteAnimationClip clip, Func<SpriteAnimationComponent, bool> callback, bool includeRefClips, HashSet<SpriteAnimationClip> visited)
        {
            if (clip == null || !visited.Add(clip))
            {
                return true;
            }
            List<SpriteAnimationComponent> coms = new List<SpriteAnimationComponent>();
            coms.Add(clip.root);
            coms.AddRange(clip.subComponents);
            foreach (SpriteAnimationComponent com in coms)
            {
                if (com != null && !callback(com))
                {
                    return false;
                }
            }
            if (includeRefClips)
            {
                foreach (SpriteAnimationComponent com in coms)
                {
                    if (com == null)
                    {
                        continue;
                    }
                    foreach (SpriteAnimationKeyFrame kf in com.keyFrames)
                    {
                        if (kf.refClip != null && !EnumComponent(kf.refClip, callback, true, visited))
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }
    }
}
