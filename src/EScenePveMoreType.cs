/// <summary>
/// Co-op kinds as the win summary compares them.
/// </summary>
public enum EScenePveMoreType
{
    E_SCENE_PVE_DEF = EPveMoreType.E_PVE_MORE_DEFAULT,
    ePryMore = 14,
}
