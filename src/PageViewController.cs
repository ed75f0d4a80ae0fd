/*
 * Pages through a list of data by sliding this object along local x, where page n sits at x =
 * -m_PageSize * n. Only two cells are used, and they leapfrog each other by two page widths.
 * SetDataSources builds and places the cells. Each LateUpdate then clamps the position, derives
 * the page from x, refills and moves the cells, updates the previous and next buttons and sends
 * the page index to m_EventReceiver. MoveToPage springs or snaps to a page for the buttons and the
 * release handler. A one-item list gets a single fixed cell and keeps no data list.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PageViewController : MonoBehaviour {
    public GameObject                   m_CellPrefab;
    public GameObject                   m_EventReceiver;
    public GameObject                   m_PreBtn;
    public GameObject                   m_NextBtn;
    /// <summary>
    /// Width of one page in local units; it must not be zero, since LateUpdate uses it as an
    /// integer divisor.
    /// </summary>
    public int                          m_PageSize;
    
    /// <summary>
    /// Message name sent to m_EventReceiver with the new page index.
    /// </summary>
    private string                      m_TurnPageCall = "TurnToPage";
    /// <summary>
    /// Number of cells created; SetOrgDataAndPos and LateUpdate index cells 0 and 1 directly, so
    /// fewer than two would fail.
    /// </summary>
    private int                         m_MinCount = 2;
    private List<BasePageViewCell>      m_PageCells;
    private List<object>                m_DataSources;
    /// <summary>
    /// -1 means no page yet, so the first LateUpdate after SetDataSources sees a change and fills
    /// the cells.
    /// </summary>
    private int                         m_CurrentPage = -1;
    /// <summary>
    /// Target of the last animated MoveToPage, reapplied in OnSpringEnd.
    /// </summary>
    private Vector3                     m_CachePos;
    /// <summary>
    /// x limits for the strip: left is page 0 (x = 0) and right is the last page; y and z are
    /// copied from the position at the time they were computed.
    /// </summary>
    private Vector3                     m_LeftRange = Vector3.zero;
    private Vector3                     m_RightRange = Vector3.zero;
    /// <summary>
    /// When set, cells receive CellStartMove and CellEndMove messages around presses and springs.
    /// </summary>
    public bool                         NeedCastDragMsg;

    public object CurPageData
    {
        get
        {
            if (m_DataSources == null ||
                m_CurrentPage < 0 ||
                m_CurrentPage >= m_DataSources.Count)
            {
                // In single-item mode m_DataSources stays null, so the data comes from the lone
                // cell; with two cells and no page yet this returns null.
                if(m_PageCells != null && m_PageCells.Count == 1)
                {
                    return m_PageCells[0].m_Data;
                }
                return null;
            }
            return m_DataSources[m_CurrentPage];
        }
    }

    /// <summary>
    /// OnPreBtn and OnNextBtn are reached through these string names, so renaming them breaks the
    /// buttons.
    /// </summary>
    void OnEnable()
    {
        if (m_PreBtn != null)
        {
            UIButtonMessage tempBtnMsg = m_PreBtn.GetComponent<UIButtonMessage>();
            if (tempBtnMsg != null)
            {
                tempBtnMsg.target = gameObject;
                tempBtnMsg.functionName = "OnPreBtn";
            }
        }
        if (m_NextBtn != null)
        {
            UIButtonMessage tempBtnMsg = m_NextBtn.GetComponent<UIButtonMessage>();
            if (tempBtnMsg != null)
            {
                tempBtnMsg.target = gameObject;
                tempBtnMsg.functionName = "OnNextBtn";
            }
        }
    }

	/// <summary>
	/// Destroys the cells at once and resets every paging field so SetDataSources can rebuild from
	/// scratch; the buttons are left as they are.
	/// </summary>
	public void Clear()
    {
        if (m_PageCells != null && m_PageCells.Count > 0)
        {
            for (int i = 0; i < m_PageCells.Count; ++i)
            {
                GameObject.DestroyImmediate(m_PageCells[i].gameObject);
            }
        }
        m_CachePos      = Vector3.zero;
        m_LeftRange     = Vector3.zero;
        m_RightRange    = Vector3.zero;
        m_PageCells     = null;
        m_CurrentPage   = -1;
        m_DataSources   = null;
    }

    /// <summary>
    /// 设置数据源
    /// </summary>
    /// <param name="dataSources"></param>
    /// <param name="orgPage"></param>
    public void SetDataSources<T>(List<T> dataSources, int orgPage)
    {
        if (this == null || gameObject == null || m_CellPrefab == null)
        {
            return;
        }
        Clear();
        // Removes any running spring so an old tween cannot keep moving the new pages.
        SpringPosition tempPos = GetComponent<SpringPosition>();
        if (tempPos != null)
        {
            Destroy(tempPos);
        }
        // A null or empty list leaves the view cleared with no cells.
        if (dataSources == null || dataSources.Count == 0)
        {
            return;
        }
        // One item gets one cell with dragging disabled and no m_DataSources, so LateUpdate skips
        // it and SetBtnState hides both buttons.
        if (dataSources.Count == 1)
        {
            GameObject cell         = NGUITools.AddChildNotLoseScale(this.gameObject, m_CellPrefab, null);
            BasePageViewCell cellView  = cell.GetComponent<BasePageViewCell>();
            UIDragPage dragPage     = cell.GetComponent<UIDragPage>();
            cellView.SetCellData(dataSources[0]);
            if (dragPage != null)
            {
                dragPage.enabled = false;
            }
			SetBtnState();
            m_PageCells = new List<BasePageViewCell>();
            m_PageCells.Add(cell.GetComponent<BasePageViewCell>());
            m_CurrentPage = 0;
			if (m_EventReceiver != null)
			{
				m_EventReceiver.SendMessage(m_TurnPageCall, m_CurrentPage, SendMessageOptions.DontRequireReceiver);
			}
			transform.localPosition = Vector3.zero;
            return;
        }

        // An out-of-range start page falls back to the first page; 7 with 5 items starts at 0.
        if (orgPage < 0 ||
            orgPage >= dataSources.Count)
        {
            orgPage = 0;
        }

        m_DataSources = new List<object>();
        m_PageCells   = new List<BasePageViewCell>();
        
        for (int i = 0; i < dataSources.Count; ++i)
        {
            m_DataSources.Add(dataSources[i]);
        }

        // Each cell gets a UIDragPage whose m_Target is this transform, the object whose x
        // LateUpdate reads.
        for (int i = 0; i < m_MinCount; ++i)
        {
            GameObject cell = NGUITools.AddChildNotLoseScale(this.gameObject, m_CellPrefab, "Cell" + i);
            m_PageCells.Add(cell.GetComponent<BasePageViewCell>());
            UIDragPage dragPage = GameObjectOperator.GetOrAddComponent<UIDragPage>(cell);
            dragPage.m_Target = transform;
        }

        // Must follow the list copy, since GetPagePos clamps against m_DataSources.Count; cell
        // data is filled by the next LateUpdate because m_CurrentPage is still -1.
        SetOrgDataAndPos(orgPage);

		// With m_CurrentPage at -1 both buttons are enabled here until LateUpdate sets the real
		// page.
		SetBtnState();
        m_LeftRange     = GetPagePos(0);
        m_RightRange    = GetPagePos(dataSources.Count - 1);
    }

    /// <summary>
    /// Snaps the strip to orgPage and puts the pair orgPage, orgPage+1 at x = page * m_PageSize,
    /// with cell 0 on the even page and cell 1 on the odd one.
    /// </summary>
    private void SetOrgDataAndPos(int orgPage)
    {
        Vector3 pos = GetPagePos(orgPage);
        transform.localPosition = pos;

        // With m_PageSize 100 and orgPage 3, cell 0 goes to 2*100*(1+1) = 400 (page 4) and cell 1
        // to 2*100*1+100 = 300 (page 3).
        float v1 = 2 * m_PageSize * (orgPage / 2 + orgPage % 2);
        Vector3 pos1 = m_PageCells[0].transform.localPosition;
        pos1.x = v1;
        m_PageCells[0].transform.localPosition = pos1;

        float v2 = 2 * m_PageSize * (orgPage / 2) + m_PageSize;
        Vector3 pos2 = m_PageCells[1].transform.localPosition;
        pos2.x = v2;
        m_PageCells[1].transform.localPosition = pos2;
    }

    void LateUpdate()
    {
        if (m_DataSources == null ||
            m_DataSources.Count < 1)
        {
            return;
        }
        // posX is read before the clamps below, so an overshoot still gives its page for this
        // frame.
        float posX = transform.localPosition.x;
        // The offset is shifted by a tenth of a page, then divided by the width with integer
        // division. With m_PageSize 100, x = -250 gives 260/100 = 2 and x = -295 gives 305/100 =
        // 3. Moving forward, the page changes after 90% of the way; moving back, after 10%.
        int page    = (int)Math.Round(Math.Abs(posX - m_PageSize * 0.1)) / m_PageSize ;

        if (posX > m_LeftRange.x)
        {
            transform.localPosition = m_LeftRange;
        }

        if (posX < m_RightRange.x)
        {
            transform.localPosition = m_RightRange;
        }

        // Nothing changes when the page is the same or outside the list.
        if (m_CurrentPage == page || page >= m_DataSources.Count || page < 0)
        {
            return;
        }

        // isOdd holds for an even page, so odd is always the even index of the pair page, page+1
        // and even the odd one: cell 0 shows even pages and cell 1 odd pages.
        bool isOdd      = (page % 2) == 0;
        bool dragNext   = page > m_CurrentPage;
        int odd         = isOdd ? page : page + 1;
        int even        = isOdd ? page + 1 : page;

        // An index past the end leaves that cell's old data in place.
        if (odd < m_DataSources.Count)
        {
            m_PageCells[0].SetCellData(m_DataSources[odd]);
        }

        if (even < m_DataSources.Count)
        {
            m_PageCells[1].SetCellData(m_DataSources[even]);
        }

        // The cell not showing the page moves two pages so it sits on the neighbour. From page 3
        // (cell 1 at 300, cell 0 at 400) forward to 4, cell 1 jumps to 500. Back from 4 (cell 0 at
        // 400, cell 1 at 500) to 3, cell 1 drops to 300.
        if (!isOdd)
        {
            if (m_PageCells[0].transform.localPosition.x < m_PageCells[1].transform.localPosition.x)
            {
                if (dragNext)
                {
                    m_PageCells[0].transform.localPosition += new Vector3(m_PageSize*2, 0, 0);
                }
                else
                {
                    m_PageCells[1].transform.localPosition -= new Vector3(m_PageSize*2, 0, 0);
                }
            }
        }
        else
        {
            if (m_PageCells[0].transform.localPosition.x > m_PageCells[1].transform.localPosition.x)
            {
                if (dragNext)
                {
                    m_PageCells[1].transform.localPosition += new Vector3(m_PageSize * 2, 0, 0);
                }
                else
                {
                    m_PageCells[0].transform.localPosition -= new Vector3(m_PageSize * 2, 0, 0);
                }
            }
        }

        m_CurrentPage = page;
        SetBtnState();
        // A receiver without the named method is ignored.
        if (m_EventReceiver != null)
        {
            m_EventReceiver.SendMessage(m_TurnPageCall, m_CurrentPage, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Hides previous on the first page and next on the last; with no data list, as in single-item
    /// mode, both are hidden.
    /// </summary>
    private void SetBtnState()
    {
        if(m_DataSources == null || m_DataSources.Count < 1)
        {
            GameObjectOperator.SetGameObjectUnActive(m_PreBtn);
            GameObjectOperator.SetGameObjectUnActive(m_NextBtn);
            return;
        }

        if (m_CurrentPage == 0)
        {
            GameObjectOperator.SetGameObjectUnActive(m_PreBtn);
        }
        else
        {
            GameObjectOperator.SetGameObjectActive(m_PreBtn);
        }

        if (m_CurrentPage == m_DataSources.Count - 1)
        {
            GameObjectOperator.SetGameObjectUnActive(m_NextBtn);
        }
        else
        {
            GameObjectOperator.SetGameObjectActive(m_NextBtn);
        }
    }

    /// <summary>
    /// Ignored without data or on the last page; otherwise springs one page forward.
    /// </summary>
    void OnNextBtn()
    {
        if (m_DataSources == null ||
            m_DataSources.Count < 1 ||
            m_CurrentPage == m_DataSources.Count - 1)
        {
            return;
        }

        MoveToPage(m_CurrentPage + 1);
    }

    void OnPreBtn()
    {
        if (m_DataSources == null ||
            m_DataSources.Count < 1 ||
            m_CurrentPage == 0)
        {
            return;
        }
        MoveToPage(m_CurrentPage - 1);
    }

    /// <summary>
    /// On press only the previous button is refreshed; then, if enabled, each direct child is told
    /// a move starts.
    /// </summary>
    void OnPressCell()
    {
        if (m_CurrentPage == 0)
        {
            GameObjectOperator.SetGameObjectUnActive(m_PreBtn);
        }
        else
        {
            GameObjectOperator.SetGameObjectActive(m_PreBtn);
        }
        if (!NeedCastDragMsg)
        {
            return;
        }

        for (int i = 0; i < transform.childCount; ++i)
        {
            transform.GetChild(i).SendMessage("CellStartMove", SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Clamps page to 0..Count-1 and keeps the current y and z, so m_DataSources must be set; with
    /// m_PageSize 100 and 4 items, page 10 clamps to 3 and gives x = -300.
    /// </summary>
    private Vector3 GetPagePos(int page)
    {
        if (page < 0)
        {
            page = 0;
        }
        else if (page >= m_DataSources.Count)
        {
            page = m_DataSources.Count - 1;
        }
        Vector3 pos = transform.localPosition;
        pos.x = - m_PageSize * (page);
        return pos;
    }

    /// <summary>
    /// direct snaps at once and disables any spring, leaving m_CurrentPage and cell data to the
    /// next LateUpdate; otherwise it springs toward the page with strength 5 in local space,
    /// ignoring time scale.
    /// </summary>
    public void MoveToPage(int page, bool direct = false)
    {
        Vector3 pos = GetPagePos(page);
        if (direct)
        {
            SetOrgDataAndPos(page);
            SpringPosition tempPos = gameObject.GetComponent<SpringPosition>();
            if (tempPos != null)
            {
                tempPos.enabled = false;
            }
            return;
        }
        m_CachePos = pos;
        SpringPosition sp = SpringPosition.Begin(gameObject, m_CachePos, 5f);
        sp.ignoreTimeScale  = true;
        sp.worldSpace       = false;
        sp.EventReceiver    = gameObject;
    }

    /// <summary>
    /// Forces the exact stored target, then optionally sends CellEndMove to each direct child.
    /// </summary>
    void OnSpringEnd()
    {
        transform.localPosition = m_CachePos;
        if (!NeedCastDragMsg)
        {
            return;
        }
        for (int i = 0; i < transform.childCount; ++i)
        {
            transform.GetChild(i).SendMessage("CellEndMove", SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// UnPressCell时修正位置
    /// </summary>
    /// <param name="speed"></param>
    void OnUnPressCell(float speed)
    {
        if (m_DataSources == null || m_DataSources.Count < 1)
        {
            return;
        }

        // Only a positive speed above 200 advances, and not on the last page; anything else
        // springs to m_CurrentPage, which LateUpdate may already have changed during the drag, so
        // a drag back past a tenth of a page settles on the previous page.
        if (Math.Abs(speed) > 200 && speed > 0 && 
            m_CurrentPage < m_DataSources.Count - 1)
        {
            MoveToPage(m_CurrentPage + 1);
        }
        else
        {
            MoveToPage(m_CurrentPage);
        }
    }
}
