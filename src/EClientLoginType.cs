/// <summary>
/// How the login page signs the account in.
/// </summary>
public enum EClientLoginType
{
}
