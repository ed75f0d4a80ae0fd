/*
 * Runs the soul-fragment shop panel. Each enable requests the shop contents, and the
 * GetSoulFragmentShopData reply fills the item cells and labels. After that first reply, Update
 * counts the refresh time down, displays it as hours, minutes and seconds, and sends an automatic
 * refresh request (argument 1) when it reaches zero. A manual refresh (argument 2) spends a proof
 * item if one is held, otherwise it goes through a diamond check.
 */
using UnityEngine;
using System.Collections.Generic;
using net_protocol;

public class SoulFragmentShop : MonoBehaviour
{

    public SoulFragmentItemCell[] items;
    float m_CurrRetainTime;
    public UILabel m_SoulMoneyCountLbl;
    public UILabel m_ProofLbl;
    public UILabel m_FlushTimeLbl;
    public UILabel flushCostLbl;
    bool isFlush;
    bool inited = false;
    int proofId;
    private string IconName = "Icon_Item_10063";

    void Awake()
    {
        Client.Instance.GetSoulFragmentShopData += GetSoulFragmentShopData;
        Client.Instance.SoulFragMentMoneyChange += OnSoulMoneyChange;
    }

    void OnDestroy()
    {
        Client.Instance.GetSoulFragmentShopData -= GetSoulFragmentShopData;
        Client.Instance.SoulFragMentMoneyChange -= OnSoulMoneyChange;
    }

    void OnEnable()
    {
        CClientSendMessage.SendSoulFragmentShopDataGet();
    }

    void OnSoulMoneyChange(int soulMoney)
    {
        m_SoulMoneyCountLbl.text = string.Format(CDataMgr.GetText(47486), soulMoney);
    }

    void GetSoulFragmentShopData(List<PBShopItem> itemList, int remain_time)
    {
        // Update does nothing until the first reply sets this flag.
        inited = true;
        m_CurrRetainTime = remain_time;
        // A remaining time of zero or less makes the next Update send the automatic refresh at
        // once.
        if (remain_time <= 0)
            isFlush = true;
        // Entry i fills items[i]. Cells past the list's count keep whatever data they held before.
        int nCount = itemList.Count;
        for (int i = 0; i < nCount; ++i)
        {
            PBShopItem s = itemList[i];
            items[i].SetData(s.item_id, s.item_num, s.pos, s.price, s.type, s.charge_time);
        }
        InitCommonUI();
    }

    void InitCommonUI()
    {
        proofId = CDataMgr.GameConfig.GetData<int>(311, WDB_GameConfig.Param);
        m_SoulMoneyCountLbl.text = string.Format(CDataMgr.GetText(47486), Client.ClientRole.soul_fragment_money);
        m_ProofLbl.text = string.Format(CDataMgr.GetText(47544), Client.Inventory.GetMainBag().GetItemCountByItemId(proofId));
        //刷新时间
        int hour = (int)(m_CurrRetainTime / 3600f);
        int minute = (int)(m_CurrRetainTime % 3600f / 60f);
        int sec = (int)(m_CurrRetainTime % 60f);
        m_FlushTimeLbl.text = string.Format(CDataMgr.GetText(30080), hour, minute, sec);
    }

    void Update()
    {
        if (inited)
        {
            if (isFlush)
            {
                //自动刷新过一次直接请求刷新
                CClientSendMessage.SendFlushSoulFragmentShop(1);
                isFlush = false;
            }
            else
            {
                // Comparing against the previous value makes the refresh fire only on the frame
                // the timer crosses zero. After that, Update returns early until a new reply
                // resets the time.
                float prevRetainTime = m_CurrRetainTime;
                m_CurrRetainTime -= Time.deltaTime;
                if (m_CurrRetainTime <= 0)
                {
                    if (prevRetainTime > 0)
                        isFlush = true;
                    return;
                }
                //刷新时间
                int hour = (int)(m_CurrRetainTime / 3600f);
                int minute = (int)(m_CurrRetainTime % 3600f / 60f);
                int sec = (int)(m_CurrRetainTime % 60f);
                m_FlushTimeLbl.text = string.Format(CDataMgr.GetText(30080), hour, minute, sec);
            }
        }
    }

    void OnClose()
    {
        gameObject.SetActive(false);
    }

    void FlushShop()
    {
        MessageBox messageBox = new MessageBox();
        // Holding at least one proof item gives a plain confirm box. Otherwise, the cost from
        // config 285 is checked against the diamonds before sending.
        if (Client.Inventory.GetMainBag().GetItemCountByItemId(proofId) > 0)
        {
            messageBox.Show(CDataMgr.GetText(47545), gameObject, () =>
            {
                CClientSendMessage.SendFlushSoulFragmentShop(2);
            }, () =>
            {
                return;
            });
        }
        else
        {
            ClientOperator.CheckBlueAndRedDiamond(CDataMgr.GameConfig.GetData<int>(285, WDB_GameConfig.Param), CDataMgr.GetText(30084), () =>
            {
                CClientSendMessage.SendFlushSoulFragmentShop(2);
            }, true);
        }
    }
}
