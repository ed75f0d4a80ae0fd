/// <summary>
/// Scene kinds (the ESceneType numbers) as the spawn placement compares them.
/// </summary>
public static class EnumSceneType
{
    public const int PVEIntelligence = ESceneType.E_PVPAsync;
}
