
/// <summary>
/// Column positions for the VIP privilege table. Each field holds where a column sits in a row, not
/// the privilege value itself; game code reads a row with it.
/// </summary>
public class WDB_VipField
{
    /// <summary>
    /// 玩家等级
    /// </summary>
    public static readonly int Level;
    
    /// <summary>
    /// 升级VIP【等级】需花费
    /// </summary>
    public static readonly int Cost;
    
    /// <summary>
    /// 炼金上限
    /// </summary>
    public static readonly int Alchemy;
    
    /// <summary>
    /// 增加体魄上限
    /// </summary>
    public static readonly int Sinew;
    
    /// <summary>
    /// 大乱斗开启次数
    /// </summary>
    public static readonly int Pvp;
    
    /// <summary>
    /// 装备冷却时间
    /// </summary>
    public static readonly int EquipCD;
    
    /// <summary>
    /// 技能冷却时间
    /// </summary>
    public static readonly int SkillCD;
    
    /// <summary>
    /// 材料冷却时间
    /// </summary>
    public static readonly int StuffCD;
    
    /// <summary>
    /// 转职开启
    /// </summary>
    public static readonly int Vocation;
    
    /// <summary>
    /// 挂机使用药水
    /// </summary>
    public static readonly int Afk;
    
    /// <summary>
    /// 购买次数
    /// </summary>
    public static readonly int SceneBuy;
    
    /// <summary>
    /// 购买次数
    /// </summary>
    public static readonly int SymbolBuy;
    
    /// <summary>
    /// 完成周环任务次数
    /// </summary>
    public static readonly int TaskFull;
    
    /// <summary>
    /// 完成周环任务【最大】次数
    /// </summary>
    public static readonly int TaskDone;
    
    /// <summary>
    /// 装备合成
    /// </summary>
    public static readonly int EquipCompose;
    
    /// <summary>
    /// 转生召唤
    /// </summary>
    public static readonly int Summon;
    
    /// <summary>
    /// 装备精炼
    /// </summary>
    public static readonly int Refine;
    
    /// <summary>
    /// 装备强化
    /// </summary>
    public static readonly int Gambling;
    
    /// <summary>
    /// 仓库一键存放
    /// </summary>
    public static readonly int Storehouse;
    
    /// <summary>
    /// 仓库系列
    /// </summary>
    public static readonly int Storehouseseries;
    
    /// <summary>
    /// 宝石拆卸
    /// </summary>
    public static readonly int Gemdemount;
    
    /// <summary>
    /// 印记洗练
    /// </summary>
    public static readonly int Signbaptize;
    
    /// <summary>
    /// 装备洗练
    /// </summary>
    public static readonly int EquipWash;
    
    /// <summary>
    /// 装备碎片
    /// </summary>
    public static readonly int SoulFresh;
    
    /// <summary>
    /// 每天免费次数
    /// </summary>
    public static readonly int PVPTime;
    
    /// <summary>
    /// 异界之门
    /// </summary>
    public static readonly int Ebox;
    
    /// <summary>
    /// 藏宝图npcVIP
    /// </summary>
    public static readonly int Treasure;
    
    /// <summary>
    /// VIP捐赠
    /// </summary>
    public static readonly int Virtue;
    
    /// <summary>
    /// 高级副本每天
    /// </summary>
    public static readonly int MVMTime;
    
    /// <summary>
    /// 雇佣兵VIP
    /// </summary>
    public static readonly int Mercenarys;
    
    /// <summary>
    /// 图鉴VIP
    /// </summary>
    public static readonly int Cards;
    
    /// <summary>
    /// 每日领取次数
    /// </summary>
    public static readonly int EveryDayQuest;
    
    /// <summary>
    /// 好友列表上限
    /// </summary>
    public static readonly int Friend;
    
    /// <summary>
    /// 星座
    /// </summary>
    public static readonly int Constellation;
    
    /// <summary>
    /// 经验购买显示
    /// </summary>
    public static readonly int ExpBuy;
    
    /// <summary>
    /// 星座精炼
    /// </summary>
    public static readonly int ConstellationRefine;
    
    /// <summary>
    /// 统一副本扫荡
    /// </summary>
    public static readonly int SceneThroughTime;
    
    /// <summary>
    /// 7V7战场
    /// </summary>
    public static readonly int N7V7Time;
    
    /// <summary>
    /// 自动拾取等级
    /// </summary>
    public static readonly int AutoPowerCollect;
    
    /// <summary>
    /// 自动售卖等级
    /// </summary>
    public static readonly int AutoPowerSell;
    
    /// <summary>
    /// 自动装备合成等级
    /// </summary>
    public static readonly int AutoPowerMerge;
    
    /// <summary>
    /// 镶嵌宝石一键选取
    /// </summary>
    public static readonly int GemEmbedBatch;
    
    /// <summary>
    /// 一键穿装
    /// </summary>
    public static readonly int AutoEquip;
    
    /// <summary>
    /// 一键更改宝石
    /// </summary>
    public static readonly int AutoGemChange;
    
    /// <summary>
    /// 跳过对话
    /// </summary>
    public static readonly int AutoTalk;
    
    /// <summary>
    /// 一键升级材料
    /// </summary>
    public static readonly int AutoPut;
    
    /// <summary>
    /// 自动升级最高装备
    /// </summary>
    public static readonly int AutoUpgradeEquip;
    
    /// <summary>
    /// Runs once, on first access to any field. If the table is not loaded by then, every position
    /// stays zero for the rest of the run, because the constructor never runs again.
    /// </summary>
    static WDB_VipField()
    {
        // Passing a static readonly field as out compiles only inside this static constructor, so
        // any new column lookup has to be added here.
        var wdb = CDataMgr.Vip;
        if (wdb != null)
        {
            wdb.GetFieldByName("Level", out Level);
            wdb.GetFieldByName("Cost", out Cost);
            wdb.GetFieldByName("Alchemy", out Alchemy);
            wdb.GetFieldByName("Sinew", out Sinew);
            wdb.GetFieldByName("Pvp", out Pvp);
            wdb.GetFieldByName("EquipCD", out EquipCD);
            wdb.GetFieldByName("SkillCD", out SkillCD);
            wdb.GetFieldByName("StuffCD", out StuffCD);
            wdb.GetFieldByName("Vocation", out Vocation);
            wdb.GetFieldByName("Afk", out Afk);
            wdb.GetFieldByName("SceneBuy", out SceneBuy);
            wdb.GetFieldByName("SymbolBuy", out SymbolBuy);
            wdb.GetFieldByName("TaskFull", out TaskFull);
            wdb.GetFieldByName("TaskDone", out TaskDone);
            wdb.GetFieldByName("EquipCompose", out EquipCompose);
            wdb.GetFieldByName("Summon", out Summon);
            wdb.GetFieldByName("Refine", out Refine);
            wdb.GetFieldByName("Gambling", out Gambling);
            wdb.GetFieldByName("Storehouse", out Storehouse);
            wdb.GetFieldByName("Storehouseseries", out Storehouseseries);
            wdb.GetFieldByName("Gemdemount", out Gemdemount);
            wdb.GetFieldByName("Signbaptize", out Signbaptize);
            wdb.GetFieldByName("EquipWash", out EquipWash);
            wdb.GetFieldByName("SoulFresh", out SoulFresh);
            wdb.GetFieldByName("PVPTime", out PVPTime);
            wdb.GetFieldByName("Ebox", out Ebox);
            wdb.GetFieldByName("Treasure", out Treasure);
            wdb.GetFieldByName("Virtue", out Virtue);
            wdb.GetFieldByName("MVMTime", out MVMTime);
            wdb.GetFieldByName("Mercenarys", out Mercenarys);
            wdb.GetFieldByName("Cards", out Cards);
            wdb.GetFieldByName("EveryDayQuest", out EveryDayQuest);
            wdb.GetFieldByName("Friend", out Friend);
            wdb.GetFieldByName("Constellation", out Constellation);
            wdb.GetFieldByName("ExpBuy", out ExpBuy);
            wdb.GetFieldByName("ConstellationRefine", out ConstellationRefine);
            wdb.GetFieldByName("SceneThroughTime", out SceneThroughTime);
            // The column name starts with a digit, which a C# identifier cannot, so the field has
            // an N prefix while the lookup keeps the column's own name.
            wdb.GetFieldByName("7V7Time", out N7V7Time);
            // Auto_n are column names matched as strings, and the field names carry their meaning.
            // The calls need not follow the number order, as Auto_8 before Auto_5 shows, since
            // each call writes only its own field.
            wdb.GetFieldByName("Auto_1", out AutoPowerCollect);
            wdb.GetFieldByName("Auto_2", out AutoPowerSell);
            wdb.GetFieldByName("Auto_3", out AutoPowerMerge);
            wdb.GetFieldByName("Auto_8", out GemEmbedBatch);
            wdb.GetFieldByName("Auto_5", out AutoEquip);
            wdb.GetFieldByName("Auto_7", out AutoGemChange);
            wdb.GetFieldByName("Auto_9", out AutoTalk);
            wdb.GetFieldByName("Auto_10", out AutoPut);
            wdb.GetFieldByName("Auto_11", out AutoUpgradeEquip);
        }
    }
}
