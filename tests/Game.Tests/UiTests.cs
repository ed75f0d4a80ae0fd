/*
 * Builds a PageViewController by hand in the engine host and feeds it three strings. It checks
 * that the next-page message moves it one page, slides it by the page size and reports each page
 * turn to a receiver.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class UiTests
{
    private class TurnReceiver : MonoBehaviour
    {
        public List<int> Pages = new List<int>();

        /// <summary>
        /// Reached by message from the controller's m_EventReceiver; records every page index
        /// turned to.
        /// </summary>
        void TurnToPage(int page)
        {
            Pages.Add(page);
        }
    }

    [Fact]
    public void PageViewTurnsToTheNextPageAndItsCellShowsThatItem()
    {
        EngineHost.Reset();
        TurnReceiver receiver = new GameObject("Receiver").AddComponent<TurnReceiver>();
        GameObject prefab = new GameObject("Page");
        prefab.AddComponent<PageViewCell>();
        PageViewController view = new GameObject("View").AddComponent<PageViewController>();
        view.m_CellPrefab = prefab;
        view.m_PageSize = 100;
        view.m_EventReceiver = receiver.gameObject;

        view.SetDataSources(new List<string> { "a", "b", "c" }, 0);
        EngineHost.Step(1f / 30f);
        Assert.Equal("a", view.CurPageData);

        view.SendMessage("OnNextBtn");
        // Three seconds lets the page slide run to its end.
        EngineHost.RunFor(3f);

        Assert.Equal("b", view.CurPageData);
        // The receiver hears page 0 from SetDataSources and page 1 from the turn.
        Assert.Equal(new List<int> { 0, 1 }, receiver.Pages);
        // With m_PageSize 100, page 1 sits at x = -1 × 100 = -100.
        Assert.Equal(-100f, view.transform.localPosition.x, 1);
        List<object> shown = new List<object>();
        foreach (PageViewCell cell in view.GetComponentsInChildren<PageViewCell>())
        {
            shown.Add(cell.m_Data);
        }
        Assert.Contains("b", shown);
    }
}
