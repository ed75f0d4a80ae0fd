/// <summary>
/// Scene kinds (the ESceneType numbers of Client.CurrentScene.Type and SceneControl.SceneType) under the names the battle code uses.
/// </summary>
public static class SceneType
{
    public const int Free = ESceneType.E_PVE_ONE;
    public const int SceneTypePVE = ESceneType.E_PVE_ONE;
    public const int PVE = ESceneType.E_PVE_MORE;
    public const int SCENE_PVE = ESceneType.E_PVE_MORE;
    public const int Career = ESceneType.E_PVE_MORE;
    public const int ST_PVEMORE = ESceneType.E_PVE_MORE;
    public const int SceneTypePVEMore = ESceneType.E_PVE_MORE;
    public const int PVP = ESceneType.E_PVP;
    public const int ST_PVP = ESceneType.E_PVP;
    public const int SceneTypePVP = ESceneType.E_PVP;
    public const int ST_PVPASYNC = ESceneType.E_PVPAsync;
    public const int SceneTypePVP3v3 = ESceneType.E_PVPAsync;
    public const int FieldBossScene = EPveMoreType.E_PVE_MORE_FIELD_BOSS;
}
