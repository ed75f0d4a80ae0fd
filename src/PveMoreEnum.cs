/// <summary>
/// Co-op kinds as the bullets compare them.
/// </summary>
public enum PveMoreEnum
{
    Escort = 13,
}
