/*
 * A row of a bag table whose data is its row index. Each row covers three slots, so row 2 has
 * StartIndex 6 and an exclusive EndIndex of 9. Awake collects the row's drag objects and adds the
 * item-cell component to each. One frame later it points all of them at the target of the row's
 * own UIDragObject. SetCellData stores the index and calls RefreshCells, which subclasses fill in.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Collections;

public class BaseBagRowCell : BaseTableViewCell
{
    protected int mCellRowIndex;
    protected UIDragObject[] m_DragGos;
    protected ItemCellData[] m_Cells;

    public override void SetCellData(object cellData)
    {
        base.SetCellData(cellData);
        mCellRowIndex = (int)cellData;

        RefreshCells();        
    }

    public virtual void RefreshCells() 
    {
        
    }

    public virtual System.Type GetItemCellComponentType()
    {
        return typeof(CItemData);
    }

    protected virtual void Awake()
    {
        InitCells();
    }

    public int StartIndex
    {
        get
        {
            return mCellRowIndex * 3;
        }
    }

    public int EndIndex
    {
        get
        {
            return StartIndex + 3;
        }
    }

    protected void InitCells()
    {
        // When a container component is present, it lists the drag objects explicitly. Otherwise
        // every child UIDragObject is used, including inactive ones.
        var cellInfos = GetComponent<BaseBagRowCellInfoContainer>();
        if (cellInfos != null)
        {
            m_DragGos = cellInfos.mDragGos;
        }
        else
        {
            m_DragGos = GetComponentsInChildren<UIDragObject>(true);
        }

        if (m_DragGos == null || m_DragGos.Length == 0)
        {
            return;
        }

        for (int i = 0; i < m_DragGos.Length; i++)
        {
            Component comp = m_DragGos[i].gameObject.GetComponent(GetItemCellComponentType());
            if (comp == null)
            {
                m_DragGos[i].gameObject.AddComponent(GetItemCellComponentType());
            }
        }

        StartCoroutine(WaitToInitDragTarget());
    }

    private IEnumerator WaitToInitDragTarget()
    {
        // Waits one frame. The null checks stop the work if the row was destroyed in the meantime.
        yield return 0;

        if (this == null || gameObject == null || m_DragGos == null)
        {
            yield break;
        }

        var dragObject = GetComponent<UIDragObject>();
        Transform dragTarget = null;
        if (dragObject != null)
        {
            dragTarget = dragObject.target;
        }

        for (int i = 0; i < m_DragGos.Length; i++)
        {
            m_DragGos[i].target = dragTarget;
        }
    }
}
