/*
 * Panel that breaks a chosen gem stack into essence. The gem arrives through the PutDistillGem
 * event and is held in mGem. RefreshUI shows the gem, its quantity and an essence preview equal to
 * the gem's Anima value times the stack quantity. The change button sends a break request for the
 * stack's item id. A success event only clears the preview label, while any item deletion drops
 * the selection and clears the cells.
 */
using UnityEngine;
using System.Collections.Generic;
using net_protocol;

/// <summary>
/// 钻石分解功能
/// </summary>
public class DiamondBreakFunctionUIController : MonoBehaviour
{
    public EquipBaseItemCell mDistillGemCell;
    //0：虚拟的钻石（分解出来的可替代钻石） 1：精华
    public List<EquipBaseItemCell> GetItemCells;
    public UILabel curHasGetEliteLbl;
    private CItem mGem;

    /// <summary>
    /// ClearUI clears the first three GetItemCells entries, so that list needs at least three
    /// cells. RefreshUI writes only index 1.
    /// </summary>
    public readonly int MaxChangeNum = 3;

    void OnEnable()
    {
        // Events are subscribed in OnEnable and unsubscribed in OnDisable.
        Singleton<Client>.Instance.PutDistillGem += this.PutGemDistill;
        // Registered in OnEnable and removed in OnDisable, so no events reach a hidden panel.
        Singleton<Client>.Instance.ItemQuantityChanged += OnItemQuantityChanged;
        Singleton<Client>.Instance.ItemDeleted += ItemDeleted;
        Singleton<Client>.Instance.BreakDiamond += this.BreakDiamondSuccess;
    }
    void OnDisable()
    {
        Singleton<Client>.Instance.PutDistillGem -= this.PutGemDistill;
        Singleton<Client>.Instance.ItemDeleted -= this.ItemDeleted;
        Singleton<Client>.Instance.ItemQuantityChanged -= this.OnItemQuantityChanged;
        Singleton<Client>.Instance.BreakDiamond -= this.BreakDiamondSuccess;
    }

    private void BreakDiamondSuccess(PBInt num)
    {
        // Only the text is cleared here. The gem and essence cells stay until a quantity-change or
        // delete event refreshes them.
        curHasGetEliteLbl.text = string.Empty;
    }

    /// <summary>
    /// 当拿走或者放入钻石时都要刷新界面
    /// </summary>
    void OnItemQuantityChanged(CItem item, int change_quantity)
    {
        // The changed item is not compared with mGem. The panel always re-renders from its current
        // gem.
        RefreshUI();
    }

    void ItemDeleted(CItem item, int intSlot)
    {
        // Any deleted item clears the selection, not only the selected gem.
        mGem = null;
        ClearUI();
    }
    private void PutGemDistill(CItem gem)
    {
        // A null gem is ignored and the previous selection stays.
        if (gem == null) return;
        this.mGem = gem;
        RefreshUI();
    }

    private void ClearUI()
    {
        for (int i = 0; i < MaxChangeNum; i++)
        {
            GetItemCells[i].SetItem(null);
        }
        mDistillGemCell.SetItem(null);
    }

    /// <summary>
    /// 根据钻石数量刷新分解出来的精华数量，点换时精华的数量是否够
    /// </summary>
    private void RefreshUI()
    {
        if (mGem == null)
        {
            ClearUI();
            return;
        }
        mDistillGemCell.SetItem(mGem);

        // Example: Anima 4 with a stack of 3 shows an essence cell of 12 and text 47566 formatted
        // with "12".
        int haveElite = GetDistillToGems();
        int enchanceID = Client.MagicRingMgr.GetElitFrageID();
        //数量不影响精华碎片的属性，只存储在其子物品中sub_item中的数量,防止合并具有相同属性值钻石
        GetItemCells[1].SetItem(new CItem(enchanceID, haveElite * mGem.m_nQuantity));
        mDistillGemCell.SetItemCountStr(mGem.m_nQuantity.ToString());
        curHasGetEliteLbl.text = string.Format(CDataMgr.GetText(47566), (haveElite * mGem.m_nQuantity).ToString());
    }

    int GetDistillToGems()
    {
        int gemID = mGem.GetID();
        // The Ring_Gem row for the gem id is dereferenced directly, so each selectable gem needs a
        // row.
        WDBSheetLine data = CDataMgr.Ring_Gem.GetData(gemID);
        return data.GetData<int>(WDB_Ring_Gem.Anima);
    }

    void OnChangeBtn()
    {
        if (mGem != null)
        {
            // Only the stack's item id is sent. No quantity travels with the request.
            CClientSendMessage.SendBreakDiamondRequest(mGem.m_lItemID);
        }
        else
            Client.DoTishiCentre(0, CDataMgr.GetText(47583), 1);
    }
}
