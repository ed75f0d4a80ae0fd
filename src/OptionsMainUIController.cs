/*
 * Runs the system options panel. When enabled, it shows or hides the account, bind, community,
 * guide, exit and Kakao controls according to platform SDK config flags. Every few seconds it
 * writes the client's ping, plus a quality word picked from config thresholds, into a label. Awake
 * subscribes to client market-button events and the SDK logout-error event, and OnDestroy removes
 * the same handlers and stops the repeating refresh. The guide button opens a web view, which
 * Update closes on the Android back key.
 */
using System;
using UnityEngine;
using EasyMotion2D;


//系统主选项界面逻辑
public class OptionsMainUIController : MonoBehaviour {
    public GameObject BtnAcount;
    public GameObject Btn91;
    public GameObject BtnGuide;
    public GameObject BtnExitGame;
    public GameObject KakaoOptionPanel;
    /// <summary>
    /// Set by JumpTo and cleared in Update, so it is non-null only while a guide web view is open.
    /// </summary>
    WebViewObject mWebView;
	public UILabel m_NetworkState;
    public GameObject BtnBind;

    void Awake()
    {
        // These handlers are removed again in OnDestroy, so the long-lived singleton doesn't keep
        // calling into a destroyed panel.
        Singleton<Client>.Instance.OpenMarketBtn += OpenServerAward;
        Singleton<Client>.Instance.HideMarketBtn += CloseServerAward;
        // The SDK controller may be absent, so the handler is only attached when it exists, and
        // the same check guards the detach.
        if (PlatformSDKController.mSelf != null)
        {
            PlatformSDKController.mSelf.Sdk2UnityLogoutError += OnSdk2UnityLogoutError;
        }
        // The first refresh runs after one second and then every three seconds until OnDestroy
        // cancels it.
        InvokeRepeating("UpdateNetworkState", 1, 3);
    }
    void OnDestroy()
    {
        Singleton<Client>.Instance.OpenMarketBtn -= OpenServerAward;
        Singleton<Client>.Instance.HideMarketBtn -= CloseServerAward;
        if (PlatformSDKController.mSelf != null)
        {
            PlatformSDKController.mSelf.Sdk2UnityLogoutError -= OnSdk2UnityLogoutError;
        }
        CancelInvoke("UpdateNetworkState");
    }
    void UpdateNetworkState()
    {
        // The final label reads as the quality word, three spaces, the ping caption, then the ping
        // value in a colour-tagged span.
        String netWorkStr = CDataMgr.GetText(320) +
                            string.Format("[fff8e7]{0}[-]", Singleton<Client>.Instance.netPing);
        this.m_NetworkState.text = GetNetWorkState(Singleton<Client>.Instance.netPing) + "   " + netWorkStr;
    }
    public string GetNetWorkState(int time)
    {
        // The thresholds are checked in order. If configs 191 and 192 held 100 and 300, a ping of
        // 150 fails the first test and passes the second, so it gets text 53; a ping of 300 or
        // more gets text 54.
        string result = CDataMgr.GetText(52);
        if(time < CDataMgr.GameConfig.GetData<int>(191, WDB_GameConfig.Param))
        {
            result = CDataMgr.GetText(52);
        }
        else if(time < CDataMgr.GameConfig.GetData<int>(192, WDB_GameConfig.Param))
        {
            result = CDataMgr.GetText(53);
        }
        else
        {
            result = CDataMgr.GetText(54);
        }
        return result;
    }
    void OpenServerAward(int index)
    {
        //system btn
        if(index == 5 && this.gameObject.active)
        {
            RefreshBtn();
        }
    }
    void CloseServerAward(int index)
    {
        // system btn
        if(index == 5 && this.gameObject.active)
        {
            RefreshBtn();
        }
    }
    void RefreshBtn()
    {
    }
    void OnEnable()
    {
        CClientSendMessage.SendEarlyActivityBtnDisplay();
		
        bool is_show_system_check_version_on_option = PlatformSDKConfig.SharedInstance().GetBoolConfig(PlatformSDKConfig.IsShowSystemBtnInOption, false);
        Helper.SetGameObjVisibleIfNot(BtnAcount, is_show_system_check_version_on_option);

		bool is_show_bind_btn = PlatformSDKConfig.SharedInstance ().GetBoolConfig (PlatformSDKConfig.IsShowBindButton, false);
		Helper.SetGameObjVisibleIfNot (BtnBind, is_show_bind_btn);
		
        bool IsShowCommunityBtnInOption = PlatformSDKConfig.SharedInstance().GetBoolConfig(PlatformSDKConfig.IsShowCommunityBtnInOption, false);
        Helper.SetGameObjVisibleIfNot(Btn91,IsShowCommunityBtnInOption);
        // The search includes inactive children, so the label is found even while the button is
        // hidden.
        UILabel btnLabel = Btn91.GetComponentsInChildren<UILabel>(true)[0];
        if (btnLabel != null)
        {
            // The localization component is switched off so it doesn't replace the text assigned
            // on the next lines.
            LocalizationLabelText localization = btnLabel.gameObject.GetComponent<LocalizationLabelText>();
            if (localization != null)
            {
                localization.enabled = false;
            }
            btnLabel.text = Singleton<InnerLocalization>.Instance.GetLocalizationText("StrLabelBtnLogin_6", string.Empty);
        }


		// The guide button is wired only when a URL is configured; otherwise it is hidden.
		if (!string.IsNullOrEmpty (GameDefine.GuideURL)) {
			Button.SetDelegateToButton(BtnGuide, new Button.OnClick(JumpTo));
		} else {
			Helper.SetGameObjVisibleIfNot(BtnGuide, false);
		}
        
        // Unlike the other flags, this one defaults to true, so the exit button shows unless the
        // config turns it off.
        bool is_show_exit_btn = PlatformSDKConfig.SharedInstance().GetBoolConfig(PlatformSDKConfig.IsShowExitBtnInOption, true);
        if(BtnExitGame != null)
        {
            Helper.SetGameObjVisibleIfNot(BtnExitGame,is_show_exit_btn);
        }


        if (KakaoOptionPanel != null)
        {
            bool isKakao = PlatformSDKConfig.SharedInstance().GetBoolConfig(PlatformSDKConfig.KakaoAccount, false);
            Helper.SetGameObjVisibleIfNot(KakaoOptionPanel, isKakao);
        }

        

    }
    void JumpTo()
    {        
        mWebView = GmInfoController.CreateWebViewAndJumpToURL (this.gameObject,GameDefine.GuideURL);
    }

    void GoLogin()
    {
        MessageBox info = new MessageBox();
        // The message text gets 2 as its format argument. Confirming quits the client and then
        // asks the native platform layer to quit.
        info.Show(string.Format(CDataMgr.GetText(EClientText.E_CT_319),2) ,this.gameObject,delegate() {
            Singleton<Client>.Instance.QuitGame();
            Singleton<PlatformCall>.Instance.Call("U3dQuitGame");
        }, null);
    }

    void OnSdk2UnityLogoutError(string message)
    {
        LKJson json = new LKJson();
        // The SDK sends a JSON string, and only its "message" field is shown.
        LKJsonObj jsonObj = json.DeSerializer(message);
        Client.DoShowText(0, jsonObj["message"].ToString(), 0);
    }

    void Update()
    {
        // for Android
        if(Application.platform == RuntimePlatform.Android)
        {
            // Unity reports the Android back button as Escape, so pressing back closes an open
            // guide web view.
            if(mWebView != null && Input.GetKeyDown(KeyCode.Escape))
            {
                GameObject.Destroy(mWebView);
                mWebView = null;
            }
        }
    }
}
