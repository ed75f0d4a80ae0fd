/// <summary>
/// Boss scene kinds (the ActivityBossSceneType numbers of Client.CurrentScene.EBossSceneType).
/// </summary>
public enum EBossSceneType
{
    GangBoss = ActivityBossSceneType.E_BOSS_SCENE_TYPE_GANG,
    E_Multi = ActivityBossSceneType.E_BOSS_SCENE_TYPE_WORLD,
}
