/// <summary>
/// Results of a request, passed on as the colour of the centre tip.
/// </summary>
public enum EnumNetError
{
    RequestSucc = 1,
}
