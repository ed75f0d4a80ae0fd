// file:	Assets\Logic\ChargeActive\ChargeActiveController.cs
// summary:	Implements the charge active controller class

using UnityEngine;

/// <summary>
/// Charge active controller.
/// </summary>
public class ChargeActiveController : MonoBehaviour
{
    /// <summary>
    /// The texture hongbao 1.
    /// </summary>
    public UITexture m_Hongbao1;
    /// <summary>
    /// The texture hongbao 2.
    /// </summary>
    public UITexture m_Hongbao2;
    /// <summary>
    /// The content lb.
    /// </summary>
    public UILabel m_ContentLbl;
    /// <summary>
    /// The time lb.
    /// </summary>
    public UILabel m_TimeLbl;
    /// <summary>
    /// The button text lb.
    /// </summary>
    public UILabel m_BtnTextLbl;
    /// <summary>
    /// The phone number.
    /// </summary>
    public UIInput m_PhoneNum;
    /// <summary>
    /// The weChat number.
    /// </summary>
    public UIInput m_WeixinNum;

    /// <summary>
    /// The red bag texture path.
    /// </summary>
    private string hongbaoPath1 = "ChargeActive/redbag.png";
    /// <summary>
    /// The red flower texture path.
    /// </summary>
    private string hongbaoPath2 = "ChargeActive/redflower.png";

    /// <summary>
    /// The m default wx description.
    /// </summary>
    private string m_DefaultWxDesc = string.Empty;
    /// <summary>
    /// The m default phone description.
    /// </summary>
    private string m_DefaultPhoneDesc = string.Empty;

    /// <summary>
    /// true to m crash.
    /// </summary>
    private bool m_CrashFlag = false;

    /// <summary>
    /// Starts this instance.
    /// </summary>
    private void Start()
    {
        m_Hongbao1.material = BundleManager.SyncLoadTexStatic(hongbaoPath1);
        m_Hongbao1.MakePixelPerfect();
        m_Hongbao2.material = BundleManager.SyncLoadTexStatic(hongbaoPath2);
        m_Hongbao2.MakePixelPerfect();
        m_DefaultPhoneDesc = CDataMgr.GetText(30207);
        // Init must run after m_DefaultPhoneDesc is loaded, because it compares the stored number
        // against that placeholder text.
        Init();

        Singleton<Client>.Instance.ChargeWxGiftContent += ShowContent;
        Singleton<Client>.Instance.ChargeWxUpInfoCallback += UploadCallback;
        // Both handlers are subscribed before the request is sent, so the reply reaches
        // ShowContent.
        CClientSendMessage.SendGetChargeWXGiftContentRequest();
    }

    /// <summary>
    /// Inits this instance.
    /// </summary>
    private void Init()
    {
        string phone = PlayerPrefs.GetString("chargephone", string.Empty);
        // A stored value equal to the placeholder counts as no number, so the field falls back to
        // the placeholder.
        if (!string.IsNullOrEmpty(phone) && phone != m_DefaultPhoneDesc)
        {
            m_PhoneNum.text = phone;
        }
        else
        {
            m_PhoneNum.text = m_DefaultPhoneDesc;
        }

        m_TimeLbl.text = string.Empty;
        m_ContentLbl.text = string.Empty;
        // The button stays hidden until the server's gift content arrives in ShowContent.
        Helper.SetGameObjVisible(m_BtnTextLbl.transform.parent.gameObject, false);
    }

    /// <summary>
    /// Raises the destroy event.
    /// </summary>
    void OnDestroy() 
    {
        // The client is a singleton that outlives this panel, so without this it would keep
        // calling into a destroyed component.
        Singleton<Client>.Instance.ChargeWxGiftContent -= ShowContent;
        Singleton<Client>.Instance.ChargeWxUpInfoCallback -= UploadCallback;
    }

    /// <summary>
    /// Shows the content.
    /// </summary>
    /// <param name="title">Title.</param>
    /// <param name="content">Content.</param>
    /// <param name="flag">If set to <c>true</c> flag.</param>
    private void ShowContent(string title, string content, bool flag)
    {
        Helper.SetGameObjVisible(m_BtnTextLbl.transform.parent.gameObject, true);

        // This flag picks the branch in CommitLogic: true asks for a phone number, false offers
        // the VIP page. The button text follows the same choice.
        m_CrashFlag = flag;
        m_TimeLbl.text = title;
        m_ContentLbl.text = content;
        m_BtnTextLbl.text = flag ? CDataMgr.GetText(30205) : CDataMgr.GetText(30211);
    }

    /// <summary>
    /// Uploads the callback.
    /// </summary>
    private void UploadCallback()
    {
        // Both numbers are saved only when the upload callback fires, so an upload that never
        // completes leaves the earlier values stored.
        PlayerPrefs.SetString("chargephone", m_PhoneNum.text);
        PlayerPrefs.SetString("weixinnum", m_WeixinNum.text);
        Client.DoTishiWithTimeDisplay(30213, 1f, 5f, 3f, 1);

        gameObject.SetActive(false);
    }

    /// <summary>
    /// Commits the logic.
    /// </summary>
    private void CommitLogic()
    {
        if (m_CrashFlag)
        {
            string phoneNum = m_PhoneNum.text;

            // Non-numeric input, the untouched placeholder and anything over 64 characters are
            // rejected. Each case shows a hint and sends nothing.
            if (!Helper.isNumerais(phoneNum) || phoneNum == m_DefaultPhoneDesc || phoneNum.Length > 64)
            {
                Client.DoTishiCentreSimple(30210);
                return;
            }

            MessageBox messageBox = new MessageBox();
            // The lambda captures phoneNum, so the number sent matches the one shown in the dialog
            // even if the field changes while the dialog is open.
            string desc = string.Format(CDataMgr.GetText(30216), phoneNum);
            messageBox.Show(
                desc,
                transform.parent.gameObject,
                () => { CClientSendMessage.SendChargeWXGiftRequest(phoneNum); },
                () => { },
                CDataMgr.GetText(30217),
                CDataMgr.GetText(5)
                );
        }
        else
        {
            MessageBox messageBox = new MessageBox();
            string desc = CDataMgr.GetText(30218);
            // Confirming opens the VIP page and hides this panel. Cancelling does nothing.
            messageBox.Show(
                desc,
                transform.parent.gameObject,
                () => { Client.DoOpenVipUI(); gameObject.SetActive(false); },
                () => { },
                CDataMgr.GetText(41710),
                CDataMgr.GetText(5)
                );
        }
    }

    /// <summary>
    /// Raises the close event.
    /// </summary>
    void OnClose()
    {
        gameObject.SetActive(false);
    }
}
