// Stand-in for the EasyMotion2D plug-in's SpriteRenderMode: the blending of a sprite.
namespace EasyMotion2D
{
    public enum SpriteRenderMode
    {
        Default,
        Accurate,
        AlphaBlend,
        Additive,
        LinearDodge,
    }
}
