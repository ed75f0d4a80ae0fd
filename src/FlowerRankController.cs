/*
 * Runs the flower message panel, showing the owned flower total, two toggles stored as bits of one
 * state value, and daily counters. On enable it requests the flower list with 1 and subscribes to
 * client events; a list reply replaces the toggle state with the server's forbid flag. Toggle
 * clicks send the new bit mask to the server without changing the display, which updates only when
 * a reply or a RefreshFlowerSel event arrives. An online-check event requests the list again with
 * 0 and shows the flower UI node.
 */
using UnityEngine;
using System.Collections.Generic;
using net_protocol;

public class FlowerRankController : MonoBehaviour {
    public UILabel Lbl_GetNum;
    public UILabel Lbl_PresentNum;
    public UILabel Lbl_FlowerNum;
    public UILabel Lbl_Totle;
    public UISprite SelOne;
    public UISprite SelTwo;
    public UIImageButton m_obtainBtn;

    /// <summary>
    /// Bit 0 drives SelOne and bit 1 drives SelTwo, so a value of 3 shows both.
    /// </summary>
    int mCurSelState = 0;
    
    List<FlowerMyMsgCell> mMsgList = new List<FlowerMyMsgCell>();

    void OnEnable()
    {
        SetFlowerLbl();
        // Shows the last known state straight away, before the server reply arrives.
        OnRefreshSelBtn(mCurSelState);

        PBInt data = new PBInt();
        data.int_value = 1;
        Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_FLOWER_LIST, data);

        Singleton<Client>.Instance.GetFlowerPresent += OnGetFlowerPresent;
        Singleton<Client>.Instance.DayCountUpdate += OnUpdateTimes;
        Singleton<Client>.Instance.FlowerPresentCheck += OnFlowerPresentCheck;
        Singleton<Client>.Instance.RefreshTotleFlower += OnRefreshTotleFlower;
        Singleton<Client>.Instance.RefreshFlowerSel += OnRefreshSelBtn;
    }

    void OnDisable()
    {
        Singleton<Client>.Instance.GetFlowerPresent -= OnGetFlowerPresent;
        Singleton<Client>.Instance.DayCountUpdate -= OnUpdateTimes;
        Singleton<Client>.Instance.FlowerPresentCheck -= OnFlowerPresentCheck;
        Singleton<Client>.Instance.RefreshTotleFlower -= OnRefreshTotleFlower;
        Singleton<Client>.Instance.RefreshFlowerSel -= OnRefreshSelBtn;

        if (mMsgList != null)
        {
            mMsgList.Clear();
            mMsgList = null;
        }
    }

    void OnRefreshSelBtn(int state)
    {
        mCurSelState = state;
        // E.g. state 2 hides SelOne and shows SelTwo.
        SelOne.gameObject.SetActive((mCurSelState & 1) == 1);
        SelTwo.gameObject.SetActive((mCurSelState & 2) == 2);
    }

    void OnRefreshTotleFlower(int count)
    {
        Lbl_Totle.text = string.Format(CDataMgr.GetText(7330), count);
    }

    void OnFlowerPresentCheck()
    {
        UnityEngine.Debug.Log("OnFlowerPresentCheck");
        PBInt data = new PBInt();
        data.int_value = 0;
        Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_FLOWER_LIST, data);
        Client.DoUINodeShow("FlowerUI", true);
    }

    void OnGetFlowerPresent(S2CGrantFlowerList data)
    {
        if (data == null)
            return;

        // The server's forbid_flag becomes the toggle bit mask.
        mCurSelState = data.forbid_flag;
        OnRefreshSelBtn(mCurSelState);
    }

    void OnUpdateTimes(DayCountEnum daycount)
    {
        if (daycount == DayCountEnum.FLOWER_PER_DAY_GET)
        {
            int receivedToday = Client.QueryDayCountByType(DayCountEnum.FLOWER_PER_DAY_GET);
            int receiveLimit = 0;
            if (CDataMgr.FlowerNum != null)
            {
                receiveLimit = CDataMgr.FlowerNum.GetData<int>(1, WDB_FlowerNum.AcceptNumber);
            }
            // Shows today's received count over the limit from row 1 of the number table, or over
            // 0 when the table is missing.
            Lbl_GetNum.text = string.Format("[00ff00]{0}[-]/{1}", receivedToday, receiveLimit);
        }
        if (daycount == DayCountEnum.FLOWER_PER_DAY_PRESENT)
        {
            int presentedToday = Client.QueryDayCountByType(DayCountEnum.FLOWER_PER_DAY_PRESENT);
            Lbl_PresentNum.text = string.Format("[00ff00]{0}[-]/{1}", presentedToday, FlowerManager.GetGrantFlowerNumber());
        }
    }

    void SetFlowerLbl()
    {
        int count = 0;
        CContainer bag = Client.Inventory.GetMainBag();
        // Uses the same bag sum as FlowerPresentController.GetTotleFlower: the quantities of every
        // slot whose item function matches.
        for (int i = 0; i < bag.GetCapability(); i++)
        {
            CItem item = bag.LookItem(i);
            if (item == null)
                continue;

            if (item.GetFunction() == 515)//花的功能id
            {
                count += item.m_nQuantity;
            }
        }
        Lbl_FlowerNum.text = string.Format(CDataMgr.GetText(7330), count);
    }

    void SendSelMsg(int data)
    {
        PBInt pbInt = new PBInt();
        pbInt.int_value = data;
        Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_FLOWER_FORBID, pbInt);
    }

    void OnObtainBtn()
    {
        CClientSendMessage.SendObtainFlowerAward();
    }

    void OnSel1Btn()
    {
        // Sends the mask with bit 0 flipped and bit 1 kept; e.g. 3 sends 2 and 2 sends 3, and the
        // display changes only when the server reports back.
        if ((mCurSelState & 1) == 1)
        {
            SendSelMsg(mCurSelState & 2);
        }
        else
        {
            SendSelMsg(mCurSelState | 1);
        }
    }

    void OnSel2Btn()
    {
        // Mirrors OnSel1Btn for bit 1: 3 sends 1 and 1 sends 3.
        if ((mCurSelState & 2) == 2)
        {
            SendSelMsg(mCurSelState & 1);

        }
        else
        {
            SendSelMsg(mCurSelState | 2);
            
        }
    }

    void OnQuestionTip()
    {
        // Opens the help tip with one extra info entry.
        int tipID = 7387;
        List<int> strInfoIDList = new List<int>();
        strInfoIDList.Add(7388);
        Client.DoOpenQuestionTips(tipID, strInfoIDList);
    }
}
