/// <summary>
/// Actor kinds (the SceneActorType numbers) as the scene and the monster AI compare them.
/// </summary>
public static class ActorTypes
{
    public const int ActorType_Role = SceneActorType.Player;
    public const int Human = SceneActorType.Player;
    public const int ActorType_Boss = SceneActorType.Boss;
}
