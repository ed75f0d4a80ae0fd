/*
 * Pairs an arena award table row with a list cell that shows the row's description, its items and
 * a claim button. The button state comes from server day counters for the row's award type.
 * Clicking sends the claim, and the client's draw event then marks matching cells as claimed and
 * plays a tip and a particle effect. Cells stay subscribed from Awake until OnDestroy, so they
 * also see draws while inactive.
 */
using System;
using UnityEngine;

public class ArenaAwardData
{
    public WDBSheetLine m_line;

    public ArenaAwardData(WDBSheetLine line)
    {
        this.m_line = line;
    }
}

public class ArenaAwardCell : BaseTableViewCell
{
    public GameObject[] items;

    public UILabel desc;

    public UILabel btnLabel;

    public UIImageButton btn;

    private ArenaAwardData mCellData;

    private AwardItem m_AwardItem;

    private string particleName = "lingqu";

    /// <summary>
    /// Reads the Type column of the current row, so mCellData must already be set by SetCellData.
    /// </summary>
    public int ArenaAwardType
    {
        get
        {
            int arenaAwardType = this.mCellData.m_line.GetData<int>(WDB_ArenaAward.Type);
            return arenaAwardType;
        }
    }

    private void Awake()
    {
        Singleton<Client>.Instance.DailyAwardDraw += new Client.OnDailyAwardDraw(this.OnArenaAwardGain);
        this.m_AwardItem = new AwardItem();
    }

    private void OnDestroy()
    {
        Singleton<Client>.Instance.DailyAwardDraw -= new Client.OnDailyAwardDraw(this.OnArenaAwardGain);
    }

    public override void SetCellData(object cellData)
    {
        if (cellData == null)
        {
            return;
        }
        this.mCellData = (cellData as ArenaAwardData);
        this.SetItemData(this.mCellData.m_line);
    }

    public void SetItemData(WDBSheetLine line)
    {
        this.desc.text = line.GetData<string>(WDB_ArenaAward.Desc);
        this.m_AwardItem.AddItem(line, this.items, 5, 3);
        this.SetBtnFlag(this.GetBtnFlag(this.ArenaAwardType));
    }

    private EAwardStatus GetBtnFlag(int type)
    {
        // Starts at -1, so any type other than 2 or 11, and type 2 with a zero arena count, fall
        // through to AlreadyGet. Only a counter value of exactly 0 yields CanGet.
        int status = -1;
        switch (type)
        {
            case 2:
                int arenaCount = Singleton<Client>.Instance.QueryDataCountByEnum(DataCountEnum.ARENA_COUNT);
                if (arenaCount > 0)
                {
                    status = Client.QueryDayCountByType(DayCountEnum.DC_ARENA_RANK_AWARD);
                }
                break;

            case 11:
                status = Client.QueryDayCountByType(DayCountEnum.WORLDWAR_SCORERANK_AWARD);
                break;
        }
        if (status == 0)
        {
            return EAwardStatus.CanGet;
        }
        return EAwardStatus.AlreadyGet;
    }
    private void SetBtnFlag(EAwardStatus flag)
    {
        if (flag == EAwardStatus.AlreadyGet)
        {
            this.btnLabel.text = CDataMgr.GetText(3029);
            this.btn.enable = false;
        }
        else if (flag == EAwardStatus.WillGet)
        {
            this.btnLabel.text = CDataMgr.GetText(EClientText.E_CT_3030);
            this.btn.enable = false;
        }
        else if (flag == EAwardStatus.CanGet)
        {
            this.btnLabel.text = CDataMgr.GetText(EClientText.E_CT_30062);
            this.btn.enable = true;
        }
    }

    public void DoGain()
    {
        this.btnLabel.text = CDataMgr.GetText(3029);
        this.btn.enable = false;
        TextTip.WorldAdd(CDataMgr.GetText(7087), this.btn.gameObject.transform.position, base.gameObject.transform.parent.gameObject);
        // The particle is parented to the first child of the UI root, moved to the button's world
        // position, then pulled 50 units forward on local z.
        GameObject particle = NGUITools.AddParticleByName(this.particleName, UIRoot.mSelf.transform.GetChild(0).gameObject);
        particle.transform.position = this.btn.transform.position;
        particle.transform.localPosition += new Vector3(0f, 0f, -50f);
        AutoDestroy autoDes = particle.AddComponent("AutoDestroy") as AutoDestroy;
        autoDes.isParticle = true;
    }

    private void OnObtainAward()
    {
        // The server answers through DailyAwardDraw, which reaches OnArenaAwardGain.
        CClientSendMessage.SendAward(this.ArenaAwardType);
    }

    private void OnArenaAwardGain(int arenaAwardType)
    {
        // Every subscribed cell receives each draw, and only cells whose row type equals the drawn
        // type update.
        if (arenaAwardType == this.ArenaAwardType)
        {
            if (this.mCellData != null)
            {
                this.SetBtnFlag(EAwardStatus.AlreadyGet);
            }
            this.DoGain();
        }
    }
}
