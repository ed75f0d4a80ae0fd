/*
 * Shows the current role name, the last server name and the bound account name on an account
 * panel, and runs the account binding flow. Start subscribes BindFinish to the client's
 * BindSuccess event and OnDestroy removes it, so the handler is attached for as long as the
 * component exists. The bound state is read again from the PlayerPrefs key "arther_bind" each time
 * it matters, instead of relying on mBind. OnSafeAccount opens a web view for the safe-account
 * URL. That view is closed either by a message from its page or by the Escape key on Android,
 * handled in Update.
 */
using UnityEngine;


public class AcountManagerController : MonoBehaviour
{
    public UILabel lblName;
    public UILabel lblServerNumber;
	public UIButtonOutScript btn;
    public UILabel lblBind;
    public UILabel lblBendName;
    bool mBind = false;
    public GameObject m_BindBtn;
    string mText;
    WebViewObject mWebView;
    void Start()
    {
        Singleton<Client>.Instance.BindSuccess += BindFinish;
        // Captures the label's initial text so SetBindBtn can put it back on every refresh.
        mText = lblBind.text;
        lblName.text = Client.ClientRole.name;
        lblServerNumber.text = PlayerPrefsEx.GetString("lastServerName");
        mBind = (PlayerPrefs.GetInt("arther_bind") == 1);
        SetBindBtn();
        SetBindBtnState();   
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.BindSuccess -= BindFinish;
    }


    void SetBindBtn()
    {
        lblBind.text = mText;
        lblBendName.text = PlayerPrefs.GetString("arther_user");
    }


    void SetBindBtnState()
    {
        // A stored value of 1 means bound. Any other value, including the 0 that PlayerPrefs
        // returns for a missing key, keeps the bind button visible.
        mBind = (PlayerPrefs.GetInt("arther_bind") == 1);
        if (mBind)
            GameObjectOperator.SetGameObjectUnActive(m_BindBtn);
        else
            GameObjectOperator.SetGameObjectActive(m_BindBtn);
    }

    void ShowBindUI()
    {
        mBind = (PlayerPrefs.GetInt("arther_bind") == 1);
        // An unbound account opens AccountUI when quick login is configured. Otherwise, and also
        // for a bound account, the same text 9037 tip is shown.
        if (!mBind)
        {
            if (PlatformSDKConfig.lkQuickLogin)
            {
                Client.DoUINodeShow("AccountUI", true);
            }
            else
            {
                Client.DoTishiCentre(0, CDataMgr.GetText(9037));
            }            
        }
        else
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(9037));
            SetBindBtn();
        }
    }
    void BindFinish()
    {
        // Closes the account dialog first, then re-reads the bind flag, so the bind button hides
        // once the stored flag reads 1.
        Client.DoUINodeShow("AccountUI", false);
        Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_3051));
        mBind = (PlayerPrefs.GetInt("arther_bind") == 1);
        SetBindBtn();
        SetBindBtnState();
    }

    void ShowPwdUI()
    {
        Client.DoUINodeShow("PasswordUI", true);
    }
    void ModifyPwdFinish()
    {
        Client.DoUINodeShow("PasswordUI", false);
        Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_3056));
    }

   
    void Update()
    {
        if (Application.platform == RuntimePlatform.Android && mWebView != null)
        {
            // On Android, Escape destroys the open web view. The null check keeps this from
            // running when no page is shown.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Object.Destroy(mWebView);
                mWebView = null;
                return;
            }
        }
    }
    #region 安全方式
    void OnSafeAccount()
    {
        string url = System.Uri.EscapeUriString(GameDefine.m_SafeAccountURL);//  首先转成utf-8的编码
        // Reuses an attached WebViewObject if one exists. In that case nothing is loaded, so a
        // second call while a page is open does nothing.
        mWebView = gameObject.GetComponent<WebViewObject>();
        if (mWebView == null)
        {
            mWebView = gameObject.AddComponent<WebViewObject>();
            // Any message sent from the page's JavaScript logs it and closes the view.
            mWebView.Init(
                (msg) =>
                {
                    Debug.Log(string.Format("CallFromJS[{0}]", msg));
                    Object.Destroy(mWebView);
                    mWebView = null;
                }
                );
            // On iOS the page gets a window.Unity.call helper, which briefly inserts an iframe
            // whose source is a unity: URL carrying the message.
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                mWebView.EvaluateJS("window.addEventListener('load', function() {"
                                    + "	window.Unity = {"
                                    + "		call:function(msg) {"
                                    + "			var iframe = document.createElement('IFRAME');"
                                    + "			iframe.setAttribute('src', 'unity:' + msg);"
                                    + "			document.documentElement.appendChild(iframe);"
                                    + "			iframe.parentNode.removeChild(iframe);"
                                    + "			iframe = null;"
                                    + "		}"
                                    + "	}}, false);");
            }
            
            mWebView.LoadURL(url);
            mWebView.SetVisibility(true);
        }
    }
    #endregion

}
