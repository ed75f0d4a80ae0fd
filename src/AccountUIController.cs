/*
 * Drives an account form that registers, binds or quick-logs a player, after local checks on the
 * typed account and password. Start sets the form's layout and the agreement flag isAgreeReg: with
 * no license shown it starts true, otherwise it stays false until SelectComfirm copies the
 * checkbox. OnDoAccount and OnBindAccount first run CheckInput, which shows one tip and stops at
 * the first failed rule. The handler for the client's BindSuccess event is attached while the
 * component is enabled.
 */
using UnityEngine;
using System.Text.RegularExpressions;

public class AccountUIController : MonoBehaviour
{
    public GameObject QuickLoginBtn;
    public GameObject OldLogin;

    public UILabel account;
    public UILabel pwd;
    public UILabel pwd_again;
    public GameObject CloseBtn;
    public GameObject m_DisclaimerNode;
    public UICheckbox m_AgreeReg;
    bool isAgreeReg;
    /// <summary>
    /// The account must start with a letter or digit, followed only by letters, digits, '.', '@',
    /// '_' or '-'; "user.a@b" passes and "_user" fails.
    /// </summary>
    Regex r = new Regex(@"^[a-zA-Z0-9]+[.a-zA-Z0-9@_-]*$");
    /// <summary>
    /// A match anywhere (whitespace, carriage return or a CJK ideograph) rejects the password, so
    /// "abc 123" is refused.
    /// </summary>
    Regex passwordRegex = new Regex(@"\s+|\r+|[\u4e00-\u9fa5]+");
    /// <summary>
    /// Applied only when the IsEmailToAccount config is on; it accepts an email-shaped account
    /// whose domain ends in 2 to 4 letters or 1 to 3 digits.
    /// </summary>
    Regex emailRegex = new Regex(@"^([\w-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$");

    public GameObject passNode1;
    public GameObject passNode2;
    void Start()
    {
        if (QuickLoginBtn != null && OldLogin != null)
        {
            if (PlatformSDKConfig.lkQuickLogin)
            {
                // After this swap, QuickLoginBtn sits at OldLogin's old position, and OldLogin
                // takes the quick button's x and z with its own y; e.g. quick (100,-50,0) and old
                // (0,20,0) become old (100,20,0) and quick (0,20,0).
                var newPos = QuickLoginBtn.transform.localPosition;
                var oldPos = OldLogin.transform.localPosition;
                newPos.y = oldPos.y;
                OldLogin.transform.localPosition = newPos;
                QuickLoginBtn.transform.localPosition = oldPos;
                QuickLoginBtn.SetActive(true);
                // Needs a BoxCollider on QuickLoginBtn; its center z is set to -35.
                var box = QuickLoginBtn.GetComponent<BoxCollider>();
                var center = box.center;
                center.z = -35;
                box.center = center;
            }
            else
            {
                QuickLoginBtn.SetActive(false);
            }

        }

        //读取配置，判断是否需要显示条款！
        bool _bShow = PlatformSDKConfig.SharedInstance().GetBoolConfig(PlatformSDKConfig.IsShowLicense, false);
        // A hidden license counts as already agreed.
        isAgreeReg = !_bShow;
        if (m_DisclaimerNode != null) {
            m_DisclaimerNode.SetActive (_bShow);
            if (_bShow) {
                // The password nodes are moved only when m_DisclaimerNode is assigned.
                passNode2.transform.localPosition = new Vector3 (0, 30, 0);
                passNode1.transform.localPosition = new Vector3 (0, 20, 0);
            } else {
                passNode1.transform.localPosition = Vector3.zero;
                passNode2.transform.localPosition = Vector3.zero;
            }
        }
    }

    void OnEnable()
    {
        Singleton<Client>.Instance.BindSuccess += OnBindSuccess;
    }

    void OnBindSuccess()
    {
        // DontRequireReceiver lets the close message go out without error even if nothing on
        // CloseBtn handles OnClick.
        Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_41));
        if (CloseBtn != null)
            CloseBtn.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
    }

    void OnDisable()
    {
        Singleton<Client>.Instance.BindSuccess -= OnBindSuccess;
    }

    void OnLoginOkay()
    {
    }

    /// <summary>
    /// Order matters: network, empty fields, then trimmed lengths must be 6 to 31, confirmation,
    /// then patterns; e.g. account "abc" stops at the minimum-length tip.
    /// </summary>
    bool CheckInput()
    {
        if (!Client.NetWork.IsConnected())
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(-201));
            return false;
        }
        if (account.text.Trim().Length == 0)
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_47));
            return false;
        }
        if (pwd.text.Trim().Length == 0)
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_48));
            return false;
        }
        if (account.text.Trim().Length < 6)
        {
            Client.DoTishiCentre(0, CDataMgr.GetText (-100019));
            return false;
        }
        if (account.text.Trim().Length > 31)
        {
            Client.DoTishiCentre(0, CDataMgr.GetText (-100021));
            return false;
        }
        if (pwd.text.Trim().Length < 6) 
        {
            Client.DoTishiCentre (0, CDataMgr.GetText (-100020));
            return false;
        }
        if (pwd.text.Trim().Length > 31) 
        {
            Client.DoTishiCentre (0, CDataMgr.GetText (-100022));
            return false;
        }
        // Compared untrimmed, so a trailing space in only one field counts as a mismatch.
        if (pwd.text != pwd_again.text)
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(51));
            return false;
        }

        if (!r.IsMatch(account.text))
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(-100007));
            return false;
        }

        if (passwordRegex.IsMatch(pwd.text))
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(-100008));
            return false;
        }

        if (PlatformSDKConfig.SharedInstance().GetBoolConfig(PlatformSDKConfig.IsEmailToAccount, false))
        {
            if (!emailRegex.IsMatch(account.text))
            {
                Client.DoTishiCentre(0, CDataMgr.GetText(-100018));
                return false;
            }
        }

        return true;
    }

    void OnDoAccount()
    {

        if (!CheckInput())
        {
            return;
        }

        // Agreement is checked after input, so input tips appear before the agreement box.
        if (!isAgreeReg)
        {
            MessageBox MBox = new MessageBox();
            MBox.ShowSingleBtn(CDataMgr.GetText(30171), transform.parent.gameObject);
            return;
        }

        // The platform path gets the raw credentials; otherwise the server receives
        // HashSecurity.Encrypt of lowercased account, a space and the password, e.g.
        // "User1"/"pass12" gives "user1 pass12".
        if (PlatformSDKConfig.lkRegisterUser)
        {
            Singleton<PlatformCall>.Instance.Call("U3dRegister", new object[] { account.text, pwd.text});
        }
        else
        {
            int iPingTai = GameDefine.PingTaiType;
            CClientSendMessage.SendCreateUser(account.text, HashSecurity.Encrypt(account.text.ToLower() + " " + pwd.text), iPingTai);
        }
    }

    void OnBindAccount()
    {
        if (!CheckInput())
        {
            return;
        }
        CClientSendMessage.SendBindPassport(account.text, pwd.text, string.Empty);
    }

    void OnQuickLogin()
    {
        // Quick login skips CheckInput and checks only agreement.
        if (!isAgreeReg)
        {
            MessageBox MBox = new MessageBox();
            MBox.ShowSingleBtn(CDataMgr.GetText(30171), transform.parent.gameObject);
            return;
        }
        CClientSendMessage.SendQuickLogin();
    }

    void SelectComfirm()
    {
        // The only place isAgreeReg changes after Start.
        isAgreeReg = m_AgreeReg.isChecked;
    }
}
