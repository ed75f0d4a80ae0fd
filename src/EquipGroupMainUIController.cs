/*
 * Drives an equipment-group viewer filtered by quality. Start finds the two avatar controllers in
 * the parent's UIParentMessageContainer and builds one radio tab per quality, each set to send its
 * quality to OnSelectQuality, which loads that quality's pages into m_AvatarPages. The previous
 * and next level buttons jump to the first page of the nearest lower or higher level among the
 * loaded data. TurnToPage shows each button only when such a level exists. The manager is created
 * in Awake, and the static Instance points to this controller until OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;

public class EquipGroupMainUIController : MonoBehaviour
{
    public GameObject m_BaseBtn;

    public static EquipGroupMainUIController Instance = null;
    private EquipGroupManager m_EquipGroupMgr;
    public EquipGroupManager EquipGroupMgr
    {
        get
        {
            return m_EquipGroupMgr;
        }
    }
    public PageViewController m_AvatarPages;
    public EquipGroupAvatarShowController Avatar1, Avatar2;

    public GameObject m_NextLevelBtn;
    public GameObject m_PreLevelBtn;

    /// <summary>
    /// Pairs a distinct level with the index of its first page in mGroupData.
    /// </summary>
    private struct LevelAndIndex
    {
        public int Level;
        public int Index;

        public LevelAndIndex(int level, int index)
        {
            Level = level;
            Index = index;
        }
    }

    #region 閽堝Top鎸夐挳

    /// <summary>
    /// Starts at -1 so the first tab selection always triggers a refresh.
    /// </summary>
    private int mCurSelectQuality = -1;
    #endregion

    void Awake()
    {
        m_EquipGroupMgr = new EquipGroupManager();
        Instance = this;
    }
    void OnDestroy()
    {
        Instance = null;
        m_EquipGroupMgr = null;

        GameObjectOperator.SetGameObjectUnActive(Avatar1);
        GameObjectOperator.SetGameObjectUnActive(Avatar2);
    }

    void Start()
    {
        // The container may sit on the parent or the grandparent; RefObject slots 1 and 2 provide
        // the two avatar views.
        UIParentMessageContainer parent = transform.parent.GetComponent<UIParentMessageContainer>();
        if (parent == null)
        {
            parent = transform.parent.parent.GetComponent<UIParentMessageContainer>();
        }

        Avatar1 = parent.RefObject[1].GetComponent<EquipGroupAvatarShowController>();
        Avatar2 = parent.RefObject[2].GetComponent<EquipGroupAvatarShowController>();

        InitTopTabs();
    }

    void OnSelectQuality(object qua)
    {
        int quality = (int)qua;
        if (mCurSelectQuality == quality)
        {
            return;
        }
        mCurSelectQuality = quality;
        RefreshUI();
    }

    private List<EquipGroupData> mGroupData;
    void RefreshUI()
    {
        List<EquipGroupData> tempDataList = EquipGroupMgr.GetEquipGroupAllDatasAtThisQuality(mCurSelectQuality);
        // Opens on the page of mFirstOpenData when it is in this quality's list, otherwise on page
        // 0.
        int defaultIndex = tempDataList.IndexOf(EquipGroupMgr.mFirstOpenData);
        if (defaultIndex == -1)
        {
            defaultIndex = 0;
        }

        mGroupData = tempDataList;
        m_AvatarPages.SetDataSources(tempDataList, defaultIndex);
        m_AvatarPages.m_EventReceiver = gameObject;
        var particles = m_AvatarPages.GetComponentsInChildren<EquipGroupParticleShowPage>(true);

        if (particles == null || particles.Length == 0)
            return;

        // Only the first two particle pages receive avatars, one each.
        if (particles.Length > 0)
            particles[0].SetShowAvatar(Avatar1);
        if (particles.Length > 1)
            particles[1].SetShowAvatar(Avatar2);
    }

    /// <summary>
    /// Keeps the first index of each level in list order, e.g. levels [10, 10, 20, 30, 30] give
    /// (10,0), (20,2), (30,3).
    /// </summary>
    List<LevelAndIndex> GetLevelAndIndexs()
    {
        List<EquipGroupData> list = mGroupData;
        List<LevelAndIndex> lst = new List<LevelAndIndex>();

        List<int> levelList = new List<int>();
        List<int> indexList = new List<int>();

        for (int i = 0; i < list.Count; i++)
        {
            if (!levelList.Contains(list[i].GetLevel()))
            {
                levelList.Add(list[i].GetLevel());
                indexList.Add(i);
            }       
        }


        for (int i = 0; i < levelList.Count; i++)
        {
            LevelAndIndex item = new LevelAndIndex(levelList[i], indexList[i]);

            lst.Add(item);
        }

        return lst;
    }

    /// <summary>
    /// Picks the highest listed level below the current one, scanning upward from the first entry's
    /// level. With (10,0), (20,2), (30,3) and current level 30, the scan passes 10 then 20 and
    /// returns index 2. At level 10 nothing is lower, so it returns -1.
    /// </summary>
    public int GetPrePageIndex()
    {
        object curPageData = m_AvatarPages.CurPageData;
        if (curPageData == null)
        {
            return -1;
        }

        EquipGroupData groupData = curPageData as EquipGroupData;
        int level = groupData.GetLevel();
        List<LevelAndIndex> lst = GetLevelAndIndexs();

        //鎵惧弬鏁版渶濂界殑
        int index = -1;
        int minNum = lst[0].Level;
        for(int i = 0; i < lst.Count; ++i)
        {
            if (lst[i].Level < level)
            {
                if (lst[i].Level >= minNum)
                {
                    minNum = lst[i].Level;
                    index = lst[i].Index;
                }
            }
        }

        return index;
    }

    /// <summary>
    /// Mirror of GetPrePageIndex for the lowest level above the current one. At level 10 the scan
    /// starts at 30, lowers it to 20 and returns index 2; at level 30 it returns -1.
    /// </summary>
    public int GetNextPageIndex()
    {
        object curPageData = m_AvatarPages.CurPageData;
        if (curPageData == null)
        {
            return -1;
        }

        EquipGroupData groupData = curPageData as EquipGroupData;
        int level = groupData.GetLevel();
        List<LevelAndIndex> lst = GetLevelAndIndexs();

        int index = -1;
        int maxNum = lst[lst.Count - 1].Level;
        for (int i = 0; i < lst.Count; ++i)
        {
            if (lst[i].Level > level)
            {
                if (lst[i].Level <= maxNum)
                {
                    maxNum = lst[i].Level;
                    index = lst[i].Index;
                }
            }
        }

        return index;
    }

    void OnPreLevelBtn()
    {
        int index = GetPrePageIndex();
        if (index == -1)
        {
            return;
        }

        m_AvatarPages.MoveToPage(index, true);
    }
    void OnNextLevel()
    {
        int index = GetNextPageIndex();
        if (index == -1)
        {
            return;
        }

        m_AvatarPages.MoveToPage(index, true);
    }
    void OnClose()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Both buttons are recomputed from the current page data, so they hide at the lowest and
    /// highest level.
    /// </summary>
    void TurnToPage(int page)
    {
        m_NextLevelBtn.SetActive(GetNextPageIndex() != -1);
        m_PreLevelBtn.SetActive(GetPrePageIndex() != -1);
    }

    void InitTopTabs()
    {
        List<int> qualitys = m_EquipGroupMgr.GetQualitys();
        if (qualitys.Count == 0)
        {
            return;
        }
        // Sorted ascending, so the reused base button carries the lowest quality. A clone matching
        // mFirstOpenData's quality becomes the initial selection; otherwise the base button does.
        qualitys.Sort();

        UILineFlowLayout layout = m_BaseBtn.transform.parent.GetComponent<UILineFlowLayout>();
        layout.childrens = new List<UILineFlowLayoutChild>();

        InitRadioBtn(m_BaseBtn, qualitys[0]);
        layout.AddChild(m_BaseBtn.transform);
        GameObject selectedBtn = m_BaseBtn;
        for (int i = 1; i < qualitys.Count; i++)
        {
            GameObject topBtn = NGUITools.AddChildNotLoseScale(layout.gameObject, m_BaseBtn);

            if (qualitys[i] == m_EquipGroupMgr.mFirstOpenData.EquipQuality)
            {
                selectedBtn = topBtn;
            }
            InitRadioBtn(topBtn, qualitys[i]);
            layout.AddChild(topBtn.transform);
        }

        // Simulating a click on the chosen tab makes the initial selection; DontRequireReceiver
        // avoids an error if nothing handles OnClick.
        selectedBtn.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        layout.mRefreshCount += 2;
    }

    void InitRadioBtn(GameObject go, int quality)
    {
        UIRadioButton radio = go.GetComponent<UIRadioButton>();
        // Quality 7 has its own label text; every other quality joins the text at 15017 plus the
        // quality with a shared suffix text.
        if (quality == 7)
        {
            radio.GetComponentsInChildren<UILabel>(true)[0].text = CDataMgr.GetText(47377);
        }
        else
        {
            radio.GetComponentsInChildren<UILabel>(true)[0].text = CDataMgr.GetText(15017 + quality) + CDataMgr.GetText(44017);
        }
        // Sets the radio to send its quality value to this object's OnSelectQuality.
        radio.user_data_recvs = new GameObject[] { gameObject };
        radio.user_data_send_name = "OnSelectQuality";
        radio.user_data = quality;
    }
}
