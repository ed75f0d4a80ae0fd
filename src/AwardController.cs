/*
 * Fills the award list for the current AwardUI sub-type. For the open-server type it requests the
 * login-days status, and the reply's bit mask becomes one list cell per table record not marked 1.
 * First-pay and gift-code cells are instead instantiated directly under awardlist and stacked by a
 * running index. The cached values and init flags let SetData redraw from the last reply without
 * sending another request.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using UnityEngine;

public class AwardController : MonoBehaviour
{
    public GameObject awardlist;

    public TableViewController mTableViewController;

    public string m_GiftCodePrefab = "HeroAward/GiftCodeItem";

    public string m_AwardCellPrefab = "HeroAward/AwardCell";

    public int cellHeight = 110;

    public int offset = 10;

    /// <summary>
    /// Next stacking slot for cells that are instantiated directly; LoginAwardStatus resets it to
    /// 0.
    /// </summary>
    private int index;

    private int m_days;

    private int m_val;

    private bool initOpenServer;

    private bool initFirstCrash;

    private void OnEnable()
    {
        Singleton<Client>.Instance.LoginDaysAwardStatus += new Client.OnLoginDaysAwardStatus(this.LoginAwardStatus);
    }

    private void OnDisable()
    {
        Singleton<Client>.Instance.LoginDaysAwardStatus -= new Client.OnLoginDaysAwardStatus(this.LoginAwardStatus);
    }

    private void Start()
    {
         this.SendServerRequest();
    }

    private void SendServerRequest()
    {
        AwardMinType currMinType = AwardUI.mSelf.CurrMinType;
        // Only the open-server type sends a request here; for any other type this does nothing.
        if (currMinType == AwardMinType.Award_Type_OpenServer)
        {
            Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_AWARD_LOGIN_DAYS_STATUS);
        }
    }

    public void SetData()
    {
        switch (AwardUI.mSelf.CurrMinType)
        {
            case AwardMinType.Award_Type_OpenServer:
                // After the first reply, the list is redrawn from the cached day mask instead of
                // asking the server again.
                if (this.initOpenServer)
                {
                    this.LoginAwardStatus(this.m_days);
                }
                else
                {
                    this.SendServerRequest();
                }
                break;

            case AwardMinType.Award_Type_FristCrash:
                if (this.initFirstCrash)
                {
                    this.FirstCrashAward(this.m_val);
                }
                else
                {
                    this.SendServerRequest();
                }
                break;
        }
    }

    private void LoginAwardStatus(int days)
    {
        this.m_days = days;
        this.initOpenServer = true;
        // days is a bit mask read from the least significant bit: bit i holds the state of record
        // i+1.
        string text = Convert.ToString(days, 2);
        this.index = 0;
        int recordCount = CDataMgr.OpenServer.GetRecordCount();
        GameObject original = UnityEngine.Resources.Load(UIPrefabDummy.GetUIPrefabPath(this.m_AwardCellPrefab)) as GameObject;
        this.mTableViewController.CellPrefab = original;
        this.mTableViewController.transform.localPosition = new Vector3(135f, 63.7488f, 0f);
        UIPanel component = base.transform.parent.parent.gameObject.GetComponent<UIPanel>();
        this.mTableViewController.ClipPanel = component;
        this.mTableViewController.mCellHeight = this.cellHeight;
        this.mTableViewController.m_CellScpace = this.offset;
        this.mTableViewController.Init();
        Vector3 localPosition = base.transform.parent.parent.localPosition;
        // Pushes the grandparent panel to z -10 each time the list is rebuilt.
        base.transform.parent.parent.localPosition = new Vector3(localPosition.x, localPosition.y, -10f);
        List<AwardCellData> list = new List<AwardCellData>();
        for (int i = 0; i < recordCount; i++)
        {
            // Records past the highest set bit default to 2. A bit of 1 drops the record, and any
            // other record below LoginDaysCount becomes 0. Example with days 5 (binary 101) and
            // LoginDaysCount 4: records 1 and 3 are dropped, records 2 and 4 get 0, and record 5
            // onward get 2.
            int type = 2;
            if (i < text.Length)
            {
                type = int.Parse(text.Substring(text.Length - (i + 1), 1));
            }
            if (type != 1 && i < Singleton<Client>.Instance.LoginDaysCount)
            {
                type = 0;
            }
            if (type != 1)
            {
                list.Add(new AwardCellData(CDataMgr.OpenServer.GetData(i + 1), i + 1, AwardMinType.Award_Type_OpenServer, type));
            }
        }
        this.mTableViewController.SetDataSources(list, false);
    }

    private void FirstCrashAward(int val)
    {
        this.m_val = val;
        this.initFirstCrash = true;
        GameObject gameObject = NGUITools.AddChild(this.awardlist, UnityEngine.Resources.Load(UIPrefabDummy.GetUIPrefabPath(this.m_AwardCellPrefab)) as GameObject);
        // Each call stacks below the last one. With cellHeight 110 and offset 10, index 0 sits at
        // y 0 and index 1 at y -120.
        gameObject.transform.localPosition = new Vector3(0f, -(float)(this.cellHeight + this.offset) * this.index++, 0f);
        UIDragObject uidragObject = gameObject.GetComponent<UIDragObject>();
        if (uidragObject == null)
        {
            uidragObject = gameObject.AddComponent<UIDragObject>();
        }
        uidragObject.target = base.transform.parent;
        uidragObject.restrictWithinPanel = true;
        uidragObject.backTop = true;
        // Scale (0, 1, 0) limits dragging to the vertical axis, moving the parent within its
        // panel.
        uidragObject.scale = new Vector3(0f, 1f, 0f);
        AwardItemCtrl component = gameObject.GetComponent<AwardItemCtrl>();
        component.setFirstCrashData(CDataMgr.FirstPay.GetData(1), 1, AwardMinType.Award_Type_FristCrash, val);
    }

    private void DoGiftCodeLogic()
    {
        GameObject gameObject = NGUITools.AddChild(this.awardlist, UnityEngine.Resources.Load(UIPrefabDummy.GetUIPrefabPath(this.m_GiftCodePrefab)) as GameObject);
        UIDragObject uidragObject = gameObject.GetComponent<UIDragObject>();
        uidragObject.target = base.transform.parent;
        uidragObject.restrictWithinPanel = true;
        uidragObject.backTop = true;
        uidragObject.scale = new Vector3(0f, 1f, 0f);
        Vector3 localPosition = gameObject.transform.localPosition;
        // Uses the same stacking as FirstCrashAward, taking the current index before incrementing
        // it.
        localPosition.y = -(float)(this.cellHeight + this.offset) * this.index;
        gameObject.transform.localPosition = localPosition;
        this.index++;
    }
}
