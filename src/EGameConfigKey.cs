/// <summary>
/// Row ids of the GameConfig table read by the scenes.
/// </summary>
public enum EGameConfigKey
{
    E_rongyuwudirushicaifenshu = 400,
    E_shengli = 401,
}
