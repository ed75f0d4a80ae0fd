using UnityEngine;

/// <summary>
/// The device's own account. Create asks the server for one when none is stored; the server's
/// passport is stored in PlayerPrefs and CClientConfig by OnCreateResp.
/// </summary>
public class CreatePassport : Singleton<CreatePassport>
{
    /// <summary>
    /// Returns false when a user name and password are stored (the caller logs in with them);
    /// otherwise asks the server for a device passport and returns true.
    /// </summary>
    public bool Create()
    {
        CClientConfig config = Singleton<CClientConfig>.Instance;
        if (!string.IsNullOrEmpty(config.UserName) && !string.IsNullOrEmpty(config.PassWord))
        {
            return false;
        }
        CClientSendMessage.SendCreatePassport();
        return true;
    }

    public void OnCreateResp(string userName, string password, int userType, long userId, int bind)
    {
        CClientConfig config = Singleton<CClientConfig>.Instance;
        config.UserName = userName;
        config.PassWord = password;
        config.UserType = userType;
        config.UserId = userId;
        config.UserBind = bind;

        PlayerPrefs.SetString("arther_user", userName);
        PlayerPrefs.SetString("arther_pwd", password);
        PlayerPrefs.SetString("arther_userId", userId.ToString());
        PlayerPrefs.SetInt("arther_bind", bind);
        PlayerPrefs.Save();
    }

    public void OnCreateResp(string userName, string password, int userType, long userId, int bind, int isGM)
    {
        OnCreateResp(userName, password, userType, userId, bind);
        Singleton<CClientConfig>.Instance.UserGM = (isGM == 1);
    }

    public void ChangePassword(string password)
    {
        Singleton<CClientConfig>.Instance.PassWord = password;
        PlayerPrefs.SetString("arther_pwd", password);
        PlayerPrefs.Save();
    }
}
