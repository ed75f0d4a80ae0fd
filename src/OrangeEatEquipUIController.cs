/*
 * A popup that lists bag items the player can feed to raise luck for mCombineTypeId. One group is
 * equipment at the type's level, the other is swallow items, and each row is an
 * OrangeEquipEatCell. Start subscribes to OrangeCombineLuck and draws once, and every later luck
 * update rebuilds the whole list. OnDestroy removes the handler. The creator must set
 * mCombineTypeId before Start runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class OrangeEatEquipUIController : MonoBehaviour
{
    public UILabel LuckLbl;
    public UILineFlowLayout NodeForCells;
    public GameObject OrangEquipEatCellPrefab;
    public GameObject DragSprite;
    public GameObject NoRightEquipLbl;

    /// <summary>
    /// Position of the cell list from the first build. Later rebuilds move the list back to it.
    /// </summary>
    private Vector3 mOrgPos;
    bool isFirst = true;
    public int mCombineTypeId;
    void Start()
    {
        Client.Instance.OrangeCombineLuck += OnGetCombineLuck;
        // Draws the current luck and the list right away rather than waiting for the next luck
        // update.
        OnGetCombineLuck();
        mOrgPos = NodeForCells.transform.position;
    }

    void OnDestroy()
    {
        Client.Instance.OrangeCombineLuck -= OnGetCombineLuck;
    }

    private void OnGetCombineLuck()
    {
        int luck = 0;
        Client.Instance.OrangeLuckMap.TryGetValue(mCombineTypeId, out luck);
        LuckLbl.text = luck + "/100";
        InitCombineLuckPanel();
    }

    private void InitCombineLuckPanel()
    {
        List<CItem> itemList = new List<CItem>();
        List<CItem> itemSwallow = new List<CItem>();
        // A new manager is created on each rebuild. Equipment is filtered by the level
        // GetEquipLvByTypeId returns for this type.
        OrangeCombineManager mgr = new OrangeCombineManager();
        itemList = mgr.GetSSEquipFromBag(mgr.GetEquipLvByTypeId(mCombineTypeId));
        itemSwallow = mgr.GetSwallowFromBag();

        // Removes the old cells and empties the layout's child list before anything is added.
        NGUITools.RemoveChild(NodeForCells.transform);
        NodeForCells.childrens.Clear();
        for (int i = 0; i < itemList.Count; i++)
        {
            GameObject goItemCell = NGUITools.AddChildNotLoseScale(NodeForCells.gameObject, OrangEquipEatCellPrefab);
            OrangeEquipEatCell itemCell = goItemCell.GetComponent<OrangeEquipEatCell>();
            itemCell.SetEquipEatItemCellData(itemList[i] as CEquipItem, mCombineTypeId);
            // Each cell is tied to the list for dragging and gets a UIDragObject linked to
            // DragSprite before it joins the layout.
            GameObjectOperator.DragObjectConnectToTarget(NodeForCells.gameObject, goItemCell);
            UIDragObject drag = goItemCell.AddComponent<UIDragObject>();
            GameObjectOperator.DragObjectConnectToTarget(drag, DragSprite, -1.0f, true, true, true);
            NodeForCells.AddChild(goItemCell, false);
        }

        // Swallow items are added after the equipment, so they appear at the end of the list.
        for (int i = 0; i < itemSwallow.Count; i++)
        {
            GameObject goItemCell = NGUITools.AddChildNotLoseScale(NodeForCells.gameObject, OrangEquipEatCellPrefab);
            OrangeEquipEatCell itemCell = goItemCell.GetComponent<OrangeEquipEatCell>();
            itemCell.SetSwallowItemCellData(itemSwallow[i], mCombineTypeId);
            GameObjectOperator.DragObjectConnectToTarget(NodeForCells.gameObject, goItemCell);
            UIDragObject drag = goItemCell.AddComponent<UIDragObject>();
            GameObjectOperator.DragObjectConnectToTarget(drag, DragSprite, -1.0f, true, true, true);
            NodeForCells.AddChild(goItemCell, false);
        }

        // Shows the empty-list label when no cells were added.
        if (NodeForCells.childrens.Count == 0)
        {
            NoRightEquipLbl.SetActive(true);
        }
        NodeForCells.mRefreshCount++;

        // The first build records the list position and later builds snap back to it. This runs
        // during the first call from Start.
        if (isFirst)
        {
            mOrgPos = NodeForCells.transform.position;
            isFirst = false;
        }
        else
        {
            NodeForCells.transform.position = mOrgPos;
        }
    }   

    void OnClose()
    {
        // Closing destroys the whole popup, and OnDestroy then unsubscribes from luck updates.
        Destroy(gameObject);
    }
}

/// <summary>
/// One row of the feeding list. It shows the item, name, use level, profession and luck gain, and
/// sends the feed request after confirmation.
/// </summary>
public class OrangeEquipEatCell : MonoBehaviour
{
    public EquipBaseItemCell ItemCell;
    public UILabel ItemNameLbl;
    public UILabel UseLvlLbl;
    public UILabel OccupationLbl;
    public UILabel LuckNumLbl;

    /// <summary>
    /// Luck gain found in the table, shown on the row and in the confirm message. It stays 0 when
    /// no row matches.
    /// </summary>
    private int luck = 0;
    private int mType;
    private CEquipItem equip;
    private CItem swallow;
    /// <summary>
    /// Chooses which id and flag OnEatEquipBtn sends.
    /// </summary>
    private bool isSwallow;

    public void SetEquipEatItemCellData(CEquipItem item, int type)
    {
        ItemCell.SetItem(item);
        ItemNameLbl.text = item.GetColorName();
        UseLvlLbl.text = item.GetUseLevel().ToString();
        OccupationLbl.text = item.GetUseProfessionStr();
        mType = type;
        equip = item;
        // Like OrangeEatCell, the last row matching use level, prefix level and type wins. Each
        // matching row also tags the name with its prefix level.
        WDBSheetLine sheet = null;
        int count = CDataMgr.EquipCombineLuckEat.GetRecordCount();
        for (int i = 0; i < count; i++)
        {
            sheet = CDataMgr.EquipCombineLuckEat.GetDataByNumber(i);
            int equipLvl = (int)sheet.GetData(EquipCombineLuckEatTableField.EquiLv);
            int prefixLvl = (int)sheet.GetData(EquipCombineLuckEatTableField.PrefixLevel);
            int isSwallow = (int)sheet.GetData(EquipCombineLuckEatTableField.Type);
            if (equipLvl == equip.GetUseLevel() && equip.GetPrefixLevel() == prefixLvl && isSwallow == mType)
            {
                luck = (int)sheet.GetData(EquipCombineLuckEatTableField.AddLuckNum);
                SetPrefixLevelToName(prefixLvl);
            }
        }
        LuckNumLbl.text = String.Format(CDataMgr.GetText(42011), luck);
    }

    public void SetSwallowItemCellData(CItem item, int type)
    {
        ItemCell.SetItem(item);
        ItemNameLbl.text = item.GetColorName();
        UseLvlLbl.text = item.GetUseLevel().ToString();
        OccupationLbl.text = item.GetUseProfessionStr();
        mType = type;
        swallow = item;
        isSwallow = true;
        WDBSheetLine sheet = null;
        int count = CDataMgr.EquipCombineLuckEat.GetRecordCount();
        // Only rows with a nonzero ItemId count. The first row matching both the type and the
        // item's template id wins because of the break.
        for (int i = 0; i < count; i++)
        {
            int itemId = CDataMgr.EquipCombineLuckEat.GetDataByNumber<int>(i, EquipCombineLuckEatTableField.ItemId);
            if (itemId != 0)
            {
                sheet = CDataMgr.EquipCombineLuckEat.GetDataByNumber(i);
                int swallowType = sheet.GetData<int>(EquipCombineLuckEatTableField.Type);
                int itemID = sheet.GetData<int>(EquipCombineLuckEatTableField.ItemId);
                if (mType == swallowType && item.GetID() == itemID)
                {
                    luck = sheet.GetData<int>(EquipCombineLuckEatTableField.AddLuckNum);
                    break;
                }
            }
        }
        LuckNumLbl.text = String.Format(CDataMgr.GetText(42011), luck);
    }

    /// <summary>
    /// Inserts the tag three characters before the end of the label text. With text "abcdef",
    /// prefix 2 gives "abc(S)def", and prefixes other than 1 or 2 add nothing.
    /// </summary>
    private void SetPrefixLevelToName(int prefixLevel)
    {
        if (prefixLevel == 1)
        {
            ItemNameLbl.text = ItemNameLbl.text.Insert(ItemNameLbl.text.Length - 3, "(SS)");
        }
        else if (prefixLevel == 2)
        {
            ItemNameLbl.text = ItemNameLbl.text.Insert(ItemNameLbl.text.Length - 3, "(S)");
        }
    }

    /// <summary>
    /// Confirms before feeding, and a type already at luck 100 shows prompt 42008. Swallow items
    /// send flag 1 with the template id, while equipment sends flag 0 with its unique m_lItemID.
    /// </summary>
    void OnEatEquipBtn()
    {
        MessageBox mb = new MessageBox();
        mb.Show(string.Format(CDataMgr.GetText(42006), luck), null, delegate
        {
            int beforeLuck = 0;
            Client.Instance.OrangeLuckMap.TryGetValue(mType, out beforeLuck);
            if (beforeLuck == 100)
            {
                Client.DoTishiCentreSimple(42008);
            }
            else
            {
                if (isSwallow)
                {
                    CClientSendMessage.SendOrangeEatForLuck(mType, 1, swallow.GetID());
                }
                else
                {
                    CClientSendMessage.SendOrangeEatForLuck(mType, 0, equip.m_lItemID);
                }
            }
        });
    }
}
