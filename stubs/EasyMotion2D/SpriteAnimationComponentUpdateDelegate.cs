// Stand-in for the EasyMotion2D plug-in's update handler type.
namespace EasyMotion2D
{
    public delegate void SpriteAnimationComponentUpdateDelegate(SpriteAnimation animation);
}
