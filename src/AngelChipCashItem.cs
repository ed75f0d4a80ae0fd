/*
 * One entry in the chip exchange list. Init fills the labels, colour and cost from a table row and
 * stores a selection callback. A click reports the entry's Index to that callback. A press also
 * reports it, then opens a confirmation box whose accept action sends an exchange request with the
 * stored shop id.
 */
using UnityEngine;

public class AngelChipCashItem : MonoBehaviour {

    public UILabel Name;
    public UILabel Explain;
    public UILabel Value;
    public UIImageButton CashButton;

    private int m_cost;//消耗
    public int CostChip
    {
        get { return m_cost; }
        // Setting the cost also refreshes the Value label, so Value must be assigned before Init
        // runs.
        set { m_cost = value; Value.text = m_cost.ToString(); }
    }

    private int mChangeID; //商店ID
    private int mColorIndex; //0-6颜色索引
    private Color mColor;
    private string mName;

    public UILabel m_btnLabel;

    public GameObject ChooseSp;

    public int Index;

    public delegate void OnClickHandle(int index);

    private OnClickHandle mHandle;

    public void Init(int pos,int color,int id,int cost,string name,string explain,OnClickHandle handle)
    {
        Index = pos;
       
        mColorIndex = color;
        // The same colour index also picks the quality colour string used in the confirmation
        // text.
        mColor = CItemProto.QualityColor[mColorIndex];
        mChangeID = id;
        CostChip = cost;

        Name.color = mColor;
        mName = name;
        Name.text = name;
        Explain.text = explain;
        
        m_btnLabel.text = CDataMgr.GetText(231);
        mHandle = handle;
        ChooseSp.gameObject.SetActive(false);
    }

    public void CashEnable(int countChip)
    {
    }

    private void OnBtnPressed()
    {
        if (mHandle != null)
        {
            mHandle(Index);
        }

        OnCash();
    }

    private void OnCash()
    {
        string str = string.Format(CDataMgr.GetText(10012), m_cost, CItemProto.QuanlityColorString[mColorIndex], mName);

        MessageBox messageBox = new MessageBox();
        messageBox.Show(str, this.gameObject,
        delegate
        {
            CClientSendMessage.SendPowerExchange(mChangeID);
        }, null);
    }

    private void OnClick()
    {
        if (mHandle != null)
        {
            mHandle(Index);
        }
    }
}
