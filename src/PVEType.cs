/// <summary>
/// Scene play types as the lose screen compares them.
/// </summary>
public enum PVEType
{
    PVE_Stairs = EPlayType.E_SCENE_TIMELIVE + 1,
}
