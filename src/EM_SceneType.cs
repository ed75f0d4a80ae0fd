/// <summary>
/// Scene kinds (the ESceneType numbers) as the hit handling names them.
/// </summary>
public enum EM_SceneType
{
    PVE1V1 = ESceneType.E_PVE_ONE,
    PVE1V1_Offline = ESceneType.E_PVE_MORE,
    PVP7V7 = ESceneType.E_PVP,
    Sports = ESceneType.E_PVPAsync,
}
