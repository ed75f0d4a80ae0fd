/*
 * Holds the run state of gang and world boss activities and opens and closes their NGUI panels
 * under the UI root camera. LoadGangBossUI adds a rank node anchored to the left edge.
 * LoadGangBossSummaryUI hides that node and the relive panel, then creates the summary panel if it
 * does not exist yet. LoadDeadUI creates the relive panel and stores a handler, which runs when
 * the panel's controller calls back into CloseAutoReliveUI. ClearAll tears down the summary and
 * clears the cooldown and flags, while Reset only lowers the three run flags.
 */
using net_protocol;
using System;
using System.Collections.Generic;
using UnityEngine;

public class ActivityBossManager
{
	public enum ActivityBossAutoReliveType
	{
		ENUM_AUTORELIVE_NORMAL,
		ENUM_AUTORELIVE_UNNORMAL
	}

	public delegate void OnDeadHandler();

	private GameObject rankNode;

	private List<PBBossEnd> m_BossEndList;

	private GameObject summaryObj;

	private GameObject m_AutoReliveUI;

	private ActivityBossManager.OnDeadHandler m_DeadHandler;

	/// <summary>
	/// Remaining relive cooldown, handed to OpenUnNormalRelive when the relive panel opens;
	/// ClearAll sets it back to 0.
	/// </summary>
	private int m_left_cd;

	private S2CBossStatus m_BossStatus;

	public int LeftCD
	{
		get
		{
			return this.m_left_cd;
		}
		set
		{
			this.m_left_cd = value;
		}
	}

	public int CurrentUniqueSkillTime
	{
		get;
		set;
	}

	public bool IsRunGangBoss
	{
		get;
		set;
	}

	public bool IsRunWorldBoss
	{
		get;
		set;
	}

	public bool isMeCallWorldBoss
	{
		get;
		set;
	}

	public bool IsShowWorldBossIcon
	{
		get;
		set;
	}

	public S2CBossStatus ActivityBossStatus
	{
		get
		{
			return this.m_BossStatus;
		}
		set
		{
			this.m_BossStatus = value;
		}
	}

	/// <summary>
	/// The getter yields null until a list has been assigned. The setter keeps the value it is
	/// given, so assigning null makes the getter return null again.
	/// </summary>
	public List<PBBossEnd> BossEndList
	{
		get
		{
			if (this.m_BossEndList == null)
			{
				return null;
			}
			return this.m_BossEndList;
		}
		set
		{
			if (this.m_BossEndList == null)
			{
				this.m_BossEndList = new List<PBBossEnd>();
			}
			this.m_BossEndList = value;
		}
	}

	/// <summary>
	/// Each call adds a fresh rank node and overwrites the stored reference, so later calls to the
	/// summary loader hide only the newest node.
	/// </summary>
	public void LoadGangBossUI()
	{
		GameObject gameObject = UIRoot.mSelf.mCamera.gameObject;
		this.rankNode = NGUITools.AddChild(gameObject, Resources.Load(UIPrefabDummy.GetUIPrefabPath("HeroGang/RankNode")) as GameObject);
		UIAnchor uIAnchor = this.rankNode.AddComponent<UIAnchor>();
		uIAnchor.uiCamera = UIRoot.mSelf.mCamera;
		uIAnchor.side = UIAnchor.Side.Left;
	}

	/// <summary>
	/// The summary panel is created only while summaryObj is null. A second call before ClearAll
	/// neither builds another panel nor updates its win flag.
	/// </summary>
	public void LoadGangBossSummaryUI(bool b_isWin)
	{
		if (this.rankNode != null)
		{
			this.rankNode.SetActive(false);
		}
		if (this.m_AutoReliveUI != null)
		{
			this.m_AutoReliveUI.SetActive(false);
		}
		if (this.summaryObj == null)
		{
			GameObject gameObject = UIRoot.mSelf.mCamera.gameObject;
			this.summaryObj = NGUITools.AddChild(gameObject, Resources.Load(UIPrefabDummy.GetUIPrefabPath("HeroGang/GangBossSummaryUI")) as GameObject);
			GangBossSummaryUI component = this.summaryObj.GetComponent<GangBossSummaryUI>();
			if (component != null)
			{
				component.SetWin(b_isWin);
			}
		}
	}

	/// <summary>
	/// Set LeftCD before calling with ENUM_AUTORELIVE_UNNORMAL, because that mode reads m_left_cd
	/// right away. Every call adds a new panel and replaces any earlier handler.
	/// </summary>
	public void LoadDeadUI(ActivityBossManager.OnDeadHandler handler = null, ActivityBossManager.ActivityBossAutoReliveType type = ActivityBossManager.ActivityBossAutoReliveType.ENUM_AUTORELIVE_NORMAL)
	{
		this.m_DeadHandler = handler;
		GameObject path = Resources.Load(UIPrefabDummy.GetUIPrefabPath("HeroWorldBoss/BossAutoReliveUI")) as GameObject;
		this.m_AutoReliveUI = NGUITools.AddChild(UIRoot.mSelf.mCamera.gameObject, path);
		this.m_AutoReliveUI.transform.localPosition = new Vector3(0f, 0f, -10f);
		BossAutoReliveController component = this.m_AutoReliveUI.GetComponent<BossAutoReliveController>();
		if (component != null)
		{
			component.SetCloseHandler(new BossAutoReliveController.OnCloseUI(this.CloseAutoReliveUI), type);
			if (type == ActivityBossManager.ActivityBossAutoReliveType.ENUM_AUTORELIVE_UNNORMAL)
			{
				component.OpenUnNormalRelive(this.m_left_cd);
			}
		}
	}

	/// <summary>
	/// Only the reference is dropped here, so LoadGangBossSummaryUI will no longer try to hide this
	/// panel. The stored dead handler then runs if one was given.
	/// </summary>
	private void CloseAutoReliveUI()
	{
		this.m_AutoReliveUI = null;
		if (this.m_DeadHandler != null)
		{
			this.m_DeadHandler();
		}
	}

	/// <summary>
	/// Unlike Reset, this also empties the end list without discarding it, destroys the summary
	/// panel and zeroes the cooldown. The rank node is left in place.
	/// </summary>
	public void ClearAll()
	{
		if (this.m_BossEndList != null)
		{
			this.m_BossEndList.Clear();
		}
		if (this.summaryObj != null)
		{
			UnityEngine.Object.Destroy(this.summaryObj);
			this.summaryObj = null;
		}
		this.LeftCD = 0;
		this.IsRunGangBoss = false;
		this.IsRunWorldBoss = false;
		this.isMeCallWorldBoss = false;
	}

	public void Reset()
	{
		this.IsRunGangBoss = false;
		this.IsRunWorldBoss = false;
		this.isMeCallWorldBoss = false;
	}

	/// <summary>
	/// Cost types 1, 2 and 3 each map to a localized text entry. Any other value yields an empty
	/// string.
	/// </summary>
	public static string GetCostName(int costType)
	{
		switch (costType)
		{
		case 1:
			return CDataMgr.GetText(3004);
		case 2:
			return CDataMgr.GetText(7006);
		case 3:
			return CDataMgr.GetText(3073);
		default:
			return string.Empty;
		}
	}
}
