/*
 * One donation option in the contribute panel. SetData loads a contribute sheet row and the gang
 * id, and RefreshUI shows the cost and enables the button only while today's count for that
 * currency type is above zero. Pressing it sends the donation directly for money, or after a
 * diamond check for the two diamond types. The sending cell flags itself and clears the flag on
 * its siblings, so only it reacts to the next basic-info refresh by rechecking the count and
 * showing a tip.
 */
using net_protocol;
using UnityEngine;

public class GangContributeCell : MonoBehaviour {
    public GameObject m_Btn_Contribute;

    WDBSheetLine m_Line;

    public UILabel m_Title;
    public UILabel m_BtnTitle;
    public UILabel m_CostLbl;
    public UITexture m_CostIcon;
    private long m_GangId;
    [HideInInspector]
    public bool isSendRequest=false;
    /// <summary>
    /// Values match the Type column of the contribute sheet; any other value matches no case and
    /// leaves the button disabled.
    /// </summary>
    private enum G_MoneyType
    {
        ENUM_MONEY = 1,
        ENUM_DYMOND_BLUE = 2,
        ENUM_DYMOND_RED = 3,
    }

    /// <summary>
    /// Kept so RefreshGangInfo can recheck the same daily counter later.
    /// </summary>
    private int m_type;

    void OnEnable()
    {
        Client.Instance.GangRefreshBasicInfo += RefreshGangInfo;
        isSendRequest = false;
    }
    void OnDisable()
    {
        Client.Instance.GangRefreshBasicInfo -= RefreshGangInfo;
        isSendRequest = false;
    }

    public void SetData(int index, long gang_id) {
        m_Line = CDataMgr.GangContribute.GetDataByNumber(index);
        m_GangId = gang_id;
        RefreshUI();
    }
    void RefreshUI() {
        if (m_Line != null) {
            int type = m_Line.GetData<int>(WDB_GangContribute.Type);
            m_type = type;
            m_CostIcon.material = TextureMgr.Instance.GetMaterial(m_Line.GetData<string>(WDB_GangContribute.Icon), m_CostIcon);
            m_Title.text = string.Format(CDataMgr.GetText(30075), m_Line.GetData(WDB_GangContribute.Cont));
            bool isEnough = false;
            switch ((G_MoneyType)(type))
            {
                case  G_MoneyType.ENUM_MONEY:
                    if (Client.QueryDayCountByType(DayCountEnum.GANG_DONATE_MONEY_TIMES) > 0)
                        isEnough = true;
                    break;
                case  G_MoneyType.ENUM_DYMOND_BLUE:
                    if (Client.QueryDayCountByType(DayCountEnum.GANG_DONATE_BLUE_TIMES) > 0)
                        isEnough = true;
                    break;
                case  G_MoneyType.ENUM_DYMOND_RED:
                    if (Client.QueryDayCountByType(DayCountEnum.GANG_DONATE_RED_TIMES) > 0)
                        isEnough = true;
                    break;
            }
                int costNum = m_Line.GetData<int>(WDB_GangContribute.Num);
            if (isEnough)
            {
                m_BtnTitle.text = CDataMgr.GetText(8192);
                // The lambda captures type and costNum from this refresh, so the button acts on
                // the values read here.
                Button.SetDelegateToButton(m_Btn_Contribute, () =>
                {
                    switch ((G_MoneyType)(type))
                    {
                        case G_MoneyType.ENUM_MONEY:
                            SendGangDonate();
                            break;
                        case G_MoneyType.ENUM_DYMOND_BLUE:
                            // For diamond types, costNum is passed to the diamond check and the
                            // donation is sent only from its callback.
                            ClientOperator.CheckBlueAndRedDiamond(costNum, string.Empty, () =>
                            {
                                SendGangDonate();
                            },false);
                            break;
                        case G_MoneyType.ENUM_DYMOND_RED:
                            ClientOperator.CheckRedDiamond(costNum, string.Empty, () =>
                            {
                                SendGangDonate();
                            },false);
                            break;
                    }
                });
            }
            else
            {
                m_BtnTitle.text = CDataMgr.GetText(30076);
                UIImageButton imgBtn=m_Btn_Contribute.GetComponent<UIImageButton>();
                imgBtn.enable=isEnough;
               
            }
            m_CostLbl.text = Helper.GetBagItemNum(costNum);
        }
        else {
            Debug.LogWarning("no such gang contribute data");
        }
    }


    void SendGangDonate()
    {
        isSendRequest=true;
        UndoOtherCell();
        CClientSendMessage.SendGangDonate(m_Line.GetData<int>(WDB_GangContribute.Type), m_GangId);
    }

    void UndoOtherCell()
    {
        // GetComponentsInChildren also returns this cell, hence the identity check below.
        GangContributeCell[] cells = transform.parent.GetComponentsInChildren<GangContributeCell>();
        if (cells.Length > 0)
        {
            for (int i = 0; i < cells.Length;i++)
            {
                if (cells[i]!=this)
                {
                    cells[i].isSendRequest = false;
                }
               
            }
        }
    }

    void RefreshGangInfo(){
        if (isSendRequest)
        {
            bool isEnough = false;
            switch ((G_MoneyType)(m_type))
            {
                case G_MoneyType.ENUM_MONEY:
                    if (Client.QueryDayCountByType(DayCountEnum.GANG_DONATE_MONEY_TIMES) > 0)
                        isEnough = true;
                    break;
                case G_MoneyType.ENUM_DYMOND_BLUE:
                    if (Client.QueryDayCountByType(DayCountEnum.GANG_DONATE_BLUE_TIMES) > 0)
                        isEnough = true;
                    break;
                case G_MoneyType.ENUM_DYMOND_RED:
                    if (Client.QueryDayCountByType(DayCountEnum.GANG_DONATE_RED_TIMES) > 0)
                        isEnough = true;
                    break;
            }
            UIImageButton imgBtn = m_Btn_Contribute.GetComponent<UIImageButton>();
            imgBtn.enable = isEnough;
            if (!isEnough)
            {
                m_BtnTitle.text = CDataMgr.GetText(30076);
            }

            // The tip appears at the button's position, parented under the cell list.
            TextTip.WorldAdd(CDataMgr.GetText(9008), imgBtn.transform.position, transform.parent.gameObject);
            isSendRequest = false;
        }
   }
}
