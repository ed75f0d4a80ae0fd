/// <summary>
/// What a floating damage number shows; each kind from 1 on has its colours in DamageEffect.
/// </summary>
public enum DamageEffectType
{
    Undefined = 0,
    FireElement = 1,
    IceElement = 2,
    LightElement = 3,
    DarkElement = 4,
    MyBaoJi = 5,
    MyPoJia = 6,
    AddLife = 7,
    LoseMyLife = 8,
    LoseOthersLife = 9,
}
