/*
 * Creates page objects under a page controller and places each at x = page width times its index,
 * so pages sit side by side. AddOnePage2 also adds a turn button wired to the same index.
 * AddOnePageEx does the same for the array-based controller, taking the width from the controller.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Adds pages to page controllers, each one page width after the last.
/// </summary>
public static class UIAddPage
{
    public static GameObject AddOnePage(UIPageController ctrl, GameObject pagePrefab, int pageSize)
    {
        // A controller without a list gets one, so the first page added has index 0.
        if (ctrl.pages == null)
        {
            ctrl.pages = new List<GameObject>();
        }
        GameObject page = NGUITools.AddChildNotLoseScale(ctrl.gameObject, pagePrefab, "Page" + ctrl.pages.Count);
        // Count is read before the page is added, so it is the new page's index: with pageSize
        // 640, the third page (Count 2) sits at x = 1280.
        page.transform.localPosition = new Vector3(pageSize * ctrl.pages.Count, 0f, 0f);
        if (ctrl.pages.Count == 0)
        {
            // Only the first page added is also stored as pageCell0.
            ctrl.pageCell0 = page;
        }
        ctrl.pages.Add(page);
        return page;
    }

    /// <summary>
    /// A page and its turn button under turnRoot, turnButtonSpace below the one before.
    /// </summary>
    public static void AddOnePage2(UIPageController ctrl, GameObject pagePrefab, GameObject turnPrefab, Transform turnRoot, int pageSize, float turnButtonSpace, out GameObject newPage, out GameObject turnButton)
    {
        // The index is taken before AddOnePage grows the list, so it equals the new page's index
        // and becomes the button's pageBtnID.
        int index = ctrl.pages != null ? ctrl.pages.Count : 0;
        newPage = AddOnePage(ctrl, pagePrefab, pageSize);

        turnButton = NGUITools.AddChildNotLoseScale(turnRoot.gameObject, turnPrefab);
        // Buttons stack downward: with a spacing of 60, button 2 sits at y = -120.
        turnButton.transform.localPosition = new Vector3(0f, -turnButtonSpace * index, 0f);
        UITurnButtonController turn = turnButton.GetOrAddComponent<UITurnButtonController>();
        turn.pageBtnID = index;
        turn.ctrl = ctrl;
        if (ctrl.pageBtns == null)
        {
            ctrl.pageBtns = new List<GameObject>();
        }
        ctrl.pageBtns.Add(turnButton);
    }

    public static GameObject AddOnePageEx(UIPageControllerEx ctrl, GameObject pagePrefab)
    {
        // Unlike AddOnePage, this expects ctrl.pages to already hold an array, which may be empty.
        GameObject page = NGUITools.AddChildNotLoseScale(ctrl.gameObject, pagePrefab, "Page" + ctrl.pages.Length);
        page.transform.localPosition = new Vector3(ctrl.PageSize * ctrl.pages.Length, 0f, 0f);
        // pages is an array, so on each call it is copied into a list, extended and turned back
        // into a new array.
        List<GameObject> pages = new List<GameObject>(ctrl.pages);
        pages.Add(page);
        ctrl.pages = pages.ToArray();
        return page;
    }
}
