/// <summary>
/// Single-player kinds (the EPveOneType numbers) as the bullets compare them.
/// </summary>
public enum Pve1Type
{
    Boss = EPveOneType.E_PVE_ONE_ACTIVITY_BOSS,
}
