/*
 * Honor shop panel. Enabling it requests shop data and loads the honor icon. The server replies
 * through GetHonorShopData, which fills and shows the cells, and FlushHonorShop, which refills
 * them; both store the remaining refresh seconds and redraw the labels. Once the first reply has
 * arrived, Update counts down and sends a refresh request with argument 1 when the time runs out.
 * FlushShop lets the player pay for a refresh with argument 2.
 */
using net_protocol;
using System.Collections.Generic;
using UnityEngine;

public class PVPHonorShop : MonoBehaviour
{
    public HonorShopCell[] items;

    //剩余的刷新时间
    float m_CurrRetainTime = 0;

    //当前荣誉
    public UILabel m_HonorCountLbl;

	//当前拥有的道具
	public UILabel m_ProofLbl;

	//剩余的刷新时间
	public UILabel m_FlushTimeLbl;

	//消耗的砖石个数
	public UILabel flushCostLbl;

    //是否处于刷新时间
    bool isFlush = false;

    string IconName = "Icon_Item_10063";

    bool inited = false;

    /// <summary>
    /// Stays 0 until InitCommonUI reads it from the game config after the first data reply.
    /// </summary>
    int proofId = 0;

    public UITexture m_HonorIcon;

    void Awake()
    {
        Singleton<Client>.Instance.GetHonorShopData += new Client.OnGetHonorShopData(GetHonorShopData);
        Singleton<Client>.Instance.FlushHonorShop += new Client.OnFlushHonorShop(FlushHonorShop);
        Singleton<Client>.Instance.HonorChanged += new Client.OnHonorChanged(HonorChanged);
        m_HonorCountLbl.text = string.Empty;
        m_ProofLbl.text = string.Empty;
        m_FlushTimeLbl.text = string.Empty;
        flushCostLbl.text = string.Empty;
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.GetHonorShopData -= new Client.OnGetHonorShopData(GetHonorShopData);
        Singleton<Client>.Instance.FlushHonorShop -= new Client.OnFlushHonorShop(FlushHonorShop);
        Singleton<Client>.Instance.HonorChanged -= new Client.OnHonorChanged(HonorChanged);
    }

	void OnEnable()
    {
        CClientSendMessage.SendHonorShopDataGet();
        m_HonorIcon.material = Singleton<TextureMgr>.Instance.GetMaterial(IconName, m_HonorIcon, null);
    }
    
    /// <summary>
    /// Cells are filled by list position, so the list must not be longer than items. A reply with
    /// no time left sets isFlush, so Update asks for a refresh on the next frame.
    /// </summary>
    void GetHonorShopData(System.Collections.Generic.List<PBHonorShopItem> itemList, int remain_time)
    {
        inited = true;
        m_CurrRetainTime = remain_time;
        if(remain_time <= 0)
        {
            isFlush = true;
        }
        
        int l = itemList.Count;
        for(int i = 0; i < l; ++i)
        {
            PBHonorShopItem item = itemList[i];
            items[i].SetData(item.item_id, item.item_num, item.pos, item.price, item.type, item.chargeTime);
            items[i].gameObject.SetActive(true);
        }
        InitCommonUI();
    }

	void InitCommonUI()
	{
        proofId = CDataMgr.GameConfig.GetData<int>(98, WDB_GameConfig.Param);
		m_HonorCountLbl.text = string.Format(CDataMgr.GetText(30077), Client.ClientRole.honor);
		m_ProofLbl.text = string.Format(CDataMgr.GetText(30079), Client.Inventory.GetMainBag().GetItemCountByItemId(proofId));
		//剩余的刷新时间
		int hour = (int)(m_CurrRetainTime/3600);
		int minute = (int)(m_CurrRetainTime%3600/60);
		int second = (int)(m_CurrRetainTime%60);
        m_FlushTimeLbl.text = string.Format(CDataMgr.GetText(30080), hour, minute, second);
		//消耗的砖石个数
		flushCostLbl.text = string.Format(CDataMgr.GetText(30081), CDataMgr.Item.GetData(proofId, CItemTableField.Expend_2));
	}

	void HonorChanged()
	{
		m_HonorCountLbl.text = string.Format(CDataMgr.GetText(30077), Client.ClientRole.honor);
	}

    /// <summary>
    /// Unlike GetHonorShopData, this leaves the cells' active state as it is.
    /// </summary>
    void FlushHonorShop(System.Collections.Generic.List<PBHonorShopItem> itemList, int remain_time)
    {
        m_CurrRetainTime = remain_time;
        if(remain_time > 0)
        {
            isFlush = false;
        }

        int l = itemList.Count;
        for(int i = 0; i < l; ++i)
        {
            PBHonorShopItem item = itemList[i];
            items[i].SetData(item.item_id, item.item_num, item.pos, item.price, item.type, item.chargeTime);
        }

        InitCommonUI();
    }

	void Update()
	{
        if(inited)
        {
            // A pending refresh is sent once with argument 1 and the flag is cleared, so one
            // request goes out per flag.
            if(isFlush)
            {
                CClientSendMessage.SendFlushHonorShop(1);
                isFlush = false;
                return;
            }
            float prevRetainTime = m_CurrRetainTime;
            m_CurrRetainTime -= Time.deltaTime;
            if(m_CurrRetainTime <= 0)
            {
                // prevRetainTime lets only the frame that crosses zero raise the flag. Later
                // frames stay at or below zero and return without resending until new data resets
                // the time.
                if(prevRetainTime > 0)
                    isFlush = true;
                return;
            }
            //剩余的刷新时间
		    int hour = (int)(m_CurrRetainTime/3600);
		    int minute = (int)(m_CurrRetainTime%3600/60);
		    int second = (int)(m_CurrRetainTime%60);
            m_FlushTimeLbl.text = string.Format(CDataMgr.GetText(30080), hour, minute, second);
        }
	}

	void OnClose()
	{
        gameObject.SetActive(false);
	}

    void FlushShop()
    {
        MessageBox msgbox = new MessageBox();
        // Holding at least one proof item leads to a confirm box whose cancel does nothing.
        // Otherwise the diamond check runs with the item's Expend_2 cost, the same value shown in
        // flushCostLbl. Both paths send refresh argument 2.
        if(Client.Inventory.GetMainBag().GetItemCountByItemId(proofId) > 0)
        {
            msgbox.Show(CDataMgr.GetText(30083), gameObject, delegate()
            {
                CClientSendMessage.SendFlushHonorShop(2);
            }, delegate()
            {

            });
        }
        else
        {
            ClientOperator.CheckBlueAndRedDiamond(CDataMgr.Item.GetData<int>(proofId, CItemTableField.Expend_2), CDataMgr.GetText(30084), delegate()
            {
                CClientSendMessage.SendFlushHonorShop(2);
            }, true);
        }
    }
}
