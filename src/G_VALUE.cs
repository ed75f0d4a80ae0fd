/// <summary>
/// The base of ten-thousandths rates.
/// </summary>
public enum G_VALUE
{
    VALUE10000 = 10000,
}
