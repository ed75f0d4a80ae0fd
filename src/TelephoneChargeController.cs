// file:	Assets\Logic\ChargeActive\TelephoneChargeController.cs
// summary:	Implements the telephone charge controller class

using UnityEngine;

/// <summary>
/// Telephone charge controller.
/// </summary>
public class TelephoneChargeController : MonoBehaviour
{
    /// <summary>
    /// The model tex.
    /// </summary>
    public UITexture m_ModelTex;
    /// <summary>
    /// The hongbao tex.
    /// </summary>
    public UITexture m_HongbaoTex;
    /// <summary>
    /// The content lb.
    /// </summary>
    public UILabel m_ContentLbl;
    /// <summary>
    /// The phone number.
    /// </summary>
    public UIInput m_PhoneNum;

    /// <summary>
    /// The model tex string.
    /// </summary>
    private string modelTexStr = "FirstPay/moneygirl_1.png";
    /// <summary>
    /// The red flower texture path.
    /// </summary>
    private string hongbaoTex = "ChargeActive/redflower.png";
    /// <summary>
    /// The m default phone description.
    /// </summary>
    private string m_DefaultPhoneDesc = string.Empty;

    /// <summary>
    /// Starts this instance.
    /// </summary>
    private void Start()
    {
        m_ModelTex.material = Singleton<TextureMgr>.Instance.GetOtherMaterial(modelTexStr, m_ModelTex);
        m_HongbaoTex.material = BundleManager.SyncLoadTexStatic(hongbaoTex);
        m_HongbaoTex.MakePixelPerfect();

        m_DefaultPhoneDesc = CDataMgr.GetText(30207);

        Singleton<Client>.Instance.DownPkgGiftContent += ShowContent;
        Singleton<Client>.Instance.DownPkgUpInfoCallback += UploadCallback;
        CClientSendMessage.SendGetDownPKGContentRequest();
        // This runs after m_DefaultPhoneDesc is set. Moving it above that line would compare
        // against an empty string.
        Init();
    }

    /// <summary>
    /// Inits this instance.
    /// </summary>
    private void Init()
    {
        string phone = PlayerPrefs.GetString("downphone", string.Empty);
        // The placeholder rule is the same as in the recharge panel, but the number is kept under
        // its own key "downphone", apart from "chargephone".
        if (!string.IsNullOrEmpty(phone) && phone != m_DefaultPhoneDesc)
        {
            m_PhoneNum.text = phone;
        }
        else
        {
            m_PhoneNum.text = m_DefaultPhoneDesc;
        }
    }

    /// <summary>
    /// Raises the close event.
    /// </summary>
    void OnClose()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Raises the destroy event.
    /// </summary>
    void OnDestroy()
    {
        // The client singleton outlives this panel, so both handlers must be removed here.
        Singleton<Client>.Instance.DownPkgGiftContent -= ShowContent;
        Singleton<Client>.Instance.DownPkgUpInfoCallback -= UploadCallback;
    }

    /// <summary>
    /// Shows the content.
    /// </summary>
    /// <param name="content">Content.</param>
    private void ShowContent(string content)
    {
        m_ContentLbl.text = content;
    }

    /// <summary>
    /// Uploads the callback.
    /// </summary>
    private void UploadCallback()
    {
        // The number is stored only when the upload callback fires.
        PlayerPrefs.SetString("downphone", m_PhoneNum.text);
        Client.DoTishiCentreSimple(30215);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Commits the logic.
    /// </summary>
    private void CommitLogic()
    {
        string phoneNum = m_PhoneNum.text;

        // Only numeric input of at most 63 characters passes. Anything else shows a hint and sends
        // nothing.
        if (!Helper.isNumerais(phoneNum) || phoneNum.Length>=64)
        {
            Client.DoTishiCentreSimple(30210);
            return;
        }

        MessageBox messageBox = new MessageBox();
        // phoneNum is captured, so the number confirmed in the text is the one sent.
        string description = string.Format(CDataMgr.GetText(30219), phoneNum);
        messageBox.Show(
            description,
            transform.parent.gameObject, 
            () => { CClientSendMessage.SendPhoneNumRequest(phoneNum); }, 
            () => { },
            CDataMgr.GetText(4),
            CDataMgr.GetText(5)
            );
    }
}
