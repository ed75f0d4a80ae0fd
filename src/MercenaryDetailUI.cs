using UnityEngine;

/// <summary>
/// The mercenary detail screen: its tabs (radio buttons telling OnRadioBtnClick with their index)
/// open one sub-page each; WidgetNow is the page open and CurTabIndex its tab. m_UIFlag says how the
/// screen was opened (1 from the mercenary trial). m_Tabs[i] is the radio button of m_Pages[i].
/// </summary>
public class MercenaryDetailUI : MonoBehaviour
{
    public static int m_UIFlag = 0;

    public GameObject[] m_Pages;
    public UIRadioButton[] m_Tabs;
    public GameObject m_AvatarParent_1;
    public GameObject m_AvatarParent_2;

    private GameObject mWidgetNow;
    private int mCurTabIndex = 0;

    public GameObject WidgetNow
    {
        get { return mWidgetNow; }
    }

    public int CurTabIndex
    {
        get { return mCurTabIndex; }
    }

    void Awake()
    {
        for (int i = 0; m_Tabs != null && i < m_Tabs.Length; ++i)
        {
            m_Tabs[i].user_data = i;
            m_Tabs[i].user_data_recvs = new GameObject[] { gameObject };
        }
    }

    /// <summary>
    /// Opens the first page.
    /// </summary>
    public void OpenForePage()
    {
        OpenPage(0);
    }

    void OnRadioBtnClick(object obj)
    {
        OpenPage((int)obj);
    }

    private void OpenPage(int index)
    {
        if (m_Pages == null || index < 0 || index >= m_Pages.Length)
        {
            return;
        }
        for (int i = 0; i < m_Pages.Length; ++i)
        {
            m_Pages[i].SetActive(i == index);
        }
        mWidgetNow = m_Pages[index];
        mCurTabIndex = index;
    }
}
