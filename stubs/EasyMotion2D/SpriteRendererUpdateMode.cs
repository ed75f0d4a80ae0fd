// Stand-in for the EasyMotion2D plug-in's SpriteRendererUpdateMode: when a renderer applies its changes.
namespace EasyMotion2D
{
    public enum SpriteRendererUpdateMode
    {
        Auto,
        OnUpdate,
        Manually,
        Constant,
    }
}
