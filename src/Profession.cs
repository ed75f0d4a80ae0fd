/// <summary>
/// The professions (the EPlayerProfession numbers).
/// </summary>
public enum Profession
{
    Profession_shaojiang = EPlayerProfession.E_WARRIOR,
    Profession_lifeng = EPlayerProfession.E_ROBBER,
    Profession_mingjue = EPlayerProfession.E_RABBI,
    Profession_zhanling = EPlayerProfession.E_GUNNER,
}
