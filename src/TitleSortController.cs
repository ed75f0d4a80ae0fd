/*
 * Fills the title panel from the client's owned and shown titles. On enable it subscribes to title
 * data updates, builds fresh managers, sizes the shared TitleMainUIController.maxTitles to the
 * number of power labels, and builds the panel once right away. Each rebuild first picks, for each
 * category row of the title sort table, the owned title with the highest GetPro, and uses those to
 * total the power labels. It then fills each category button with the shown title of that
 * category, or else with the best owned title or the lowest locked one. Rows beyond the table's
 * record count are hidden.
 */
using System.Collections.Generic;
using UnityEngine;

public class TitleSortController : MonoBehaviour
{
    private const string DockTexturePath = "Textures/UI/Other/title/deco02_tittle";

    #region UI

    /// <summary> 分类按钮 </summary>
    public TitleSortButton[] TitleSortButton;
    /// <summary> 全局加成的数字label </summary>
    public UILabel AllPowerLbl;
    /// <summary> 分类性质名字label </summary>
    public UILabel[] PowerNameLbl;
    /// <summary> 分类性质数字label </summary>
    public UILabel[] PowerLbl;

    public UITexture[] DownDock;

    #endregion

    #region Property

    private TitleManager mTitleMgr;
    private TitleShowManager mTitleShowMgr;

    #endregion

    #region EventMethod

    private void OnEnable()
    {
        Singleton<Client>.Instance.GetTitleData += OnGetTitleData;

        mTitleMgr = new TitleManager();
        mTitleShowMgr = new TitleShowManager();
        // maxTitles is indexed by the title sort table row, so the row count must not exceed
        // PowerLbl.Length.
        TitleMainUIController.maxTitles = new TitleData[PowerLbl.Length];

        // Called directly so the panel is filled even before a GetTitleData event arrives.
        OnGetTitleData();

        DownDock[0].material = Singleton<TextureMgr>.Instance.GetMaterialPath(DockTexturePath,
                                                                              DownDock[0],
                                                                              TextureMgr.TextureResizeType.
                                                                                  NotResize, false, ".png", null);
        // Both dock textures share the single material loaded for the first.
        DownDock[1].material = DownDock[0].material;
    }

    private void OnDisable()
    {
        Singleton<Client>.Instance.GetTitleData -= OnGetTitleData;
    }

    #endregion

    #region Function

    /// <summary> 当得到title数据时 </summary>
    private void OnGetTitleData()
    {
        InitRightPanel();
        InitSortButton();
    }

    /// <summary> 初始化右边面板 </summary>
    private void InitRightPanel()
    {
        // Cleared so titles from an earlier rebuild do not carry over into this one.
        System.Array.Clear(TitleMainUIController.maxTitles, 0, TitleMainUIController.maxTitles.Length);
        int count = CDataMgr.TitleSort.GetRecordCount();
        for (int i = 0; i < Singleton<Client>.Instance.TitleList.Count; i++)
        {
            TitleData data = mTitleMgr.GetTitleById(Singleton<Client>.Instance.TitleList[i].TitleInfo.title_id);
            for (int j = 0; j < count; j++)
            {
                int id = CDataMgr.TitleSort.GetDataByNumber<int>(j, WDB_Title_Sort.Id);
                // A title lands in the row whose Id equals its sort. When several owned titles
                // share a sort, the one with the larger GetPro wins, and on a tie the earlier one
                // in TitleList stays.
                if (id == data.GetSort())
                {
                    if (TitleMainUIController.maxTitles[j] == null)
                    {
                        TitleMainUIController.maxTitles[j] = data;
                    }
                    else if (TitleMainUIController.maxTitles[j].GetPro() < data.GetPro())
                    {
                        TitleMainUIController.maxTitles[j] = data;
                    }
                }
            }
        }

        int[] nums = new int[PowerLbl.Length];
        for (int i = 0; i < PowerLbl.Length; i++)
        {
            // Empty rows count as 0 power.
            TitleData title = TitleMainUIController.maxTitles[i];
            if (title != null)
            {
                nums[i] = title.GetEffectPowerNum();
            }
            else
            {
                nums[i] = 0;
            }
        }

        int sum = 0;
        for (int i = 0; i < PowerLbl.Length; i++)
        {
            // Each label shows the row's power in green against GetMaxPowerBySort for that index.
            // The total gets a plus sign, e.g. rows of 3 and 5 give +8.
            PowerLbl[i].text = ColorOperation.MakeGreenColor(nums[i]) + "/" + mTitleMgr.GetMaxPowerBySort(i);
            sum += nums[i];
        }
        AllPowerLbl.text = ColorOperation.MakeGreenColor("+" + sum);
    }

    /// <summary>
    /// 初始化Title分类
    /// </summary>
    private void InitSortButton()
    {
        List<int> sortList = new List<int>();
        List<int> showIdList = new List<int>();

        // Only positive ids in TitleShowId count as shown titles.
        for (int i = 0; i < Singleton<Client>.Instance.TitleShowId.Count; i++)
        {
            if (Singleton<Client>.Instance.TitleShowId[i] > 0)
            {
                // showIdList keeps the shown id for each sortList entry, so equipIndex indexes both.
                sortList.Add(mTitleMgr.GetTitleById(Singleton<Client>.Instance.TitleShowId[i]).GetSort());
                showIdList.Add(Singleton<Client>.Instance.TitleShowId[i]);
            }
        }

        int count = CDataMgr.TitleSort.GetRecordCount();
        for (int i = 0; i < count; i++)
        {
            TitleSortButton[i].Title.gameObject.SetActive(true);
            int sort = CDataMgr.TitleSort.GetDataByNumber<int>(i, WDB_Title_Sort.Id);
            string sortName = CDataMgr.TitleSort.GetDataByNumber<string>(i, WDB_Title_Sort.Sort);
            bool isFind = false;
            int equipIndex = 0;
            // The loop runs to the end, so when two shown titles share this sort, equipIndex holds
            // the later one.
            for (int j = 0; j < sortList.Count; j++)
            {
                if (sort == sortList[j])
                {
                    isFind = true;
                    equipIndex = j;
                }
            }
            if (isFind)
            {
                TitleSortButton[i].Title.gameObject.SetActive(true);
                TitleSortButton[i].SetTitle
                    (mTitleMgr.GetTitleByIdAndSort(showIdList[equipIndex], sort),
                     mTitleShowMgr.GetTitleShowDataById(showIdList[equipIndex]),
                     sort, sortName, true);
                // A shown title gets the in-use marker; otherwise the marker is cleared and the
                // button falls back to SetHighestTitle.
                TitleSortButton[i].EquipOnTitleSign();
            }
            else
            {
                SetHighestTitle(sort, sortName, i);
                TitleSortButton[i].EquipOffTitleSign();
            }
            PowerNameLbl[i].text = sortName;
        }
        // Buttons and labels past the table's record count are hidden, and the ones within it are
        // shown.
        for (int i = 0; i < TitleSortButton.Length; i++)
        {
            if (i < count)
            {
                GameObjectOperator.SetGameObjectActive(TitleSortButton[i]);
                GameObjectOperator.SetGameObjectActive(PowerNameLbl[i]);
                GameObjectOperator.SetGameObjectActive(PowerLbl[i]);
            }
            else
            {
                GameObjectOperator.SetGameObjectUnActive(TitleSortButton[i]);
                GameObjectOperator.SetGameObjectUnActive(PowerNameLbl[i]);
                GameObjectOperator.SetGameObjectUnActive(PowerLbl[i]);
            }
        }
    }

    /// <summary>
    /// 设置显示战阶最高的title
    /// </summary>
    private void SetHighestTitle(int sort, string sortName, int buttonIndex)
    {
        // Looks for the owned title of this sort with the highest GetPro and shows it as obtained.
        TitleData highTitle = null;
        for (int j = 0; j < Singleton<Client>.Instance.TitleList.Count; j++)
        {
            TitleData title = mTitleMgr.GetTitleById(Singleton<Client>.Instance.TitleList[j].TitleInfo.title_id);
            if (sort == title.GetSort())
            {
                if (highTitle == null)
                {
                    highTitle = title;
                }
                else if (highTitle.GetPro() < title.GetPro())
                {
                    highTitle = title;
                }
            }
        }

        // With no owned title of this sort, the locked title with the lowest GetPro is shown as
        // not obtained, e.g. pros 2, 5 and 1 pick the 1. An empty sort passes null data, so the
        // button keeps its earlier title id and only updates its name and show data.
        if (highTitle == null)
        {
            List<TitleData> titleList = mTitleMgr.GetTitleListBySort(sort);
            TitleData t = null;
            for (int j = 0; j < titleList.Count; j++)
            {
                TitleData title = titleList[j];
                if (t == null)
                {
                    t = title;
                }
                else if (t.GetPro() > title.GetPro())
                {
                    t = title;
                }
            }
            if (titleList.Count > 0)
            {
                TitleSortButton[buttonIndex].SetTitle(t, mTitleShowMgr.GetTitleShowDataById(t.GetTitleID()), sort,
                                                      sortName, false);
            }
            else
            {
                TitleSortButton[buttonIndex].SetTitle(null, null, sort, sortName, false);
            }
        }
        else
        {
            TitleSortButton[buttonIndex].Title.gameObject.SetActive(true);
            // The title is fetched again by id and sort before it is passed along with its show
            // data.
            TitleData title = mTitleMgr.GetTitleByIdAndSort(highTitle.GetTitleID(), sort);
            TitleSortButton[buttonIndex].SetTitle(title, mTitleShowMgr.GetTitleShowDataById(highTitle.GetTitleID()),
                                                  sort, sortName, true);
        }
    }

    #endregion
}
