using UnityEngine;

/// <summary>
/// Pages of the width of ClipPanel's clipped area laid side by side under this object. Turning to a
/// page slides this object until that page stands where the first stood, shows that page alone once
/// there and tells the objects above OnTurnPage with the page.
/// </summary>
public class UIPageControllerEx : MonoBehaviour
{
    public UIPanel ClipPanel;
    public GameObject[] pages = new GameObject[0];

    private int mCurPage = 0;
    private Vector3 mOrgPos;

    public int CurPage
    {
        get { return mCurPage; }
    }

    public float PageSize
    {
        get { return ClipPanel != null ? ClipPanel.clipRange.z : 0f; }
    }

    void Awake()
    {
        mOrgPos = transform.localPosition;
    }

    public int GetPagesCount()
    {
        return pages.Length;
    }

    public void SimulatorOnClickTurnPage(int page)
    {
        TurnPage(page, false);
    }

    public void SimulatorTurnPageImmediately(int page)
    {
        TurnPage(page, true);
    }

    /// <summary>
    /// Shows every page, for a drag.
    /// </summary>
    public void ShowAllPages()
    {
        foreach (GameObject page in pages)
        {
            GameObjectOperator.SetGameObjectActive(page);
        }
    }

    void OnSpringEnd()
    {
        for (int i = 0; i < pages.Length; ++i)
        {
            pages[i].SetActive(i == mCurPage);
        }
    }

    private void TurnPage(int page, bool immediately)
    {
        if (pages.Length == 0)
        {
            return;
        }
        mCurPage = Mathf.Clamp(page, 0, pages.Length - 1);
        Vector3 pos = mOrgPos - new Vector3(PageSize * mCurPage, 0f, 0f);
        SpringPosition sp = GetComponent<SpringPosition>();
        if (immediately)
        {
            if (sp != null)
            {
                sp.enabled = false;
            }
            transform.localPosition = pos;
            OnSpringEnd();
        }
        else
        {
            ShowAllPages();
            sp = SpringPosition.Begin(gameObject, pos, 13f);
            sp.ignoreTimeScale = true;
            sp.worldSpace = false;
            sp.EventReceiver = gameObject;
        }
        if (transform.parent != null)
        {
            transform.parent.gameObject.SendMessageUpwards("OnTurnPage", mCurPage, SendMessageOptions.DontRequireReceiver);
        }
    }
}
