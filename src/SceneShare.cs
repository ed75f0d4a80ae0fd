/*
 * Holds shared numeric codes for combat groups, bullet targeting, scene dialogs and play types,
 * plus GameScene, a per-scene record built from the CDataMgr.GameScene table. Init copies one
 * table row into fields and parses the comma-separated list of scenes that this scene opens.
 * PreScene scans the table rows on its first read to find the scene in the same battle that opens
 * this one, then caches the answer. SceneDropList re-reads the GameSceneShow table on each access
 * and keeps only the drop items that match the current role's profession. St_PerBattle groups the
 * St_PerBattleFalg entries of one battle; each entry holds map layout data and a pass flag for one
 * scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

#region template, 底层逻辑请自行拷贝
/// <summary>
/// 战斗属性组(包括子友方势力)
/// </summary>
[ClientDefine]
public class SceneGroupType
{
    /// <summary>
    /// The groups are single bits so they can be combined and tested as masks: EnemyGroup is bit 0
    /// (1), FriendGroup bit 4 (16) and HurtfulNeutralityGroup bit 8 (256).
    /// </summary>
    public const Int32 EnemyGroup = 1; // 敌对组
    public const Int32 FriendGroup = 1 << 4; // 友兵生物组
    public const Int32 HurtfulNeutralityGroup = 1 << 8; // 作弊中立势力 (不友好，不仇恨，但有冲突，如偷宝箱，偷怪物)
    /// <summary>
    /// This works out to 4096 + 1 + 16 = 4113, so it holds bit 12 together with the EnemyGroup and
    /// FriendGroup bits, not a single flag.
    /// </summary>
    public const Int32 PeaceNeutralityGroup = (1 << 12) + 1 + (1 << 4); // 和平中立势力 (AOE不会将中立势力包含在内)
}

/// <summary>
/// 子弹特性对象
/// </summary>
[ClientDefine]
public class BulletTargetType
{
    public const Int32 ToEnemy = 0; // 攻击目标设定为敌对生物
    public const Int32 ToSelf = 1; // 攻击目标设定为自身
    public const Int32 ToFriendAndSelf = 2; // 攻击目标设定为友方势力及自身
}

/// <summary>
/// 子弹攻击类型
/// </summary>
[ClientDefine]
public class BulletAttackType
{
    public const Int32 Common = 0; // 普通攻击
    public const Int32 OnlyBuffers = 1; // 只增加BUFF
    public const Int32 OnlyDamage = 2; //	只受到伤害
}

/// <summary>
/// 子弹出生类型
/// </summary>
[ClientDefine]
public class BulletGenerateType
{
    public const Int32 Random = 0;
    public const Int32 Uniformity = 1;
}

public class ESceneDialogType
{
    public const Int32 E_BEGIN_SCENE = 1;
    public const Int32 E_END_SCENE = 2;
}

public class EPlayType
{
    public const Int32 Undefined = 0;
    public const Int32 E_TIME = 1;
    public const Int32 E_MONSTER_COUNT = 2;
    public const Int32 E_SCENE_COUNT = 3;
    public const Int32 E_SCENE_TIMELIVE = 4;
}

public class AddLifeType
{
    public const Int32 SpecialOrUIUse = 0;
    public const Int32 FromUnderAttack = 1;
    public const Int32 FromAttack = 2;
    public const Int32 FromBuffer = 3;
}

public class ElementType
{
    public const Int32 Fire = 1;
    public const Int32 Ice = 2;
    public const Int32 Light = 3;
    public const Int32 Dark = 4;
}

#endregion template, 底层逻辑请自行拷贝

// 关卡信息
public class GameScene
{
    /// <summary>
    /// Normal and Hero take their values from ESceneLevel, so a difficulty int read from the table
    /// casts straight into this enum; Hard (3) has no ESceneLevel counterpart.
    /// </summary>
    public enum ESceneDifficulty
    {
        /// <summary> 普通关卡 </summary>
        E_SD_Normal = ESceneLevel.E_COMMON,

        /// <summary> 英雄关卡 </summary>
        E_SD_Hero = ESceneLevel.E_HERO,

        /// <summary> 困难关卡 </summary>
        E_SD_Hard = 3,
    }
    /// <summary>
    /// The values are implicitly 0, 1 and 2, and Init casts the table's GateType int straight into
    /// this enum, so the table values must follow this order.
    /// </summary>
    public enum EGateType
    {
        E_GT_Pass,

        E_GT_Time,

        E_GT_Live,
    }

    private int m_Id;
    private String m_strName;
    private int m_UnLockLevel;
    private int m_Connect;
    public int lastness;
    private ESceneDifficulty m_Difficulty;
    private int m_BattleId;
    private EGateType m_GateType;
    /// <summary>
    /// Ids of the scenes this scene opens; null when the TurnOn cell is null.
    /// </summary>
    private int[] m_OpenScenes;

    private int[] m_Items;
    /// <summary>
    /// Rebuilt by ParseSceneDrop on each SceneDropList read; stays null until a GameSceneShow row
    /// is found for this id.
    /// </summary>
    private List<int> mSceneDropList;

    /// <summary> -1:无效值 </summary>
    private int m_PreScene = -1;

    /// <summary> 关卡评星,对应存档中的结构 XX_Scene_Info.Star;取值范围1,2,3,0(未通关) </summary>
    private int m_Star;

    public int ID { get { return m_Id; } }
    public String Name { get { return m_strName; } }
    public int UnLockLevel { get { return m_UnLockLevel; } }
    public int Connect { get { return m_Connect; } }
    public ESceneDifficulty Difficulty { get { return m_Difficulty; } }
    public int BattleId { get { return m_BattleId; } }
    public EGateType GateType { get { return m_GateType; } }
    public int[] OpenScenes { get { return m_OpenScenes; } }

    public int[] Items { get { return m_Items; } }

    /// <summary>
    /// Each read reparses the show table and allocates a new list; if no show row exists, the
    /// previous list (or null) is returned unchanged.
    /// </summary>
    public List<int> SceneDropList
    {
        get
        {
            ParseSceneDrop(m_Id);
            return this.mSceneDropList;
        }
    }


    public int Star
    {
        get { return m_Star; }
        set { m_Star = value; }
    }

    /// <summary>
    /// Resolved lazily by walking every GameScene row, with column 0 as the scene id. It takes the
    /// first other scene in the same BattleId whose OpenScenes contains this id. For example, if
    /// scene 102 opens "103,104" and shares battle 1 with 103, then scene 103 gets PreScene 102.
    /// </summary>
    public int PreScene
    {
        get
        {
            if (-1 == m_PreScene)
            {
                for (int index = 0; index < CDataMgr.GameScene.GetRecordCount(); index++)
                {
                    int otherId = (int)CDataMgr.GameScene.GetDataByNumber(index, 0);
                    if (otherId != this.m_Id)
                    {
                        GameScene otherScene = Client.BattleMgr.GetScene(otherId);
                        if (otherScene.BattleId == this.BattleId && null != otherScene.OpenScenes)
                        {
                            foreach (int openSceneID in otherScene.OpenScenes)
                            {
                                if (this.m_Id == openSceneID)
                                {
                                    m_PreScene = otherScene.ID;
                                    break;
                                }
                            }
                        }

                        // The inner break only leaves the foreach, so this check stops the outer
                        // scan once a predecessor is known.
                        if (-1 != m_PreScene)
                        {
                            break;
                        }
                    }

                }


                // Storing 0 here, not -1, means the scan runs only once even when no scene opens
                // this one.
                if (-1 == m_PreScene)
                {
                    // 由战斗开始时的开放关卡默认初始值
                    m_PreScene = 0;
                }
            }

            return m_PreScene;
        }
    }



    /// <summary>
    /// Must run before the getters are read. Every field except Star and the lazily built PreScene
    /// and drop list comes from the row keyed by sceneId. Each cell is unboxed with a direct cast,
    /// so a cell of another type throws InvalidCastException.
    /// </summary>
    public void Init(int sceneId)
    {
        this.m_Id = sceneId;
        this.m_strName = (String)CDataMgr.GameScene.GetData(sceneId, WDB_GameSceneField.Name);
        this.m_UnLockLevel = (int)CDataMgr.GameScene.GetData(sceneId, WDB_GameSceneField.UnLockLevel);
        this.m_Connect = (int)CDataMgr.GameScene.GetData(sceneId, WDB_GameSceneField.Connect);
        this.lastness = (int)CDataMgr.GameScene.GetData(sceneId, WDB_GameSceneField.lastness);
        this.m_Difficulty = (ESceneDifficulty)(int)CDataMgr.GameScene.GetData(sceneId, WDB_GameSceneField.Difficulty);
        this.m_BattleId = (int)CDataMgr.GameScene.GetData(sceneId, WDB_GameSceneField.BattleType);
        this.m_GateType = (EGateType)(int)CDataMgr.GameScene.GetData(sceneId, WDB_GameSceneField.GateType);
        this.m_OpenScenes = ParseOpenScene(sceneId);
        // Items always has MaxItemNum slots, filled in the column order given by
        // WDB_GameSceneField.Items.
        this.m_Items = new int[WDB_GameSceneField.MaxItemNum];
        for (int i = 0; i < WDB_GameSceneField.MaxItemNum; i++)
        {
            m_Items[i] = (int)CDataMgr.GameScene.GetData(sceneId, WDB_GameSceneField.Items[i]);
        }
    }

    /// <summary>
    /// Splits the TurnOn cell on commas and drops empty pieces, so "101,,102," gives {101, 102}.
    /// Returns null when the cell is null, and int.Parse throws FormatException on any non-numeric
    /// piece.
    /// </summary>
    public static int[] ParseOpenScene(int sceneId)
    {
        int[] intArray = null;
        object objArray = CDataMgr.GameScene.GetData(sceneId, WDB_GameSceneField.TurnOn);
        if (null != objArray)
        {
            string valueStr = (string)objArray;
            String[] sceneStrArray = valueStr.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
            intArray = new int[sceneStrArray.Length];

            for (int i = 0; i < sceneStrArray.Length; ++i)
            {
                intArray[i] = int.Parse(sceneStrArray[i]);
            }
        }

        return intArray;
    }

    /// <summary>
    /// A profession cell equal to this string marks an item slot as unused.
    /// </summary>
    private static readonly string InvalidProfession = "-1";

    /// <summary>
    /// Checks for a show row through its Id column. When one exists, it starts a fresh list and
    /// tests every slot, where Items[i,1] is the profession column and Items[i,0] the item column.
    /// </summary>
    private void ParseSceneDrop(int sceneId)
    {
        // 怪物展示信息填充
        object sceneShowObject = CDataMgr.GameSceneShow.GetData(sceneId, WDB_GameSceneShowField.Id);
        if (null == sceneShowObject)
        {
            return;
        }

        mSceneDropList = new List<int>();
        // The role's occupation is converted to the same profession code that the show table
        // lists.
        int roleProfession = Client.GetPlayerByProfession(Client.ClientRole.occupation);
        int itemCount = WDB_GameSceneShowField.MaxItemsCount;

        for (int i = 0; i < itemCount; i++)
        {
            int professionParamId = WDB_GameSceneShowField.Items[i, 1];
            int itemParamId = WDB_GameSceneShowField.Items[i, 0];

            FillSceneDropList_Impl(sceneId, roleProfession, professionParamId, itemParamId);
        }
    }

    private void FillSceneDropList_Impl(int sceneId, int roleProfession, int professionParamId, int itemParamId)
    {
        bool bIsValid = false;
        string monsterProfession = CDataMgr.GameSceneShow.GetData<string>(sceneId, professionParamId);
        if (string.IsNullOrEmpty(monsterProfession) || monsterProfession == InvalidProfession)
        {
            return;
        }
        List<string> professionList = StringParser.ParseCommaSymbol(monsterProfession);
        for (int i = 0; i < professionList.Count; ++i)
        {
            // A slot is kept when any listed code is 0 or equals the role's code. With role 3, "0"
            // and "2,3" both add the item, while "1,2" does not.
            int monsterIsOpen = int.Parse(professionList[i]);
            if (monsterIsOpen == 0 || monsterIsOpen == roleProfession)
            {
                bIsValid = true;
                break;
            }
        }
        if (bIsValid)
        {
            mSceneDropList.Add(CDataMgr.GameSceneShow.GetData<int>(sceneId, itemParamId));
        }
    }


}

public class St_PerBattle
{
    public Int32 BattleID;
    public List<St_PerBattleFalg> BattleList = new List<St_PerBattleFalg>();

    /// <summary>
    /// Linear search that returns the first entry with a matching SceneID, or null when none
    /// matches.
    /// </summary>
    public St_PerBattleFalg GetPerBattleFlag(Int32 sceneId)
    {
        for (int i = 0; i < this.BattleList.Count; i++)
        {
            if (this.BattleList[i].SceneID == sceneId)
            {
                return this.BattleList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 战役内通关的关卡数
    /// </summary>
    /// <returns></returns>
    public Int32 GetPassedSceneCount()
    {
        Int32 num = 0;
        for (int i = 0; i < BattleList.Count; i++)
        {
            if (this.BattleList[i].bPassed)
            {
                num++;
            }; // end if
        }; // end for i

        return num;
    } // end public Int32 GetPassedSceneCount       
    /// <summary>
    /// 战役的精英副本是否开启
    /// </summary>
    /// <returns></returns>
    public bool HasHeroBattle()
    {
        // Looks at pass records in Client.BattleMgr, not at the local bPassed flag, and returns
        // true once any boss scene of this battle has been passed.
        for (int i = 0; i < BattleList.Count; i++)
        {
            if (BattleList[i].bBoss && Client.BattleMgr.ContainsPassedScene(BattleList[i].SceneID))
            {
                return true;
            }; // end if
        }; // end for i

        return false;
    }
}

public class St_PerBattleFalg
{
    public Int32 SceneID;
    public Int32 Order;
    public String Name;
    /// <summary>
    /// Positions default to the origin and scales to one, so an entry whose layout is never set
    /// draws at unit size in place.
    /// </summary>
    public Vector3 FlagPos = Vector3.zero;
    public bool bBoss;
    public bool bPassed;
    public String BackPath;
    public Vector3 BackPos = Vector3.zero;
    public Vector3 BackScale = Vector3.one;
    public String HeadPath;
    public Vector3 HeadPos = Vector3.zero;
    public Vector3 HeadScale = Vector3.one;
    public Int32 ArrowDir;
    public Vector3 ArrowPos = Vector3.zero;
    public Vector3 ArrowScale = Vector3.one;
}
