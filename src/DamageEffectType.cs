/// <summary>
/// What a floating damage number shows; each kind from 1 on has its colours in DamageEffect.
/// </summary>
public enum DamageEffectType
{
    Undefined = 0,
    FireElement = ElementType.Fire,
    IceElement = ElementType.Ice,
    LightElement = ElementType.Light,
    DarkElement = ElementType.Dark,
    MyBaoJi = 5,
    MyPoJia = 6,
    AddLife = 7,
    LoseMyLife = 8,
    LoseOthersLife = 9,
}
