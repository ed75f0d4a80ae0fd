using UnityEngine;

/// <summary>
/// The account this device logs in with. Init reads what CreatePassport stored in PlayerPrefs
/// ("arther_user", "arther_pwd", "arther_userId", "arther_bind"); the GM flags and the last role
/// live only as long as the program runs.
/// </summary>
public class CClientConfig : Singleton<CClientConfig>
{
    public string UserName = string.Empty;
    public string PassWord = string.Empty;
    public int UserType = 0;
    public long UserId = 0;
    public int UserBind = 0;
    public bool UserGM = false;
    public bool GMTalk = false;
    public long LastRoleID = 0;

    public long Uid
    {
        get { return UserId; }
    }

    public void Init()
    {
        UserName = PlayerPrefs.GetString("arther_user", string.Empty);
        PassWord = PlayerPrefs.GetString("arther_pwd", string.Empty);
        long.TryParse(PlayerPrefs.GetString("arther_userId", string.Empty), out UserId);
        UserBind = PlayerPrefs.GetInt("arther_bind", 0);
        if (UserType == 0)
        {
            UserType = GameDefine.PingTaiType;
        }
    }
}
