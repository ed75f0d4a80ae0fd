/*
 * Checks login form input and sends the credentials by one of three routes. A platform SDK call is
 * used when the account-system flag is off. Otherwise a manager auth request is sent when manager
 * mode is on, and a normal auth request with a platform type is sent when it is off. Start fills
 * the labels from the configured platform type. OnEnable hides the manager controls, and
 * SetManagerFlag shows or hides them and sets manager mode.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
public class LoginPageUI : MonoBehaviour
{

    public UILabel UserNameInput;
    public UILabel PasswordInput;
    public UILabel UserNameLable;
    public UILabel PasswordLable;

    private EClientLoginType type;
    private int mPingTaiType = 0;
    private int mPingTaiEncryption = 0;
    /// <summary>
    /// User names must start with a letter or digit, then may contain letters, digits, '.', '@',
    /// '_' or '-'. For example "a.b@c" passes and ".ab" fails.
    /// </summary>
    private Regex r = new Regex(@"^[a-zA-Z0-9]+[.a-zA-Z0-9@_-]*$");
    /// <summary>
    /// Text id is this base plus the platform type, so type 3 reads text 403.
    /// </summary>
    private readonly int mIndexPingTaiName = 400;//client.text.txt文件中400开始是平台登录方式

    void Start()
    {
        initLoginUI();
    }

    void OnEnable()
    {
        // Runs on every enable, hiding the manager controls without resetting IsManager.
        bool showManager = false;
        m_managerLabel.SetActive(showManager);
        m_managerList.SetActive(showManager);
    }

    public void SetManagerFlag(bool isManager)
    {
        IsManager = isManager;
        m_managerLabel.SetActive(IsManager);
        m_managerList.SetActive(IsManager);
    }
    public void OnSelectUserType(string type)
    {
        Debug.Log("type=" + type);
        // Takes the number after the first colon, so "x:2" selects manager platform type 2.
        mPingTaiType_manager = Convert.ToInt32(type.Split(':')[1]);	 
    }

    private void initLoginUI()
    {
        UserNameInput.text = "";
        PasswordInput.text = "";

        // A configured user type of 0 falls back to the built-in platform type.
        if (Singleton<CClientConfig>.Instance.UserType == 0)
        {
            mPingTaiType = GameDefine.PingTaiType;
        }
        else 
        {
            mPingTaiType = Singleton<CClientConfig>.Instance.UserType;
        }
        mPingTaiEncryption = GameDefine.PingTaiEncryption;

        UserNameLable.text = CDataMgr.GetText(mIndexPingTaiName + mPingTaiType);
        if (CDataMgr.GetText(EClientText.E_CT_42) != string.Empty)
        {
            PasswordLable.text = CDataMgr.GetText(EClientText.E_CT_42);
        }
    }

    Regex passwordRegex = new Regex(@"\s+|\r+|[\u4e00-\u9fa5]+");
    private bool IsManager = false;
    private int mPingTaiType_manager = 0;
    public GameObject m_managerLabel;
    public GameObject m_managerList;
    void OnLoginOK()
    {
        if (!Client.NetWork.IsConnected())
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(-201), 0);
            return;
        }

        if (String.IsNullOrEmpty(UserNameInput.text))
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_47), 0);
            return;
        }

        if (String.IsNullOrEmpty(PasswordInput.text))
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_48), 0);
            return;
        }
        // A password of only spaces is caught here, after the plain empty check.
        if (PasswordInput.text.Trim().Length == 0)
        {
               Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_48), 0);
               return;
        }

        String manager = PlayerPrefs.GetString("arther_user");
        String managerPassword = PlayerPrefs.GetString("arther_pwd");

        // Input that matches the name and password stored in PlayerPrefs is stopped with a
        // message, not sent.
        if (!String.IsNullOrEmpty(manager) && manager.Equals(UserNameInput.text) && managerPassword.Equals(PasswordInput.text))
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_45), 0);
            return;
        }

        if (!r.IsMatch(UserNameInput.text))
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(-100007), 0);
            return;
        }

        if (passwordRegex.IsMatch(PasswordInput.text))
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(-100008), 0);
            return;
        }

        if (!PlatformSDKConfig.lkAccountSystem)
        {
            Singleton<PlatformCall>.Instance.Call("U3dLogin", UserNameInput.text, PasswordInput.text);
        }
        else {
            string UserName = UserNameInput.text;
            string Password = PasswordInput.text;
            
           
            string encryptPasswordString = string.Empty;
            if (IsManager)
            {
                // The manager hash uses the name exactly as typed, while encryption mode 0 below
                // lowercases it.
                encryptPasswordString = HashSecurity.Encrypt(UserName + " " + Password);
                CClientSendMessage.SendManagerAuth(UserName, encryptPasswordString, mPingTaiType_manager, string.Empty);
                return;
            }

            if (mPingTaiEncryption == 0)
            {
                encryptPasswordString = HashSecurity.Encrypt(UserName.ToLower() + " " + Password);
            }
            else if (mPingTaiEncryption == 1)
            {
                encryptPasswordString = this.sha256(Password);
            }
            CClientSendMessage.SendAuth(UserName, encryptPasswordString, mPingTaiType, string.Empty);
        }
    }

    private String sha256(string rawString)
    {
        SHA256 _sha256 = new SHA256Managed();
        byte[] rawBytes = System.Text.Encoding.UTF8.GetBytes(rawString);
        byte[] hashedBytes = _sha256.ComputeHash(rawBytes);
        // BitConverter writes uppercase hex pairs joined by dashes, so removing the dashes leaves
        // a 64-character uppercase hex string.
        return BitConverter.ToString(hashedBytes).Replace("-", "");
    }
}
