using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pages laid side by side under this object, one page width apart (the pageSize of the
/// UIDragXPage on pageCell0). Turning to a page slides this object until that page stands where the
/// first stood, shows that page alone once there, marks its button in pageBtns and tells
/// EventReceiver (or else the objects above) OnTurnPage with the page. A page button sends
/// OnTurnToPage, a drag of a UIDragXPage sends dragPage (all pages shown while dragging) and then
/// OnTurnPage.
/// </summary>
public class UIPageController : MonoBehaviour
{
    public List<GameObject> pages = new List<GameObject>();
    public List<GameObject> pageBtns = new List<GameObject>();
    public GameObject pageCell0;
    public GameObject EventReceiver;

    private int mCurPage = 0;
    private Vector3 mOrgPos;

    void Awake()
    {
        mOrgPos = transform.localPosition;
    }

    public int GetLastPage()
    {
        return mCurPage;
    }

    public List<GameObject> GetAllPages()
    {
        return pages;
    }

    /// <summary>
    /// Forgets the pages and their buttons and stands on the first page again.
    /// </summary>
    public void OnReset()
    {
        pages = new List<GameObject>();
        pageBtns = new List<GameObject>();
        mCurPage = 0;
        StopSpring();
        transform.localPosition = mOrgPos;
    }

    public void SimulatorOnClickTurnPage(int page)
    {
        TurnPage(page, false, true);
    }

    public void SimulatorOnClickTurnPageImmediately(int page)
    {
        TurnPage(page, true, true);
    }

    public void SimulatorOnClickTurnPageWithoutButton(int page)
    {
        TurnPage(page, false, false);
    }

    void OnTurnToPage(int page)
    {
        TurnPage(page, false, true);
    }

    void OnTurnPage(int page)
    {
        TurnPage(page, false, true);
    }

    void dragPage()
    {
        StopSpring();
        ShowPages(-1);
    }

    void OnSpringEnd()
    {
        ShowPages(mCurPage);
    }

    private void TurnPage(int page, bool immediately, bool withButton)
    {
        if (pages == null || pages.Count == 0)
        {
            return;
        }
        mCurPage = Mathf.Clamp(page, 0, pages.Count - 1);
        Vector3 pos = mOrgPos - new Vector3(GetPageSize() * mCurPage, 0f, 0f);
        if (immediately)
        {
            StopSpring();
            transform.localPosition = pos;
            ShowPages(mCurPage);
        }
        else
        {
            ShowPages(-1);
            SpringPosition sp = SpringPosition.Begin(gameObject, pos, 13f);
            sp.ignoreTimeScale = true;
            sp.worldSpace = false;
            sp.EventReceiver = gameObject;
        }

        if (withButton && pageBtns != null)
        {
            for (int i = 0; i < pageBtns.Count; ++i)
            {
                UIRadioButton radio = pageBtns[i].GetComponent<UIRadioButton>();
                if (radio != null)
                {
                    radio.SetBackSelect(i == mCurPage);
                }
            }
        }

        if (EventReceiver != null)
        {
            EventReceiver.SendMessage("OnTurnPage", mCurPage, SendMessageOptions.DontRequireReceiver);
        }
        else if (transform.parent != null)
        {
            transform.parent.gameObject.SendMessageUpwards("OnTurnPage", mCurPage, SendMessageOptions.DontRequireReceiver);
        }
    }

    private float GetPageSize()
    {
        UIDragXPage drag = pageCell0 != null ? pageCell0.GetComponentInChildren<UIDragXPage>(true) : null;
        if (drag != null && drag.pageSize > 0)
        {
            return drag.pageSize;
        }
        if (pages.Count > 1)
        {
            return pages[1].transform.localPosition.x - pages[0].transform.localPosition.x;
        }
        return 0f;
    }

    /// <summary>
    /// Shows the page given alone, or every page for -1.
    /// </summary>
    private void ShowPages(int page)
    {
        if (pages == null)
        {
            return;
        }
        for (int i = 0; i < pages.Count; ++i)
        {
            if (page < 0 || i == page)
            {
                GameObjectOperator.SetGameObjectActive(pages[i]);
            }
            else
            {
                GameObjectOperator.SetGameObjectUnActive(pages[i]);
            }
        }
    }

    private void StopSpring()
    {
        SpringPosition sp = GetComponent<SpringPosition>();
        if (sp != null)
        {
            sp.enabled = false;
        }
    }
}
