/*
 * Fills one convoy-person cell and sends the start request when it is clicked. SetData reads the
 * person's row by zero-based index and the cost row for the player's level. It keeps the cost type
 * and amount that RefreshUI shows on every enable. The click sends the one-based ID only while the
 * daily convoy count is above zero.
 */
using UnityEngine;
using net_protocol;

public class PeopleCellController : MonoBehaviour
{
    /// <summary>
    /// This ID is one-based, set to index + 1. It stays zero until SetData runs, and zero blocks
    /// the click.
    /// </summary>
    int m_peopleID;     //人员ID

    public UITexture m_logo;
    public UILabel m_nameLabel;
    public UILabel m_expLabel;
    public UILabel m_buffLabel;
    public UILabel m_costTime;
    public UILabel m_costFree;

    public GameObject m_costPrice;

    public GameObject m_convoyParent;

    /// <summary>
    /// Both stay 0 until SetData finds a cost row. RefreshUI casts m_costType to CostMoney.
    /// </summary>
    int m_costType;
    int m_costNum;
    

	// Use this for initialization
	public void SetData (int index, GameObject parent) {

        m_peopleID = index + 1;
        m_convoyParent = parent;

        WDBSheetLine pLine = CDataMgr.ConvoyPeople.GetDataByNumber(index);
        if(null != pLine)
        {
            string icon = pLine.GetData<string>(WDB_ConvoyPeopleField.Icon);
            m_logo.material = Singleton<TextureMgr>.Instance.GetMaterialPath(icon, m_logo);

            m_nameLabel.text = pLine.GetData<string>(WDB_ConvoyPeopleField.Name);
            string desc = pLine.GetData<string>(WDB_ConvoyPeopleField.Desc);
            m_buffLabel.text = string.Format(CDataMgr.GetText(EClientText.E_CT_3199), desc);
            m_costTime.text = pLine.GetData<string>(WDB_ConvoyPeopleField.CostTime);
            //花费类型和数量
            WDBSheetLine costLine = CDataMgr.ConvoyExpend.GetData(Client.ClientRole.level);
            if (null != costLine)
            {
                // The level row holds a type and amount pair per person after column 0. Index 0
                // reads columns 1 and 2, and index 1 reads 3 and 4. A missing row keeps the
                // previous values.
                m_costType = costLine.GetData<int>(2 * index + 1);
                m_costNum = costLine.GetData<int>(2 * index + 2);
            }

            RefreshUI();

            string expText = string.Empty;
            // The experience and gold parts are each shown only when positive.
            int exp = WDB_ConvoyField.GetExpByIndex(index, Client.ClientRole.level);
            if(exp > 0)
            {
                expText = string.Format(CDataMgr.GetText(EClientText.E_CT_3216), exp);
            }
            string goldText = string.Empty;
            int gold = WDB_ConvoyField.GetGoldByIndex(index, Client.ClientRole.level);
            if (gold > 0)
            {
                goldText = string.Format(CDataMgr.GetText(EClientText.E_CT_3217), gold);
            }
            // If either part is empty, the two are joined with no separator. With both present,
            // they go on two lines.
            if ((string.IsNullOrEmpty(expText) || string.IsNullOrEmpty(goldText)))
            {                
                m_expLabel.text = expText + goldText;
            }
            else
            {                
                m_expLabel.text = string.Format("{0}\n{1}", expText, goldText);
            }
        }
	}

    /// <summary>
    /// If this runs before SetData, RefreshUI uses the default cost type 0.
    /// </summary>
    void OnEnable()
    {
        RefreshUI();       
    }

    void RefreshUI()
    {
        // A cost type matching no case leaves the labels and the price object as they were.
        switch ((CostMoney)m_costType)
        {
            case CostMoney.CM_Free:
                {
                    m_costPrice.SetActive(false);
                    m_costFree.text = CDataMgr.GetText(EClientText.E_CT_3201);                    
                }
                break;
            case CostMoney.CM_BlueDiamond:
                {
                    m_costPrice.SetActive(true);
                    m_costFree.text = string.Empty;
                    m_costPrice.GetComponentInChildren<UISprite>().spriteName = "dymond";
                    m_costPrice.GetComponentInChildren<UILabel>().text = m_costNum.ToString();
                }
                break;
            case CostMoney.CM_RedDiamond:
                {
                    m_costPrice.SetActive(true);
                    m_costFree.text = string.Empty;  
                    m_costPrice.GetComponentInChildren<UISprite>().spriteName = "dymond_red";
                    m_costPrice.GetComponentInChildren<UILabel>().text = m_costNum.ToString();
                }
                break;
            case CostMoney.CM_Gold:
                {
                    m_costPrice.SetActive(true);
                    m_costFree.text = string.Empty;
                    m_costPrice.GetComponentInChildren<UISprite>().spriteName = "money";
                    m_costPrice.GetComponentInChildren<UILabel>().text = m_costNum.ToString();
                }
                break;
        }
    }

    void OnConvoyClick()
    {
        if (null != m_convoyParent && m_peopleID > 0)
        {
            // At zero or below, the message box is shown and nothing is sent.
            int count =Client.QueryDayCountByType(DayCountEnum.DC_CONVOY_COUNT);
            if (count > 0)
            {
                CClientSendMessage.SendConvoyBegin(m_peopleID);
            }
            else
            {
                MessageBox box = new MessageBox();
                string text = CDataMgr.GetText(EClientText.E_CT_3202);
                box.ShowSingleBtn(text, this.gameObject);
            }
        }
    }
}
