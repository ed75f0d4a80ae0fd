using System;
using System.Collections.Generic;

/// <summary>
/// The battle scene the client is in or about to enter: its GameScene id, its kind (Type is an
/// ESceneType, and PveOne_Type, PveMoreType and PvpType the kind within it) and what the server
/// sent at its end. The Enter methods set the kind and load the battle level.
/// </summary>
public class SceneAttibute
{
    public const string BattleLevelName = "PvPScene";

    public int ID;
    public int Type = ESceneType.E_PVE_ONE;
    public int PveOne_Type = EPveOneType.E_PVE_ONE_NORMAL;
    public int PveMoreType = EPveMoreType.E_PVE_MORE_DEFAULT;
    public int PvpType = EPvpType.E_PVP_PRACTICE;
    public int Level = ESceneLevel.E_COMMON;
    public int RoomId;
    public int EBossSceneType = ActivityBossSceneType.E_BOSS_SCENE_TYPE_NONE;
    public int OpenSoulListType;
    public int PushTowerLevelAreaIndex;
    public bool IsPveMoreServer;
    public bool IsTower;

    public List<net_protocol.PBAward> Award;
    public int IsAwarded;
    public float Extra;
    public float MercenaryExpMultiple;

    /// <summary>
    /// The length of one attack order of the scene: the OrderLength column of its GameScene row
    /// holds one length an order, separated by commas. 0 when the row or the order has none.
    /// </summary>
    public int GetCurrOrderSceneLength(int order)
    {
        int field = 0;
        WDBSheetLine line = CDataMgr.GameScene.GetData(ID);
        if (line != null && order > 0 && CDataMgr.GameScene.GetFieldByName("OrderLength", out field))
        {
            List<string> lengths = StringParser.ParseCommaSymbol(line.GetData(field).ToString());
            if (order <= lengths.Count)
            {
                return Convert.ToInt32(lengths[order - 1]);
            }
        }
        return 0;
    }

    /// <summary>
    /// A single-player stage whose id and kind the caller has set.
    /// </summary>
    public void Enter()
    {
        Type = ESceneType.E_PVE_ONE;
        IsPveMoreServer = false;
        LoadBattleLevel(EClientState.E_CS_PVP);
    }

    public void EnterActivityBossScene(int sceneId)
    {
        ID = sceneId;
        Type = ESceneType.E_PVE_ONE;
        PveOne_Type = EPveOneType.E_PVE_ONE_ACTIVITY_BOSS;
        LoadBattleLevel(EClientState.E_CS_PVP);
    }

    public void EnterGodPowerScene(int sceneId)
    {
        ID = sceneId;
        Type = ESceneType.E_PVE_ONE;
        PveOne_Type = EPveOneType.E_PVE_ONE_GODPOWER;
        LoadBattleLevel(EClientState.E_CS_PVP);
    }

    public void EnterWingScene(int sceneId)
    {
        ID = sceneId;
        Type = ESceneType.E_PVE_ONE;
        PveOne_Type = EPveOneType.E_PVE_ONE_WING;
        LoadBattleLevel(EClientState.E_CS_PVP);
    }

    public void EnterSceneThrough()
    {
        Type = ESceneType.E_PVE_ONE;
        PveOne_Type = EPveOneType.E_PVE_ONE_SceneThrough;
        LoadBattleLevel(EClientState.E_CS_SceneThrough);
    }

    public void EnterMonsterAttack(int sceneId)
    {
        ID = sceneId;
        Type = ESceneType.E_PVE_ONE;
        PveOne_Type = EPveOneType.E_PVE_ONE_MonsterAttack;
        LoadBattleLevel(EClientState.E_CS_Activity);
    }

    public void EnterPveMoreGame(int roomId, int sceneId)
    {
        RoomId = roomId;
        ID = sceneId;
        Type = ESceneType.E_PVE_MORE;
        LoadBattleLevel(EClientState.E_CS_PVEMulity);
    }

    public void EnterCastleScene(int roomId, int sceneId)
    {
        PveMoreType = EPveMoreType.E_PVE_MORE_CASTLE;
        EnterPveMoreGame(roomId, sceneId);
    }

    public void EnterPveTower(int sceneId)
    {
        ID = sceneId;
        Type = ESceneType.E_PVE_MORE;
        IsTower = true;
        LoadBattleLevel(EClientState.E_CS_Tower);
    }

    public void EnterFieldBoss()
    {
        Type = ESceneType.E_PVE_MORE;
        PveMoreType = EPveMoreType.E_PVE_MORE_FIELD_BOSS;
        LoadBattleLevel(EClientState.E_CS_PVEMulity);
    }

    private void LoadBattleLevel(EClientState state)
    {
        Singleton<Client>.Instance.AsyncLoadLevel(BattleLevelName, state);
    }
}
