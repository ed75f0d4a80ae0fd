/*
 * Builds a paged hall of statues from the city statue list. On Awake it subscribes to the update
 * event and requests the data, and each update groups the statues by season into pages that hold
 * one area cell per statue. It also pumps the client every frame and keeps the previous and next
 * buttons in step with the current page.
 */
using UnityEngine;
using System.Collections.Generic;
using net_protocol;

public class FamousUI : MonoBehaviour {
    public UIPageControllerEx m_pageController;

    public GameObject m_PreButton;

    public GameObject m_NextButton;

    public GameObject m_pagePrefab;

    public GameObject m_areaCellPrefab;

    void Awake()
    {
        Singleton<Client>.Instance.CityStatueUpdate += RefreshUI;
        CClientSendMessage.SendGetCityStatue();
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.CityStatueUpdate -= RefreshUI;
    }

    void RefreshUI()
    {
        Dictionary<int, GameObject> mPageDic = new Dictionary<int, GameObject>();
        foreach(PBStatue item in Client.CityStatus)
        {
            GameObject page = null;
            int season = item.season;
            // Pages are keyed by season, so statues from the same season share the page created
            // when that season is first seen.
            if(mPageDic.ContainsKey(season))
            {
                mPageDic.TryGetValue(season, out page);
            }
            else
            {
                page = UIAddPage.AddOnePageEx(m_pageController, m_pagePrefab);
                page.SetActive(true);

                FamousPageUI UINumInfo = page.GetComponentInChildren<FamousPageUI>();

                UINumInfo.SetData(season, item.date);

                UIDragPageEx dragPage = page.GetComponent<UIDragPageEx>();
                dragPage.mPageContro = m_pageController;

                // The page is set inactive after setup, which is why the cell count below includes
                // inactive children.
                page.SetActive(false);
                mPageDic.Add(season, page);
            }

            if(page != null)
            {
                AreaCellUI[] cells = page.GetComponentsInChildren<AreaCellUI>(true);
                GameObject cell = NGUITools.AddChild(page, m_areaCellPrefab);
                // Cells are spaced 280 apart starting from -280: the first cell on a page goes to
                // -280, the second to 0 and the third to 280.
                cell.transform.localPosition = new Vector3(-280 + cells.Length * 280, 0, 0);

                AreaCellUI areaCell = cell.GetComponent<AreaCellUI>();
                areaCell.SetData(item.area, item.gateway_name, item.role_name, item.occupation);
  
           }
        }
        m_pageController.SimulatorTurnPageImmediately(0);
    }

    void Update()
    {		
		Singleton<Client>.Instance.Update();
    }

    void OnTurnPage(int page)
    {
        // On a single page, the first branch wins and the next button shows only if a later page exists.
        if (m_pageController.CurPage == 0)
        {
            m_PreButton.SetActive(false);
            m_NextButton.SetActive(m_pageController.pages.Length > 1);
        }
        else if (m_pageController.pages.Length - 1 == page)
        {
            m_PreButton.SetActive(true);
            m_NextButton.SetActive(false);
        }
        else
        {
            m_PreButton.SetActive(true);
            m_NextButton.SetActive(true);
        }

    }

    void OnPrePage()
    {
        int page = m_pageController.CurPage;
        page--;
        m_pageController.SimulatorOnClickTurnPage(page);

    }

    void OnNextPage()
    {
        int page = m_pageController.CurPage;
        page++;
        m_pageController.SimulatorOnClickTurnPage(page);


    }



}
