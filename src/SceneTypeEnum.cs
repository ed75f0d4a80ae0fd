/// <summary>
/// Scene kinds (the ESceneType numbers) as the bullets compare them.
/// </summary>
public enum SceneTypeEnum
{
    EST_PVE = ESceneType.E_PVE_MORE,
    EST_PVP = ESceneType.E_PVP,
}
