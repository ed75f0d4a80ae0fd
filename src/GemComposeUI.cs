/*
 * Shows the gem compose panel for the gem chosen in Client.GemStoneMgr.ComposeGemID. RefreshUI
 * runs on the client refresh event and puts that gem in GemToCell. It fills one slot of
 * m_EnchaseArray for each inventory item carrying the gem's LvID id, leaves the rest empty, and
 * clears every slot when no gem is chosen. The compose buttons show a tip when fewer than four
 * such items exist. A GemMerge event plays a two-second effect over GemToCell and refreshes the
 * panel, and disabling clears the chosen gem.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
/// <summary>
/// 宝石合成。
/// </summary>
public class GemComposeUI : MonoBehaviour
{
    /// <summary>
    /// Number of items a single compose needs.
    /// </summary>
    private const int CountComposeOne = 4;

    public GemEnchaseCell[] m_EnchaseArray;

    public GemEnchaseCell GemToCell;
    private void OnEnable()
    {
        Singleton<Client>.Instance.RefreshGemEquipUI += RefreshUI;
        Singleton<Client>.Instance.GemMerge += HandleGemMerge;
    }
    private void OnDisable()
    {
        // Clearing the chosen gem means the panel reopens with nothing selected.
        Client.GemStoneMgr.ComposeGemID = 0;
        Singleton<Client>.Instance.RefreshGemEquipUI -= RefreshUI;
        Singleton<Client>.Instance.GemMerge -= HandleGemMerge;
    }
    void RefreshUI()
    {
        int composeGemID = Client.GemStoneMgr.ComposeGemID;
        // Zero or below means no gem is chosen.
        if (composeGemID > 0)
        {
            CItem gemItem = new CItem(composeGemID, 0);

            GemToCell.SetItem(gemItem);

            int nextGemID = CDataMgr.Gem.GetData<int>(composeGemID, CGemTableField.LvID);
            CContainer gemContianer = Client.Inventory.GetContainerEx(2);
            int totalCount = gemContianer.GetCapability();
            int itemNum = 0;
            // Quantities of all matching stacks are summed, so stacks of 3 and 2 give 5.
            for (int i = 0; i < totalCount; i++)
            {
                CItem tmpItem = gemContianer.LookItem(i);
                if (tmpItem != null && tmpItem.GetID() == nextGemID)
                {
                    itemNum += tmpItem.m_nQuantity;
                }
            }

            for (int i = 0; i < m_EnchaseArray.Length; i++)
            {
                // 清理上次遗留的锁
                m_EnchaseArray[i].m_Lock.enabled = false;

                // Slots whose index is below the count get a display item. For example, 2 items
                // fill slots 0 and 1, while 5 items fill all of four slots.
                if (i >= itemNum)
                {
                    m_EnchaseArray[i].SetItemProto(null);
                }
                else
                {
                    CItem tempCItem = new CItem();
                    tempCItem.Init(nextGemID, 0, 0, string.Empty);
                    // Display copies get no tooltip.
                    tempCItem.GemMutable.ToolTipType = EnmGem_ToolTip.EnmGem_ToolTip_None;

                    m_EnchaseArray[i].SetItemProto(tempCItem);
                }
            }
        }
        else
        {
            GemToCell.SetItem(null);
            for (int i = 0; i < m_EnchaseArray.Length; i++)
            {
                m_EnchaseArray[i].SetItemProto(null);
                // 清理上次遗留的锁
                m_EnchaseArray[i].m_Lock.enabled = false;
            }
        }
    }

    void OnCompose()
    {
        if (Client.GemStoneMgr.ComposeGemID != 0)
        {
            int nextGemID = CDataMgr.Gem.GetData<int>(Client.GemStoneMgr.ComposeGemID, CGemTableField.LvID);
            CContainer gemContianer = Client.Inventory.GetContainerEx(2);
            // Counted with GetItemCountByItemId here, while OnAdCompose sums the stacks itself;
            // both compare the result with four.
            int currNum = gemContianer.GetItemCountByItemId(nextGemID);

            if (currNum < CountComposeOne)
            {
                Client.DoTishiCentreSimple(-25500, 1);
            }
        }
    }

    void OnAdCompose()
    {
        if (Client.GemStoneMgr.ComposeGemID != 0)
        {
            int nextGemID = CDataMgr.Gem.GetData<int>(Client.GemStoneMgr.ComposeGemID, CGemTableField.LvID);
            CContainer gemContianer = Client.Inventory.GetContainerEx(2);
            int totalCount = gemContianer.GetCapability();
            int itemNum = 0;
            for (int i = 0; i < totalCount; i++)
            {
                CItem tmpItem = gemContianer.LookItem(i);
                if (tmpItem != null && tmpItem.GetID() == nextGemID)
                {
                    itemNum += tmpItem.m_nQuantity;
                }
            }

            // Integer division means 3 items give 0 groups, so the tip is shown.
            if (itemNum / CountComposeOne < 1)
            {
                Client.DoTishiCentreSimple(-25500, 1);
            }
        }
    }

    private void HandleGemMerge(int gemID)
    {
        StartCoroutine(PlayEffect(this.GemToCell.transform));
    }

    private IEnumerator PlayEffect(Transform slot)
    {
        GameObject gPrefab = Resources.Load("Prefab/UI/GemMergeUIAnim", typeof(GameObject)) as GameObject;
        Transform initTrans = gPrefab.transform;
        // A new effect instance is made for each merge and placed at the slot's local position
        // under the slot's parent.
        GameObject gObject = (GameObject)GameObject.Instantiate(gPrefab, initTrans.position, initTrans.rotation);

        gObject.transform.parent = slot.parent;
        gObject.transform.localScale = new Vector3(1, 1, 1);
        gObject.transform.localPosition = slot.localPosition;

        // The panel refreshes right away, before the two-second wait ends and the effect is
        // destroyed.
        RefreshUI();

        yield return new WaitForSeconds(2.0f); // 动画2秒
        GameObject.Destroy(gObject);
    }
}
