/*
 * Tracks the player's ladder standing from a point score by scanning the CDataMgr.Ladders table
 * for the row whose MinNeedPoints to MaxNeedPoints range holds that score. Init rejects a null
 * PBLadderInfo and otherwise calls RefreshLadderInfo. That copies the win, loss and streak counts,
 * then calls RefreshCurInfo to set the current tier, level, name, point range and the one-shot
 * rise flags. Static helpers run the same kind of table scan without touching instance state.
 * LadderPageDatas is built lazily on first read, with one row per tier.
 */
using System;
using System.Collections.Generic;
using net_protocol;
using UnityEngine;

public class LadderManager
{
	public int MaxLadder
	{
		get
		{
			return this.LadderPageDatas.Count;
		}
	}

	public List<LadderLineData> LadderPageDatas
	{
		get
		{
			if (this.mLadderPageDatas == null)
			{
				this.mLadderPageDatas = new List<LadderLineData>();
				this.InitLadderData();
			}
			return this.mLadderPageDatas;
		}
	}

	public bool IsNewLadder
	{
		get
		{
			return this.mIsNewLadder;
		}
	}

	public bool IsNewLevel
	{
		get
		{
			return this.mIsNewLevel;
		}
	}

	public LadderState CurLadderState
	{
		get
		{
			// Tier 0 counts level 0 as its top and other tiers count level 9. For example,
			// CurLadder 2, CurLevel 9 and CurPoint equal to CurLevelMaxPoint gives JingJie.
			int topLevel = 9;
			if (this.CurLadder == 0)
			{
				topLevel = 0;
			}
			if (this.CurLevel == topLevel && this.CurPoint == this.CurLevelMaxPoint)
			{
				return LadderState.JingJie;
			}
			return LadderState.PaiWei;
		}
	}

	public void Init(PBLadderInfo ladderInfo)
	{
		if (ladderInfo == null)
		{
			LKDebug.LogError("ladder info is null!!!");
			return;
		}
		this.RefreshLadderInfo(ladderInfo);
	}

	public void RefreshLadderInfo(PBLadderInfo ladderInfo)
	{
		this.WinCount = ladderInfo.win_count;
		this.LossCount = ladderInfo.lose_count;
		this.WinSteakCount = ladderInfo.win_streak_count;
		this.RefreshCurInfo(ladderInfo.score);
	}

	public static LadderManager.NameAndLevel GetNameByPoint(int point)
	{
		int recordCount = CDataMgr.Ladders.GetRecordCount();
		LadderManager.NameAndLevel result = new LadderManager.NameAndLevel(string.Empty, 0, 0);
		bool found = false;
		// The loop does not break, so if ranges overlap the last matching row wins. No match falls
		// back to row 0.
		for (int i = 0; i < recordCount; i++)
		{
			int minPoints = CDataMgr.Ladders.GetDataByNumber<int>(i, WDB_Ladders.MinNeedPoints);
			int maxPoints = CDataMgr.Ladders.GetDataByNumber<int>(i, WDB_Ladders.MaxNeedPoints);
			if (point >= minPoints && point <= maxPoints)
			{
				LadderLineData ladderLineData = new LadderLineData(CDataMgr.Ladders.GetDataByNumber(i));
				result = new LadderManager.NameAndLevel(ladderLineData.LadderName, ladderLineData.LadderLevel, ladderLineData.Ladder);
				found = true;
			}
		}
		if (!found)
		{
			LadderLineData firstLine = new LadderLineData(CDataMgr.Ladders.GetDataByNumber(0));
			result = new LadderManager.NameAndLevel(firstLine.LadderName, firstLine.LadderLevel, firstLine.Ladder);
		}
		return result;
	}

	public void RefreshCurInfo(int curPoint)
	{
		// The flags and ChangedPoint are reset on every call, so they describe only the latest
		// refresh. An unchanged score leaves ChangedPoint at 0 and both flags false.
		this.ChangedPoint = 0;
		this.mIsNewLadder = false;
		this.mIsNewLevel = false;
		if (this.CurPoint != curPoint)
		{
			this.ChangedPoint = curPoint - this.CurPoint;
			this.CurPoint = curPoint;
			// If no row's range holds the score, CurPoint still updates, but the tier, level, name
			// and range keep their old values.
			int minPoints = 0;
			int maxPoints = 0;
			int recordCount = CDataMgr.Ladders.GetRecordCount();
			for (int i = 0; i < recordCount; i++)
			{
				minPoints = CDataMgr.Ladders.GetDataByNumber<int>(i, WDB_Ladders.MinNeedPoints);
				maxPoints = CDataMgr.Ladders.GetDataByNumber<int>(i, WDB_Ladders.MaxNeedPoints);
				if (this.CurPoint >= minPoints && this.CurPoint <= maxPoints)
				{
					this.CurLadderLine = new LadderLineData(CDataMgr.Ladders.GetDataByNumber(i));
					this.CurLadder = this.CurLadderLine.Ladder;
					// mLastLadder starts at 0, so tier 0 never sets the tier flag. Entering a
					// higher tier resets mLastLevel, so levels in the new tier can flag again.
					if (this.CurLadder > this.mLastLadder)
					{
						this.mIsNewLadder = true;
						this.mLastLadder = this.CurLadder;
						this.mLastLevel = 0;
					}
					this.CurLevel = this.CurLadderLine.LadderLevel;
					// Reaching level 1 never sets the level flag. The last-seen tier and level
					// only rise within a tier, so falling back and climbing again raises no second flag.
					if (this.CurLevel > this.mLastLevel && this.CurLevel > 1)
					{
						this.mIsNewLevel = true;
						this.mLastLevel = this.CurLevel;
					}
					this.CurLadderName = this.CurLadderLine.LadderName;
					this.CurLevelMinPoint = minPoints;
					this.CurLevelMaxPoint = maxPoints;
					break;
				}
			}
		}
	}

	public void InitLadderData()
	{
		// Only rows with LadderLevel 1 are kept, one per tier, so MaxLadder equals the count of
		// those rows.
		this.mLadderPageDatas.Clear();
		int recordCount = CDataMgr.Ladders.GetRecordCount();
		for (int i = 0; i < recordCount; i++)
		{
			int ladderLevel = CDataMgr.Ladders.GetDataByNumber<int>(i, WDB_Ladders.LadderLevel);
			if (ladderLevel == 1)
			{
				this.mLadderPageDatas.Add(new LadderLineData(CDataMgr.Ladders.GetDataByNumber(i)));
			}
		}
	}

	private bool ContainType(int type)
	{
		// Compares each page row's Ladder value, returning on the first match.
		for (int i = 0; i < this.mLadderPageDatas.Count; i++)
		{
			if (this.mLadderPageDatas[i].Ladder == type)
			{
				return true;
			}
		}
		return false;
	}

	public bool IsArrichSpecificLadder(int ladder)
	{
		// True for the current tier and for every lower tier number.
		return this.CurLadder >= ladder;
	}

	public static T GetFieldInfoFromSpecificLadderLine<T>(int point, int field)
	{
		int recordCount = CDataMgr.Ladders.GetRecordCount();
		// Unlike GetNameByPoint, this returns on the first matching row. With no match it returns
		// WDBData.createInstance<T>().
		for (int i = 0; i < recordCount; i++)
		{
			int minPoints = CDataMgr.Ladders.GetDataByNumber<int>(i, WDB_Ladders.MinNeedPoints);
			int maxPoints = CDataMgr.Ladders.GetDataByNumber<int>(i, WDB_Ladders.MaxNeedPoints);
			if (point >= minPoints && point <= maxPoints)
			{
				return CDataMgr.Ladders.GetDataByNumber<T>(i, field);
			}
		}
		return WDBData.createInstance<T>();
	}

	public static T GetFieldInfoFromSpecificLadderLine<T>(int ladder, int level, int field)
	{
		int recordCount = CDataMgr.Ladders.GetRecordCount();
		for (int i = 0; i < recordCount; i++)
		{
			// Matches a row by its Type column together with LadderLevel rather than by point
			// range.
			int ladderType = CDataMgr.Ladders.GetDataByNumber<int>(i, WDB_Ladders.Type);
			int ladderLevel = CDataMgr.Ladders.GetDataByNumber<int>(i, WDB_Ladders.LadderLevel);
			if (ladderType == ladder && ladderLevel == level)
			{
				return CDataMgr.Ladders.GetDataByNumber<T>(i, field);
			}
		}
		return WDBData.createInstance<T>();
	}

	public static int GetNameBoardId(int ladderPoint)
	{
		int result = -1;
		int recordCount = CDataMgr.Board.GetRecordCount();
		// The scan stops at the first row whose MinLadderPoint is at or above the point, so the
		// result depends on row order. With minimums 0, 100 and 200, a point of 150 returns the
		// second row's ID, and a point of 0 returns -1.
		for (int i = 0; i < recordCount; i++)
		{
			int minLadderPoint = CDataMgr.Board.GetDataByNumber<int>(i, WDB_Board.MinLadderPoint);
			if (ladderPoint <= minLadderPoint)
			{
				break;
			}
			result = CDataMgr.Board.GetDataByNumber<int>(i, WDB_Board.ID);
		}
		return result;
	}

	public const int MinLadder = 0;

	public const int MinLevel = 1;

	public const int MaxLevel = 9;

	private List<LadderLineData> mLadderPageDatas;

	public LadderLineData CurLadderLine;

	public int CurLadder;

	private int mLastLadder;

	private bool mIsNewLadder;

	public int CurLevel;

	private int mLastLevel;

	private bool mIsNewLevel;

	public int CurLevelMinPoint;

	public int CurLevelMaxPoint;

	/// <summary>
	/// -1 makes any non-negative first score count as a change, so the first RefreshCurInfo call
	/// always runs the lookup.
	/// </summary>
	public int CurPoint = -1;

	public int ChangedPoint = -1;

	public string CurLadderName;

	public int WinCount;

	public int LossCount;

	public int WinSteakCount;

	/// <summary>
	/// Holds the name, level and tier that GetNameByPoint returns.
	/// </summary>
	public struct NameAndLevel
	{
		public NameAndLevel(string Name, int Level, int Ladder)
		{
			this.Name = Name;
			this.Level = Level;
			this.Ladder = Ladder;
		}

		public string Name;

		public int Level;

		public int Ladder;
	}
}
