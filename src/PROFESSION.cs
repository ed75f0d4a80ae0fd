/// <summary>
/// The professions (the EPlayerProfession numbers) as the common attack compares them.
/// </summary>
public enum PROFESSION
{
    ASSASSIN = EPlayerProfession.E_ROBBER,
}
