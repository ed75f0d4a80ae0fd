// Stand-in for the EasyMotion2D plug-in's SpriteAnimationUtility.
namespace EasyMotion2D
{
    public static class SpriteAnimationUtility
    {
        public static SpriteAnimationClip[] GetAnimationClips(SpriteAnimation animation)
        {
            return animation.GetClips();
        }
    }
}
