/*
 * Maps the NPC table's thirty-one columns from CDataMgr.NPC to static readonly int handles, once,
 * before the first access to any member of the class. Each field holds the out value
 * GetFieldByName gives for one column string. If the table is null at that first access, every
 * handle stays 0 and is never looked up again.
 */
using System;
public class WDB_NpcField
{
	public static readonly int Id;
	public static readonly int Name;
	public static readonly int Unlock;
	public static readonly int Type;
	public static readonly int Dialog;
	public static readonly int LockCtrl;
	public static readonly int Image_1;
	public static readonly int Image_2;
	public static readonly int Image_3;
	public static readonly int MapID;
	public static readonly int Pos_X;
	public static readonly int Pos_Y;
    public static readonly int Aim_1;
    public static readonly int Aim_2;
	public static readonly int Scale;
	public static readonly int Dialog_X;
	public static readonly int Dialog_Y;
	public static readonly int Dialog_Scale;
	public static readonly int Sounds;
	public static readonly int Circle;
	public static readonly int PlayMode;
	public static readonly int Before_Weapon;
	public static readonly int Before_Body;
	public static readonly int Weapon;
	public static readonly int Body;
	public static readonly int MinTime;
	public static readonly int MaxTime;
	public static readonly int MoveSpeed;
	public static readonly int MoveRadius;
	public static readonly int Equip_GroupId;
	public static readonly int Title_Height;
	
	
	/// <summary>
	/// Runs once; a table loaded after this point is not seen, since static readonly fields can
	/// only be set here or in initializers.
	/// </summary>
	static WDB_NpcField()
	{
		WDBData data = CDataMgr.NPC;
		if( data != null )
		{
			// Id is filled from the column spelled "ID"; every other string matches its field
			// name.
			data.GetFieldByName("ID", out Id);
			data.GetFieldByName("Name", out Name);
			data.GetFieldByName("Unlock", out Unlock);
			data.GetFieldByName("Type", out Type);
			data.GetFieldByName("Dialog", out Dialog);
			// Image_1 is looked up before LockCtrl, not in declaration order; lookups go by column
			// name, so the declaration order of the fields does not matter.
			data.GetFieldByName("Image_1", out Image_1);
			data.GetFieldByName("LockCtrl", out LockCtrl);
			data.GetFieldByName("Image_2", out Image_2);
			data.GetFieldByName("Image_3", out Image_3);
			data.GetFieldByName("MapID", out MapID);
			data.GetFieldByName("Pos_X", out Pos_X);
			data.GetFieldByName("Pos_Y", out Pos_Y);
			data.GetFieldByName("Aim_1", out Aim_1);
			data.GetFieldByName("Aim_2", out Aim_2);
			data.GetFieldByName("Scale", out Scale);
			data.GetFieldByName("Dialog_X", out Dialog_X);
			data.GetFieldByName("Dialog_Y", out Dialog_Y);
			data.GetFieldByName("Dialog_Scale", out Dialog_Scale);
			data.GetFieldByName("Sounds", out Sounds);
			data.GetFieldByName("Circle", out Circle);
			data.GetFieldByName("PlayMode", out PlayMode);
			data.GetFieldByName("Before_Weapon", out Before_Weapon);
			data.GetFieldByName("Before_Body", out Before_Body);
			data.GetFieldByName("Weapon", out Weapon);
			data.GetFieldByName("Body", out Body);
			data.GetFieldByName("MinTime", out MinTime);
			data.GetFieldByName("MaxTime", out MaxTime);
			data.GetFieldByName("MoveSpeed", out MoveSpeed);
			data.GetFieldByName("MoveRadius", out MoveRadius);
			data.GetFieldByName("Equip_GroupId", out Equip_GroupId);
			data.GetFieldByName("Title_Height", out Title_Height);
			
		}
	}
}
