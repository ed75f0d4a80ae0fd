/// <summary>
/// Equipment wash modes sent to the server.
/// </summary>
public static class WashMode
{
    public const int NORMAL_MODE = 0;
    public const int ADVANCE_MODE = 1;
}
