/// <summary>
/// Scene kinds (the ESceneType numbers) as the player info and exit button name them.
/// </summary>
public class SceneInfo
{
    public enum SceneType
    {
        PVE_One = ESceneType.E_PVE_ONE,
        PVE_Group = ESceneType.E_PVE_MORE,
        PVP = ESceneType.E_PVP,
    }
}
