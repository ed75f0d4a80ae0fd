/*
 * Shows or hides a corner badge on this object depending on whether any activity of one table type
 * currently qualifies. SetData collects the matching activity IDs from the activity table and runs
 * the first check. After that, the client's activity start and end events rerun the same check, so
 * the badge follows activity changes while the component exists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ActivityTapsEffect : MonoBehaviour
{
	private GameObject m_ConnerFlag;

	[HideInInspector]
	private int m_TapsType;

	public string cornerName = "HeroAward/AwardCorner";

	public Vector3 pos = new Vector3(71f, 18f, 0f);

	/// <summary>
	/// Filled by SetData and never cleared, so a second SetData call appends the matches again;
	/// duplicates only repeat checks and don't change the result.
	/// </summary>
	private List<int> m_AcIdList = new List<int>();

	public ActivityTapsEffect()
	{
	}

	private void Awake()
	{
		// Removed again in OnDestroy; the removal works with fresh delegate instances because C#
		// delegates compare equal by target and method.
		Singleton<Client>.Instance.ActivityStart += new Client.OnActivityStart(this.OnActivityStart);
		Singleton<Client>.Instance.ActivityEnd += new Client.OnActivityEnd(this.OnActivityEnd);
	}

	private void OnActivityEnd(int activityid)
	{
		this.RefreshEffect();
	}

	private void OnActivityStart(int activityid)
	{
		this.RefreshEffect();
	}

	private void OnDestroy()
	{
		Singleton<Client>.Instance.ActivityStart -= new Client.OnActivityStart(this.OnActivityStart);
		Singleton<Client>.Instance.ActivityEnd -= new Client.OnActivityEnd(this.OnActivityEnd);
	}

	private void RefreshEffect()
	{
		bool show = false;
		int count = this.m_AcIdList.Count;
		// The loop stops at the first qualifying ID, and a skipped ID leaves show unchanged, so
		// show ends true exactly when some ID qualified.
		for (int index = 0; index < count; index++)
		{
			int activityId = this.m_AcIdList[index];
			// These two IDs must be running before the general show rule is asked; the next pair
			// shows as soon as it runs, without that rule.
			if (activityId == 204 || activityId == 106)
			{
				if (!Client.ActivityMgr.HasRunActivity(activityId))
				{
					continue;
				}
			}
			else if (activityId == 502 || activityId == 503)
			{
				if (!Client.ActivityMgr.HasRunActivity(activityId))
				{
					continue;
				}
				show = true;
				break;
			}
			show = ActivityHelper.isShowActivity(activityId);
			if (show)
			{
				break;
			}
		}
		if (show)
		{
			// The prefab is instantiated once on first show and reused; later calls only reset
			// position, scale it to 0.8 and toggle it.
			if (this.m_ConnerFlag == null)
			{
				GameObject prefab = Resources.Load(UIPrefabDummy.GetUIPrefabPath(this.cornerName)) as GameObject;
				this.m_ConnerFlag = NGUITools.AddChild(base.gameObject, prefab);
			}
			this.m_ConnerFlag.transform.localPosition = this.pos;
			this.m_ConnerFlag.transform.localScale = new Vector3(0.8f, 0.8f);
			this.m_ConnerFlag.SetActive(show);
		}
		else if (this.m_ConnerFlag != null)
		{
			this.m_ConnerFlag.SetActive(show);
		}
	}

	public void SetData(int tapsType)
	{
		this.m_TapsType = tapsType;
		int count = CDataMgr.Activity.GetRecordCount();
		int i = 0;
		while (i < count)
		{
			int activityType = CDataMgr.Activity.GetDataByNumber<int>(i, CActivityTableField.Type);
			if (activityType == this.m_TapsType)
			{
				this.m_AcIdList.Add(CDataMgr.Activity.GetDataByNumber<int>(i, CActivityTableField.ID));
			}
			i++;
		}
		this.RefreshEffect();
	}
}
