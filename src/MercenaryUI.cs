/*
 * Hosts the mercenary detail window's tab buttons and reacts to client events. It opens or
 * re-selects a tab one frame after Start. It hides tabs the current mercenary cannot use and
 * spawns tooltips on request. OnMessageFromParent passes avatar anchors to MercenaryDetailUI.
 */
using UnityEngine;
using System.Collections;

public class MercenaryUI : MonoBehaviour {

    GameObject mWidget = null;
	public MercenaryDetailUI m_MercenaryDetailUI = null;
    public GameObject[] m_Btns = null;
    public UILineFlowLayout m_lineFlow = null;
	// Use this for initialization
	void Awake () 
    {
		Singleton<Client>.Instance.MercenaryToolTips += HandleMercenaryToolTips;
		Singleton<Client>.Instance.RefreshMercenary += RefreshBtn;
	}

    void Start()
    {
        StartCoroutine(WaitToSetTab());
    }

    IEnumerator WaitToSetTab()
    {
        // Waits one frame so that the detail UI's WidgetNow and CurTabIndex are read after the
        // other objects have initialised.
        yield return 0;

        if (m_Btns != null && m_Btns.Length > 0)
        {   
            //子面板默认为空, 则打开第一个面板
            if (m_MercenaryDetailUI.WidgetNow == null
                || m_MercenaryDetailUI.WidgetNow.GetComponent<MercenaryPassiveSkillUI>() == null
                && m_MercenaryDetailUI.WidgetNow.GetComponent<MercenaryGeniusSkillUI>() == null)
            {
                // && binds tighter than ||, so the first tab is clicked when there is no sub-panel
                // or when the sub-panel has neither skill component.
                m_Btns[0].SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                //选中当前面板
                int _curTabIndex = m_MercenaryDetailUI.CurTabIndex;
                // Only the upper bound is checked, and a hidden tab is not re-selected.
                if (m_Btns.Length > _curTabIndex && m_Btns[_curTabIndex].activeSelf == true)
                {
                    m_Btns[_curTabIndex].GetComponent<UIRadioButton>().SetBackSelect(true);
                }
            }
        }
    }

	void OnDestroy()
	{
		// Clears the viewed slot when the window is destroyed.
		Client.MercenaryMgr.ViewMercenarySlotId = -1;
		Singleton<Client>.Instance.MercenaryToolTips -= HandleMercenaryToolTips;
		Singleton<Client>.Instance.RefreshMercenary -= RefreshBtn;
	}

	void OnClose()
	{
		// Hides the parent instead of destroying it, so OnDestroy does not run on close and the
		// subscriptions stay active.
		gameObject.transform.parent.gameObject.SetActive(false);
	}

	void HandleMercenaryToolTips(GameObject go)
	{
        string prefabpathStr = "Prefab/UI/MercenaryToolTips";
        GameObject Resource = (GameObject)Resources.Load(prefabpathStr, typeof(GameObject));
		// The tooltip becomes a child of the requesting object and is offset from that object's
		// own local position.
		mWidget = NGUITools.AddChild(go, Resource);
		Vector3 pos = go.transform.localPosition;
		pos.x += 250;
		pos.y -= 50;
		pos.z = -10;
		mWidget.transform.localPosition = pos;
	}

	void OnMessageFromParent(object obj)
	{
		GameObject go = obj as GameObject;

		UIParentMessageContainer messageContainer = go.GetComponent<UIParentMessageContainer>();

		if (messageContainer == null)
		{
			return;
		}

		// The container must hold at least two RefObject entries, in the order of the two avatar
		// anchors.
		m_MercenaryDetailUI.m_AvatarParent_1 = messageContainer.RefObject[0];
        m_MercenaryDetailUI.m_AvatarParent_2 = messageContainer.RefObject[1];
	}
	

	void RefreshBtn()
	{
		Mercenary _mercenary = Client.MercenaryMgr.GetMercenaryBySlotID(Client.MercenaryMgr.ViewMercenarySlotId);

        //在无佣兵时，切换视口报错
		if (_mercenary == null)
		{
            // m_Btns must hold at least five entries; every tab except the first is hidden while
            // no mercenary is viewed.
            m_Btns[1].SetActive(false);
            m_Btns[2].SetActive(false);
            m_Btns[3].SetActive(false);
            m_Btns[4].SetActive(false);
		}
		else
		{
            m_Btns[1].SetActive(true);
            m_Btns[2].SetActive(true);
            m_Btns[3].SetActive(true);
            m_Btns[4].SetActive(true);

            int _quality = CDataMgr.Mercenary_Rorm.GetData<int>(_mercenary.MercenaryID, WDB_Mercenary_Rorm.Quality);
            // All tabs are shown first, then tab 1 and tab 3 are hidden separately when the
            // quality is below their config thresholds.
            if (_quality < CDataMgr.GameConfig.GetData<int>(61, WDB_GameConfig.Param))
            {
                m_Btns[1].SetActive(false);
            }
            if (_quality < CDataMgr.GameConfig.GetData<int>(10, WDB_GameConfig.Param))
            {
                m_Btns[3].SetActive(false);
            }
		}
        // Flags the flow layout to rearrange after buttons change visibility.
        m_lineFlow.IsNeedRefresh = true;
	}
}
