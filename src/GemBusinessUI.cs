/*
 * Builds the gang shop grid from the client's shared shop list and keeps it in step with server
 * events. Start hooks three client events and either requests the list or draws it at once.
 * RefreshUI destroys every spawned cell and rebuilds them, both on each enable and when shop data
 * arrives. A sell-out updates both the cell on screen and the shared list entry, so later rebuilds
 * keep it.
 */
using System.Collections.Generic;
using UnityEngine;

public class GemBusinessUI : MonoBehaviour 
{
    public GameObject m_ShopCellPrefab;
    public GameObject m_RefreshBtn;    //刷新按钮
    public UILabel m_GlodLabel; //贡献度

    public UILabel m_NeedDiamond;       //刷新需要钻石数
    public int posX;
    public int posY;
    public int offsetX;
    public int offsetY;
    /// <summary>
    /// Only cells for positions that hold an item, keyed by shop_pos; SellOutItem looks positions
    /// up here.
    /// </summary>
    private Dictionary<int, GangShopItemCell> m_Items = new Dictionary<int, GangShopItemCell>();
    /// <summary>
    /// Every spawned cell, empty or not, so CloseUI can destroy them all.
    /// </summary>
    private HashSet<GameObject> m_objs = new HashSet<GameObject>();
    void Start()
    {
        Singleton<Client>.Instance.GangMyContriChange += RefreshContribute;
        Singleton<Client>.Instance.GangShopCharge += SellOutItem;
        Singleton<Client>.Instance.GangShopDataGet += RefreshUI;

        // An empty list means no data yet; RefreshUI, hooked to GangShopDataGet, draws the grid
        // when the reply comes.
        if (Client.GangShopList.Count == 0)
        {
            CClientSendMessage.SendGangShopDateGet();
        }
        else
        {
            RefreshUI();
        }

    }

    void OnEnable()
    {
        RefreshUI();
    }

    void OnDisable()
    {
        CloseUI();
    }

    void CloseUI()
    {
        foreach (GameObject item in m_objs)
        {
            DestroyObject(item);
        }
        m_objs.Clear();
        m_Items.Clear();
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.GangMyContriChange -= RefreshContribute;
        Singleton<Client>.Instance.GangShopCharge -= SellOutItem;
        Singleton<Client>.Instance.GangShopDataGet -= RefreshUI;
    }

    void RefreshUI()
    {
        // Without the member record there is no contribution to show, so the existing grid is left
        // untouched.
        if (GangSenceController.mSelf.GangMgr.Me == null)
        {
            return; 
        }
        CloseUI();
        m_GlodLabel.text = GangSenceController.mSelf.GangMgr.Me.gang_contribution.ToString();
        m_NeedDiamond.text = string.Format(CDataMgr.GetText(EClientText.E_CT_3038), CPlayerConfig.GemBusinessRefreshNum);
        foreach (var item in Client.GangShopList)
        {
            GameObject efSlotItem = NGUITools.AddChild(gameObject, m_ShopCellPrefab);
            // shop_pos is 1-based, three per row: shop_pos 5 gives column 4%3=1 and row 4/3=1,
            // placing it at (posX+offsetX, posY-offsetY).
            efSlotItem.transform.localPosition = new Vector3(posX + (offsetX * ((item.shop_pos - 1) % 3)), posY - (offsetY * ((item.shop_pos - 1) / 3)), 0);
            GangShopItemCell cell = efSlotItem.GetComponent<GangShopItemCell>();
            m_objs.Add(efSlotItem);
            // Slots with no item keep a blank cell; a repeated shop_pos would make Add throw.
            if (item.item_id > 0)
            {
                cell.setGangShopData(item.item_id, item.amount, item.chargeTime);
                m_Items.Add(item.shop_pos, cell);
            }
        }
    }
    void OnRefreshBtn()
    {
        MessageBox mb = new MessageBox();
        // The refresh request is sent only if the player confirms the dialog.
        mb.Show(string.Format(CDataMgr.GetText(EClientText.E_CT_3052), CPlayerConfig.GemBusinessRefreshNum), gameObject, () =>
        {
            CClientSendMessage.SendRefreshGangShop();
        }, null);
    }

    void SellOutItem(int pos)
    {
        if (m_Items.ContainsKey(pos))
        {
            GangShopItemCell cell = null;
            m_Items.TryGetValue(pos, out cell);
            if (cell != null)
            {
                cell.SellOutItem();
            }
            foreach (var item in Client.GangShopList)
            {
                if (item.shop_pos == pos)
                {
                    // Kept on the shared entry so the sold-out state reaches the new cell when the
                    // grid is rebuilt.
                    item.chargeTime = 1;
                }
            }          
        }
    }

    /// <summary>
    /// The event arguments are ignored; the label is reread from the member record.
    /// </summary>
    void RefreshContribute(long role_id, int contribution, int contribution_aggregate)
    {
        if (GangSenceController.mSelf.GangMgr.Me == null)
        {
            return;
        }
        m_GlodLabel.text = GangSenceController.mSelf.GangMgr.Me.gang_contribution.ToString();
    }
}
