/*
 * Runs the gang boss panel. Start fills the left boss list from the BuildBoss table, clicks the
 * first entry and asks the server for the boss state. The server's replies come through Client
 * events that Awake subscribes to and OnDestroy removes. OpenGangBoss spreads the fight info and
 * history counts to every boss item, works out the summon cooldown and switches the fight and
 * summon buttons; Update then counts that cooldown down. ChooseBoss fills in the reward and cost
 * for the chosen table row. While hasAward is set, the right-hand cells show pending awards with
 * counts instead of the chosen boss's drops.
 */
using UnityEngine;
using System.Collections.Generic;
using net_protocol;

/// <summary>
/// 军团BOSS界面
/// </summary>
public class GangBossUIController : MonoBehaviour
{
    /// <summary>
    /// 左侧Boss列表
    /// </summary>
    public GangBossItem[] bossItems;
    /// <summary>
    /// 召唤奖励名称
    /// </summary>
    public UILabel m_CallAwardLbl;
    /// <summary>
    /// 召唤消耗数量
    /// </summary>
    public UILabel m_CallCostLabel;
    /// <summary>
    /// 召唤奖励图标
    /// </summary>
    public ItemCell m_CallAwardCell;
    /// <summary>
    /// 战斗情况显示
    /// </summary>
    public ItemCell[] m_FightCell;

    /// <summary>
    /// 挑战按钮
    /// </summary>
    public UIImageButton m_FightBtn;
    /// <summary>
    /// 召唤按钮
    /// </summary>
    public UIImageButton m_SummonBtn;
    /// <summary>
    /// 等待召唤时间
    /// </summary>
    public UILabel m_WaitCallCDTime;
    //奖励title
    public UILabel m_AwardTitleLbl;

    /// <summary>
    /// Claim button. OpenGangBoss shows it only when the server listed awards; it is hidden again
    /// after a claim or a call award.
    /// </summary>
    public GameObject m_GainBtn;
    public UISprite m_CostIcon;

    public BackgroundGenerator m_Generator;

    /// <summary>
    /// 当前选择的boss所在场景ID
    /// </summary>
    int m_CurrSceneId = -1;

    /// <summary>
    /// 当前召唤cd时间
    /// </summary>
    float m_CallCdTime;
    /// <summary>
    /// 是否展示倒计时,刷新Label
    /// </summary>
    bool showCdFlag;
    /// <summary>
    /// Adds up seconds while the countdown runs; once it passes one second, Update rewrites the
    /// cooldown label.
    /// </summary>
    float showCount;
    /// <summary>
    /// 选择的Boss信息
    /// </summary>
    private WDBSheetLine m_CurrLine;

    /// <summary>
    /// Set when the server's boss state listed awards. While it is true, ChooseBoss returns before
    /// it touches the right-hand cells or the buttons, so the pending awards stay visible.
    /// </summary>
    private bool hasAward;
    //能否召唤boss
    private bool canCallBoss;
    //开启boss所在场景
    private int m_OpenSceneId;
       

    /// <summary>
    /// Set when this client confirms a summon, so OpenGangBoss skips the "someone summoned" prompt
    /// for the caller; the prompt's second callback clears it.
    /// </summary>
    private bool isMeCallBoss;
    /// <summary>
    /// Copy of the last open flag; the summon button is enabled only while it is false.
    /// </summary>
    private bool isOpen;

    /// <summary>
    /// Subscribes five Client events; OnDestroy removes the same handlers, so the singleton keeps
    /// no callbacks into a destroyed panel.
    /// </summary>
    void Awake()
    {
        Singleton<Client>.Instance.GangBossOpen += OpenGangBoss;
        Singleton<Client>.Instance.GangBossCallAward += GangBossCallAward;
        Singleton<Client>.Instance.GangBossAwardGain += AwardGangResult;
        Singleton<Client>.Instance.GangBossEnd += BossFightEnd;
		Singleton<Client>.Instance.DisbandGang += DisbandGang;
    }

    /// <summary>
    /// BossUIOpened on the gang manager stays true only between OnEnable and OnDisable.
    /// </summary>
    void OnEnable()
    {
		m_Generator.SetTitle(30100);
        GangSenceController.mSelf.GangMgr.BossUIOpened = true;
    }

    void OnDisable()
    {
        GangSenceController.mSelf.GangMgr.BossUIOpened = false;
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.GangBossOpen -= OpenGangBoss;
        Singleton<Client>.Instance.GangBossCallAward -= GangBossCallAward;
        Singleton<Client>.Instance.GangBossAwardGain -= AwardGangResult;
        Singleton<Client>.Instance.GangBossEnd -= BossFightEnd;
		Singleton<Client>.Instance.DisbandGang -= DisbandGang;
    }

    void DisbandGang()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Server reply with the boss state. open == 1 means a boss is active; Id is its BuildBoss row;
    /// awards holds the pending rewards shown on the right.
    /// </summary>
    private void OpenGangBoss(int open, int Id, int fight_cd_time, int call_cd_time, List<PBAward> awards, List<PBBossHistory> bossHistory, string callRoleName)
    {
        // Every boss item gets the same fight info. Only items whose SceneID matches a history
        // entry get their times updated; the others keep their previous count.
        for (int i = 0; i < bossItems.Length; ++i)
        {
            bossItems[i].SetFightInfo(open, Id, fight_cd_time, call_cd_time, callRoleName);
            if (bossHistory == null)
                continue;
            for (int j = 0; j < bossHistory.Count; ++j)
            {
                PBBossHistory history = bossHistory[j];
                if (bossItems[i].SceneID != history.sence_id)
                    continue;
                bossItems[i].SetTimes(history.times);
            }
        }
        if (open==1)
        {
            m_OpenSceneId = CDataMgr.BuildBoss.GetData<int>(Id, BuildBossTable.SceneId);
            // Cooldown in seconds = config row 100 Param × 60 + fight_cd_time − the boss's
            // FightTime × 60. With Param 30, fight_cd_time 300 and FightTime 20: 1800 + 300 − 1200
            // = 900 s, which shows as 15:00.
            m_CallCdTime = CDataMgr.GameConfig.GetData<int>(100, WDB_GameConfig.Param) * 60 + fight_cd_time - CDataMgr.BuildBoss.GetData<int>(Id,BuildBossTable.FightTime) * 60;
            showCdFlag = true;
            canCallBoss = false;
        }
        else
        {
            // With no open boss, the server's cooldown is used as is; zero or less allows
            // summoning at once, and no countdown is shown.
            m_CallCdTime = call_cd_time;
            if (m_CallCdTime > 0)
            {
                showCdFlag = true;
                canCallBoss = false;
            }
            else
            {
                canCallBoss = true;
            }
        }
       bool open_=open == 1 ? true : false;
        isOpen = open_;
        // Summon is enabled only while no boss is open, and fight only while one is.
        m_SummonBtn.enable =!isOpen;
        m_FightBtn.enable = open_;
     
        // Writes the label at once instead of waiting for the next Update tick.
        SetCallCdTime();
        // With pending awards, the right cells show them with counts, the claim button appears and
        // the title uses text 30098; otherwise the title falls back to 30097.
        if(awards.Count>0)
        {
            hasAward = true;
            SetAwardUI(awards);
            m_GainBtn.SetActive(true);
            m_AwardTitleLbl.text = CDataMgr.GetText(30098);
        }
        else
        {
            m_GainBtn.SetActive(false);
            m_AwardTitleLbl.text = CDataMgr.GetText(30097);
        }
        // Other members get a 30-second timed prompt naming the caller and the boss; confirming
        // sends them into the boss's scene.
        if (open==1&& !isMeCallBoss)
        {
            string mess = string.Format(CDataMgr.GetText(30089), callRoleName, CDataMgr.BuildBoss.GetData(Id, BuildBossTable.Name));
            MessageBox tbox = new MessageBox();
            tbox.ShowTimeBtn(mess, this.gameObject, delegate()
            {
                CClientSendMessage.SendEnterActivityBossScene(CDataMgr.BuildBoss.GetData<int>(Id, BuildBossTable.SceneId));
            }, delegate()
            {
                isMeCallBoss = false;
            }, 30f, UIWidget.Pivot.Center);
        }
     
    }
 

    /// <summary>
    /// When the fight ends, the state is requested again, so OpenGangBoss refreshes the whole
    /// panel.
    /// </summary>
    private void BossFightEnd()
    {
        CClientSendMessage.SendOpenGangBoss();
    }

    /// <summary>
    /// 设置奖励UI
    /// </summary>
    /// <param name="awards"></param>
    void SetAwardUI(List<PBAward> awards)
    {

        // Awards beyond the number of fight cells are dropped. param1 is used as the item id and
        // param2 as the count shown.
        for (int j = 0; j < awards.Count; j++)
        {
            PBAward award = awards[j];
            if (j < m_FightCell.Length)
            {
                SetItem(m_FightCell[j], (int)award.param1, award.param2,true);
            }

        }
    }


    /// <summary>
    /// 队长选择完Boss开启时
    /// </summary>
    private void GangBossCallAward(PBAward award)
    {
        // Clears the pending award state and puts the chosen boss's drops back in the right cells;
        // this relies on m_CurrLine already being set.
        hasAward = false;
        m_GainBtn.SetActive(false);
   
             SetRightItems();
         
       MessageBox mBox=new MessageBox  ();
        string msg = GetMsg(award);
        mBox.ShowSingleBtn(msg, UIRoot.mSelf.mCamera.gameObject, delegate() { });
    }
    /// <summary>
    /// Builds the reward message as text 30091 followed by format 101, filled with a name and an
    /// amount. Items take their name from the item table and their amount from param2; the other
    /// types take the amount from param1. Any type not listed gives an empty string.
    /// </summary>
    string GetMsg(PBAward award)
    {
        string word = string.Empty;
        AwardType awardType = (AwardType)award.type;
        switch (awardType)
        {
            case AwardType.AT_Item:
                int itemId = (int)award.param1;
                int itemNum = award.param2;
                word = CDataMgr.GetText(30091) + string.Format(CDataMgr.GetText(101), CDataMgr.Item.GetData(itemId, CItemTableField.ItemName), itemNum);              
                break;
            case AwardType.AT_EXP:
                word = CDataMgr.GetText(30091) + string.Format(CDataMgr.GetText(101), CDataMgr.GetText(EClientText.E_CT_3003), award.param1); 
                break;
            case AwardType.AT_Money:
                word = CDataMgr.GetText(30091) + string.Format(CDataMgr.GetText(101), CDataMgr.GetText(EClientText.E_CT_3004), award.param1);
                break;
            case AwardType.AT_Honour:
                word = CDataMgr.GetText(30091) + string.Format(CDataMgr.GetText(101), CDataMgr.GetText(EClientText.E_CT_3005), award.param1);
                break;
            case AwardType.AT_DragonStone:
                word = CDataMgr.GetText(30091) + string.Format(CDataMgr.GetText(101), CDataMgr.GetText(EClientText.E_CT_3006), award.param1);
                break;
            case AwardType.AT_Diamond:
                word = CDataMgr.GetText(30091) + string.Format(CDataMgr.GetText(101), CDataMgr.GetText(EClientText.E_CT_7006), award.param1);
                break;
            case AwardType.AT_Prestige:
                word = CDataMgr.GetText(30091) + string.Format(CDataMgr.GetText(101), CDataMgr.GetText(EClientText.E_CT_6005), award.param1);
                break;
            case AwardType.AT_Tili:
                word = CDataMgr.GetText(30091) + string.Format(CDataMgr.GetText(101), CDataMgr.GetText(EClientText.E_CT_43), award.param1);
                break;
            case AwardType.AT_Luck:
                word = CDataMgr.GetText(30091) + string.Format(CDataMgr.GetText(101), CDataMgr.GetText(EClientText.E_CT_7011), award.param1);
                break;
            default:
                break;
        }
        return word;
    }
    void Start()
    {
        // InitUI runs before the request, so a boss row is already chosen when the server reply
        // arrives.
        InitUI();
        CClientSendMessage.SendOpenGangBoss();
    }

    /// <summary>
    /// 初始化BOSSUI,由服务器协议装入数据
    /// </summary>
    void InitUI()
    {
        // Fills at most the smaller of the table's row count and bossItems.Length. Item 0 is sent
        // OnClick so that a boss is chosen from the start.
        int count = CDataMgr.BuildBoss.GetRecordCount();
        for (int i = 0; i < count; ++i)
        {
            if (i >= bossItems.Length)
                break;
            bossItems[i].SetData(i);
            if (i == 0)
            {
                bossItems[i].SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    void Update()
    {
        if (showCdFlag)
        {
            // The cooldown keeps falling every frame; when it reaches zero, the countdown stops
            // and summoning is allowed.
            m_CallCdTime -= Time.deltaTime;
            showCount += Time.deltaTime;
            if (showCount > 1f)
            {
                SetCallCdTime();
            }
            if (m_CallCdTime <= 0.0f)
            {
                showCdFlag = false;
                canCallBoss = true;
            }
        }
    }

    void SetCallCdTime()
    {
        // Despite its name, "second" holds minutes. The float is cut to an int before dividing:
        // 125.7 gives 2 and 5, shown through format 30092.
        int second = (int)m_CallCdTime / 60;
        int minusSecond = (int)m_CallCdTime % 60;
        m_WaitCallCDTime.text = string.Format(CDataMgr.GetText(30092),  second, minusSecond);

    }

    /// <summary>
    /// 打开选择的boss
    /// </summary>
    private void ChooseBoss(object line)
    {
        // Takes a table row as an object and reads the scene id, the summon reward and its count,
        // the cost and the cost type from it.
        if (line != null)
        {
            m_CurrLine = line as WDBSheetLine;
            m_CurrSceneId = m_CurrLine.GetData<int>(BuildBossTable.SceneId);
            int awardId = m_CurrLine.GetData<int>(BuildBossTable.ItemId);
            SetItem(m_CallAwardCell, awardId, m_CurrLine.GetData<int>(BuildBossTable.ItemNum));
             m_CallAwardLbl.text = string.Format("{0}", CDataMgr.Item.GetData(awardId, CItemTableField.ItemName));
            m_CallCostLabel.text = string.Format(CDataMgr.GetText(30094), m_CurrLine.GetData(BuildBossTable.Cost));
            SetCost(m_CurrLine.GetData<int>(BuildBossTable.CostType));
            // While pending awards are shown, the right cells and the buttons are left as they
            // are.
            if (hasAward)         
                return;

            SetRightItems();

            // Fight is enabled only when the chosen boss's scene is the one OpenGangBoss recorded
            // as open.
            bool can_open = (m_OpenSceneId == m_CurrSceneId) ? true : false;            
            m_FightBtn.enable = can_open;
            m_SummonBtn.enable = !isOpen ;
        }
        else
        {
            Debug.Log("object is null in boss ui");
        }
    }

    //花费设置
    void SetCost(int costType)
    {
        // Cost types 1, 2 and 3 each pick a sprite; any other value leaves the previous sprite in
        // place.
        switch (costType)
        {
            case 1:
                m_CostIcon.spriteName = "goldmoney";
                break;
            case 2:
                m_CostIcon.spriteName = "diamond";
                break;
            case 3:
                m_CostIcon.spriteName = "diamond_red";
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Shows the chosen boss's first two drop items, filling only the cells that exist. No counts
    /// are passed, so their labels are cleared.
    /// </summary>
    void SetRightItems()
    {
        if (m_FightCell.Length > 0)//第一个掉落，显示数量
        {
            SetItem(m_FightCell[0], m_CurrLine.GetData<int>(BuildBossTable.BattleItem0), m_CurrLine.GetData<int>(BuildBossTable.BattleNum0));
        }
        if (m_FightCell.Length > 1)
        {
            SetItem(m_FightCell[1], m_CurrLine.GetData<int>(BuildBossTable.BattleItem1), m_CurrLine.GetData<int>(BuildBossTable.BattleNum1));
        }
    }

    /// <summary>
    /// Items whose function code is 20 are wrapped as CEquipItem before they reach the cell. The
    /// first child UILabel gets the formatted count when showCount is true and is emptied
    /// otherwise.
    /// </summary>
    void SetItem(ItemCell itemcell,int itemId,int count,bool showCount=false)
    {
        CItem item = new CItem(itemId, 0);
        if (item != null)
        {
            if (item.GetFunction() == 20)
            {
                itemcell.SetItem(new CEquipItem(itemId));
            }
            else
            {
                itemcell.SetItem(item);
            }
        }
        UILabel label = itemcell.GetComponentInChildren<UILabel>();
        if (label != null)
        {
            if (showCount)
            {
                label.text =Helper.GetBagItemNum(count);
            }
            else
            {
               label.text = "";
            }
        }
    }

    void OnClose()
    {
        Destroy(gameObject);       
    }

    /// <summary>
    /// Boss介绍按钮
    /// </summary>
    void ShowIntroduce()
    {
        // The intro panel is added as a sibling of this panel at z −11.
        GameObject obj = NGUITools.AddChild(transform.parent.gameObject, Resources.Load(UIPrefabDummy.GetUIPrefabPath("HeroGang/BossIntroduceUI")) as GameObject);
        obj.transform.localPosition = new Vector3(0, 0, -11);
    }
    /// <summary>
    /// 召唤boss
    /// </summary>
    void SummonBoss()
    {
        // When summoning is allowed, a confirm box shows the cost, the cost name and the boss
        // name. Confirming marks this client as the caller before it sends the call for the chosen
        // scene. Otherwise tip 30093 is shown.
        if (canCallBoss)
        {
            MessageBox box = new MessageBox();
            string msg =string.Format(CDataMgr.GetText(30090),m_CurrLine.GetData(BuildBossTable.Cost), ActivityBossManager.GetCostName(m_CurrLine.GetData<int>(BuildBossTable.CostType)),m_CurrLine.GetData(BuildBossTable.Name));
            box.Show(msg, transform.parent.gameObject, delegate() {
                isMeCallBoss = true;
                CClientSendMessage.SendGangBossCall(m_CurrSceneId);
            }, delegate() { });
        }
        else
        {
            Client.DoTishiCentreSimple(30093, 1);
        }
       
    }
    /// <summary>
    /// 挑战boss,已改boss挑战方式
    /// </summary>
    void FightBoss()
    {
        // Enters the scene of the boss chosen in ChooseBoss.
        CClientSendMessage.SendEnterActivityBossScene(m_CurrSceneId);
    }

    void AwardGain()
    {
        // The server's reply arrives through GangBossAwardGain and is handled by AwardGangResult.
        CClientSendMessage.SendGangBossAwardGain();
    }
    /// <summary>
    /// 队长领取奖励结果
    /// </summary>
    /// <param name="awards"></param>
    void AwardGangResult(List<PBAward> awards)
    {
        // Same reset as GangBossCallAward but with no message box; the title goes back to text
        // 30097.
        hasAward = false;
        m_GainBtn.SetActive(false);
        m_AwardTitleLbl.text = CDataMgr.GetText(30097);
        SetRightItems();
    }

    /// <summary>
    /// boss关闭
    /// </summary>
    void FightFinish()
    {
        // Disables fight, re-enables summon and makes the cooldown label visible.
        m_FightBtn.enable = false;
        isOpen = false;
        m_SummonBtn.enable = !isOpen ;
        Helper.SetGameObjVisible(m_WaitCallCDTime.gameObject,true);
    }
}
