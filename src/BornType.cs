/// <summary>
/// How a scene object comes in when it is made.
/// </summary>
public enum BornType
{
    None = 0,
}
