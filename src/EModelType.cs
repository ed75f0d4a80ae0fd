/// <summary>
/// Kind of scene object reported before it is set up.
/// </summary>
public enum EModelType
{
    EModelCross = 1,
}
