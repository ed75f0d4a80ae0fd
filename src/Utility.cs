/// <summary>
/// Actor, scene and single-player battle kinds, as the numbers of SceneActorType, ESceneType and
/// EPveOneType.
/// </summary>
public static class Utility
{
    public static class ActorType
    {
        public const int Nml = SceneActorType.Player;
        public const int Dummy = SceneActorType.Mercenary;
    }

    public static class SceneType
    {
        public const int Dungeon = ESceneType.E_PVE_ONE;
    }

    public static class PveOneType
    {
        public const int Battle = EPveOneType.E_PVE_ONE_NORMAL;
    }
}
