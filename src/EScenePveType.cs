/// <summary>
/// Scene kinds (the ESceneType numbers) as the win summary compares them.
/// </summary>
public enum EScenePveType
{
    E_SCENE_PVE_0 = ESceneType.E_PVE_ONE,
    E_SCENE_PVE_1 = ESceneType.E_PVE_MORE,
}
