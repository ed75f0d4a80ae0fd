/// <summary>
/// The two routes a convoy can start on.
/// </summary>
public enum ConvoyBirthType
{
    CB_Way_One = 1,
    CB_Way_Two = 2,
}
