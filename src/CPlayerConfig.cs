/*
 * Holds player, battle and damage-number tuning values as field initializers. Static ones are read
 * directly, and instance ones through the singleton. Two lookups complete the class: a fixed
 * per-part strengthening factor, and an int setting read from the GameConfig table.
 */
using UnityEngine;

/// <summary>
/// Player and battle settings. The named values are the game's defaults; GetInt reads a setting
/// of the GameConfig table by its Name.
/// </summary>
public class CPlayerConfig : Singleton<CPlayerConfig>
{
    // 新手
    public static int ShowScene = 1;
    /// <summary>
    /// Nothing in this class assigns any of these statics after start-up, so a different value has
    /// to come from code that writes the public field.
    /// </summary>
    public static int DefaultScene = 2;
    public static int DefaultQuest = 1;
    public static float CreatPlayerSpeed = 1.0f;

    // 角色
    public static uint MaxCoin = 2000000000;
    /// <summary>
    /// Stamina cap, 200 by default.
    /// </summary>
    public static int MaxStamina = 200;
    public static int SummonPlayerLevel = 30;
    public static int CanDoDailyQuestLV = 20;
    public static int MaxQuestStar = 5;
    public static int RefreshDailyCoin = 10;
    public static int FinishedDailyCoin = 20;
    public static int RuneRefreshFreeCount = 3;
    public static int GemBusinessRefreshNum = 10;
    public static int VipPlayTigerNum = 10;
    public static int StoreHouseAutoRideNum = 10;
    public static int DiamondForBuyBoatHp = 10;
    public static int DiamondForBuyBoatHp_senior = 20;
    public static int EquipCraftStrDown = 1;

    // 战斗
    public static float ComboTime = 3.0f;
    public static float ProtectTime = 3.0f;
    public static float ReliveUITime = 30.0f;
    public static int ReLiveCoin = 20;
    public static float Star_ComboTime = 0.5f;
    public static float Star_mStarNum = 100.0f;
    public static float Star_mSenceNum = 0.5f;

    /// <summary>
    /// From here on the fields are instance fields, so callers reach them through the singleton
    /// instance, not the type.
    /// </summary>
    public float OrderCheckRangeShifting = 20.0f;
    public float DropDownAccelerate = 2000.0f;
    public float YFlyBouncingSpeedFactor = 0.5f;
    public float YFlyBouncingMaxSpeed = 600.0f;
    /// <summary>
    /// The only int among these fly settings; the rest are floats.
    /// </summary>
    public int FlyComboMaxTimes = 10;
    public float FlyToStandWaitTime = 0.5f;
    public float FlyToStandProtectTime = 1.0f;
    public float FlyToStandProtectPeriod = 0.1f;
    public float FlyToStandProtectAlpha = 0.5f;
    public float UnderAttackColorTime = 0.1f;
    public float BossDeadEffectTime = 3.0f;

    /// <summary>
    /// Four factors that share the same default of 2.0.
    /// </summary>
    public float MonsterPoJiaProbabilityReduceTimes = 2.0f;
    public float MonsterGeDangProbabilityReduceTimes = 2.0f;
    public float MonsterBaoJiProbabilityReduceTimes = 2.0f;
    public float MonsterElementProbabilityReduceTimes = 2.0f;

    // 伤害数字
    public float DamageNumScaleTime = 0.1f;
    /// <summary>
    /// A normal number scales between 1.0 and 1.5; the special settings below use 1.0 to 2.0 and a
    /// longer 0.15 scale time.
    /// </summary>
    public float DamageNumMinScaleTimes = 1.0f;
    public float DamageNumMaxScaleTimes = 1.5f;
    public float DamageNumWaitTimeAfterScale = 0.2f;
    public float DamageNumMoveUpTime = 0.5f;
    public float DamageNumMoveUpSpeed = 100.0f;
    public float DamageNumWaitTimeAlpha = 1.0f;
    public float DamageNumRandomWidth = 40.0f;
    public float DamageNumRandomHeight = 20.0f;
    public float SpecialDamageNumScaleTime = 0.15f;
    public float SpecialDamageNumMinScaleTimes = 1.0f;
    public float SpecialDamageNumMaxScaleTimes = 2.0f;
    public float SpecialDamageNumWaitTimeAfterScale = 0.3f;
    public float SpecialDamageNumMoveUpTime = 0.6f;
    public float SpecialDamageNumMoveUpSpeed = 80.0f;
    public float SpecialDamageNumRandomWidth = 40.0f;
    public float SpecialDamageNumRandomHeight = 20.0f;

    /// <summary>
    /// Each hit kind or element gets a top and a bottom tint. Components use Unity's 0 to 1 range,
    /// so (1, 0.5, 0) is a full red with half green.
    /// </summary>
    public Color BaoJiTopColor = new Color(1f, 1f, 0.4f);
    public Color BaoJiBottomColor = new Color(1f, 0.5f, 0f);
    public Color PoJiaTopColor = new Color(1f, 0.6f, 1f);
    public Color PoJiaBottomColor = new Color(0.7f, 0.2f, 0.9f);
    public Color FireElementTopColor = new Color(1f, 0.6f, 0.3f);
    public Color FireElementBottomColor = new Color(1f, 0.1f, 0f);
    public Color IceElementTopColor = new Color(0.8f, 1f, 1f);
    public Color IceElementBottomColor = new Color(0.2f, 0.6f, 1f);
    public Color LightElementTopColor = new Color(1f, 1f, 0.9f);
    public Color LightElementBottomColor = new Color(1f, 0.9f, 0.3f);
    public Color DarkElementTopColor = new Color(0.7f, 0.5f, 0.9f);
    public Color DarkElementBottomColor = new Color(0.3f, 0f, 0.4f);

    // 技能展示
    public int SkillShowX = 0;
    public int SkillShowY = 0;
    public float SkillShowScale = 1.0f;

    /// <summary>
    /// The cost of strengthening one equipment part, as a share of the base cost.
    /// </summary>
    public static float GetStrEquipPartMotify(int partID)
    {
        return 1.0f;
    }

    /// <summary>
    /// The Param of the GameConfig row named name; 0 when no row has that name.
    /// </summary>
    public int GetInt(string name)
    {
        WDBData config = CDataMgr.GameConfig;
        // If the table has not been loaded, the result is 0 as well.
        if (config == null)
        {
            return 0;
        }
        WDBSheetLine line = CDataMgr.GetRightMatchLine(config, WDB_GameConfig.Name, name);
        if (line == null)
        {
            return 0;
        }
        return line.GetData<int>(WDB_GameConfig.Param);
    }
}
