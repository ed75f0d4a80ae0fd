/*
 * Shows the crafting recipe for a fairy equipment item: the target equip in the middle, a row of
 * top cells tracing the chain of parts opened so far, and bottom cells listing each required part
 * with its owned and needed counts. SetEquipId starts from the root equip. Clicking a bottom part
 * either leads to a battle where it drops or, when its scene id is negative, adds it to the top
 * row and shows its own recipe. Clicking a top cell trims the row back to that cell.
 * mCacheTargetEquipId follows whichever recipe is on screen, so inventory refreshes and the
 * combine button act on it.
 */
using UnityEngine;
using System.Collections.Generic;

public class FairyEquipCombineUI : MonoBehaviour
{
    public FairyEquipNoClickCell[] m_TopCells;
    public FairyEquipNoClickCell m_MiddleTopCell;
    public FairyEquipNoClickCell[] m_MiddleBottomImageCells;
    public UIButtonDataMessage[] m_MiddleBottomMessageCells;
    /// <summary>
    /// Root equip passed to SetEquipId; a craft event for this id closes the panel and returns to
    /// the info panel.
    /// </summary>
    private int mNeedEquip;
    /// <summary>
    /// Equip whose recipe fills the bottom row; rewritten by every SetBottomCells call and sent by
    /// OnCombineBtn.
    /// </summary>
    private int mCacheTargetEquipId;

    public void SetEquipId(int equipId)
    {
        mNeedEquip = equipId;
        CFairyEquip equip = new CFairyEquip(equipId);
        // Only the second and third top cells are hidden here, so the array needs at least three
        // entries; the first cell is left as it is.
        GameObjectOperator.SetGameObjectUnActive(m_TopCells[1]);
        GameObjectOperator.SetGameObjectUnActive(m_TopCells[2]);
        m_MiddleTopCell.SetItemData(equip);
        SetTopLeftCell(equipId);
        SetBottomCells(equipId);
    }

    /// <summary>
    /// Activates the first inactive top cell, wires its button to OnTopCellClick with its index and
    /// equip id, then shows that equip's recipe. If every top cell is already active, no cell
    /// changes but the bottom row still switches.
    /// </summary>
    private void SetTopLeftCell(int equipId)
    {
        CFairyEquip equip = new CFairyEquip(equipId);
        for (int i = 0; i < m_TopCells.Length; i++)
        {
            if (m_TopCells[i].gameObject.activeSelf)
            {
                continue;
            }
            GameObjectOperator.SetGameObjectActive(m_TopCells[i]);
            UIButtonDataMessage message = m_TopCells[i].GetComponent<UIButtonDataMessage>();
            message.user_data = new IndexAndEquip(i, equipId);
            message.target = gameObject;
            message.functionName = "OnTopCellClick";
            m_TopCells[i].SetItemData(equip);
            break;
        }
        SetBottomCells(equipId);
    }

    /// <summary>
    /// Hides every top cell after the clicked index, e.g. clicking index 0 while cells 0 to 2 are
    /// active hides 1 and 2, then shows the clicked equip's recipe.
    /// </summary>
    private void OnTopCellClick(IndexAndEquip indexAndEquip)
    {
        for (int i = 0; i < m_TopCells.Length; i++)
        {
            if (i <= indexAndEquip.index)
            {
                continue;
            }
            GameObjectOperator.SetGameObjectUnActive(m_TopCells[i]);
        }
        SetBottomCells(indexAndEquip.equipId);
    }

    private void SetBottomCells(int equiId)
    {
        mCacheTargetEquipId = equiId;
        CFairyEquip equip = new CFairyEquip(equiId);
        List<ItemIdAndCount> needs = equip.GetCombineNeedEquip();
        // Assumes the bottom cell arrays hold at least as many entries as the recipe's part count,
        // and cells past that count are hidden.
        for (int i = needs.Count; i < m_MiddleBottomMessageCells.Length; i++)
        {
            m_MiddleBottomMessageCells[i].gameObject.SetActive(false);
        }
        for (int i = needs.Count; i < m_MiddleBottomImageCells.Length; i++)
        {
            m_MiddleBottomImageCells[i].gameObject.SetActive(false);
        }
        // Each visible part's button sends its item id to OnSelectItem; the label reads
        // owned/needed, green when owned reaches the need (3/2) and red otherwise (1/2).
        for (int i = 0; i < needs.Count; i++)
        {
            m_MiddleBottomMessageCells[i].gameObject.SetActive(true);
            m_MiddleBottomImageCells[i].gameObject.SetActive(true);
            int countHave = Client.Inventory.GetFairyBag().GetItemCountByItemId(needs[i].ItemId);
            m_MiddleBottomMessageCells[i].user_data = needs[i].ItemId;
            m_MiddleBottomMessageCells[i].functionName = "OnSelectItem";
            m_MiddleBottomMessageCells[i].target = gameObject;
            m_MiddleBottomImageCells[i].SetItemData(new CItem(needs[i].ItemId, 0));
            if (countHave >= needs[i].ItemCount)
            {
                m_MiddleBottomMessageCells[i].GetComponentInChildren<UILabel>().text = ColorOperation.MakeGreenColor(countHave + "/" + needs[i].ItemCount);
            }
            else
            {
                m_MiddleBottomMessageCells[i].GetComponentInChildren<UILabel>().text = ColorOperation.MakeRedColor(countHave + "/" + needs[i].ItemCount);
            }
        }
    }

    /// <summary>
    /// Subscriptions are paired with OnDisable, so a hidden panel neither refreshes nor reacts to
    /// crafting.
    /// </summary>
    void OnEnable()
    {
        Singleton<Client>.Instance.FairyEquipCraftEve += FairyEquipCraftEve;
        Singleton<Client>.Instance.InventoryChange += RefreshUI;
    }

    private void RefreshUI()
    {
        SetBottomCells(mCacheTargetEquipId);
    }

    void OnDisable()
    {
        Singleton<Client>.Instance.FairyEquipCraftEve -= FairyEquipCraftEve;
        Singleton<Client>.Instance.InventoryChange -= RefreshUI;
    }

    /// <summary>
    /// Crafting the root equip swaps this panel for the sibling info panel held by the parent
    /// FairyEquipUI; any other crafted id shows that id's recipe.
    /// </summary>
    private void FairyEquipCraftEve(int equipId)
    {
        if (equipId == mNeedEquip)
        {
            GameObjectOperator.SetGameObjectUnActive(gameObject);
            FairyEquipInfoUI equipInfo = transform.parent.GetComponent<FairyEquipUI>().m_EquipInfoUI;
            GameObjectOperator.SetGameObjectActive(equipInfo);
            equipInfo.RefreshUI();
        }
        else
        {
            SetBottomCells(equipId);
        }
    }

    private void OnCombineBtn()
    {
        CClientSendMessage.SendFairyEquipCraft(mCacheTargetEquipId);
    }

    /// <summary>
    /// A scene id of 0 or more means the part drops in battle: 0 or an unopened battle shows prompt
    /// 47026, otherwise the guide controller opens it. A negative id means the part is craftable,
    /// so it goes into the top row.
    /// </summary>
    private void OnSelectItem(int itemId)
    {
        CFairyEquip equip = new CFairyEquip(itemId);
        int sceneId = equip.GetSceneId();
        if (sceneId >= 0)
        {
            if (sceneId == 0 || Client.BattleMgr.CheckBattleOpened(sceneId) == false)
            {
                Client.DoTishiCentreSimple(47026, 1);
            }
            else
            {
                GuideViewController guideCtrl = UIRoot.mSelf.mViewController.GetComponent<GuideViewController>();
                if (guideCtrl != null)
                {
                    guideCtrl.OpenBattle(sceneId);
                }
            }
        }
        else
        {
            SetTopLeftCell(itemId);
        }
    }

    /// <summary>
    /// Payload carried by top cell buttons so OnTopCellClick knows both the position to trim at and
    /// the equip to show.
    /// </summary>
    private class IndexAndEquip
    {
        public int index;
        public int equipId;

        public IndexAndEquip(int ind, int equip)
        {
            index = ind;
            equipId = equip;
        }
    }
}
