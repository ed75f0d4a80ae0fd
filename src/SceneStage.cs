/// <summary>
/// Scene kinds (the ESceneType numbers) as the player AI compares them.
/// </summary>
public static class SceneStage
{
    public const int Cave = ESceneType.E_PVE_MORE;
}
