using System;

/// <summary>
/// The game server chosen from the server list, as LoginUIController sets it before connecting.
/// </summary>
public static class CIpConfig
{
    public static string Ip = string.Empty;
    public static UInt16 Port = 0;
}
