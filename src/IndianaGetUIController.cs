/*
 * Builds a panel where the player picks one award from the recharge slot chosen in
 * Client.RechargeMgr and claims it. Awake subscribes to the reward reply, sets the selection to -1
 * and creates one slot per award; each slot's radio button sends a Select message naming its
 * one-based position. The Select handlers record the chosen index, and OnGetRewardBtn sends that
 * award's id. When the reply arrives, the award UI opens on the Indiana tab and this panel
 * destroys itself, with OnDestroy removing the subscription.
 */
using UnityEngine;
using System.Collections.Generic;
using net_protocol;

public class IndianaGetUIController : MonoBehaviour
{
    public UILineFlowLayout lineLay;
    public CenterMultiWidget widget;

    public GameObject cloneHost;

    public GameObject selGoHost;
    
    //类对象选择按钮
    List<UIRadioButton> radioBtnList;

    //选择第几个
    private int curSelectIndex;

    //这次选择的单选按钮
    UIRadioButton lastSelRadioBtn;

    void Awake()
    {
        Client.Instance.GetRechargeIndianaReward += GetRechargeReward;

        // -1 means nothing is chosen yet; in that case OnGetRewardBtn shows a prompt instead of
        // sending.
        curSelectIndex = -1;
        //初始化
        CreateSlot();
    }

    void OnEnable()
    {
       
    }

    void OnDestroy()
    {
        Client.Instance.GetRechargeIndianaReward -= GetRechargeReward;
    }

    private void CreateSlot()
    {
        lineLay.childrens.Clear();

        if (radioBtnList == null)
        {
            radioBtnList = new List<UIRadioButton>();
        }

        // Awards come from the slot at curSelSlotIndex, and OnGetRewardBtn reads the same list.
        // Radio buttons are added in the same order, so one index refers to the same award in both
        // lists.
        List<PBChargeAward> tempList = Client.RechargeMgr.mRechargeChoice.item[Client.RechargeMgr.curSelSlotIndex].awards;

        for (int i = 0; i < tempList.Count; ++i)
        {
            GameObject go = NGUITools.AddChild(lineLay.gameObject, cloneHost);

            GameObjectOperator.SetGameObjectActive(go);

            IndianaSlotInfoController iric = go.GetComponent<IndianaSlotInfoController>();

            // The send name is one-based, so the first slot sends Select1, which sets index 0.
            iric.radioBtn.user_data_send_name = "Select" + (i + 1);
            
            radioBtnList.Add(iric.radioBtn);

            iric.SetSlotInfo(tempList[i].param1, tempList[i].param2);
           
            lineLay.AddChild(go, false);
        }

        lineLay.mRefreshCount++;

        widget.CenterNow = true;
    }

    /// <summary>
    /// Each Select handler clears the back selection of the previously chosen button and remembers
    /// the new one.
    /// </summary>
    void Select1()
    {
        curSelectIndex = 0;
        UIRadioButton tempradiobtn = radioBtnList[curSelectIndex];
        if (lastSelRadioBtn != null)
        {
            lastSelRadioBtn.SetBackSelect(false);
        }

        lastSelRadioBtn = tempradiobtn;               
    }

    void Select2()
    {
        curSelectIndex = 1;
        UIRadioButton tempradiobtn = radioBtnList[curSelectIndex];
        if (lastSelRadioBtn != null)
        {
            lastSelRadioBtn.SetBackSelect(false);
        }

        lastSelRadioBtn = tempradiobtn;
    }


    void Select3()
    {
        curSelectIndex = 2;

        UIRadioButton tempradiobtn = radioBtnList[curSelectIndex];
        if (lastSelRadioBtn != null)
        {
            lastSelRadioBtn.SetBackSelect(false);
        }

        lastSelRadioBtn = tempradiobtn;
    }
    
    private void OnGetRewardBtn()
    {
        if (curSelectIndex == -1)
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(47599), 1);
            return;
        }

        int tempSlotIndex = Client.RechargeMgr.curSelSlotIndex;

        List<PBChargeAward> tempList = Client.RechargeMgr.mRechargeChoice.item[tempSlotIndex].awards;
        // Guards against an index past the end of the award list; nothing is sent in that case.
        if (tempList.Count <= curSelectIndex)
        {
            return;
        }

        int tempId = tempList[curSelectIndex].id;
        CClientSendMessage.SendIndianaSelectItemInfo(tempId);
    }

    void GetRechargeReward(PBChargeChoice msg)
    {
        AwardUI.mSelf.ChooseAward(AwardMaxType.Award_Type_Crash, AwardMinType.Award_Type_Indiana);

        ClosePanel();
    }

    private void ClosePanel()
    {
        Destroy(gameObject);
    }
}
