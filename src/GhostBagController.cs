/*
 * Ghost inventory bag built on BaseBag, with GhostBagRowCell as its row type. Each refresh
 * rebuilds the shared sorted item list from the ghost container. It also sorts the equipped ghosts
 * on their own with the same comparer and records their ids in that order. It then raises the
 * client's bag-change event with m_GhostUI so the rows redraw.
 */
using UnityEngine;
using System.Collections;
using net_protocol;

// 幻灵背包
public class GhostBagController : BaseBag
{
    public GameObject m_GhostUI;
    protected override System.Type GetRowCellComponentType() { return typeof(GhostBagRowCell); }
    protected override string GetRowCellPrefabPath() { return UIPrefabDummy.GetUIPrefabPath("Ghost/GhostBagRowCell"); }

    protected override void Start()
    {
        base.Start();

        // 临时做法，让背包滚动区域初始化
        StartCoroutine("WaitToRefreshBag");
    }

    public void RefreshBag()
    {
        OnItemLoaded();
    }

    private IEnumerator WaitToRefreshBag()
    {
        // yield return 1 resumes on the next frame, after base setup has run.
        yield return 1;
        OnItemLoaded();
    }

    //刷新幻灵单元格时调用
    private void OnItemLoaded()
    {
        // Cleared first so each refresh starts empty; empty slots are skipped and no item is
        // listed twice.
        Client.GhostMar.SortedGhostBagItems.Clear();

        CContainer bag = Client.Inventory.GetGhostBag();
        int nCapability = bag.GetCapability();

        ArrayList equipItems = new ArrayList(); //装备中
        for (int i = 0; i < nCapability; i++)
        {
            CItem item = bag.LookItem(i);
            if (item == null)
                continue;

            // Equip == 1 marks an equipped ghost, which is also collected for the id list.
            if (item.MutableGhost.Equip == 1)
                equipItems.Add(item);

            Client.GhostMar.SortedGhostBagItems.Add(item);
        }

        //先把开锁的放在最前面，然后再把装备武器的放在最前面
        GhostBagCompare com =new GhostBagCompare();
        Client.GhostMar.SortedGhostBagItems.Sort(com);
        equipItems.Sort(com);
        // CurEquipItemsID ends up in the same comparer order as the bag list.
        Client.GhostMar.CurEquipItemsID.Clear();
        for (int i = 0; i < equipItems.Count; i++)
        {
            CItem item = equipItems[i] as CItem;
            if (item != null)
            {
                Client.GhostMar.CurEquipItemsID.Add(item.m_lItemID);
            }
        }

        Client.DoGhostBagChange(m_GhostUI);
    }
}
