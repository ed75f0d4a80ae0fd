/// <summary>
/// Actor kinds (the SceneActorType numbers) as the scene and the server messages name them.
/// </summary>
public enum EActorType
{
    E_Player = SceneActorType.Player,
    Boss = SceneActorType.Boss,
    E_Entity_FieldBoss = SceneActorType.Boss,
    E_Entity_Body_Tower = SceneActorType.PushedTower,
    E_Entity_Core_Tower = SceneActorType.PushedTowerBase,
}
