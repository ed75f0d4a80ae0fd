/*
 * Shows the rune bag as a horizontal strip of cells that the player pages through one rune at a
 * time, choosing the rune in the centre. On enable it subscribes to rune updates, copies the bag
 * into mItemLists behind a leading null entry, puts the strip back at CurIndex 0 and refreshes;
 * each rune update rebuilds the list. Paging slides the whole strip with a SpringPosition, and
 * LateUpdate refreshes again once the strip settles. Refresh writes the centre rune's name and
 * locked attributes to the labels, stores its id in Client.RuneMgr.HeritageRightItemID and whitens
 * the centre cell while dimming its two neighbours.
 */
using System.Collections;
using UnityEngine;

public class RuneHeriBagController : MonoBehaviour
{
    /*装备格子管理器，负责管理10个格子的显示*/
    public RuneItemCell[] ItemCells;
    /*显示可合成物品的状态的Label*/
    public GameObject[] ComposeLblObj;
    /*显示选择的物品和未选择时的显示的Label,由于是可合成物品所以类型为CItem*/
    public UILabel SelectLbl;
    /*背包物品的列表,包含上一个和下一个按钮*/
    private ArrayList mItemLists = new ArrayList();
    /*判断是移动没有*/
    private bool m_bMove = false;
    /*显示的背包中心下标,移动一页的格子也只是移动中间的格子所以不会出现黑格的情况*/
    public int CurIndex = -1;

    private void OnEnable()
    {
        Singleton<Client>.Instance.RuneUpdate += OnRuneUpdate;

        // Order matters: InitBag must fill mItemLists before InitPos checks its count, and Refresh
        // reads the CurIndex that InitPos sets.
        InitBag();
        InitPos();
        Refresh();
    }

    private void OnDisable()
    {
        Singleton<Client>.Instance.RuneUpdate -= OnRuneUpdate;

        // Clearing the list and stopping the spring means the next OnEnable starts from a rebuilt
        // list, with no strip still sliding toward an old target.
        mItemLists.Clear();
        StopSP();
    }
    /// <summary>
    /// 停止弹簧的震动
    /// </summary>
    private void StopSP()
    {
        SpringPosition sp = gameObject.GetComponent<SpringPosition>();
        if (sp != null)
        {
            if (sp.enabled)
            {
                sp.enabled = false;
            }
        }
    }

    private void InitPos()
    {
        // The leading null entry keeps the count at 1 or more after InitBag, so this always resets
        // CurIndex to 0 and puts the strip back at x 0.
        if (mItemLists.Count > 0)
        {
            CurIndex = 0;
            Vector3 pos = gameObject.transform.localPosition;
            pos.x = 0;
            gameObject.transform.localPosition = pos;
        }
    }

    /// <summary>
    /// 初始化并刷新背包
    /// </summary>
    private void InitBag()
    {
        CContainer bag = Client.Inventory.GetRuneBag();
        // cap is the last slot index, so the loop reads slots 0 through capacity minus 1; empty
        // slots are skipped, so runes are packed into the list with no gaps.
        int cap = bag.GetCapability() - 1;

        mItemLists.Clear();
        /*第一个添加一个空元素此时显示的是添加按钮*/
        mItemLists.Add(null);
        for (int i = 0; i <= cap; i++)
        {
            CItem item = bag.LookItem(i);

            if (item != null)
            {
                // The tooltip type is changed on the clone, not on the bag's own item, so cells in
                // this strip show no tooltip while the bag item keeps its setting.
                CItem clone = item.Clone();
                clone.MutableRune.TooltipType = EnumRune_ToolTip.EnmRune_ToolTip_None;
                
                mItemLists.Add(clone);
            }
        }
        for (int i = 0; i < ItemCells.Length; i++)
        {
            // Cells sit 119 apart from x 39, matching the 119-per-step offset in OnTurnPage and
            // LateUpdate. With the strip at x = -119 * CurIndex, cell CurIndex + 1 always lands at
            // 158; for CurIndex 2 the strip is at -238 and cell 3 at 396, which gives 158.
            ItemCells[i].transform.localPosition = new Vector3(39 + i * 119, 0, 0);
            ItemCells[i].SetItemData(null);
        }

        /*未满的直接在中心位置显示,满的也只能显示10个*/
        for (int index = 0; index < mItemLists.Count && index < ItemCells.Length; index++)
        {
            // Cell 0 gets the leading null entry; runes beyond the cell count stay in the list but
            // are never drawn.
            ItemCells[index].SetItem((mItemLists[index] as CItem));
        }
    }


    /// <summary>
    /// 设置图标显示
    /// </summary>
    private void SetTransForm()
    {
        // Cell CurIndex is dimmed, cell CurIndex + 1 (the centre) is whitened and cell CurIndex +
        // 2 is dimmed, so CurIndex must stay within 0 to ItemCells.Length - 3, which InitPos and
        // OnTurnPage keep.
        UITexture tempTexture = ItemCells[CurIndex].GetComponentInChildren<UITexture>();
        UISlicedSprite tempSprite = ItemCells[CurIndex].GetComponentInChildren<UISlicedSprite>();
        if (null != tempTexture)
        {
            tempTexture.color = CItemData.DisableColor;
        }
        if (null != tempSprite)
        {
            tempSprite.color = CItemData.DisableColor;
        }

        UITexture tempTexture1 = ItemCells[CurIndex + 1].GetComponentInChildren<UITexture>();
        UISlicedSprite tempSprite1 = ItemCells[CurIndex + 1].GetComponentInChildren<UISlicedSprite>();

        if (null != tempTexture1)
        {
            tempTexture1.color = Color.white;
        }
        if (null != tempSprite1)
        {
            tempSprite1.color = Color.white;
        }

        UITexture tempTexture2 = ItemCells[CurIndex + 2].GetComponentInChildren<UITexture>();
        UISlicedSprite tempSprite2 = ItemCells[CurIndex + 2].GetComponentInChildren<UISlicedSprite>();
        if (null != tempTexture2)
        {
            tempTexture2.color = CItemData.DisableColor;
        }
        if (null != tempSprite2)
        {
            tempSprite2.color = CItemData.DisableColor;
        }
    }

    /// <summary>
    /// 刷新显示
    /// </summary>
    private void Refresh()
    {
        SetSelectInfo();
        SetTransForm();
    }
    /// <summary>
    /// 刷新状态信息
    /// </summary>
    private void SetSelectInfo()
    {
        // Every attribute label is hidden first, so labels from the previous centre rune do not
        // linger.
        SelectLbl.text = string.Empty;
        for (int index = 0; index < ComposeLblObj.Length; index++)
        {
            ComposeLblObj[index].SetActive(false);
        }

        CItem tempItem = null;
        // The centre entry is CurIndex + 1, and since CurIndex never drops below 0 this never
        // reads the leading null. When the list holds only that null, the heritage id becomes -1
        // and the labels stay empty.
        if (mItemLists.Count > (CurIndex + 1))
        {
            tempItem = mItemLists[(CurIndex + 1)] as CItem;
            Client.RuneMgr.HeritageRightItemID = tempItem.m_lItemID;
        }
        else
        {
            Client.RuneMgr.HeritageRightItemID = -1;
        }
        
        if (null != tempItem)
        {
            SelectLbl.text = tempItem.GetName();
            SelectLbl.color = tempItem.GetQuatityColor();
            for (int index = 0; index < tempItem.Rune_slots.Count; index++)
            {
                for (int indexj = 0; indexj < tempItem.Rune_slots[index].rune_attrs.Count; indexj++)
                {
                    // Only attributes with a non-zero locked value are shown; each turns on the
                    // label object at index attrId, so attrId must be a valid index into
                    // ComposeLblObj. Two attributes with the same attrId share one label, and the
                    // later one's text wins.
                    if (tempItem.Rune_slots[index].rune_attrs[indexj].locked != 0)
                    {
                        int tempEffect = tempItem.Rune_slots[index].rune_attrs[indexj].effect;
                        int tempValue = tempItem.Rune_slots[index].rune_attrs[indexj].value;
                        int tempattrId = tempItem.Rune_slots[index].rune_attrs[indexj].attrId;
                        string str = string.Format("{0} +{1:d}", CDataMgr.GetPublicEffectString(tempEffect), tempValue);
                        ComposeLblObj[tempattrId].SetActive(true);
                        UILabel tempLbl = ComposeLblObj[tempattrId].GetComponentInChildren<UILabel>();
                        tempLbl.text = str;
                    }
                }
            }
        }

    }

    /// <summary>
    /// 移动到指定位置
    /// </summary>
    /// <param name="dest"></param>
    private void moveTarget(Vector3 dest)
    {
        // Spring strength 5, independent of time scale and in local space; setting m_bMove lets
        // LateUpdate detect arrival.
        SpringPosition sp = SpringPosition.Begin(this.gameObject, dest, 5);
        sp.ignoreTimeScale = true;
        sp.worldSpace = false;
        m_bMove = true;
    }

    /// <summary>
    /// 翻页
    /// </summary>
    /// <param name="dir"></param>
    private void OnTurnPage(int dir)
    {
        
        // dir 0 pages back, dir 1 pages forward, and any other value only refreshes. Refresh runs
        // at once while the spring is still moving, then again from LateUpdate when it settles.
        if (dir == 0)
        {
            if (CurIndex >= 1)
            {
                CurIndex--;
                Vector3 vec = gameObject.transform.localPosition;
                vec.x = 0 - 119 * CurIndex;
                moveTarget(vec);
            }
        }
        else if (dir == 1)
        {
            // Caps forward paging so SetTransForm's CurIndex + 2 read stays within the cell array
            // and the centre stays on a listed rune.
            if (CurIndex >= 0 && CurIndex < ItemCells.Length - 3 && CurIndex < mItemLists.Count - 2)
            {
                CurIndex++;
                Vector3 vec = gameObject.transform.localPosition;
                vec.x = 0 - 119 * CurIndex;
                moveTarget(vec);
            }
        }
        Refresh();
    }

    private void LateUpdate()
    {
        if (m_bMove)
        {
            Vector3 pos = gameObject.transform.localPosition;
            // Arrival is judged on x alone, within 1 unit of -119 * CurIndex.
            float dist = pos.x - (0 - 119 * CurIndex);
            if (Mathf.Abs(dist) < 1f)
            {
                m_bMove = false;
                Refresh();
            }
        }
    }

    private void OnRuneUpdate(int flag)
    {
        // Rebuilds the list without resetting CurIndex or the strip position, so the same centre
        // index stays in view.
        InitBag();
        Refresh();
    }

}
