/*
 * Sets up a panel of GM, discussion and feedback buttons from platform config and localized text,
 * and can open a web page inside the game. Start shows only the entry in mMetuxGameObjects whose
 * object name matches the configured GM info string, sets up the discuss button, wires the three
 * buttons and hides feedback when it has no localized label. OpenDisCuss prefers a localized URL
 * shown in a web view and otherwise falls back to a configured platform action. The web view it
 * opens is kept in mWebView so that Update can close it on the Android back key.
 */
using UnityEngine;

public class GmInfoController : MonoBehaviour
{
    public GameObject BtnGm;
    public GameObject BtnDisCuss;
    public GameObject BtnFeedback;
    public UILabel DiscussLabel;
    public GameObject[] mMetuxGameObjects;
    WebViewObject mWebView;

    void Start()
    {
        string configInfo = PlatformSDKConfig.SharedInstance().GetStringConfig(PlatformSDKConfig.ShowGMInfoName, string.Empty);
        // With an empty config string every entry is hidden; otherwise only entries whose name
        // equals it are shown. For example, with config "A" and entries named "A" and "B", only
        // "A" is active.
        if (mMetuxGameObjects != null && mMetuxGameObjects.Length > 0)
        {
            for (int i = 0, max = mMetuxGameObjects.Length; i < max; ++i)
            {
                if (string.IsNullOrEmpty(configInfo))
                {
                    mMetuxGameObjects[i].SetActive(false);
                }
                else if (configInfo.Equals(mMetuxGameObjects[i].gameObject.name))
                {
                    mMetuxGameObjects[i].SetActive(true);
                }
                else
                {
                    mMetuxGameObjects[i].SetActive(false);
                }
            }
        }

        SetDiscussStatuse(GameDefine.PingTaiType);

        Button.SetDelegateToButton(BtnGm, JumpTo);
        Button.SetDelegateToButton(BtnDisCuss, OpenDisCuss);
        Button.SetDelegateToButton(BtnFeedback, OpenFeedBack);

        // The key is built from the platform type, so platform 3 reads "FeedBack_3"; empty text
        // means this platform has no feedback button.
        string feedBackText = Singleton<InnerLocalization>.Instance.GetLocalizationText("FeedBack_" + GameDefine.PingTaiType, "");
        if(!string.IsNullOrEmpty(feedBackText))
        {
            // Takes the first UILabel under the button, inactive ones included, and indexes it
            // directly, so the button must contain at least one label.
            UILabel label = this.BtnFeedback.GetComponentsInChildren<UILabel>(true)[0];
            label.text = feedBackText;
        }
        else
        {
            BtnFeedback.SetActive(false);
        }
    }

    private void OpenDisCuss()
    {
        // A localized address for this platform takes priority; the configured action is used only
        // when no address exists.
        string Url = Singleton<InnerLocalization>.Instance.GetLocalizationText("Discuss_Addr_" + GameDefine.PingTaiType, "");
        if (string.IsNullOrEmpty(Url))
        {
            var action = PlatformSDKConfig.SharedInstance().GetStringConfig(PlatformSDKConfig.DiscussBtnAction, string.Empty);
            // The default is null rather than empty so that a missing parameter picks the
            // one-argument Call, while an empty one still goes through the two-argument form.
            var parame = PlatformSDKConfig.SharedInstance().GetStringConfig(PlatformSDKConfig.DiscussBtnActionParam, null);
            Debug.Log("GmInfoController::OpenDisCuss->action = " + action + " parame = " + (parame == null ? "null" : parame));
            if (string.IsNullOrEmpty(action))
            {
                return;
            }
            if (parame == null)
            {
                Singleton<PlatformCall>.Instance.Call(action);
            }
            else
            {
                Singleton<PlatformCall>.Instance.Call(action, parame);
            }
        }
        else
        {
            // Kept in the field so that Update can destroy it when back is pressed.
            mWebView = GmInfoController.CreateWebViewAndJumpToURL(this.gameObject, Url);
        }
    }

	private void onLeavePlatform(string msg)
	{
        Singleton<Client>.Instance.QuitGame();	
	}

    private void OpenFeedBack()
    {
        var action = PlatformSDKConfig.SharedInstance().GetStringConfig(PlatformSDKConfig.FeedbackBtnAction, string.Empty);
        if (!string.IsNullOrEmpty(action))
        {
            // The parameter is read only after a non-empty action is found; with no action the
            // click does nothing.
            var parame = PlatformSDKConfig.SharedInstance().GetStringConfig(PlatformSDKConfig.FeedbackBtnActionParam, null);
            Debug.Log("GmInfoController::OpenFeedBack->action = " + action + " parame = " + (parame == null ? "null" : parame));
            if (parame == null)
            {
                Singleton<PlatformCall>.Instance.Call(action);
            }
            else
            {
                Singleton<PlatformCall>.Instance.Call(action, parame);
            }
        }
        
    }

    void SetDiscussStatuse(int PingTaiType)
    {
        string message = Singleton<InnerLocalization>.Instance.GetLocalizationText("Discuss_" + PingTaiType.ToString(), "");
        // Without localized text the button is hidden and DiscussLabel keeps its current text.
        if (string.IsNullOrEmpty(message))
        {
            Helper.SetGameObjVisibleIfNot(BtnDisCuss, false);
            return;
        }
        // The component is used without a null check, so DiscussLabel must carry
        // LocalizationLabelText. It is turned off before the label text is replaced.
        LocalizationLabelText comp = DiscussLabel.gameObject.GetComponent<LocalizationLabelText>();
        comp.enabled = false;
        DiscussLabel.text = message;

        UILabel label = BtnDisCuss.GetComponentInChildren<UILabel>();
        if (label != null)
        {
            label.text = message;
        }

        Helper.SetGameObjVisibleIfNot(BtnDisCuss, true);
    }

    private void JumpTo()
    {
        Client.DoUINodeShow("GMrelationUI", true);
    }

	void EmailService()
	{
        Singleton<PlatformCall>.Instance.Call("U3dEmailService");
	}

    /// <summary>
    /// Reuses a WebViewObject already on the object; only a newly added one is initialized, pointed
    /// at URL and made visible, so with an existing component the URL is not loaded again.
    /// </summary>
    public static WebViewObject CreateWebViewAndJumpToURL(GameObject go, string URL)
    {
        WebViewObject webView = go.GetComponent<WebViewObject>();
        if (webView == null)
        {
            webView = go.AddComponent<WebViewObject>();
            // A message from the page destroys the view. The caller's field still refers to it,
            // but Unity's equality then treats that destroyed component as null.
            webView.Init(
                msg =>
                {
                    Debug.Log(string.Format("CallFromJS[{0}]", msg));
                    Destroy(webView);
                    webView = null;
                });
            // On iPhone only, a page-load script defines window.Unity.call, which sends a message
            // by briefly inserting an iframe whose source is a unity: URL.
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                webView.EvaluateJS(
                    "window.addEventListener('load', function() {" +
                    "\twindow.Unity = {" +
                    "\t\tcall:function(msg) {" +
                    "\t\t\tvar iframe = document.createElement('IFRAME');" +
                    "\t\t\tiframe.setAttribute('src', 'unity:' + msg);" +
                    "\t\t\tdocument.documentElement.appendChild(iframe);" +
                    "\t\t\tiframe.parentNode.removeChild(iframe);" +
                    "\t\t\tiframe = null;" +
                    "\t\t}" +
                    "\t}}, false);");
            }
            webView.LoadURL(URL);
            webView.SetVisibility(true);
        }
        return webView;
    }

    void Update()
    {
        // Escape is how Unity reports the Android back button, and here it only closes an open web
        // view.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (mWebView != null && Input.GetKeyDown(KeyCode.Escape))
            {
                Destroy(mWebView);
                mWebView = null;
            }
        }
    }
}
