/// <summary>
/// Where the platform account login stands.
/// </summary>
public enum EClientLoginState
{
    LOGIN_NONE = 0,
    E_WAIT_LOGIN = 1,
    E_LOGINED = 2,
    E_LOGOUT = 3,
    E_UNREGISTER = 4,
}
