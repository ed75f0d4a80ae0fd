/*
 * Holds plain data records used elsewhere in the game. VipData reads one row of the Vip table from
 * CDataMgr when it is built and exposes its columns as values, turning flag columns into booleans.
 * MonsterInfo is a simple record of a name, scene, ID and count. CNetRecvMsg pairs a message ID
 * with its payload stream and decodes that payload with protobuf-net, rewinding the stream first
 * so the same payload can be decoded more than once.
 */
using UnityEngine;

/// <summary>
/// Values are read from the table only in the constructor, so an existing instance does not see
/// later changes to the table.
/// </summary>
public class VipData
{
    /// <summary>
    /// Looks up the row by its number; when no row is found nothing is assigned, so Level, every
    /// count and ZodiacAutoFightLevel read 0 and all flags read false.
    /// </summary>
    public VipData(int index)
    {

        WDBSheetLine WDBSheetLine = CDataMgr.Vip.GetDataByNumber(index);
        if (WDBSheetLine != null)
        {
            // Integer columns are copied unchanged.
            this.m_Level = WDBSheetLine.GetData<int>(WDB_VipField.Level);
            this.m_Cost = WDBSheetLine.GetData<int>(WDB_VipField.Cost);
            this.m_Alchemy = WDBSheetLine.GetData<int>(WDB_VipField.Alchemy);
            this.m_Sinew = WDBSheetLine.GetData<int>(WDB_VipField.Sinew);
            this.m_Pvp = WDBSheetLine.GetData<int>(WDB_VipField.Pvp);
            this.m_EquipCD = WDBSheetLine.GetData<int>(WDB_VipField.EquipCD);
            this.m_SkillCD = WDBSheetLine.GetData<int>(WDB_VipField.SkillCD);
            this.m_StuffCD = WDBSheetLine.GetData<int>(WDB_VipField.StuffCD);
            this.m_Vocation = WDBSheetLine.GetData<int>(WDB_VipField.Vocation);
            this.m_Afk = WDBSheetLine.GetData<int>(WDB_VipField.Afk);
            this.m_SceneBuy = WDBSheetLine.GetData<int>(WDB_VipField.SceneBuy);
            this.m_SymbolBuy = WDBSheetLine.GetData<int>(WDB_VipField.SymbolBuy);
            // Flag columns become booleans: 0 gives false and any other value, for example 1 or 2,
            // gives true.
            this.m_TaskFull = (WDBSheetLine.GetData<int>(WDB_VipField.TaskFull) == 0) ? false : true;
            this.m_TaskDone = (WDBSheetLine.GetData<int>(WDB_VipField.TaskDone) == 0) ? false : true;
            this.m_EquipCompose = (WDBSheetLine.GetData<int>(WDB_VipField.EquipCompose) == 0) ? false : true;
            this.m_Summon = (WDBSheetLine.GetData<int>(WDB_VipField.Summon) == 0) ? false : true;
            this.m_Refine = (WDBSheetLine.GetData<int>(WDB_VipField.Refine) == 0) ? false : true;
            this.m_Gambling = WDBSheetLine.GetData<int>(WDB_VipField.Gambling);
            this.m_Storehouse = (WDBSheetLine.GetData<int>(WDB_VipField.Storehouse) == 0) ? false : true;
            this.m_Storehouseseries = (WDBSheetLine.GetData<int>(WDB_VipField.Storehouseseries) == 0) ? false : true;
            this.m_Gemdemount = WDBSheetLine.GetData<int>(WDB_VipField.Gemdemount) == 0 ? false : true;
            this.m_Signbaptize = WDBSheetLine.GetData<int>(WDB_VipField.Signbaptize) == 0 ? false : true;
            this.m_EquipWash = WDBSheetLine.GetData<int>(WDB_VipField.EquipWash) == 0 ? false : true;
            this.m_SoulFresh = WDBSheetLine.GetData<int>(WDB_VipField.SoulFresh);
            this.m_PVPTime = WDBSheetLine.GetData<int>(WDB_VipField.PVPTime);
            // Some fields read columns under a different name: m_MagicBox comes from Ebox and
            // m_Pokers from Cards.
            this.m_MagicBox = WDBSheetLine.GetData<int>(WDB_VipField.Ebox);
            this.m_Treasure = WDBSheetLine.GetData<int>(WDB_VipField.Treasure);
            this.m_Virtue = WDBSheetLine.GetData<int>(WDB_VipField.Virtue);
            this.m_MVMTime = WDBSheetLine.GetData<int>(WDB_VipField.MVMTime);
            this.m_Mercenarys = WDBSheetLine.GetData<int>(WDB_VipField.Mercenarys);
            this.m_Pokers = WDBSheetLine.GetData<int>(WDB_VipField.Cards);
            this.m_EveryDayQuest = (WDBSheetLine.GetData<int>(WDB_VipField.EveryDayQuest) == 0) ? false : true;
            this.m_Friend = (WDBSheetLine.GetData<int>(WDB_VipField.Friend) == 0) ? false : true;
            this.m_Constellation = WDBSheetLine.GetData<int>(WDB_VipField.Constellation);
            this.m_ExpBuy = WDBSheetLine.GetData<int>(WDB_VipField.ExpBuy);
            this.ZodiacAutoFightLevel = WDBSheetLine.GetData<int>(WDB_VipField.ConstellationRefine);
        }
    }

    public int Level { get { return m_Level; } }
    public int Cost { get { return m_Cost; } }
    public int Alchemy { get { return m_Alchemy; } }
    public int Sinew { get { return m_Sinew; } }
    public int Pvp { get { return m_Pvp; } }
    public int EquipCD { get { return m_EquipCD; } }
    public int SkillCD { get { return m_SkillCD; } }
    public int StuffCD { get { return m_StuffCD; } }
    public int Vocation { get { return m_Vocation; } }
    public int Afk { get { return m_Afk; } }
    public int SceneBuy { get { return m_SceneBuy; } }
    public int SymbolBuy { get { return m_SymbolBuy; } }
    public bool CanTaskFull { get { return m_TaskFull; } }
    public bool CanTaskDone { get { return m_TaskDone; } }
    public bool CanEquipCompose { get { return m_EquipCompose; } }
    public bool CanSummon { get { return m_Summon; } }
    public bool CanRefine { get { return m_Refine; } }
    public int Gambling { get { return m_Gambling; } }
    /// <summary>
    /// CanAutoRideTen returns the Storehouse flag and CanAutoRide returns the Storehouseseries
    /// flag.
    /// </summary>
    public bool CanAutoRideTen { get { return m_Storehouse; } }
    public bool CanAutoRide { get { return m_Storehouseseries; } }
    public bool CanGemdemount { get { return m_Gemdemount; } }
    public bool CanSignbaptize { get { return m_Signbaptize; } }
    public bool CanEquipAdvanceWash { get { return m_EquipWash; } }
    public bool EveryDayQuest { get { return m_EveryDayQuest; } }
    public bool Friend { get { return m_Friend; } }
    public int ConstellationBuy { get { return m_Constellation; } }
    public int Pokers { get { return m_Pokers; } }
    /// <summary>
    /// Set only in the constructor, from the ConstellationRefine column.
    /// </summary>
    public int ZodiacAutoFightLevel { get; private set; }

    private int m_Level;
    private int m_Cost;
    private int m_Alchemy;
    private int m_Sinew;
    private int m_Pvp;
    private int m_EquipCD;
    private int m_SkillCD;
    private int m_StuffCD;
    private int m_Vocation;
    private int m_Afk;
    private int m_SceneBuy;
    private int m_SymbolBuy;
    private bool m_TaskFull;
    private bool m_TaskDone;
    private bool m_EquipCompose;
    private bool m_Summon;
    private bool m_Refine;
    private int m_Gambling;
    private bool m_Storehouse;
    private bool m_Storehouseseries;
    private bool m_Gemdemount;
    private bool m_Signbaptize;
    private bool m_EquipWash;
    private bool m_EveryDayQuest;
    private bool m_Friend;
    private int m_Constellation;
    /// <summary>
    /// These fields are public and have no property, so callers read them directly and can also
    /// overwrite them.
    /// </summary>
    public int m_SoulFresh;
    public int m_PVPTime;
    public int m_MagicBox;
    public int m_Treasure;
    public int m_Virtue;
    public int m_MVMTime;
    public int m_Mercenarys;
    private int m_Pokers;
    public int m_ExpBuy;
}

/// <summary>
/// Plain record: name starts as an empty string rather than null, and the other fields start at 0.
/// </summary>
public class MonsterInfo
{
    public string name = string.Empty;
    public int sceneid;
    /// <summary>
    /// 编号
    /// </summary>
    public int ID;
    /// <summary>
    /// 数量
    /// </summary>
    public int num;
}

/// <summary>
/// A received network message, made of an ID plus its raw payload; either decode method can be
/// called repeatedly because each one rewinds the stream first.
/// </summary>
public class CNetRecvMsg
{
    //--- 协议ID
    public int m_nMsgID;
    //--- 协议数据
    public System.IO.MemoryStream m_DataMsg; 

    public T DeSerializeProtocol<T>()
    {
        // protobuf-net reads from the stream's current position, so without this rewind a stream
        // that was already written or read would be decoded from mid-buffer or from its end.
        m_DataMsg.Position = 0;
        return ProtoBuf.Serializer.Deserialize<T>(m_DataMsg);
    }

    /// <summary>
    /// Use this variant when the message type is only known as a System.Type at run time; the
    /// caller must cast the returned object.
    /// </summary>
    public object DeSerializeProtocol(System.Type type)
    {
        m_DataMsg.Position = 0;
        return ProtoBuf.Serializer.NonGeneric.Deserialize(type, m_DataMsg);
    }
}
