/*
 * Runs the mercenary trial panel: it shows the player's viewed mercenary, the opponent slot, the
 * daily battle count and a point counter, and starts matches. Client events drive the refreshes;
 * Awake subscribes to them and OnDestroy removes the same handlers. OnMatch and OnQuickVs lock
 * both buttons and start MatchAnimation, which cycles opponent portraits and then sends the trial
 * start message. HandleEnterMercenaryTrial sets endRandom to end the cycling early, loads the PvP
 * scene and stores the opponent in MercenaryInfo, which RefreshUI reads later to show the opponent
 * again.
 */
using UnityEngine;
using System.Collections;

public class MercenaryTrialUI : MonoBehaviour
{
    /// <summary>
    /// Seconds each portrait stays on screen during MatchAnimation.
    /// </summary>
    public float speed = 0.1f;
	private Mercenary mer = null;
    public UILabel m_BattleCount = null;
    public UILabel m_SelfName = null;
    public UILabel m_OppoName = null;
    public UILabel m_LeftCount = null;
    public UILabel explain = null;
    public UITexture m_SelfTex = null;
    public UITexture m_OppoTex = null;
    public GameObject MatchBtn = null;
    public GameObject QuickVsBtn = null;
    public GameObject AddBtn = null;

	private int LeftCount = 0;

    /// <summary>
    /// Read once in Awake from game config; OnAddCount uses it as the upper limit on the purchase
    /// price.
    /// </summary>
    int maxCost = 0;

    bool isGeniusSkill;

    public bool IsGeniusSkill
    {
        get { return isGeniusSkill; }
        // The setter also redraws the counter labels, so switching modes updates the text at once.
        set { isGeniusSkill = value; SetCommonLbl(); }
    }

	void Awake()
	{
        isGeniusSkill = false;

		Singleton<Client>.Instance.DayCountUpdate += RefreshBattleCount;
		Singleton<Client>.Instance.RefreshMercenary += RefreshUI;
		Singleton<Client>.Instance.EnterMercenaryTrial += HandleEnterMercenaryTrial;
		Singleton<Client>.Instance.QuickMercenaryTrial += HandleQuickMercenaryTrial;
        Singleton<Client>.Instance.MercenaryGeniusPointChange += SetCommonLbl;
        Singleton<Client>.Instance.MercenaryMainSkillPointChange += SetCommonLbl;

        maxCost = CDataMgr.GameConfig.GetData<int>(15, WDB_GameConfig.Param);
	}


    void OnDestroy()
    {
        Singleton<Client>.Instance.DayCountUpdate -= RefreshBattleCount;
        Singleton<Client>.Instance.RefreshMercenary -= RefreshUI;
        Singleton<Client>.Instance.EnterMercenaryTrial -= HandleEnterMercenaryTrial;
        Singleton<Client>.Instance.QuickMercenaryTrial -= HandleQuickMercenaryTrial;
        Singleton<Client>.Instance.MercenaryGeniusPointChange -= SetCommonLbl;
        Singleton<Client>.Instance.MercenaryMainSkillPointChange -= SetCommonLbl;
    }

	void OnEnable()
	{
		// Redraws from manager state each time the panel is shown, because events raised while it
		// was inactive may have been missed.
		RefreshUI();
	}

	
	void RefreshUI()
	{
		RefreshBattleCount(DayCountEnum.MERCENARY_BATTLE);
		
		// The add-count button appears only while the VIP value m_MVMTime is positive.
		if (Client.VipMgr.Vip.m_MVMTime <= 0) 
		{
            AddBtn.SetActive(false);
		} 
		else 
		{
            AddBtn.SetActive(true);
		}


        mer = Client.MercenaryMgr.GetMercenaryBySlotID(Client.MercenaryMgr.ViewMercenarySlotId);
        if (mer != null)
        {
            m_SelfName.text = CDataMgr.Mercenary_Rorm.GetData<string>(mer.MercenaryID, WDB_Mercenary_Rorm.MercenaryName);
            string path = "Textures/UI/HeadImg/mercenary/" + CDataMgr.Mercenary_Rorm.GetData <string>(mer.MercenaryID, WDB_Mercenary_Rorm.MercenaryIcon);
            m_SelfTex.material = Singleton<TextureMgr>.Instance.GetMaterialPath(path, m_SelfTex);
        }

        // The opponent is shown only after the trial has been entered. If it has been entered but
        // the stored enemy id is not positive, the opponent label and texture keep whatever they
        // last showed.
        if (Client.MercenaryMgr.MercenaryInfo.isEnterMercenaryTrial)
        {
            int _mercenaryID = Client.MercenaryMgr.MercenaryInfo.enemyMercenaryID;
            if (_mercenaryID > 0)
            {
                m_OppoName.text = CDataMgr.Mercenary_Rorm.GetData<string>(_mercenaryID, WDB_Mercenary_Rorm.MercenaryName);
                string path = "Textures/UI/HeadImg/mercenary/" + CDataMgr.Mercenary_Rorm.GetData<string>(_mercenaryID, WDB_Mercenary_Rorm.MercenaryIcon);
                m_OppoTex.material = Singleton<TextureMgr>.Instance.GetMaterialPath(path, m_OppoTex);
            }
        }
        else
        {
            // No trial entered: show a placeholder name and clear the portrait.
            m_OppoName.text = "?????";
            m_OppoTex.material = null;
        }
    }

    /// <summary>
    /// In genius-skill mode it shows mercenary_point (cast to int) with its text entries; otherwise
    /// it shows potential_points with the other entries. Both mercenary point events call this as
    /// well.
    /// </summary>
    void SetCommonLbl()
    {
        int _left = IsGeniusSkill ? (int)Client.ClientRole.mercenary_point : Client.ClientRole.potential_points;
        string _str = IsGeniusSkill ? CDataMgr.GetText(EClientText.E_CT_47296) : CDataMgr.GetText(EClientText.E_CT_12031);
        m_LeftCount.text = _str + _left.ToString();
        explain.text = IsGeniusSkill ? CDataMgr.GetText(47297) : CDataMgr.GetText(12021);
    }

    void OnPotentialUI()
    {
        string path = "Prefab/UI/MercenaryPotentialUI";
        GameObject _potentialResource = (GameObject)Resources.Load(path, typeof(GameObject));
        NGUITools.AddChild(gameObject, _potentialResource);
    }

    void OnMatch()
    {
        // When there is no mercenary but battles remain, neither branch runs and the click does
        // nothing. When no battles remain, a notice is shown instead.
        if (mer != null && LeftCount > 0)
        {
            // The colliders stay disabled until MatchAnimation finishes, which blocks a second
            // start.
            MatchBtn.gameObject.collider.enabled = false;
            QuickVsBtn.gameObject.collider.enabled = false;
            Client.MercenaryMgr.IsQuickVS = false;
            // IsQuickVS records which button began the match for code that runs after the trial
            // start message.
            StartCoroutine("MatchAnimation");
        }
		else if(LeftCount <= 0)
		{
			Client.DoTishiCentreSimple(-201058, 1);
		}
    }

    void OnQuickVs()
    {
		if (mer != null && LeftCount > 0)
		{
			// Quick battle also needs a VIP level of at least 3; below that a text notice is shown
			// and nothing starts.
			if (Client.VipMgr.Vip.Level < 3)
			{
				Client.DoTishiCentre(0, CDataMgr.GetText(-25700), 1);
				return;
			}
			else
			{
				MatchBtn.gameObject.collider.enabled = false;
				QuickVsBtn.gameObject.collider.enabled = false;
				Client.MercenaryMgr.IsQuickVS = true;
				StartCoroutine("MatchAnimation");
			}
		}
		else if(LeftCount <= 0)
		{
			Client.DoTishiCentreSimple(-201058, 1);
		}
    }

    void RefreshBattleCount(DayCountEnum daycount)
    {
        if (daycount == DayCountEnum.MERCENARY_BATTLE)
        {
            LeftCount = Client.QueryDayCountByType(DayCountEnum.MERCENARY_BATTLE);
            string _text = "";
            if (LeftCount > 0)
            {
                // NGUI colour markup: a positive count is wrapped in green, and zero or less in
                // red. "[-]" ends the colour.
                _text = "[6fff20]" + LeftCount + "[-]";
            }
            else
            {
                _text = "[ff0000]" + LeftCount + "[-]";
            }
			m_BattleCount.text = string.Format(CDataMgr.GetText(EClientText.E_CT_12020), _text) ;
        }
    }

    void OnAddCount()
    {
        int _battlecount = Client.QueryDayCountByType(DayCountEnum.MERCENARY_BATTLE_COUNT_BUY);
        // The price rises by one config step for every three purchases already made today. Integer
        // division means counts 0 to 2 cost the base amount, and 3 to 5 cost the base plus one
        // step. The result is then capped by config entry 15 and by maxCost.
        int _cost = CDataMgr.GetGameConfigByIndex(14) + (_battlecount / 3) * CDataMgr.GetGameConfigByIndex(128);

        _cost = _cost > CDataMgr.GetGameConfigByIndex(15) ? CDataMgr.GetGameConfigByIndex(15) : _cost;

        int buyCost;
        if (_cost > maxCost)
        {
            buyCost = maxCost;
        }
        else
        {
            buyCost = _cost;
        }

        // The purchase request is sent only from the callback, which CheckBlueAndRedDiamond runs
        // after the cost check passes.
        ClientOperator.CheckBlueAndRedDiamond(buyCost, string.Empty,
            delegate()
           {
               CClientSendMessage.SendMercenaryBattleCountAdd();
           }, true);
    }


    IEnumerator MatchAnimation()
    {
        // Cleared before cycling; HandleEnterMercenaryTrial sets it to true.
        endRandom = false;
        int count = CDataMgr.Mercenary_Rorm.GetRecordCount();
        // Two full passes over every mercenary record, one portrait per speed interval, regardless
        // of endRandom.
        for (int i = 0; i < 2; i++)
        {
            for (int j = 0; j < count; j++)
            {
                m_OppoName.text = CDataMgr.Mercenary_Rorm.GetDataByNumber<string>(j, WDB_Mercenary_Rorm.MercenaryName);
                string path = "Textures/UI/HeadImg/mercenary/" + CDataMgr.Mercenary_Rorm.GetDataByNumber<string>(j, WDB_Mercenary_Rorm.MercenaryIcon);
                m_OppoTex.material = Singleton<TextureMgr>.Instance.GetMaterialPath(path, m_OppoTex);
                yield return new WaitForSeconds(speed);
            }
        }
        for (int j = 0; j < count; j++)
        {
            // In the third pass, once endRandom is true the remaining iterations neither draw nor
            // wait, so the loop ends at once and leaves the real opponent's portrait in place.
            if (endRandom == false)
            {
               m_OppoName.text = CDataMgr.Mercenary_Rorm.GetDataByNumber<string>(j, WDB_Mercenary_Rorm.MercenaryName);
               string path = "Textures/UI/HeadImg/mercenary/" + CDataMgr.Mercenary_Rorm.GetDataByNumber<string>(j, WDB_Mercenary_Rorm.MercenaryIcon);
               m_OppoTex.material = Singleton<TextureMgr>.Instance.GetMaterialPath(path, m_OppoTex, TextureMgr.TextureResizeType.ResizeBasedOnWidth);
               yield return new WaitForSeconds(speed);
            }
        }
        //战斗回合结果
        CClientSendMessage.SendMercenaryTrialStart();

        // The buttons are unlocked only here. If the coroutine is stopped first, for example by
        // the object being destroyed, they stay disabled.
        MatchBtn.gameObject.collider.enabled = true;
        QuickVsBtn.gameObject.collider.enabled = true;
    }

    PVPSummary mPVPSummaryUIComp;
    GameObject gObjPVPSum;
    void HandleQuickMercenaryTrial()
    {
        LoadPVPSumeraUI();
    }

    private void LoadPVPSumeraUI()
    {
        string path = "Prefab/UI/Summary/PVPSummarys";
        GameObject _manySummaryResource = (GameObject)Resources.Load(path, typeof(GameObject));
        // The summary is attached two levels up the hierarchy, so this panel needs a parent and a
        // grandparent. It lives independently of this panel.
        GameObject gobj = NGUITools.AddChild(transform.parent.parent.gameObject, _manySummaryResource);
        Vector3 pos = new Vector3(0, 40, -50);
        gobj.transform.localPosition = pos;
    }

    void OnClose()
    {
        // Destroying the object runs OnDestroy, which removes all the event subscriptions.
        GameObject.Destroy(gameObject);
    }

	bool endRandom = false;
	void HandleEnterMercenaryTrial(int enemyID)
	{
		endRandom = true;
		Client.CurrentScene.ID = Singleton<Client>.Instance.GetPVPAsyncScene();
		// Both the scene id and type must be set before AsyncLoadLevel starts the PvP scene load.
		Client.CurrentScene.Type = ESceneType.E_PVPAsync; // 3~竞技场
		Singleton<Client>.Instance.AsyncLoadLevel("PvPScene", EClientState.E_CS_PVPAsync);
		// Clears the awards of any earlier asynchronous PvP result.
		Client.Pvp.AsyncAwards = null;
		
		m_OppoName.text = CDataMgr.Mercenary_Rorm.GetData<string>(enemyID, WDB_Mercenary_Rorm.MercenaryName);
		string path = "Textures/UI/HeadImg/mercenary/" + CDataMgr.Mercenary_Rorm.GetData<string>(enemyID, WDB_Mercenary_Rorm.MercenaryIcon);
		m_OppoTex.material = Singleton<TextureMgr>.Instance.GetMaterialPath(path, m_OppoTex, TextureMgr.TextureResizeType.ResizeBasedOnWidth);
		
		// A fresh info object replaces the old one, so RefreshUI will show this enemy after the
		// panel is re-enabled.
		MercenaryTrialInfo _info = new MercenaryTrialInfo();
		_info.isEnterMercenaryTrial = true;
		_info.ViewMercenarySlotId = Client.MercenaryMgr.ViewMercenarySlotId;
		_info.enemyMercenaryID = enemyID;
		Client.MercenaryMgr.MercenaryInfo = _info;
		Client.MercenaryMgr.IsInTrialScene = true;
	}
	
	
	
}
