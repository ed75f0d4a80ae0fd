/*
 * Represents one goddess card in the pray list. SetData shows the goddess name, colours, icon and
 * position from the goddess table together with a price. A click asks for confirmation before a
 * pray request is sent. The client's pray-success event turns on the effect object of the card
 * with the matching goddess id, and that effect is hidden again each time the card is enabled.
 */
using UnityEngine;

public class GoddessCellController : MonoBehaviour
{
    public UILabel m_moneyLabel;            // 银两
    public UIColorLabel m_nameLabel;        // name
    public UITexture m_logo;
    private int m_goddessID;
    private int m_money;
    public GameObject m_effect;

    private void Awake()
    {
        // Stays subscribed for the object's lifetime and is removed in OnDestroy.
        Singleton<Client>.Instance.GoddessPraySuccess += PrayEffect;
    }
    private void OnDestroy()
    {
        Singleton<Client>.Instance.GoddessPraySuccess -= PrayEffect;
    }

    private void OnEnable()
    {
        m_effect.SetActive(false);
    }

    public void SetData(int gid, int money)
    {
        m_goddessID = gid;
        m_money = money;
        m_nameLabel.text = CDataMgr.Goddess.GetData<string>(m_goddessID, WDB_Goddess.Name);
        string strMidColor = CDataMgr.Goddess.GetData<string>(m_goddessID, WDB_Goddess.Colour_1);
        string strBottomColor = CDataMgr.Goddess.GetData<string>(m_goddessID, WDB_Goddess.Colour_0);
        m_nameLabel.MiddleColor = ColorOperation.GetColorFromStr(strMidColor, 1f);
        // Top and bottom share the Colour_0 value, while the middle uses Colour_1.
        m_nameLabel.TopColor = ColorOperation.GetColorFromStr(strBottomColor, 1f);
        m_nameLabel.BottomColor = ColorOperation.GetColorFromStr(strBottomColor, 1f);

        string strIconPath = CDataMgr.Goddess.GetData<string>(m_goddessID, WDB_Goddess.Icon); 
        m_logo.material = Singleton<TextureMgr>.Instance.GetMaterialPath(strIconPath, m_logo, TextureMgr.TextureResizeType.ResizeBasedOnOrigin);

        m_moneyLabel.text = money.ToString();

        // The icon's local position comes from the table for each goddess; MakePixelPerfect then
        // sizes it to its texture.
        int posX = CDataMgr.Goddess.GetData<int>(m_goddessID, WDB_Goddess.PosX);
        int posY = CDataMgr.Goddess.GetData<int>(m_goddessID, WDB_Goddess.PosY);

        m_logo.transform.localPosition = new Vector3(posX, posY, 0);
        m_logo.MakePixelPerfect();
    }


    private void OnClick()
    {
        if (m_goddessID > 0)
        {
            MessageBox msg = new MessageBox();
            // When a prayer has already been made, only a one-button notice appears and nothing is
            // sent. Otherwise the price is put into the confirmation text, and the request goes
            // out only from the confirm callback.
            if (Client.GoddessMgr.isPrayed)
            {
                msg.ShowSingleBtn(CDataMgr.GetText(-25907), gameObject);
            }
            else
            {
                string content = string.Format(CDataMgr.GetText(EClientText.E_CT_3229), m_money);
                msg.Show(content, gameObject, delegate()
                {
                    CClientSendMessage.SendGoddessPray(m_goddessID);
                }, null);
            }
        }
    }

    private void PrayEffect(int gid)
    {
        if (m_goddessID == gid)
        {
            m_effect.SetActive(true);
        }
    }
}
