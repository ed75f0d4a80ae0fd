/*
 * Looks up quest column handles from CDataMgr.Battle, not a table named for quests, once at first
 * use; some fields take differently named columns: AcceptNpc reads "Start", FinishNpc reads "End",
 * Desc reads "Simple" and Id reads "ID".
 */
using System;
public class WDB_QuestField
{
	public static readonly int Id;
	public static readonly int Name;
	public static readonly int Type;
	public static readonly int UnLockQuest;
	public static readonly int AcceptNpc;
	public static readonly int FinishNpc;
	public static readonly int Dialog;
	public static readonly int Desc;
	public static readonly int Direct;
	public static readonly int Target;
	
	
	/// <summary>
	/// The empty public constructor lets instances be created, though all state is static.
	/// </summary>
	public WDB_QuestField()
	{
		
	}
	
	static WDB_QuestField()
	{
		WDBData data = CDataMgr.Battle;
		if( data != null )
		{
			data.GetFieldByName("ID", out Id);
			data.GetFieldByName("Name", out Name);
			data.GetFieldByName("Type", out Type);
			data.GetFieldByName("UnLockQuest", out UnLockQuest);
			data.GetFieldByName("Start", out AcceptNpc);
			data.GetFieldByName("End", out FinishNpc);
			data.GetFieldByName("Dialog", out Dialog);
			data.GetFieldByName("Simple", out Desc);
			data.GetFieldByName("Direct", out Direct);
			data.GetFieldByName("Target", out Target);
		}
	}

}
