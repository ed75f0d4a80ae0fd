/*
 * Shows one reward row in a scrolling award list and lets the player claim it. The table view
 * passes an AwardCellData to SetCellData, which picks the first-charge or login-days path by Type.
 * Both paths store the id, set the button caption and enabled state through RefreshBtn, set the
 * title from column 1 of the sheet line and fill the item slots. The cell keeps the last data in
 * mAward so OnEnable can rebuild the row after OnDisable has hidden the item slots. Claiming a
 * login-days reward sends the id to the server, and the Client's LoginDaysAwardGain event then
 * marks the matching cell claimed and plays a particle effect.
 */
using System;
using UnityEngine;
using net_protocol;


/// <summary>
/// Row payload handed to the cell: the sheet line, reward id, award kind and a state flag whose
/// meaning depends on Type.
/// </summary>
public class AwardCellData
{
    public WDBSheetLine Line;
    public int Id;
    public AwardMinType Type;
    /// <summary>
    /// Mutable: LoginDaysGain sets it to 1 so that a later re-enable shows the claimed state.
    /// </summary>
    public int Flag;

    public AwardCellData(WDBSheetLine line, int id, AwardMinType type, int flag)
    {
        Line = line;
        Id = id;
        Type = type;
        Flag = flag;
    }
}

//当日登陆 物品信息
public class AwardItemCtrl : BaseTableViewCell
{
    /// <summary>
    /// btn按钮
    /// </summary>
    public GameObject btn;


 


    public GameObject[] items;

    /// <summary>
    /// 标题
    /// </summary>
    public UILabel title;

    /// <summary>
    /// 开始点位置
    /// </summary>
    private int startPoint;
    
    private int m_ID;

    /// <summary>
    /// Set only once a Set...Data call has run; until then OnEnable has no cached data to apply.
    /// </summary>
    private bool isInited = false;

    AwardItem m_AwardItem;

    /// <summary>
    /// 按钮名称
    /// </summary>
    UILabel btnLabel;

    /// <summary>
    /// 保存滚动项
    /// </summary>
    private AwardCellData mAward;

    string particleName = "lingqu";




    void Awake()
    {
        if (btn != null)
        {
            btnLabel = btn.GetComponentInChildren<UILabel>();
        }
        m_AwardItem = new AwardItem();
        
        // Unsubscribed in OnDestroy, so the singleton does not call back into a destroyed cell.
        Singleton<Client>.Instance.LoginDaysAwardGain += LoginDaysGain;
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.LoginDaysAwardGain -= LoginDaysGain;
    }

    void OnEnable()
    {
        if (isInited)
        {
            // Reapplies the cached row, because OnDisable hid every item slot.
            SetCellData(mAward);
        }
    }

    void OnDisable()
    {
        if (items != null)
        {
            for (int i = 0; i < items.Length; i++)
            {
                if (items[i] != null)
                {
                    items[i].SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Flags 1 and 2 show their own captions with the button disabled, and any other value except 3
    /// shows the claim caption with the button enabled; 3 changes only the caption and leaves the
    /// enabled state as it was.
    /// </summary>
    void RefreshBtn(int flag)
    {
        if(flag == 2)
        {
            btnLabel.text = CDataMgr.GetText(EClientText.E_CT_3030);
            btn.GetComponent<UIImageButton>().enable = false;
        }
		else if(flag == 1)
        {
            btnLabel.text = CDataMgr.GetText(EClientText.E_CT_3029);
            btn.GetComponent<UIImageButton>().enable = false;
        }else if(flag == 3)
        {
			btnLabel.text = CDataMgr.GetText(30043);
        }
        else{
            btnLabel.text = CDataMgr.GetText(EClientText.E_CT_30062);
            btn.GetComponent<UIImageButton>().enable = true;
        }
    }

    



    public override void SetCellData(System.Object data)
    {
        if (data == null)
        {
            return;
        }

        AwardCellData awardData = data as AwardCellData;
        // Cached before dispatch, so the null check in setFirstCrashData fills mAward only when
        // that method is called directly.
        mAward = awardData;
        if (awardData.Type == AwardMinType.Award_Type_FristCrash)
        {
            setFirstCrashData(awardData.Line, awardData.Id, awardData.Type, awardData.Flag);
        }
        else if (awardData.Type == AwardMinType.Award_Type_OpenServer)
        {
            SetOpenServerData(awardData.Line, awardData.Id, awardData.Type, awardData.Flag);
        }
    }

    /// <summary>
    /// 6天登陆物品信息
    /// </summary>
    /// <param name="flag">按钮状态 0未领取 1已领取 2未达成</param>
    public void SetOpenServerData(WDBSheetLine line, int id, AwardMinType type, int flag)
    {
        isInited = true;
        m_ID = id;
        RefreshBtn(flag);
        // The closure captures id, so a press sends this row's id as a PBInt; the button state
        // changes only when the server event comes back through LoginDaysGain.
        Button.SetDelegateToButton(btn, delegate()
        {
            PBInt req = new PBInt();
            req.int_value = id;
            Client.NetWork.SendNetMessage<PBInt>(NetOpcodes_C2SEnum.C2S_AWARD_LOGIN_DAYS_GAIN, req);
        });
        if (line != null)
        {
            // Reward columns start at index 3; AddItem receives the item slots, that start column
            // and 3.
            startPoint = 3;//区域id开始点
            title.text = line.GetData<string>(1);
            m_AwardItem.AddItem(line, items, startPoint, 3);
        }
    }

    /// <summary>
    /// 首充物品信息
    /// </summary>
    public void setFirstCrashData(WDBSheetLine line, int id, AwardMinType type, int flag)
    {
        if (mAward == null)
        {
            mAward = new AwardCellData(line, id, type, flag);
        }
        isInited = true;
        m_ID = id;
        // Maps the first-charge flag onto RefreshBtn codes: 0 becomes 3, 1 becomes 0 (claim
        // caption, enabled), 2 becomes 1 (disabled); any other flag leaves the button untouched.
        if (flag == 0)
        {
            RefreshBtn(3);
        }
        else if (flag == 1)
        {
            RefreshBtn(0);
        }
        else if (flag == 2)
        {
            RefreshBtn(1);
        }

        // Replaces any login-days handler with an empty one, so pressing the button on a
        // first-charge row sends nothing.
        Button.SetDelegateToButton(btn, delegate()
        {
        });
        if (line != null)
        {
            startPoint = WDB_FirstPay.Reward_1;//区域id开始点
            title.text = line.GetData<string>(1);
            m_AwardItem.AddItem(line, items, startPoint, 3);
        }
    }

    void LoginDaysGain(int id)
    {
        // The event reaches every subscribed cell; only the cell showing that id reacts.
        if (id == m_ID)
        {
            if (mAward != null)
            {
                mAward.Flag = 1;
            }
            
            TextTip.Add("Prefab/UI/TextTip", btn, CDataMgr.GetText(7087), Color.green, Vector3.zero);
            PlayParticle();
            RefreshBtn(1);
        }
    }

    public void PlayParticle()
    {
        GameObject UiParticle = NGUITools.AddParticleByName(particleName, UIRoot.mSelf.transform.GetChild(0).gameObject);
        UiParticle.transform.position = btn.transform.position;
        // The world position is copied from the button, then the local z shift of -70 moves the
        // effect along z relative to its parent.
        UiParticle.transform.localPosition += new Vector3(0, 0, -70);
        // The effect is handed to AutoDestroy with isParticle set; no reference to it is kept
        // here.
        AutoDestroy auto = UiParticle.AddComponent("AutoDestroy") as AutoDestroy;
        auto.isParticle = true;
    }
}
