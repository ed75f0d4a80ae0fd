/// <summary>
/// Actor kinds (ModelPlayer.Type, the SceneActorType numbers) as the result checks name them.
/// </summary>
public enum ActorType
{
    Player = SceneActorType.Player,
    CHARACTER_WALKING = SceneActorType.Player,
    Actor_Monster_Boss = SceneActorType.Boss,
    Pet = SceneActorType.Mercenary,
    CHARACTER_GUARDER = SceneActorType.Mercenary,
}
