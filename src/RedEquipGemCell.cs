/*
 * Three components for red equipment gems: a gem slot that can be locked, unlocked or filled and
 * opens a gem bag on click; an info cell that shows how many of a gem the gem bag holds along with
 * its attribute lines; and an exchange panel. The panel reads its costs from the first row of the
 * RedEquipGemBuy table. It colours each owned/needed count, and fills two info cells from the
 * table's first two rows. While enabled it listens to the client's item and inventory events, and
 * each event refreshes the costs, the info cells or both.
 */
using System.Collections.Generic;
using UnityEngine;

// Token: 0x02000379 RID: 889
public class RedEquipGemCell : EquipBaseItemCell
{
    // Token: 0x060019E3 RID: 6627 RVA: 0x000C8EA9 File Offset: 0x000C72A9
    public void Lock()
    {
        // Any gem bag this cell opened is destroyed before the slot is emptied, so locking never
        // leaves a bag open for a slot that can no longer be used.
        DestroyBag();
        SetItem(null);
        GameObjectOperator.SetGameObjectActive(mLockSprite);
    }

    // Token: 0x060019E4 RID: 6628 RVA: 0x000C8EBF File Offset: 0x000C72BF
    public void Unlock()
    {
        // Same teardown as Lock, but the lock sprite is hidden, leaving an empty slot that
        // responds to clicks.
        DestroyBag();
        SetItem(null);
        GameObjectOperator.SetGameObjectUnActive(mLockSprite);
    }

    // Token: 0x060019E5 RID: 6629 RVA: 0x000C8ED5 File Offset: 0x000C72D5
    private void DestroyBag()
    {
        // mBag is only assigned in OnClick, so a cell that never opened a bag skips the destroy.
        if (mBag != null)
        {
            Object.Destroy(mBag);
        }
    }

    public void SetGem(CItem gem, int index)
    {
        // The lock sprite is hidden before the gem is shown, so a slot holding a gem never looks
        // locked.
        GameObjectOperator.SetGameObjectUnActive(mLockSprite);
        SetItem(gem);
    }

    // Token: 0x060019E7 RID: 6631 RVA: 0x000C8F20 File Offset: 0x000C7320
    protected override void OnClick()
    {
        // The lock sprite's active state is the lock flag; a locked slot shows tip 47467 and
        // ignores the click.
        if (mLockSprite.gameObject.activeSelf)
        {
            Client.DoTishiCentreSimple(47467, 1);
            return;
        }

        // The slot index and red-gem flag are written to the shared GemStoneMgr before ToolTips
        // runs, so they hold this slot's values whether or not the bag is opened.
        Client.GemStoneMgr.LayinIndex = mIndex;
        Client.GemStoneMgr.IsRedGemEmbed = true;
        // A true result from ToolTips ends the click without opening the bag.
        if (ToolTips())
        {
            return;
        }

        if (wk == null)
        {
            var bagPath = "Prefab/UI/GemStone/GemBagUI";
            var gemBagPrefab = (GameObject) Resources.Load(bagPath, typeof(GameObject));
            // The bag is parented to this cell's grandparent and offset 50 up and -30 in z;
            // keeping it in mBag lets Lock and Unlock destroy it.
            var go = NGUITools.AddChild(transform.parent.parent.gameObject, gemBagPrefab);
            go.transform.localPosition = new Vector3(0f, 50f, -30f);
            mBag = go;
        }
    }

    // Token: 0x0400132D RID: 4909
    public UISprite mLockSprite;

    // Token: 0x0400132E RID: 4910
    public int mIndex;

    // Token: 0x0400132F RID: 4911
    private GameObject mBag;
}

// Token: 0x0200037A RID: 890
public class RedEquipGemInfoCell : MonoBehaviour
{
    // Token: 0x060019EB RID: 6635 RVA: 0x000C9010 File Offset: 0x000C7410
    public void SetGem(int gemId)
    {
        // One count read feeds both the item and its count label.
        var itemCountByItemId = Client.Inventory.GetGemBag().GetItemCountByItemId(gemId);
        var item = new CItem(gemId, itemCountByItemId);
        mGemCell.SetItemData(item);
        mGemCell.SetCountStr(itemCountByItemId.ToString());
        // Each child label shows one gem attribute as a percentage. With 3 labels and 2
        // attributes, label 2 is hidden.
        for (var i = 0; i < m_EffectsParent.childrens.Count; i++)
        {
            if (i < item.GemConst.Attribute.Count)
            {
                m_EffectsParent.childrens[i].tran
                    .GetComponent<UILabel>().text =
                    (item.GemConst.Attribute[i] as ConstantEquipAttribOne)
                    .PackDisplayStringPercent();
            }
            else
            {
                GameObjectOperator.SetGameObjectUnActive(m_EffectsParent.childrens[i].tran);
            }
        }
    }

    // Token: 0x0400131C RID: 4892
    public ItemCellData mGemCell;

    // Token: 0x0400131D RID: 4893
    public UILineFlowLayout m_EffectsParent;
}

// Token: 0x02000397 RID: 919
public class RedEuqipGemExchangeUIController : MonoBehaviour
{
    // Token: 0x06001A0E RID: 6670 RVA: 0x000C9558 File Offset: 0x000C7958
    public List<ItemIdAndCount> GetRedEquipGemExchangeCost(int gemId)
    {
        var list = new List<ItemIdAndCount>();
        var data = CDataMgr.RedEquipGemBuy.GetData(gemId);
        if (data == null)
        {
            // A gem with no exchange row gets an empty cost list rather than null.
            return list;
        }

        // Pair i is read from CostItem[i, 0] for the id and CostItem[i, 1] for the count. Pairs
        // with a zero or negative id or count are skipped, so the list can be shorter than
        // MaxCostCount.
        for (var i = 0; i < WDB_RedEquipGemBuy.MaxCostCount; i++)
        {
            var itemId = data.GetData<int>(WDB_RedEquipGemBuy.CostItem[i, 0]);
            var itemCount = data.GetData<int>(WDB_RedEquipGemBuy.CostItem[i, 1]);
            if (itemId <= 0 || itemCount <= 0)
            {
                continue;
            }

            list.Add(new ItemIdAndCount(itemId, itemCount));
        }

        return list;
    }

    private void OnClose()
    {
        Object.Destroy(gameObject);
    }

    // Token: 0x06001A14 RID: 6676 RVA: 0x000C9672 File Offset: 0x000C7A72
    private void OnEnable()
    {
        // The cost refresh waits one frame. The three handlers attached here are the same three
        // that OnDisable removes.
        StartCoroutine(WaitToRefresh());
        Singleton<Client>.Instance.ItemCreated += ItemCreated;
        Singleton<Client>.Instance.ItemQuantityChanged += ItemQuantityChange;
        Singleton<Client>.Instance.InventoryChange += RefreshGet;
    }

    private void ItemQuantityChange(CItem item, int quality)
    {
        // Quantity changes reuse ItemCreated, so they get the same gem-type tip and cost refresh.
        ItemCreated(item);
    }

    // Token: 0x06001A16 RID: 6678 RVA: 0x000C96BE File Offset: 0x000C7ABE
    private System.Collections.IEnumerator WaitToRefresh()
    {
        yield return 0;
        // Checks whether the component was destroyed during the one-frame wait.
        if (gameObject == null || this == null)
        {
            yield break;
        }

        RefreshCost();
        yield break;
    }

    // Token: 0x06001A17 RID: 6679 RVA: 0x000C96D8 File Offset: 0x000C7AD8
    private void RefreshCost()
    {
        // Costs are always those of the table's first row, the gem bought by OnBuyFirstGem.
        var data = CDataMgr.RedEquipGemBuy.GetDataByNumber(0);
        var gemId = data.GetData<int>(WDB_RedEquipGemBuy.ID);
        var redEquipGemExchangeCost = GetRedEquipGemExchangeCost(gemId);
        for (var i = 0; i < mCostItemParent.childrens.Count; i++)
        {
            if (i < redEquipGemExchangeCost.Count)
            {
                mCostItemParent.childrens[i].tran
                    .GetComponent<ItemCellData>()
                    .SetItemData(new CItem(redEquipGemExchangeCost[i].ItemId, 0));
                var itemCount = redEquipGemExchangeCost[i].ItemCount;
                var itemCountByItemId = Client.Inventory.GetMainBag().GetItemCountByItemId(redEquipGemExchangeCost[i].ItemId);
                // Owned 3 of 5 needed shows "3/5" in red; owned 5 or more shows it in green.
                if (itemCountByItemId >= itemCount)
                {
                    mCostItemParent.childrens[i].tran
                        .GetComponent<ItemCellData>()
                        .SetCountStr(ColorOperation.MakeGreenColor(itemCountByItemId + "/" + itemCount));
                }
                else
                {
                    mCostItemParent.childrens[i].tran
                        .GetComponent<ItemCellData>()
                        .SetCountStr(ColorOperation.MakeRedColor(itemCountByItemId + "/" + itemCount));
                }
            }
            else
            {
                GameObjectOperator.SetGameObjectUnActive(mCostItemParent.childrens[i].tran);
            }
        }

        // The info cells are refreshed after the costs, so one call updates the whole panel.
        RefreshGet();
    }

    // Token: 0x06001A19 RID: 6681 RVA: 0x000C98C6 File Offset: 0x000C7CC6
    private void OnDisable()
    {
        Singleton<Client>.Instance.ItemCreated -= ItemCreated;
        Singleton<Client>.Instance.ItemQuantityChanged -= ItemQuantityChange;
        Singleton<Client>.Instance.InventoryChange -= RefreshGet;
    }

    // Token: 0x06001A1B RID: 6683 RVA: 0x000C996C File Offset: 0x000C7D6C
    private void RefreshGet()
    {
        var data = CDataMgr.RedEquipGemBuy.GetDataByNumber(0);
        // Rows 0 and 1 fill cells 0 and 1, so mGemInfoCell needs at least two entries.
        mGemInfoCell[0].SetGem(data.GetData<int>(WDB_RedEquipGemBuy.ID));
        mGemInfoCell[1].SetGem(CDataMgr.RedEquipGemBuy.GetDataByNumber<int>(1, WDB_RedEquipGemBuy.ID));
    }

    // Token: 0x06001A1D RID: 6685 RVA: 0x000C99C8 File Offset: 0x000C7DC8
    private void ItemCreated(CItem item)
    {
        // Items without gem constants trigger no tip and no refresh.
        if (item.GemConst == null)
        {
            return;
        }

        var data = CDataMgr.Gem.GetData<int>(item.GetID(), CGemTableField.Type);
        // Gem types 6 and 7 show tip 45122; every gem, including those two, then refreshes the
        // costs.
        if (data == 6 || data == 7)
        {
            Client.DoTishiCentreSimple(45122, 1);
        }

        RefreshCost();
    }

    // Token: 0x06001A1F RID: 6687 RVA: 0x000C9A32 File Offset: 0x000C7E32
    private void OnBuyFirstGem()
    {
        // Only the request is sent here; the panel updates when the resulting item events arrive.
        CClientSendMessage.SendRedEquipGemExchange(
            CDataMgr.RedEquipGemBuy.GetDataByNumber<int>(0, WDB_RedEquipGemBuy.ID));
    }

    // Token: 0x06001A20 RID: 6688 RVA: 0x000C9A46 File Offset: 0x000C7E46
    private void OnBuySecondGem()
    {
        CClientSendMessage.SendRedEquipGemExchange(CDataMgr.RedEquipGemBuy.GetDataByNumber<int>(1, WDB_RedEquipGemBuy.ID));
    }

    public UILineFlowLayout mCostItemParent;

    public RedEquipGemInfoCell[] mGemInfoCell;
}
