// Stand-in for the EasyMotion2D plug-in's SpriteAnimationComponentUpdateType: the steps of an update that call handlers.
namespace EasyMotion2D
{
    public enum SpriteAnimationComponentUpdateType
    {
        Before,
        BeforeWithAnimationUpdated,
        PoseToAnimation,
        BEFORE_CALC,
        Move,
        MATERIAL0,
        PostUpdate,
    }
}
