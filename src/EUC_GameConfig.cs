/// <summary>
/// Row ids of the GameConfig table read by the soul scene.
/// </summary>
public enum EUC_GameConfig
{
    SoulTotleTime = 402,
}
