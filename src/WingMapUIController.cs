/*
 * Fills a paging view with one page per non-hidden map in Client.WingMgr.WingMapList, after sizing
 * the clip panel to the screen aspect, then jumps to a start page. The Pre and Next buttons step
 * from the controller's current page, and OnTurnPage shows or hides the arrow buttons.
 */
using UnityEngine;

public class WingMapUIController : MonoBehaviour {

    public UIPageControllerEx PageContro;//UI翻页器
    public GameObject PagePrafab;//页预制体
    public GameObject PreBtn;//翻页按钮
    public GameObject NextBtn;

    private int mCurPage = 0;
    private int dirPage = 0;

	void Start () {
        CreatePage();
	}

    void CreatePage()
    {
        Vector4 clipList = PageContro.ClipPanel.clipRange;
        float targetProp = 1.5f;//想要的比例值
        float curProp = (float)Screen.width / (float)Screen.height;//当前比例势
        if (curProp >= targetProp)
        {
            // The 1.5 target gets a 960×640 base plus 2. At 16:9 (1.778) the width becomes
            // 960×1.185+2 ≈ 1139.8 and the height 642. At 4:3 (1.333) the width is 962 and the
            // height 640×1.125+2 = 722.
            clipList.z = 960f * (curProp / targetProp) + 2;
            clipList.w = 642f;

        }
        else
        {
            clipList.z = 962f;
            clipList.w = 640f * (targetProp / curProp) + 2;              
        }
        
        PageContro.ClipPanel.clipRange = clipList;


        //创建地图按顺序创建地图页
        for (int i = 0; i < Client.WingMgr.WingMapList.Count; i++)
        {
            St_WingMap map = Client.WingMgr.WingMapList[i] as St_WingMap;
            if (map.state != WingMapType.Map_Hide)
            {
                //先创建页
                GameObject curPage = UIAddPage.AddOnePageEx(PageContro, PagePrafab);
                //将当前地图数据传给页
                WingMapPageController web = curPage.GetComponent<WingMapPageController>();
                if (web != null)
                {
                    web.CreateMapPage(map);
                }

                // Page index is taken as MapId−1. After the loop both values reflect the last
                // non-hidden map.
                mCurPage = (map.MapId - 1);

                // If TurntoPage ≤ 0, the view opens on the last visible map's page. Otherwise
                // TurntoPage is read as 1-based, e.g. 3 opens page 2.
                dirPage = Client.WingMgr.TurntoPage <=0 ? mCurPage : Client.WingMgr.TurntoPage - 1;
            }
        }
        // Reset to −1, so later builds default to the last visible map.
        Client.WingMgr.TurntoPage = -1;
        PageContro.SimulatorTurnPageImmediately(dirPage);
    }

    void OnEnable()
    {
       
            // Unity calls OnEnable before Start, so on the first activation this jumps to page 0,
            // before CreatePage sets dirPage.
            PageContro.SimulatorTurnPageImmediately(dirPage);
        
    }

    void OnPreBtn()
    {
        // Reads the controller's page first, since swipes may have moved it since the last button
        // press.
        mCurPage = PageContro.CurPage;
        mCurPage--;
        PageContro.SimulatorOnClickTurnPage(mCurPage);
    }
    void OnNextBtn()
    {
        mCurPage = PageContro.CurPage;
        mCurPage++;
        PageContro.SimulatorOnClickTurnPage(mCurPage);
       
    }


    void OnTurnPage(int page)
    {
        // Keeps mCurPage in step with the shown page and updates the arrows.
        mCurPage = page;
        ChangePageBtnState(page);
    }

    void ChangePageBtnState(int page)
    {
        PreBtn.SetActive(page > 0);
        // Pages run from 0 to count−1. Each arrow hides at its end.
        NextBtn.SetActive(page < PageContro.GetPagesCount() - 1);
    }
}
