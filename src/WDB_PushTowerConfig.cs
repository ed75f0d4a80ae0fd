/*
 * Looks up the ID, Type, Position, MonsterId and Index column handles of CDataMgr.PushTowerConfig
 * once, at first use of the class; all stay 0 if that table is null then.
 */
using System;
public class WDB_PushTowerConfig
{
	public static readonly int ID;
    public static readonly int Type;
    public static readonly int Position;
	public static readonly int MonsterId;
    public static readonly int Index;


    static WDB_PushTowerConfig()
	{
		WDBData data = CDataMgr.PushTowerConfig;
		if( data != null )
        {
            data.GetFieldByName("ID", out ID);
            data.GetFieldByName("Type", out Type);
            data.GetFieldByName("Position", out Position);
            data.GetFieldByName("MonsterId", out MonsterId);
            data.GetFieldByName("Index", out Index);
		}
	}
}
