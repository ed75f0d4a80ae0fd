/*
 * Declares fixed-layout structs for marshaling to and from raw bytes. Sequential layout with Pack
 * = 1 keeps fields in declaration order with no padding, so a struct's size is the sum of its
 * field sizes. Many of them embed UsVector for positions and directions. Field order and types
 * define the layout: reordering, inserting or retyping a field shifts every later offset.
 */
using System.Runtime.InteropServices;

/// <summary>
/// Twelve bytes: the long fills offsets 0 to 7 and the int starts at offset 8. Unlike most structs
/// here, this one and the next are public.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct UsFieldBossDamage
{
	public long BossSessionId;
	public int Damage;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct UsFieldBossRequestSyncPlayer
{
	public long SrcSessionId;
	public long TarSessionId;
}

/// <summary>
/// A bool without MarshalAs marshals as 4 bytes by default, so this struct marshals to 8 + 8 + 12 +
/// 4 + 4 = 36 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
internal struct UsFieldBossSyncPlayer
{
	public long SrcSessionId;
	public long TarSessionId;
	public UsVector Position;
	public int Life;
	public bool IsProtecting;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
internal struct UsGroupGameFightTime
{
	public long roleId;
	public float totalTime;
	public float useTime;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
internal struct UsMaxBulletSessionNotify
{
	public long sessionId;
	public long maxBulletSessionId;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
internal struct UsPingNotify
{
	public long role_id;
	public int time;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
internal struct UsPlayEffectNotify
{
	public int type;
	public float x;
	public float y;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
internal struct UsPushTowerDamage
{
	public long TowerSessionId;
	public int Damage;
}

/// <summary>
/// Size is 8 + three ints (12) + vector (12) + two ints (8) = 40 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
internal struct UsPveAddMonster
{
	public long session;
	public int model_id;
	public int order_id;
	public int dir;
	public UsVector position;
	public int brush_monster_index;
	public int Batch;
}

/// <summary>
/// The two leading ints put session at offset 8. The total is 48 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
internal struct UsPveBeforeInit
{
	public int type;
	public int id;
	public long session;
	public int order_id;
	public UsVector position;
	public int out_type;
	public int dir;
	public float zoom;
	public int next_scene;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
internal struct UsPveCastleBrushGroup
{
	public int passCount;
	public int deathCount;
	public int totleCount;
	public int brushGroup;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
internal struct UsPveCastleBrushMonster
{
	public long session;
	public int model_id;
	public int dir;
	public UsVector position;
	public int Batch;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
internal struct UsPveCastleEnd
{
	public int resoult;
	public int death;
	public int group;
	public int pass;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
internal struct UsPveCastlePassMonster
{
	public long session;
	public int passCount;
	public int deathCount;
	public int totleCount;
	public int brushGroup;
}

/// <summary>
/// target_session starts at offset 12, right after the 4-byte id. Default packing would pad it to
/// offset 16, giving 24 bytes instead of 20.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
internal struct UsPveClearCross
{
	public long session;
	public int id;
	public long target_session;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
internal struct UsPveCross
{
	public long session;
	public int id;
	public int order_id;
	public UsVector position;
	public int out_type;
	public int dir;
	public float zoom;
	public int count;
}

/// <summary>
/// One int, 4 bytes. UsPveGameInitScene and UsPveGoGo below have the same size.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
internal struct UsPveEnd
{
	public int result;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
internal struct UsPveGameInitScene
{
	public int order_id;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
internal struct UsPveGoGo
{
	public int scene_order;
}

/// <summary>
/// The string is held inline rather than as a pointer, so the struct's size is fixed by SizeConst.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
internal struct UsPveLoadSceneConfig
{
	/// <summary>
	/// ByValTStr with SizeConst 100 reserves 100 characters inline. Under the default Ansi
	/// character set that is 100 bytes, and the terminating null leaves room for at most 99
	/// characters of text.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
	public string scene_name;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
internal struct UsPvePlayerReliveNotify
{
	public long session;
	public int dir;
	public UsVector position;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
internal struct UsPvePosition
{
	public long session;
	public int scene_id;
	public UsVector position;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
internal struct UsPveSetRange
{
	public long session;
	public int scene_order;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
internal struct UsRefreshMonsterAICount
{
	public long session;
	public int modelId;
	public int enforceCount;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
internal struct UsSkillAttackMsg
{
	public long session;
	public int modelSkillId;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
internal struct UsSkillStartNotify
{
	public long session;
	public int skillId;
	public int direction;
	public UsVector position;
	public float SelfHeight;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
internal struct UsSkillWalkNotify
{
	public long session;
	public float xSpeed;
	public float ySpeed;
	public UsVector direction;
	public UsVector position;
	public float SelfHeigh;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
internal struct UsSkillWalkStopNotify
{
	public long session;
	public UsVector direction;
	public UsVector position;
	public float SelfHeight;
}

[StructLayout(LayoutKind.Sequential, Pack = 1)]
internal struct UsSyncAdsorbPosition
{
	public long SessionId;
	public UsVector Position;
	public float SelfHeight;
}

/// <summary>
/// Five 4-byte fields follow the session (28 bytes so far), then the vector and SelfHeight, for 44
/// bytes in all.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
internal struct UsUnderAttackFlyNotify
{
	public long session;
	public int dir;
	public int bullet_id;
	public float xSpeed;
	public float ySpeed;
	public float AttackBulletHeight;
	public UsVector position;
	public float SelfHeight;
}

/// <summary>
/// Totals 56 bytes, with attackerSessionId at offset 48 after SelfHeight.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
internal struct UsUnderAttackMoveNotify
{
	public long session;
	public int dir;
	public int bullet_id;
	public float xSpeed;
	public float dis;
	public float ySpeedWhenFly;
	public float AttackBulletHeight;
	public UsVector position;
	public float SelfHeight;
	public long attackerSessionId;
}

/// <summary>
/// Two longs then eight ints: 16 + 32 = 48 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
internal struct UsUnderAttackNotify
{
	public long session;
	public long attack_session;
	public int damage;
	public int dir;
	public int effect_id;
	public int attack_bullet_id;
	public int AttackerDocumentId;
	public int UnderAttackerDocumentId;
	public int CurrentLife;
	public int SkillLevel;
}

/// <summary>
/// Three 4-byte floats, 12 bytes. Each struct that declares a UsVector field embeds these bytes
/// inline.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
internal struct UsVector
{
	public float x;
	public float y;
	public float z;
}

/// <summary>
/// Size is 8 + 4 + 4 + 4 + three vectors (36) + 4 = 60 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
internal struct UsWalkNotify
{
	public long session;
	public int moveType;
	public float Xspeed;
	public float Yspeed;
	public UsVector direction;
	public UsVector position;
	public UsVector stop_point;
	public float SelfHeight;
}

/// <summary>
/// Holds the fields of the stop part of UsWalkNotify but with moveType after the vectors, so byte
/// offsets differ between the two.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
internal struct UsWalkStopNotify
{
	public long session;
	public UsVector direction;
	public UsVector position;
	public int moveType;
	public float SelfHeight;
}
