/// <summary>
/// Where a scene monster stands (the scene config's "location").
/// </summary>
public enum ELocationType
{
    Center = 0,
    Upper = 1,
    ScrollView = 2,
    SceneTou = 3,
}
