/// <summary>
/// The remote log system named by the server list: on while the list gives its url, tagged with
/// the server's sub version.
/// </summary>
public static class LogSystem
{
    private static string m_LogUrl = string.Empty;
    private static int m_Sub = 0;

    public static void AddLogSystem()
    {
        m_LogUrl = Singleton<Client>.Instance.ServerlistResult.LogSystemUrl;
    }

    public static void ReInit(int sub)
    {
        m_Sub = sub;
    }
}
