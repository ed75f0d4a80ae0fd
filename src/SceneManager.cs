/// <summary>
/// Scene kinds (the ESceneType numbers) as the name labels compare them.
/// </summary>
public class SceneManager
{
    public enum SCENE_MODE
    {
        PVP = ESceneType.E_PVP,
    }
}
