/// <summary>
/// Chat pages by channel number; 4 is GM chat.
/// </summary>
public enum EChannel
{
    E_CT_GM = 4,
}
