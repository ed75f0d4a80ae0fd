/*
 * Runs the XiLian panel for one rune slot, picked by Client.RuneMgr.CurXiLianItemID and
 * CurXiLianSlot. While enabled it listens to Client.RuneUpdate and redraws from the slot's
 * PBRuneSlot: the item cell and name, one XiLianAttrib row per attribute, the cost or free-try
 * text, the set-effect labels and the main button caption. RefreshItemCell stores its item in
 * mItem for RefreshRuneEffect, so that order inside Refresh matters. RefreshRemindLabel and
 * RefreshBtn are public so XiLianSuperBtn can redraw after a mode switch.
 */
using UnityEngine;
using System.Collections.Generic;
using net_protocol;

public class XiLianUI : MonoBehaviour
{
    public RuneLayInItemCell XiLianCell;
    public XiLianAttrib[] Attribs;
    public GameObject[] RuneEffects;
    public UILabel lbl_Remind;
    public UILabel lbl_name;
    public UILabel mXiLianBtn;
    /// <summary>
    /// Diamond price of the option currently shown, written by RefreshFreeCount and RefreshRemind;
    /// it is 0 while free tries remain or when rune stones cover the cost.
    /// </summary>
    public int CurDiamondCost;
    private CItem mItem;
    void OnEnable()
    {
        // This subscription pairs with the removal in OnDisable, so a disabled panel does not
        // redraw. The first refresh passes true so the item cell gets filled.
        Singleton<Client>.Instance.RuneUpdate += OnRuneUpdate;
        Refresh(true);
    }

    void OnDisable()
    {
        Singleton<Client>.Instance.RuneUpdate -= OnRuneUpdate;
    }

    void OnRuneUpdate(int flag)
    {
        Refresh();
    }

    void Refresh(bool IsFirst = false)
    {
        PBRuneSlot slot = null;
        // Refresh needs GetSlotInfo to return a slot for the current item and slot index.
        slot = Client.RuneMgr.GetSlotInfo(Client.RuneMgr.CurXiLianItemID, Client.RuneMgr.CurXiLianSlot);

        RefreshItemCell(slot.rune_id, IsFirst);

        RefreshAttrib(slot.rune_attrs);

        RefreshMind(slot.rune_attrs);

        RefreshRuneEffect();

        RefreshBtn();
    }

    public void RefreshBtn()
    {
        // Normal mode (0) uses caption text id 218; any other value uses E_CT_3090.
        if (Client.RuneMgr.AdvanceXiLian == 0)
            mXiLianBtn.text = CDataMgr.GetText(218);
        else
            mXiLianBtn.text = CDataMgr.GetText(EClientText.E_CT_3090);
    }

    public void RefreshRemindLabel()
    {
        PBRuneSlot slot = null;
        slot = Client.RuneMgr.GetSlotInfo(Client.RuneMgr.CurXiLianItemID, Client.RuneMgr.CurXiLianSlot);
        RefreshMind(slot.rune_attrs);
    }

    /// <summary>
    /// Resets the three effect labels (RuneEffects 0, 1 and 2, for the (2/6), (4/6) and (6/6)
    /// tiers) to a default text, then writes each tier's attribute text and colour. Does nothing
    /// while mItem is null.
    /// </summary>
    void RefreshRuneEffect()
    {
        if (mItem != null)
        {
            Color Effect2Color = CItemData.DisableColor;
            Color Effect4Color = CItemData.DisableColor;
            Color Effect6Color = CItemData.DisableColor;

            for (int i = 0; i < 3; i++)
            {
                UILabel label = RuneEffects[i].GetComponentInChildren<UILabel>();
                label.text = CDataMgr.GetText(EClientText.E_CT_8014);
            }


            // Tiers can light only in equip mode and only when HaveEquipEffect is true; bag mode
            // leaves all three disabled. For example, a count of 5 lights tiers 2 and 4 but not 6,
            // which needs exactly 6.
            if (Client.RuneMgr.XiLianType == Enum_XiLianType.Enum_XiLian_Equip)
            {
                int count = Client.RuneMgr.GetEquipEffect(mItem.GetID(), Client.RuneMgr.CurSelectCons);
                if (Client.RuneMgr.HaveEquipEffect(mItem.GetID()))
                {
                    Effect2Color = count >= 2
                        ? CItemData.ActiveColor
                        : CItemData.DisableColor;
                    Effect4Color = count >= 4
                        ? CItemData.ActiveColor
                        : CItemData.DisableColor;
                    Effect6Color = count == 6
                        ? CItemData.ActiveColor
                        : CItemData.DisableColor;
                }
            }


            // Each entry of a tier writes the same label, so with several entries only the last
            // one's text remains.
            foreach (ConstantEquipAttribOne attArg in mItem.ConstRune.Attribute2)
            {
                UILabel label = RuneEffects[0].GetComponentInChildren<UILabel>();
                label.text = attArg.PackDisplayString() + " (2/6)";
                label.color = Effect2Color;
            }

            foreach (ConstantEquipAttribOne attArg in mItem.ConstRune.Attribute4)
            {
                UILabel label = RuneEffects[1].GetComponentInChildren<UILabel>();
                label.text = attArg.PackDisplayString() + " (4/6)";
                label.color = Effect4Color;
            }

            foreach (ConstantEquipAttribOne attArg in mItem.ConstRune.Attribute6)
            {
                UILabel label = RuneEffects[2].GetComponentInChildren<UILabel>();
                label.text = attArg.PackDisplayString() + " (6/6)";
                label.color = Effect6Color;
            }
        }
    }

    void RefreshItemCell(int itemid, bool isFirst = false)
    {
        // A fresh CItem is built from the rune id alone, with tooltips off. The cell widget is set
        // only on the first refresh, while the name, quality colour and mItem update every time.
        CItem item = new CItem();
        item.Init(itemid, 0, 0, string.Empty, null);
        item.MutableRune.TooltipType = EnumRune_ToolTip.EnmRune_ToolTip_None;
        if (isFirst)
        {
            this.XiLianCell.SetItemData(item);
        }

        lbl_name.text = item.GetName();
        lbl_name.color = item.GetQuatityColor();
        mItem = item;
    }

    /// <summary>
    /// Counts entries whose locked value is 1; GetUnLockCount below counts the value 2, and entries
    /// with 0 fall in neither.
    /// </summary>
    int GetLockCount(List<PBRuneAttr> Attrlist)
    {
        int lockCount = 0;
        for (int i = 0; i < Attrlist.Count; i++)
        {
            if (Attrlist[i].locked == 1)
            {
                lockCount++;
            }
        }

        return lockCount;
    }

    int GetUnLockCount(List<PBRuneAttr> Attrlist)
    {
        int unlockCount = 0;
        for (int i = 0; i < Attrlist.Count; i++)
        {
            if (Attrlist[i].locked == 2)
            {
                unlockCount++;
            }
        }
        return unlockCount;
    }

    void RefreshReMind(int lockCout, int runeStone, int lzMoney, int coin,
        int runeStone1, int lzMoney1, int coin1, int runeStone2, int lzMoney2, int coin2)
    {
        int stone = 0;
        int money = 0;
        int needCoin = 0;

        if (lockCout == 0)
        {
            stone = runeStone;
            money = lzMoney;
            needCoin = coin;
        }
        else if (lockCout == 1)
        {
            stone = runeStone1;
            money = lzMoney1;
            needCoin = coin1;
        }
        else if (lockCout == 2)
        {
            stone = runeStone2;
            money = lzMoney2;
            needCoin = coin2;
        }

        int count = Client.QueryDayCountByType(DayCountEnum.RUNE_REFRESH_COUNT);
        if (CPlayerConfig.RuneRefreshFreeCount - count > 0)//今日剩余免费次数
        {
            string tip = CDataMgr.GetText(EClientText.E_CT_8011);
            lbl_Remind.text = string.Format(tip, CPlayerConfig.RuneRefreshFreeCount);
        }
        else if (Client.ClientRole.rune_stone >= stone)
        {
            string tip = CDataMgr.GetText(EClientText.E_CT_8006);
            lbl_Remind.text = string.Format(tip, stone, needCoin);
        }
        else
        {
            string tip = CDataMgr.GetText(EClientText.E_CT_8009);
            lbl_Remind.text = string.Format(tip, money, needCoin);
        }
    }

    /// <summary>
    /// Returns false while free tries remain, after showing the free text and clearing the cost;
    /// true means a cost must be shown.
    /// </summary>
    bool RefreshFreeCount()
    {
        int count = Client.QueryDayCountByType(DayCountEnum.RUNE_REFRESH_COUNT);
        // The free text shows the daily total, not the remainder: with 3 free and 1 used, 3 - 1 =
        // 2 > 0, and the label shows 3.
        if (CPlayerConfig.RuneRefreshFreeCount - count > 0)//今日剩余免费次数
        {
            string tip = CDataMgr.GetText(EClientText.E_CT_8011);
            lbl_Remind.text = string.Format(tip, CPlayerConfig.RuneRefreshFreeCount);
            CurDiamondCost = 0;
            return false;
        }
        return true;
    }

    /// <summary>
    /// Finds the first cost row matching mode, quality and count. Premium always shows diamonds;
    /// normal uses rune stones if the player has enough, otherwise diamonds. CurDiamondCost is set
    /// in both modes, and an empty string comes back if no row matches.
    /// </summary>
    string RefreshRemind(int lockCount, int itemQuality, int advance)
    {
        string str = string.Empty;
        for (int i = 0; i < CDataMgr.Runecord.GetRecordCount(); i++)
        {
            WDBSheetLine lineMind = CDataMgr.Runecord.GetDataByNumber(i);
            int Advance = lineMind.GetData<int>(CRunecordTableField.RuneCord1);
            int Quality = lineMind.GetData<int>(CRunecordTableField.Quality);
            int Lock = lineMind.GetData<int>(CRunecordTableField.LockNum);
            if (Advance == advance && Quality == itemQuality && lockCount == Lock)
            {
                int runeStone = lineMind.GetData<int>(CRunecordTableField.Rune);
                int diamond = lineMind.GetData<int>(CRunecordTableField.Diamond);
                int money = lineMind.GetData<int>(CRunecordTableField.Money);

                if (advance == 1)
                {
                    str = string.Format(CDataMgr.GetText(EClientText.E_CT_3091), diamond, money);
                    CurDiamondCost = diamond;
                }
                else if (Client.ClientRole.rune_stone >= runeStone)
                {
                    str = string.Format(CDataMgr.GetText(EClientText.E_CT_8006), runeStone, money);
                    CurDiamondCost = 0;
                }
                else
                {
                    CurDiamondCost = diamond;
                    str = string.Format(CDataMgr.GetText(EClientText.E_CT_8009), diamond, money);
                }
                break;
            }
        }
        return str;
    }

    /// <summary>
    /// Picks the cost text for the current item, passing the number of attributes whose locked
    /// value is 2 as the lock count. Normal mode shows the free text while tries remain and the
    /// table cost otherwise. Premium mode shows its cost only for VIP players; a missing item, or
    /// premium mode without VIP, leaves lbl_Remind unchanged.
    /// </summary>
    void RefreshMind(List<PBRuneAttr> Attrlist)
    {
        CItem item = Client.RuneMgr.GetItem(Client.RuneMgr.CurXiLianItemID);
        if (item != null)
        {
            int lockCount = GetUnLockCount(Attrlist);
            if (Client.RuneMgr.AdvanceXiLian == 0)
            {
                if (RefreshFreeCount())
                {
                    lbl_Remind.text = RefreshRemind(lockCount, item.GetQuality(), Client.RuneMgr.AdvanceXiLian);
                }
            }
            else
            {
                if (Client.VipMgr.Vip.CanSignbaptize)
                    lbl_Remind.text = RefreshRemind(lockCount, item.GetQuality(), Client.RuneMgr.AdvanceXiLian);
            }
        }
    }

    /// <summary>
    /// Fills Attribs by each entry's attrId, which must be a valid index into the array. Among
    /// entries with locked 0, the first keeps its active button and later ones hide it. An entry
    /// with locked 1 hides its lock button only when it is the only such entry. For example, locked
    /// values 0, 0, 1 hide the second entry's active button and the third entry's lock button.
    /// </summary>
    void RefreshAttrib(List<PBRuneAttr> Attrlist)
    {
        int unLockCount = 0;
        for (int i = 0; i < Attrlist.Count; i++)
        {
            int index = Attrlist[i].attrId;
            Attribs[index].RefreshXiLian(Attrlist[i]);
            if (Attrlist[i].locked == 0)
            {
                unLockCount++;
                if (unLockCount > 1)
                {
                    Attribs[Attrlist[i].attrId].HideAcitveBtn();
                }
            }
            if (Attrlist[i].locked == 1 && GetLockCount(Attrlist) == 1)
                Attribs[Attrlist[i].attrId].HideLockBtn();
        }
    }
}
