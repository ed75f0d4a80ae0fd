/*
 * Sweep panel for the current zodiac scene: it lists the scene's drop items, shows the
 * sweep-ticket count and collects award text for each sweep. Start marks the current scene as a
 * single-player zodiac stage and wires the one-time and five-time buttons through CheckSweepCost.
 * That check may first offer to buy attempts or pay diamonds for missing tickets before
 * SendRequest clears the log and sends the request. Server results arrive through
 * FreshSweepAwards, one call per sweep, and inventory changes refresh the ticket count. OnDestroy
 * restores the normal stage type and drops both subscriptions.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using net_protocol;

public class ZodiacAutoFightUI : MonoBehaviour
{
    /// <summary>
    /// Item id counted in the main bag as the sweep ticket.
    /// </summary>
    private readonly int SweepTicketItemId = 280000;
    private int SweepTicketNum;
    public ItemCellData[] ItemList;
    public GameObject m_AutoOnceFightBtn;
    public GameObject m_AutoQuinticFightBtn;
    public GameObject m_MoveNode;
    public UILabel m_SweepTicketLbl;
    public UILabel m_ContentLbl;
    private string awardMsg = string.Empty;
    /// <summary>
    /// Holds the requested sweep count, 1 or 5, when the request is sent.
    /// </summary>
    private int flag;
    /// <summary>
    /// Numbers sweeps in the award log; reset to 0 before each request.
    /// </summary>
    private int SweepCount;

    void Awake()
    {
        Singleton<Client>.Instance.FreshSweepAwards += FreshSweepAward;
        Singleton<Client>.Instance.InventoryChange += RefreshItem;
    }

    void RefreshItem()
    {
        SweepTicketNum = Client.Inventory.GetMainBag().GetItemCountByItemId(SweepTicketItemId);//*get sweepticket number
        m_SweepTicketLbl.text = CDataMgr.GetText(30164) +":" +SweepTicketNum;
    }

    void OnDestroy()
    {
        Client.CurrentScene.PveOne_Type = EPveOneType.E_PVE_ONE_NORMAL;
        Singleton<Client>.Instance.FreshSweepAwards -= FreshSweepAward;
        Singleton<Client>.Instance.InventoryChange -= RefreshItem;
    }

    void FreshSweepAward(int sceneId, List<PBAward> awards)
    {
        // Each event is one sweep, so the counter supplies the heading for its block of award
        // lines.
        ++SweepCount;

        string awardContent = string.Empty;
        for (int i = 0; i < awards.Count; i++)
        {
            awardContent += GetMsg(awards[i]) + "\n";
        }
        // Appends rather than replaces, so a five-time sweep builds one growing log under the
        // heading Reset wrote.
        awardMsg += string.Format(CDataMgr.GetText(6013), SweepCount) + "\n" + awardContent + "\n"; 

        m_ContentLbl.text = awardMsg;
    }

    void Start()
    {
        if (Client.CurrentScene.Type != ESceneType.E_PVE_ONE)
        {
            Client.CurrentScene.Type = ESceneType.E_PVE_ONE;
        }
        Client.CurrentScene.PveOne_Type = EPveOneType.E_PVE_ONE_ZODIAC;

        Button.SetDelegateToButton(m_AutoOnceFightBtn, () => {
            CheckSweepCost(1, () => {
                flag = 1;
                SendRequest(1);
            }, () => { });
        });

        Button.SetDelegateToButton(m_AutoQuinticFightBtn, () => {
            CheckSweepCost(5, () => {
                flag = 5;
                SendRequest(5);
            }, () => { });
        });

        // Cells start empty, so slots with no drop stay blank.
        for (int i = 0; i < ItemList.Length; i++)
        {
            ItemList[i].SetItemData(null);  
        }
    
        SetItem();
        RefreshItem();
    }

    /// <summary>
    /// Unity also calls a method named Reset in the editor when the component is added or reset,
    /// while references may be unset; the guard makes that call do nothing.
    /// </summary>
    void Reset()
    {
        if (m_MoveNode == null || m_ContentLbl == null)
        return;
        m_MoveNode.transform.localPosition = Vector3.zero;
        awardMsg = CDataMgr.GetText(30167) + "\n\n";
        m_ContentLbl.text = string.Empty;
        SweepCount = 0;
    }

    void SendRequest(int count)
    {
        Reset();
        CClientSendMessage.SendConstellationMopUp(Client.CurrentScene.ID, count);
    }

    void SetItem()
    {
        GameScene scene = Client.BattleMgr.GetScene(Client.CurrentScene.ID);
        if (scene != null)
        {
            int cnt = 0;
            // Slot i shows drop i; filling stops once every cell is used, and any leftover cells
            // are cleared.
            for (int i = 0; i < scene.SceneDropList.Count; i++)
            {
                AddItem(i, scene.SceneDropList[i]);
                ++cnt;
                if (cnt >= ItemList.Length)
                {
                    break;
                }
            }

            for (int j = cnt; j < ItemList.Length; j++)
            {
                ItemCellData cell = ItemList[j].GetComponent<ItemCellData>();
                cell.SetItemData(null);
            }

        }
    }

    private void AddItem(int index, int itemId)
    {
        // An id of -1 leaves its slot untouched, so it stays blank because Start cleared it.
        if (itemId == -1)
        {
            return;
        }

        ItemCellData cell = ItemList[index].GetComponent<ItemCellData>();
        CItem itemInfo = new CItem(itemId, 0);
        itemInfo.Init(itemId);

        cell.SetItemQuality(itemInfo);

        // Equipment gets a CEquipItem wrapper; other items use the initialised CItem.
        if (itemInfo.IsEquip())
            cell.SetItemData(new CEquipItem(itemId));
        else
            cell.SetItemData(itemInfo);
    }

    void CheckSweepCost(int times, Button.OnClick ok, Button.OnClick cancel)
    {
        int daycount = Client.QueryDayCountByType(DayCountEnum.ZODIAC_DAY_COUNT);
        // With too few attempts this offers to buy the shortfall and returns without running ok,
        // so the sweep needs another press after buying.
        if (daycount < times)
        {
            int number = times - daycount;
            int curBuyNumber = Client.QueryDayCountByType(DayCountEnum.ZODIAC_BUY_DAY_COUNT);
            int tmpCost = CDataMgr.GetGameConfig(146) + curBuyNumber / 3
                          * CDataMgr.GetGameConfigByIndex(147);
            // Adds one price for each further purchase, using the buy count at that point; e.g.
            // with 2 earlier buys and 3 to buy, the terms use 2/3=0, 3/3=1 and 4/3=1, giving 3
            // times config 146 plus 2 steps, capped at 200.
            for (int i = 1; i < number; ++i)
            {
                int addCost = CDataMgr.GetGameConfig(146) + (curBuyNumber + i) / 3
                              * CDataMgr.GetGameConfigByIndex(147);
                tmpCost += addCost;
            }
            tmpCost = tmpCost > 200 ? 200 : tmpCost;

            string tip = string.Format(CDataMgr.GetText(30161), number);

            ClientOperator.CheckBlueAndRedDiamond(tmpCost, tip, () => { CClientSendMessage.SendAddConstollationDayCount(number); }, true);
            return;
        }

        // Missing tickets cost config 160 each; e.g. 5 sweeps with 2 tickets charges 3 times that,
        // and the message mentions held tickets only when there are some.
        if (times > SweepTicketNum)
        {
            int xujiandowntimes = times - SweepTicketNum;
            
            int xujian = xujiandowntimes * CDataMgr.GetGameConfig(160);
            
            string sweepMessage = string.Empty;
            if (SweepTicketNum != 0)
                sweepMessage = string.Format(CDataMgr.GetText(30166),
                    SweepTicketNum,CDataMgr.GetText(30164))
                        + CDataMgr.GetText(30165);
            else
                sweepMessage = CDataMgr.GetText(30165);

            ClientOperator.CheckBlueAndRedDiamond(xujian, sweepMessage, () => { ok(); }, true);
        }
        else
        {
            // With enough tickets, a plain confirmation box runs ok.
            string msg = string.Format(CDataMgr.GetText(30178),times);

            MessageBox mbox = new MessageBox();
            mbox.Show(msg, gameObject, 
                () => { ok (); },
                () => { });
        }
    }

    private void OnClose()
    {
        this.gameObject.SetActive(false);
    }

    private string GetMsg(PBAward award)
    {
        string msg = string.Empty;
        // Builds one NGUI colour-tagged line per award; award types without a case give an empty
        // string.
        switch  ((AwardType)award.type)
        {
        case AwardType.AT_Item:
            // param1 is read as the item id for the quality colour and the name, and param2 as the
            // amount.
            int exp = (int)award.param1;
            int num = award.param2;

            CItemProto prot = new CItemProto();
            prot.Init(exp);

            Color qualityColor = CItemData.QualityColors[prot.GetQuality()];
            msg = String.Format("[b9b0da]{0}:[-] [{1}]{2}[-] [6fff21]+{3}[-]",
                    CDataMgr.GetText(8245)
                  , Helper.ConvertColorToString(qualityColor)
                  , CDataMgr.Item.GetData(exp, CItemTableField.ItemName)
                  , num);
            break;
        case AwardType.AT_EXP:
            msg = String.Format("[b9b0da]{0}:[-] {1} [6fff21]+{2}[-]", Client.ClientRole.name, CDataMgr.GetText(EClientText.E_CT_3003), award.param1);
            break;
        case AwardType.AT_Money:
            msg = String.Format("[b9b0da]{0}:[-] {1} [6fff21]+{2}[-]", CDataMgr.GetText(8244), CDataMgr.GetText(EClientText.E_CT_3004), award.param1);
            break;
        case AwardType.AT_Honour:
            msg = String.Format("[b9b0da]{0}:[-] {1} [6fff21]+{2}[-]", CDataMgr.GetText(8244), CDataMgr.GetText(EClientText.E_CT_3005), award.param1);
            break;
        case AwardType.AT_DragonStone:
            msg = String.Format("[b9b0da]{0}:[-] {1} [6fff21]+{2}[-]", CDataMgr.GetText(8244), CDataMgr.GetText(EClientText.E_CT_3006), award.param1);
            break;
        case AwardType.AT_Diamond:
            msg = String.Format("[b9b0da]{0}:[-] {1} [6fff21]+{2}[-]", CDataMgr.GetText(8244), CDataMgr.GetText(EClientText.E_CT_7006), award.param1);
            break;
        case AwardType.AT_Prestige:
            msg = String.Format("[b9b0da]{0}:[-] {1} [6fff21]+{2}[-]", CDataMgr.GetText(8244), CDataMgr.GetText(EClientText.E_CT_6005), award.param1);
            break;
        case AwardType.AT_Tili:
            msg = String.Format("[b9b0da]{0}:[-] {1} [6fff21]+{2}[-]", CDataMgr.GetText(8244), CDataMgr.GetText(EClientText.E_CT_43), award.param1);
            break;
        case AwardType.AT_Luck:
            msg = String.Format("[b9b0da]{0}:[-] {1} [6fff21]+{2}[-]", CDataMgr.GetText(8244), CDataMgr.GetText(EClientText.E_CT_7011), award.param1);
            break;
        }

        return msg;
    }
}
