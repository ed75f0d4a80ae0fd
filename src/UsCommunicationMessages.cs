/*
 * Defines message records whose sequential layout with Pack = 1 fixes each field's byte offset in
 * declaration order with no padding, so a raw buffer maps onto them field by field. UsBuffers and
 * NewUsBuffers both carry a 64-bit session id and three UsBuffer records, the first as a
 * marshalled fixed-size array, the second as a count plus three named fields.
 */
using System;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
struct UsBuffers
{
	public Int64 SessionId;
	/// <summary>
	/// ByValArray with SizeConst 3 embeds exactly three records inline, giving 8 + 3 × 28 = 92
	/// bytes in all.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
	public UsBuffer[] buffers;
}

/// <summary>
/// Seven four-byte ints give 28 bytes per record.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct UsBuffer
{
    //BuffID
    public int BufferId;

    public int Param1;

	public int Param2;

	public int Param3;

	public int Param4;

	public int Param5;
	//Buff等级
    public int Level;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
struct NewUsBuffers
{
    public Int64 session_id;
    /// <summary>
    /// The three buffer fields are always present, so the record is 8 + 4 + 84 = 96 bytes whatever
    /// number holds.
    /// </summary>
    public int number;
    public UsBuffer buffer0;
    public UsBuffer buffer1;
    public UsBuffer buffer2;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
struct UsAttackStopPointNotify
{
    public Int64 session;
    public UsVector position;
    public UsVector stop_point;
	/// <summary>
	/// ByValTStr with SizeConst 100 and the default ANSI charset reserves 100 bytes inline, room
	/// for 99 characters and the terminating null.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
    public string state;
}

/// <summary>
/// Pack = 1 keeps this at 12 bytes, whereas default packing would pad it to 16 for the Int64's
/// alignment.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
struct UsDeathNotify
{
    public Int64 session;
    public int attack_dir;
}
/// <summary>
/// Marshals to 28 bytes, because needShowNum, a bool with no MarshalAs, takes the default four-byte
/// BOOL form rather than one byte.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
struct UsAddLife
{
    public Int64 session;
	//增加血量
	public int addedLife;
	//特效ID
    public int effectId;
	//是否需要显示伤害数字？
    public bool needShowNum;
	//增加血量的类型
    public int Type;
	//当前血量
    public int CurrentLife;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct UsActivityBossDamage
{
    public int BossId;
    public int Damage;
     
}
[StructLayout(LayoutKind.Sequential, Pack = 1)]
struct UsCommonInt
{
    public int v;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
struct UsCommonFloat
{
    public float v;
 
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
struct UsCInterimNotify
{
    public Int64 session;
    public int dir;
    public float xSpeed;
    public float ySpeed;
    public UsVector stop_point;
}


[StructLayout(LayoutKind.Sequential, Pack = 1)]
struct UsAttackStartNotify
{
    public Int64 session;
    public int id;
    public int direction;
    public float SelfHeight;
    public UsVector position;
}

/// <summary>
/// Three Int64 ids (24 bytes), two int ids (8) and five four-byte position, height, direction and
/// angle fields (20) total 52 bytes with no padding.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
struct UsBulletCreateNotify
{
    //仇恨目标
    public Int64 RoleSessionId;
    //子弹创建者
    public Int64 CreaterSessionId;
    //子弹句柄
    public Int64 BulletSessionId;
    //子弹Id
    public int BulletId;
    //子弹创建Id
    public int BulletCreateId;
    //起点位置
    public float XPos;
	public float YPos;
	public float SelfHeight;
	public int Direction;
	public float Angle;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
struct UsBulletClearNotify
{
    public Int64 role_session;
    public Int64 bullet_id;
    public Int64 start_session_id;
    public int iNext;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
struct UsBulletChangeTarget
{
    public Int64 BulletSessionId;
    public Int64 TargetSessionId;
    public UsVector MoveSpeed;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
struct UsAddCloneMan
{
    public Int64 CallerSessionId; // 召唤者Session;
    public UsVector Position;
    public float PropertiesTimes;
    public Int64 CloneManSessionId;
};
