/*
 * Previews and sends a ghost merge, in which selected ghosts are fed into the ghost currently
 * being viewed. A selection arrives through the SelectedGhost event and runs RefreshBagUI, then
 * OnItemLoaded to total the exp and gold, then RefreshUI to draw the labels, the exp bar and the
 * projected level. The selected IDs and both totals are shared state, and they are reset when the
 * selection is cleared or a merge succeeds. Event handlers are added in Start and removed in
 * OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;

public class GhostMergeUI : MonoBehaviour {

    public UILabel m_CostGold;
    public UILabel m_FetchExps;
    public UILabel m_ExpBarLabel;
    public UISlider m_Slider;

    public UIImageButton MergeBtn;

    public GhostSelectUI SelectUI;
    public GameObject m_CellPrefab;

    /// <summary>
    /// Totals for the current selection, filled by OnItemLoaded; a value of zero makes FormatLabel
    /// leave the label empty.
    /// </summary>
    private int m_Golds = 0;
    private int m_exps = 0;

    private List<GhostMergeCell> m_cells = new List<GhostMergeCell>();

    public int m_Height;

    /// <summary>
    /// Selected material IDs; null or empty means there is no pending merge and the merge button
    /// path does nothing.
    /// </summary>
    private List<long> m_ItemIDs;
    GhostInfoUI m_ParentUI;
	// Use this for initialization
	void Start () {
        gameObject.transform.localPosition = new Vector3(134, -20, 0);
        if (m_ParentUI != null)
        {
            m_ParentUI.UIClose += clearUI;
        }
        
        // Client.Instance outlives this panel, so each handler added here is removed in OnDestroy.
        Client.Instance.SelectedGhost += RefreshBagUI;
        Client.Instance.GhostMerge += GhostMergeSuccess;
	}

    void OnDestroy()
    {
        if (m_ParentUI != null)
        {
            m_ParentUI.UIClose -= clearUI;
        }
        Client.Instance.SelectedGhost -= RefreshBagUI;
        Client.Instance.GhostMerge -= GhostMergeSuccess;

        m_cells.Clear();


        m_ItemIDs = null;
    }

    void OnEnable()
    {
        if ( transform.parent != null )
        {
            // Unity runs OnEnable before Start, so m_ParentUI is already set when Start subscribes
            // to UIClose.
            m_ParentUI = transform.parent.GetComponent<GhostInfoUI>();
            RefreshUI();
            m_ParentUI.SetTitle(CDataMgr.GetText(7107));
        }
    }

    void RefreshUI()
    {
        if (m_ItemIDs != null && m_ItemIDs.Count > 0)
        {
            MergeBtn.enable = true;
        }
        else
        {
            // With nothing selected, this resets the totals, so the cost and exp labels below
            // render empty.
            ClearMergeUI();
        }

        CItem pItem = null;
        Client.ItemCollector.FindItem(Client.GhostMar.ViewItemID, out pItem);

        if (pItem != null)
        {
            FormatLabel(m_CostGold, m_Golds);
            FormatLabel(m_FetchExps, m_exps);

            long nExp = pItem.MutableGhost.Exp;
            int nAbilityId = pItem.ConstGhost.GetAbilityID();
            int nLevel = pItem.MutableGhost.Level;

            int nMaxExp = Client.GhostMar.GetExpLevelUp(nAbilityId, nLevel);

            // For example, 300 exp out of 1200 needed gives a bar at 0.25.
            m_Slider.sliderValue = (float)nExp / (float)nMaxExp;
            m_ExpBarLabel.text = string.Format("{0:d}/{1:d}", nExp, nMaxExp);

            if ( m_ItemIDs != null && m_ItemIDs.Count>0 )
            {
                // Projected exp is the current exp plus the selection's total. A positive level
                // from GetLevel means a level-up is reached and the preview marker is shown full.
                // Otherwise the marker sits at the partial ratio, for example (300+600)/1200 =
                // 0.75.
                int nEpx = (int)nExp + m_exps;
                int newLevel = WDB_GhostLevelField.GetLevel(nEpx, nAbilityId, nLevel);
                if (newLevel > 0)
                {
                    m_ParentUI.FlickerLevel(newLevel);
                    m_Slider.GetComponent<UISliderExt>().SetMiddle(1);
                }
                else
                {
                    m_ParentUI.UnFlickerLevel();
                    m_Slider.GetComponent<UISliderExt>().SetMiddle((float)nEpx / (float)nMaxExp);
                }
            }
        }
    }

    void FormatLabel(UILabel label, int num)
    {
        if (num > 0)
        {
            if (num >= 1000000)
            {
                // Values of a million or more are shown in units of 10000 with a "w" suffix,
                // truncated by integer division; for example, 1,500,000 becomes "150w".
                label.text = string.Format("{0}w", num / 10000);
            }
            else
            {
                label.text = num.ToString();
            }
        }
        else
        {
            label.text = string.Empty;
        }
    }
    void RefreshBagUI(List<long> itemIDs)
    {
        m_ItemIDs = itemIDs;
        OnItemLoaded();
        RefreshUI();
    }

    void OnItemLoaded()
    {
        m_Golds = 0;
        m_exps = 0;

        foreach (long id in m_ItemIDs)
        {
            CItem item = null;
            Client.ItemCollector.FindItem(id, out item);
            // Ghosts reported by IsThisSoulEquip add no exp.
            if (item != null && !Client.GhostMar.IsThisSoulEquip( item.m_lItemID ))
            {
                int dwAbilityID = item.ConstGhost.GetAbilityID();
                int dwLevel = item.MutableGhost.Level;

                m_exps += Client.GhostMar.GetGhostMergeExp(dwAbilityID, dwLevel);
            }
        }

        CItem mergeItem = null;
        Client.ItemCollector.FindItem(Client.GhostMar.ViewItemID, out mergeItem);

        if (mergeItem != null && m_ItemIDs != null)
        {
            int dwAbilityID = mergeItem.ConstGhost.GetAbilityID();
            int dwLevel = mergeItem.MutableGhost.Level;
            // Gold is the per-ghost cost for the viewed ghost's ability and level multiplied by
            // the full count of selected IDs; for example, a cost of 50 with 4 IDs gives 200.
            m_Golds = Client.GhostMar.GetGhostCost(dwAbilityID, dwLevel) * m_ItemIDs.Count;
        }
    }

    void GhostMergeSuccess()
    {
        // The selection is cleared before RefreshUI, so the refresh takes the clear path and shows
        // the viewed ghost's updated exp; SelectUI.Init then rebuilds the selector.
        m_ItemIDs = null;

        m_Golds = 0;
        m_exps = 0;
        m_Slider.GetComponent<UISliderExt>().HiddenMiddle();
        RefreshUI();
        m_ParentUI.UnFlickerLevel();

        SelectUI.Init();
    }

    void ClearMergeUI()
    {
        m_ItemIDs = null;

        m_Golds = 0;
        m_exps = 0;
        m_Slider.GetComponent<UISliderExt>().HiddenMiddle();
        m_ParentUI.UnFlickerLevel();
    }

    void OnSelGhostClick()
    {
        // The selection mode is set before the selector opens, and the old selection is dropped,
        // so stale totals are not shown.
        Client.GhostMar.m_selectType = GS_Type.merge_sel;
        ClearMergeUI();
        Client.DoUINodeShow("GhostSelectUI", true);
    }

    void OnMergeGhostClick()
    {
        if (m_ItemIDs != null && m_ItemIDs.Count > 0)
        {
            // If any selected ghost's star count reaches the configured threshold, a confirmation
            // box is shown, and the request is sent only from its accept callback.
            bool tip = false;
            foreach (long id in m_ItemIDs)
            {
                CItem item = null;
                Client.ItemCollector.FindItem(id, out item);
                if (item != null)
                {
                    int nStarNum = item.ConstGhost.GetStarNum();
                    if (nStarNum >= CDataMgr.GetGameConfig(198))
                    {
                        tip = true;
                        break;
                    }
                }
            }

            if (tip)
            {
                MessageBox box = new MessageBox();
                box.Show(CDataMgr.GetText(EClientText.E_CT_3116), gameObject, delegate()
                {
                    CClientSendMessage.SendSoulMerge(m_ItemIDs, Client.GhostMar.ViewItemID);
                }, null);
            }
            else
            {
                CClientSendMessage.SendSoulMerge(m_ItemIDs, Client.GhostMar.ViewItemID);
            }
            
        }
        
    }

    void clearUI()
    {
        // When the parent closes, the selector is hidden by object name and this panel is
        // destroyed, which triggers OnDestroy's unsubscribes.
        GameObject ghostUIObj = GameObject.Find("GhostSelectUI");

        if (ghostUIObj != null)
        {
            ghostUIObj.SetActive(false);
        }

        m_ParentUI.UnFlickerLevel();
        Destroy(gameObject);
    }

    void OnCancle()
    {
    }
}
