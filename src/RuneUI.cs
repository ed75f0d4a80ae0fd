/*
 * Hosts the rune screen, opening the attribute-reroll and heritage panels when the client raises
 * their events, and each frame tells Client.RuneMgr which weapon is current. Update also calls
 * Singleton<Client>.Instance.Update every frame. The four event handlers are added in OnEnable and
 * removed in OnDisable.
 */
using UnityEngine;

public class RuneUI : MonoBehaviour
{
    public UITexture Weapon_Tex;
    public RuneLayInItemCell[] EqipItem;
    public XiLianUI XiLian;
    public HeritageUI Heritage;
    public UILabel lbl_RuneStone;

    public UIPageController PageControler;
    public UILabel lbl_desc;
    private Texture mTex;

    private void Start()
    {
        Refresh();
        RefreshStar();
    }

    private void RefreshStar()
    {
    }

    public void OnEnable()
    {
        Singleton<Client>.Instance.RuneXiLian += OnXiLian;
        Singleton<Client>.Instance.RuneHeritage += OnRuneHeritage;
        Singleton<Client>.Instance.UpdateRuneStone += OnUpdateRuneStone;
        Singleton<Client>.Instance.ResonanceLevel += OnResonanceLevel;
    }

    public void OnDisable()
    {
        Singleton<Client>.Instance.RuneXiLian -= OnXiLian;
        Singleton<Client>.Instance.RuneHeritage -= OnRuneHeritage;
        Singleton<Client>.Instance.UpdateRuneStone -= OnUpdateRuneStone;
        Singleton<Client>.Instance.ResonanceLevel -= OnResonanceLevel;
    }

    private void OnResonanceLevel()
    {
        RefreshStar();
    }

    private void Refresh()
    {
        RefreshStone();
    }

    /// <summary>
    /// 处理属性洗练界面
    /// </summary>
    /// <param name="item"></param>
    private void OnXiLian(CItem item,Enum_XiLianType type)
    {
      
        // Acts only while the panel is inactive, so an event that arrives while it is open is
        // ignored. For the equip type the item's id is overwritten with the current equip id; the
        // slot comes from the first rune slot, and with no slots the panel opens without a slot
        // being set.
        if (XiLian.gameObject.active == false)
        {
            if (type == Enum_XiLianType.Enum_XiLian_Equip)
            {
                item.m_lItemID = Client.RuneMgr.CurEqipID;
            }
            if (item.Rune_slots != null && item.Rune_slots.Count > 0)
            {
                Client.RuneMgr.InitCurXiLianSlot(item.m_lItemID, item.Rune_slots[0].slot,type);
            }
            XiLian.gameObject.SetActive(true);
        }
    }

    private void OnRuneHeritage(CItem item)
    {
        if (Heritage.gameObject.active == false)
        {
            // Always takes the current equip id and the item's first rune slot before opening the
            // heritage panel.
            item.m_lItemID = Client.RuneMgr.CurEqipID;
            Client.RuneMgr.InitCurHeritage(item.m_lItemID, item.Rune_slots[0].slot);
            Heritage.gameObject.SetActive(true);
        }
    }

    private void RefreshStone()
    {
        string str = CDataMgr.GetText(8008);
    }

    private void OnUpdateRuneStone()
    {
        RefreshStone();
    }

    private void Update()
    {
        Singleton<Client>.Instance.Update();


        CItem weapon = null;
        // Only page 0 reads the weapon slot of the equip bag; on any other page weapon stays null
        // and the current equip id becomes -1.
        if (PageControler.GetLastPage() == 0)
        {
            weapon = Client.Inventory.GetEquipBag().LookItem(EquipSlot.WEAPON);
        }
        else if(PageControler.GetLastPage() == 2)
        {
        }


        if (weapon != null)
        {
            Client.RuneMgr.InitEqip(weapon.m_lItemID);
        }
        else
        {
            Client.RuneMgr.InitEqip(-1);
        }
    }

    private void OnOpenShop()
    {
        Client.DoUINodeShow("RuneShop", true);
        Client.DoOpenShop(11);
    }

    private void OnTurnPage(int page)
    {
        RefreshStar();
    }

    private void OnRearrange()
    {
        // Sends a rearrange request for inventory 3 only when the inventory reports it needs one.
        if (Client.Inventory.NeedRearrange(3))
        {
            CClientSendMessage.SendInventoryRearrange(3);
        }
    }
}
