/// <summary>
/// Battle kinds (the EPvpType numbers) as the encourage screen compares them.
/// </summary>
public enum EPvPType
{
    Competition = EPvpType.E_PVP_STRIDE,
}
