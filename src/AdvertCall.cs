/// <summary>
/// Plain stand-in for the bridge to the advertising and attribution SDKs: this build has none, so a
/// call is dropped and reports that nothing handled it.
/// </summary>
public class AdvertCall
{
    public bool Call(string func, params object[] Params)
    {
        return false;
    }
}
