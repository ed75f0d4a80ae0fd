/*
 * Scene initializer components set up the actors for several battle scene kinds: push tower,
 * convoy, ghost PvP, single-target challenge, seven-player PvP, gang GvG, soul and field boss.
 * Most of them set the shared SceneControl's m_iCurrOrder to 1, rebuild the left and right ranges
 * from it, and clear IsBegin. Those that build players then walk Client.PlayerList or a manager's
 * player collection. For each player they register a model container, build a ModelPlayer from the
 * player's profession, skills and equipment, and create a friend or enemy game object by comparing
 * its battle_group with the local role's group. The push-tower code spawns one tower per config
 * row and reports all of them to the server in one message. Gang GvG and field-boss players other
 * than the local role are created only after their asset bundles download, through a callback that
 * receives the PlayerAttr as user data.
 */
using System;
using System.IO;
using UnityEngine;
using System.Collections.Generic;
using net_protocol;

public partial class SceneControl : MonoBehaviour
{
    #region class SceneOperatorIniterCompPush
    public sealed partial class PushTowerSceneOperatorIniterComp : SceneOperatorIniterCompBase
    {
        /// <summary>
        /// Spawns one tower per push-tower config row. Rows whose Type equals roleBattleGroup (the
        /// local role's group) become hero towers and all others become monster towers. It then
        /// sends a single C2SHeroTowerInfo listing every tower that was actually created.
        /// </summary>
        private void CreateTower(int roleBattleGroup)
        {
            C2SHeroTowerInfo heroTowerInfo = new C2SHeroTowerInfo();
            // Rows are fetched by index from 1 up to and including the record count.
            for (int i = 1; i <= CDataMgr.PushTowerConfig.GetRecordCount(); i++)
            {
                WDBSheetLine fetchedRecord = CDataMgr.PushTowerConfig.GetData(i) as WDBSheetLine;
                int towerId;
                // MonsterId holds one monster id per level area, separated by commas. The area
                // index is 1-based, so with "101,102,103" and PushTowerLevelAreaIndex 2 the
                // subtraction selects "102".
                string monsterId = fetchedRecord.GetData<string>(WDB_PushTowerConfig.MonsterId);
                List<string> monsterStr = StringParser.ParseCommaSymbol(monsterId);
                if (Client.CurrentScene.PushTowerLevelAreaIndex > monsterStr.Count)
                {
                    LKDebug.LogError("Error tower MonsterId format for Push Tower.");
                }
                towerId = Convert.ToInt32(monsterStr[Client.CurrentScene.PushTowerLevelAreaIndex - 1]);

                Vector3 pos = Vector3.zero;
                // Position is stored as "x,y". z stays 0 from Vector3.zero, so "120,-40" becomes
                // (120, -40, 0).
                string position = fetchedRecord.GetData<string>(WDB_PushTowerConfig.Position);
                List<string> monsterPos = StringParser.ParseCommaSymbol(position);
                if (monsterPos.Count != 2)
                {
                    LKDebug.LogError("Error born position format for Push Tower.");
                }
                pos.x = Convert.ToSingle(monsterPos[0]);
                pos.y = Convert.ToSingle(monsterPos[1]);

                ModelGameObject towerGameObject = null;
                // The same value goes into the message as order and into CreateTower_Impl, where
                // any value above 1 makes the tower start protected.
                int towerIndex = fetchedRecord.GetData<int>(WDB_PushTowerConfig.Index);//其实就是表里的Id
                int towerGroupType = fetchedRecord.GetData<int>(WDB_PushTowerConfig.Type);
                // The row's own Type, not the SelfBattleCheck value, is what is sent as
                // battle_group further down.
                if (towerGroupType == roleBattleGroup)
                {
                    towerGameObject = CreateTower_Impl(towerId, pos, (int)SelfBattleCheck.Hero_Tower, towerIndex);
                }
                else
                {
                    towerGameObject = CreateTower_Impl(towerId, pos, (int)SelfBattleCheck.Monster_Tower, towerIndex);
                }
                // CreateTower_Impl returns null when the monster model or its prefab cannot be
                // found. Such rows are left out of the message, so it can list fewer towers than
                // the table has rows.
                if (towerGameObject != null)
                {
                    PBHeroTowerInfo towerInfo = new PBHeroTowerInfo();
                    towerInfo.battle_group = towerGroupType;
                    // tower_id is the session id allocated from mPushedTowerSessionId, so the
                    // server identifies each tower by the same id used as the key in
                    // mAllModelGoDic.
                    towerInfo.tower_id = towerGameObject.SessionId;
                    towerInfo.tower_type = towerGameObject.ActorType;
                    towerInfo.order = towerIndex;
                    heroTowerInfo.tower_info.Add(towerInfo);
                }
            }
            // The message is sent even when no tower was created, in which case its tower_info
            // list is empty.
            CClientSendMessage.SendPushTowerInfo(heroTowerInfo);
        }

        #region
        /// <summary>
        /// Builds one tower actor from the cached monster model for towerId. It instantiates the
        /// prefab under the players container, initialises AI, life, facing and group, and
        /// registers the actor by session id. It returns null, having created nothing, when the
        /// model or the prefab is not found.
        /// </summary>
        private ModelGameObject CreateTower_Impl(int towerId, Vector3 pos, int groupType, int towerIndex)
        {
            ModelPlayer monster = mSceneControl.BattleCacheContainer.GetModelMonster(towerId);
            if (monster == null)
            {
                LKDebug.LogError("Can not find the monster model which ID is " + towerId + "!Check it.");
                return null;
            }

            // Prefabs are looked up under "Prefab/" followed by the model's Prefab name.
            GameObject prefab = mSceneControl.GetPrefab("Prefab/" + monster.Prefab);
            if (prefab == null)
            {
                return null;
            }

            ModelGameObject monsterGameObject = new ModelGameObject();
            monsterGameObject.GObject = GameObjectOperator.AddChild(mSceneControl.mPlayersContainerGo, prefab);
            // Post-increment gives this tower the counter's current value and advances the
            // counter, so towers created in sequence get consecutive session ids.
            monsterGameObject.SessionId = mSceneControl.mPushedTowerSessionId++;
            monsterGameObject.InitTree(monster, monster.After);
            monsterGameObject.Init(monster, monsterGameObject.SessionId);

            // Falls back to the MonsterAIControl on the instantiated object when Init did not
            // supply one. The next lines dereference CMonsterAi, so the prefab needs that
            // component.
            if (monsterGameObject.CMonsterAi == null)
            {
                monsterGameObject.CMonsterAi = monsterGameObject.GObject.GetComponent<MonsterAIControl>();
            }
            monsterGameObject.CMonsterAi.SceneControl = mSceneControl;
            monsterGameObject.CMonsterAi.LoadAIConfig(monster.AI_Ids);
            monsterGameObject.CMonsterAi.Data = monster;
            if (monsterGameObject.CAction != null)
            {
                // BornToward 1 faces the tower right; any other value faces it left.
                monsterGameObject.CAction.BornDir = (monster.BornToward == 1) ? (int)Dir.Right : (int)Dir.Left;
            }
            monsterGameObject.Valid = true;
            monsterGameObject.GroupType = groupType;
            monsterGameObject.CUnderAttack.InitLife();
            monsterGameObject.SetSendMsg(true);
            monsterGameObject.SceneOrderId = 1;
            string filename = Singleton<Client>.Instance.ArenaInfoList[UnityEngine.Random.Range(0, Singleton<Client>.Instance.ArenaInfoList.Count)];
            byte[] buffer = File.ReadAllBytes(filename);
            CClientSendMessage.SendArenaInfo(2, HashSecurity.GetHashString(buffer), filename);
            // pos from the config row reaches the tower only here, through InitWaiting. The whole
            // block is skipped when the object has no MonsterAIControl.
            MonsterAIControl aiObj = monsterGameObject.GObject.GetComponent<MonsterAIControl>();
            if (aiObj != null)
            {
                // Whether this client runs the tower's AI as the main client follows the scene's
                // IsPveMoreServer flag.
                aiObj.IsMainClientAi = Client.CurrentScene.IsPveMoreServer;
                aiObj.InitWaiting(monsterGameObject.CMove.Data.BornToward, pos, monsterGameObject.CAttack.Data.Zoom);
                aiObj.Working = true;
                aiObj.SessionId = monsterGameObject.SessionId;
                // InitEvent runs only after Working and SessionId are set on the AI object.
                aiObj.InitEvent();
            }
            // Towers whose table index is above 1 start with CommonProtecting on; tower 1 starts
            // without it.
            if (towerIndex > 1)
            {
                monsterGameObject.CUnderAttack.CommonProtecting = true;
            }
            // Dictionary.Add throws on a duplicate key. If an entry with this session id already
            // exists, it is kept and the new object is not registered.
            if (!mSceneControl.mAllModelGoDic.ContainsKey(monsterGameObject.SessionId))
            {
                mSceneControl.mAllModelGoDic.Add(monsterGameObject.SessionId, monsterGameObject);
            }
            mSceneControl.CheckAndPreCreateCloneMan(monsterGameObject);
            return monsterGameObject;
        }

        #endregion
    }

    #endregion

    #region class SceneOperatorIniterCompConvoy

    /// <summary>
    /// Builds a convoy scene from Client.PlayerList. Players in the local role's battle group are
    /// created as friends and all others as enemies, and each enemy also gets its mercenary and a
    /// right-panel UI entry.
    /// </summary>
    public sealed class ConvoySceneOperatorIniterComp : SceneOperatorIniterCompBase
    {
        /// <summary>
        /// Per-side placement counters. They advance once per non-null player on that side and are
        /// not reset by DoInit.
        /// </summary>
        private int leftIndex = 0;
        private int rightIndex = 0;
        private ModelGameObject mgo = null;

        public ConvoySceneOperatorIniterComp()
        {

        }

        public override void DoInit()
        {
            // SetRightRange and SetLeftRange read m_iCurrOrder, so the order is set to 1 before
            // the ranges are rebuilt.
            mSceneControl.m_iCurrOrder = 1;
            mSceneControl.SetRightRange(mSceneControl.m_iCurrOrder);
            mSceneControl.SetLeftRange(mSceneControl.m_iCurrOrder);
            mSceneControl.IsBegin = false;

            // FirstGroup is kept as the local role's group when the role is not in the player
            // list.
            int roleBattleGroup = (int)GlobeVar.BattleGroup.FirstGroup;
            // With no players the method returns early, so base.DoInit is not run either.
            if (Client.PlayerList == null || Client.PlayerList.Count == 0)
            {
                Debug.Log("Client.PlayerList == null");
                return;
            }

            PlayerAttr roleAttr = null;
            // Find returns the first entry whose role_id matches the local role, or null when none
            // does. Null entries are skipped by the predicate.
            roleAttr = Client.PlayerList.Find((PlayerAttr Attr) =>
            {
                if (Attr != null && Attr.role_id == Client.ClientRole.role_id) return true;
                else return false;
            });

            // When the local role is absent, InitRole is called instead and the group stays
            // FirstGroup.
            if (null != roleAttr) roleBattleGroup = roleAttr.battle_group;
            else mSceneControl.InitRole();

            // Players are built before base.DoInit runs.
            CreatPlayer(roleBattleGroup);

            base.DoInit();
        }

        /// <summary>
        /// Walks the player list in order and skips null entries. Every other player gets a battle
        /// model container keyed by role_id before its model is parsed.
        /// </summary>
        private void CreatPlayer(int roleBattleGroup)
        {
            for (int i = 0; i < Client.PlayerList.Count; i++)
            {
                PlayerAttr player = Client.PlayerList[i];
                if (player != null)
                {
                    mSceneControl.mBattleCacheContainer.AddBattleModelsContainer(player.role_id, player.specialIdArray);
                    InitParse(player, roleBattleGroup);
                }
            }
        }

        /// <summary>
        /// Maps the profession to a player model id and builds the model. When the id is not
        /// positive or the model is null, it returns and the player gets no game object, no UI and
        /// no counter advance. The local role takes its skills from Client.RoleSkills; every other
        /// player's skills are parsed from the PlayerAttr.
        /// </summary>
        private void InitParse(PlayerAttr player, int group)
        {
            int playerId = Client.GetPlayerByProfession(player.occupation);
            if (playerId <= 0) return;

            ModelPlayer model = mSceneControl.CreatePlayerModel(playerId);
            if (model == null) return;

            if (Client.ClientRole != null && Client.ClientRole.role_id == player.role_id)
            {
                model.UsableSkills = Client.RoleSkills.GetUsableSkillsToGame();
                model.FairySkills = Client.RoleSkills.GetUsableFairySkillsToGame();
            }

            model.ParsePlayer(player);
            model.ParseAttribute(player.battleAttr);

            if (Client.ClientRole.role_id != player.role_id)
            {
                model.ParseSkills(player.skills);
            }
            // Body and weapon equipment names are stored on the model and passed on when its game
            // object is created.
            model.After = mSceneControl.GetEquipName(player.body);
            model.NewWeapon = mSceneControl.GetEquipName(player.weapon);
            InitPlayerModuleObj(player, model, group);
        }
        /// <summary>
        /// offset becomes 1 once the list has more than two players. FirstGroup players go on the
        /// left with direction -1 and the rest go on the right with direction 1. order is how many
        /// earlier players on the same side got this far. For [A First, B Second, C First], A and B
        /// get order 0 and C gets order 1.
        /// </summary>
        private void InitPlayerModuleObj(PlayerAttr player, ModelPlayer model, int group)
        {
            int offset = 0;
            if (Client.PlayerList.Count > 2)
            {
                offset = 1;
            }
            bool leftGroup = (player.battle_group == (int)GlobeVar.BattleGroup.FirstGroup) ? true : false;
            int direction = leftGroup ? -1 : 1;
            int order = leftGroup ? leftIndex : rightIndex;

            // group is the local role's battle group. Teammates other than the local role get a
            // left-panel UI entry, and the local role gets none.
            if (player.battle_group == group)
            {
                // The first argument is half the player count, rounded down, so 5 players pass 2.
                mgo = mSceneControl.InitFriendGamObj(Client.PlayerList.Count / 2, direction, player.role_id, model, order, model.After, model.NewWeapon);
                if (player.role_id != Client.ClientRole.role_id)
                {
                    mSceneControl.CreateUIPlayerInfo(mSceneControl.UILPlayerPanel, offset, player.role_id, model, -1, false);
                }
            }
            else
            {
                mgo = mSceneControl.InitEnemyGamObj(Client.PlayerList.Count / 2, direction, player.role_id, model, order, model.After, model.NewWeapon);
                // Enemies also get their mercenary, created on the side given by leftGroup.
                InitMercenaryObj(player, leftGroup);
                mSceneControl.CreateUIPlayerInfo(mSceneControl.UIRPlayerPanel, offset, player.role_id, model, -1, false);
            }
            // The counters advance after the object is created, so the next player on the same
            // side gets the next order.
            if (leftGroup)
            {
                leftIndex++;
            }
            else
            {
                rightIndex++;
            }
        }
        // 雇佣兵
        private void InitMercenaryObj(PlayerAttr player, bool isLeftGroup)
        {
            // The local role's mercenary goes through InitRoleMercenary; any other player's goes
            // through InitEnemyMercenary with that player's data.
            if (player.role_id == Client.ClientRole.role_id)
            {
                mSceneControl.InitRoleMercenary(false, isLeftGroup);
            }
            else
            {
                mSceneControl.InitEnemyMercenary(player, false, isLeftGroup);
            }
        }
    }

    #endregion

    #region class SceneOperatorIniterCompGhost
    /// <summary>
    /// Builds a ghost PvP scene the same way as the convoy scene. In addition, each enemy player's
    /// game object gets ghost actors spawned from the local SoulManager's ghost list.
    /// </summary>
    public sealed class GhostPVPSceneOperatorIniterComp : SceneOperatorIniterCompBase
    {
        private int leftIndex = 0;
        private int rightIndex = 0;
        /// <summary>
        /// Holds the most recently created player object, and the enemy branch passes it straight
        /// to InitEnemyGhost.
        /// </summary>
        private ModelGameObject mgo = null;

        public GhostPVPSceneOperatorIniterComp()
        {

        }

        /// <summary>
        /// Same order as the convoy setup: order and ranges first, an early return with no players
        /// (which also skips base.DoInit), then players, then base.DoInit.
        /// </summary>
        public override void DoInit()
        {
            mSceneControl.m_iCurrOrder = 1;
            mSceneControl.SetRightRange(mSceneControl.m_iCurrOrder);
            mSceneControl.SetLeftRange(mSceneControl.m_iCurrOrder);
            mSceneControl.IsBegin = false;

            int roleBattleGroup = (int)GlobeVar.BattleGroup.FirstGroup;
            if (Client.PlayerList == null || Client.PlayerList.Count == 0)
            {
                Debug.Log("Client.PlayerList == null");
                return;
            }

            PlayerAttr roleAttr = null;
            roleAttr = Client.PlayerList.Find((PlayerAttr Attr) =>
            {
                if (Attr != null && Attr.role_id == Client.ClientRole.role_id) return true;
                else return false;
            });

            if (null != roleAttr) roleBattleGroup = roleAttr.battle_group;
            else mSceneControl.InitRole();

            CreatPlayer(roleBattleGroup);

            base.DoInit();
        }

        private void CreatPlayer(int roleBattleGroup)
        {
            for (int i = 0; i < Client.PlayerList.Count; i++)
            {
                PlayerAttr player = Client.PlayerList[i];
                if (player != null)
                {
                    mSceneControl.mBattleCacheContainer.AddBattleModelsContainer(player.role_id, player.specialIdArray);
                    InitParse(player, roleBattleGroup);
                }
            }
        }

        /// <summary>
        /// When the profession gives no positive id or no model is built, the player is skipped,
        /// and no ghosts or mercenary are spawned for it.
        /// </summary>
        private void InitParse(PlayerAttr player, int group)
        {
            int playerId = Client.GetPlayerByProfession(player.occupation);
            if (playerId <= 0)
            {
                return;
            }

            ModelPlayer model = mSceneControl.CreatePlayerModel(playerId);

            if (model == null) return;

            if (Client.ClientRole != null && Client.ClientRole.role_id == player.role_id)
            {
                model.UsableSkills = Client.RoleSkills.GetUsableSkillsToGame();
                model.FairySkills = Client.RoleSkills.GetUsableFairySkillsToGame();
            }

            model.ParsePlayer(player);
            model.ParseAttribute(player.battleAttr);

            if (Client.ClientRole.role_id != player.role_id)
            {
                model.ParseSkills(player.skills);
            }
            model.After = mSceneControl.GetEquipName(player.body);
            model.NewWeapon = mSceneControl.GetEquipName(player.weapon);
            InitPlayerModuleObj(player, model, group);
        }
        /// <summary>
        /// Placement, UI and counters match the convoy builder. The only difference is the
        /// InitEnemyGhost call for enemies, which runs after the enemy object is created because it
        /// needs that object.
        /// </summary>
        private void InitPlayerModuleObj(PlayerAttr player, ModelPlayer model, int group)
        {
            int offset = 0;
            if (Client.PlayerList.Count > 2)
            {
                offset = 1;
            }
            bool leftGroup = (player.battle_group == (int)GlobeVar.BattleGroup.FirstGroup) ? true : false;
            int direction = leftGroup ? -1 : 1;
            int order = leftGroup ? leftIndex : rightIndex;

            if (player.battle_group == group)
            {
                mgo = mSceneControl.InitFriendGamObj(Client.PlayerList.Count / 2, direction, player.role_id, model, order, model.After, model.NewWeapon);
                if (player.role_id != Client.ClientRole.role_id)
                {
                    mSceneControl.CreateUIPlayerInfo(mSceneControl.UILPlayerPanel, offset, player.role_id, model, -1, false);
                }
            }
            else
            {
                mgo = mSceneControl.InitEnemyGamObj(Client.PlayerList.Count / 2, direction, player.role_id, model, order, model.After, model.NewWeapon);
                InitEnemyGhost(mgo);
                InitMercenaryObj(player, leftGroup);
                mSceneControl.CreateUIPlayerInfo(mSceneControl.UIRPlayerPanel, offset, player.role_id, model, -1, false);
            }
            if (leftGroup)
            {
                leftIndex++;
            }
            else
            {
                rightIndex++;
            }
        }
        // 雇佣兵
        private void InitMercenaryObj(PlayerAttr player, bool isLeftGroup)
        {
            if (player.role_id == Client.ClientRole.role_id)
            {
                mSceneControl.InitRoleMercenary(false, isLeftGroup);
            }
            else
            {
                mSceneControl.InitEnemyMercenary(player, false, isLeftGroup);
            }
        }
        /// <summary>
        /// Spawns one ghost actor per id in Client.SoulManager.GhostIdList and attaches each to
        /// mGO. The list comes from the local SoulManager, not from the enemy's PlayerAttr, so
        /// every enemy player gets the same ghosts.
        /// </summary>
        private void InitEnemyGhost(ModelGameObject mGO)
        {
            if (Client.SoulManager != null && Client.SoulManager.GhostIdList != null)
            {
                for (int i = 0; i < Client.SoulManager.GhostIdList.Count; i++)
                {
                    // The Ghost table maps each ghost id to the monster id that is spawned.
                    int monsterId = CDataMgr.Ghost.GetData<int>(Client.SoulManager.GhostIdList[i], WDB_GhostField.MonsterID);
                    float ratio = 0.5f;
                    if (Client.SoulManager != null)
                    {
                        // BattleGhostPower is scaled by 10000, so a power of 2500 gives a ratio of
                        // 0.25.
                        ratio = Client.SoulManager.BattleGhostPower / 10000f;
                    }
                    // Each ghost spawns at GetSoulPos(false) with Vector3.left, and AddSole can
                    // return null.
                    ModelGameObject modelGameObject = mSceneControl.AddSole(monsterId, Client.SoulManager.GetSoulPos(false), Vector3.left, 1, false, mGO, ratio);
                    if (modelGameObject != null && modelGameObject.CInit != null)
                    {
                        // Each created ghost is set to stand facing right with no born effect.
                        modelGameObject.CInit.Init((int)ActionState.Stand, (int)Dir.Right, (int)BornType.None, (int)TalkBubbleType.Root, 1f);
                    }
                }
            }
        }
    }
    #endregion

    #region class SceneOperatorIniterCompChallengePVEOne
    /// <summary>
    /// Prepares the single-target challenge scene. It resets the order and ranges, clears IsBegin
    /// and restarts the challenge boss list at index 0 before the base initialisation.
    /// </summary>
    public sealed class ChallengePVEOneOperatorIniterComp : SceneOperatorIniterCompBase
    {
        private int leftIndex = 0;
        private int rightIndex = 0;
        private ModelGameObject mgo = null;

        public ChallengePVEOneOperatorIniterComp()
        {

        }

        public override void DoInit()
        {
            mSceneControl.m_iCurrOrder = 1;
            mSceneControl.SetRightRange(mSceneControl.m_iCurrOrder);
            mSceneControl.SetLeftRange(mSceneControl.m_iCurrOrder);
            mSceneControl.IsBegin = false;

            if (Client.ChallengeBossMgr != null)
            {
                // BossListIndex is reset only when the challenge boss manager exists.
                Client.ChallengeBossMgr.BossListIndex = 0;
            }

            base.DoInit();
        }
    }
    #endregion

    #region class SceneOperatorIniterCompSevenPVP
    /// <summary>
    /// Prepares the seven-player PvP scene. It creates a fresh PVPSevenControl, builds players
    /// placed at camp points from GameConfig, hides both player panels, pauses the scene and
    /// anchors the exit button.
    /// </summary>
    public sealed class SevenPVPSceneOperatorIniterComp : SceneOperatorIniterCompBase
    {
        public SevenPVPSceneOperatorIniterComp()
        {

        }

        public override void DoInit()
        {
            // Unlike the convoy and ghost setups, base.DoInit runs first here.
            base.DoInit();
            mSceneControl.mPvpSevenControl = new PVPSevenControl();
            mSceneControl.m_iCurrOrder = 1;
            mSceneControl.SetRightRange(mSceneControl.m_iCurrOrder);
            mSceneControl.SetLeftRange(mSceneControl.m_iCurrOrder);
            mSceneControl.IsBegin = false;

            if (Client.PlayerList != null &&
               Client.PlayerList.Count > 0)
            {
                // BeginState is set only when there are players; with an empty list the scene is
                // still paused and the exit button still anchored.
                mSceneControl.SceneStatue = (int)GlobeVar.GameStatues.BeginState;
                int roleBattleGroup = (int)GlobeVar.BattleGroup.FirstGroup;
                //读取，找到角色
                for (int i = 0; i < Client.PlayerList.Count; i++)
                {
                    PlayerAttr attr = Client.PlayerList[i];
                    if (attr != null && attr.role_id == Client.ClientRole.role_id)
                    {
                        roleBattleGroup = attr.battle_group;
                        break;
                    }
                }
                CreatPlayer(roleBattleGroup);
            }

            // Pause runs after every player is created.
            mSceneControl.Pause();
            UIAnchor anchor = mSceneControl.UIExitButton.AddComponent<UIAnchor>();
            anchor.side = UIAnchor.Side.TopLeft;
            // The exit button is anchored to the top-left corner and shifted 350 units right.
            anchor.ExtraOffset = new Vector3(350, 0, 0);
        }

        /// <summary>
        /// The leftIndex and rightIndex locals start at 0 on every call. count starts at 4 and
        /// rises by one per enemy whose object is created, so enemies get UI indices 4, 5 and so on
        /// while friends pass -1.
        /// </summary>
        private void CreatPlayer(int roleBattleGroup)
        {
            int count = 4;
            int leftIndex = 0;
            int rightIndex = 0;
            for (int i = 0; i < Client.PlayerList.Count; i++)
            {
                PlayerAttr player = Client.PlayerList[i];
                if (player != null)
                {
                    bool leftGroup = (player.battle_group == (int)GlobeVar.BattleGroup.FirstGroup) ? true : false;
                    mSceneControl.mBattleCacheContainer.AddBattleModelsContainer(player.role_id, player.specialIdArray);

                    // ExitDic is created on first use, and every non-null player's role_id is
                    // entered as false. Dictionary.Add throws when a role_id is already present,
                    // including from an earlier call.
                    if (mSceneControl.ExitDic == null) { mSceneControl.ExitDic = new Dictionary<long, bool>();}
                    mSceneControl.ExitDic.Add(player.role_id, false);

                    int roleId = Client.GetPlayerByProfession(player.occupation);
                    if (roleId > 0)
                    {
                        ModelPlayer monster = mSceneControl.CreatePlayerModel(roleId);
                        if (monster != null)
                        {
                            // The local role takes its usable and fairy skills from RoleSkills;
                            // other players parse skills from their PlayerAttr.
                            if (Client.ClientRole != null && monster != null && Client.ClientRole.role_id == player.role_id)
                            {
                                monster.UsableSkills = Client.RoleSkills.GetUsableSkillsToGame();
                                monster.FairySkills = Client.RoleSkills.GetUsableFairySkillsToGame();
                            }
                            monster.ParsePlayer(player);
                            monster.ParseAttribute(player.battleAttr);

                            if (Client.ClientRole.role_id != player.role_id)
                            {
                                monster.ParseSkills(player.skills);
                            }

                            int offset = 0;
                            if (Client.PlayerList.Count > 2)
                            {
                                offset = 1;
                            }

                            int direction = leftGroup ? -1 : 1;
                            int order = leftGroup ? leftIndex : rightIndex;
                            monster.After = mSceneControl.GetEquipName(player.body);
                            monster.NewWeapon = mSceneControl.GetEquipName(player.weapon);
                            ModelGameObject mGO = null;
                            // Teammates other than the local role get a left-panel UI entry;
                            // enemies get a right-panel entry.
                            if (player.battle_group == roleBattleGroup)
                            {
                                mGO = mSceneControl.InitFriendGamObj(Client.PlayerList.Count / 2, direction, player.role_id, monster, order, monster.After, monster.NewWeapon);
                                if (player.role_id != Client.ClientRole.role_id)
                                {
                                    mSceneControl.CreateUIPlayerInfo(mSceneControl.UILPlayerPanel, offset, player.role_id, monster, -1, false);
                                }
                            }
                            else
                            {
                                mGO = mSceneControl.InitEnemyGamObj(Client.PlayerList.Count / 2, direction, player.role_id, monster, order, monster.After, monster.NewWeapon);
                                mSceneControl.CreateUIPlayerInfo(mSceneControl.UIRPlayerPanel, offset, player.role_id, monster, count++, false);
                            }

                            // The camp row is chosen by side. Its Param2 is a semicolon list whose
                            // first entry is "x,y".
                            int camId = (player.battle_group == (int)GlobeVar.BattleGroup.FirstGroup) ? (int)PVPCamID.UserLeft : (int)PVPCamID.UserRight;
                            List<string> campStrList = StringParser.ParseSemicolonSymbol(CDataMgr.GameConfig.GetData<string>(camId, WDB_GameConfig.Param2));
                            List<string> campPos = StringParser.ParseCommaSymbol(campStrList[0]);
                            Vector3 pos = Vector3.zero;
                            // The left camp point moves 500 units left and the right one 300 units
                            // right. For "100,200" the left gives (-400, 200, 0) and the right
                            // (400, 200, 0).
                            if (camId == (int)PVPCamID.UserLeft)
                            {
                                pos = new Vector3(int.Parse(campPos[0]) - 500, int.Parse(campPos[1]), 0);
                            }
                            else
                            {
                                pos = new Vector3(int.Parse(campPos[0]) + 300, int.Parse(campPos[1]), 0);
                            }
                            // The position depends only on the side, and it replaces whatever
                            // placement the Init call made, so all players on one side stand at
                            // the same point.
                            mGO.GObject.transform.localPosition = pos;
                        }
                    }
                    // Counters advance for every non-null player, even one whose model was not
                    // created.
                    if (leftGroup)
                    {
                        leftIndex++;
                    }
                    else
                    {
                        rightIndex++;
                    }
                }
            }
            // Both player panels are hidden once all players are built.
            mSceneControl.UILPlayerPanel.gameObject.SetActive(false);
            mSceneControl.UIRPlayerPanel.gameObject.SetActive(false);
        }
    }
    #endregion

    #region class SceneOperatorIniterCompGangGvG

    /// <summary>
    /// Prepares the gang GvG scene. It creates a GangGvGControl, records the local role's battle
    /// group on it, builds players, refreshes battle details, pauses and anchors the exit button,
    /// then runs the control's enter step. AddPlayer lets players be created later, after their
    /// bundles download.
    /// </summary>
    public sealed class GangGvGSceneOperatorIniterComp : SceneOperatorIniterCompBase
    {
        public GangGvGSceneOperatorIniterComp()
        {

        }

        public override void DoInit()
        {
            base.DoInit();
            // The control must exist before the group loop below writes RoleBattleGroup to it.
            mSceneControl.mGangGvGControl = new GangGvGControl();
            mSceneControl.NeedSendMessageInPvPMore = true;
            mSceneControl.m_iCurrOrder = 1;
            mSceneControl.SetRightRange(mSceneControl.m_iCurrOrder);
            mSceneControl.SetLeftRange(mSceneControl.m_iCurrOrder);
            mSceneControl.IsBegin = false;

            if (Client.PlayerList != null &&
                Client.PlayerList.Count > 0)
            {
                mSceneControl.SceneStatue = (int)GlobeVar.GameStatues.BeginState;
                int roleBattleGroup = (int)GlobeVar.BattleGroup.FirstGroup;
                //读取，找到角色
                for (int i = 0; i < Client.PlayerList.Count; i++)
                {
                    PlayerAttr attr = Client.PlayerList[i];
                    if (attr != null && attr.role_id == Client.ClientRole.role_id)
                    {
                        roleBattleGroup = attr.battle_group;
                        // RoleBattleGroup is later used by CreatePlayer_Impl to tell friends from
                        // enemies.
                        mSceneControl.mGangGvGControl.RoleBattleGroup = attr.battle_group;
                        break;
                    }
                }
                CreatPlayer(roleBattleGroup);
            }

            // DoRefreshBattleDetail is called with null once players are built and before the
            // pause.
            mSceneControl.mGangGvGControl.DoRefreshBattleDetail(null);
            mSceneControl.Pause();
            UIAnchor anchor = mSceneControl.UIExitButton.AddComponent<UIAnchor>();
            anchor.side = UIAnchor.Side.TopLeft;
            anchor.ExtraOffset = new Vector3(350, 0, 0);
            mSceneControl.GangGvGControl.DoWhenEnter();
        }

        /// <summary>
        /// Builds players like the seven-player builder, but without ExitDic entries and without
        /// moving them to camp points. On the friendly side, the left-panel UI entry here is
        /// created only for the local role itself.
        /// </summary>
        private void CreatPlayer(int roleBattleGroup)
        {
            int leftIndex = 0;
            int rightIndex = 0;
            for (int i = 0; i < Client.PlayerList.Count; i++)
            {
                PlayerAttr player = Client.PlayerList[i];
                if (player != null)
                {
                    bool leftGroup = (player.battle_group == (int)GlobeVar.BattleGroup.FirstGroup) ? true : false;
                    mSceneControl.mBattleCacheContainer.AddBattleModelsContainer(player.role_id, player.specialIdArray);

                    int roleId = Client.GetPlayerByProfession(player.occupation);
                    if (roleId > 0)
                    {
                        ModelPlayer monster = mSceneControl.CreatePlayerModel(roleId);
                        if (monster != null)
                        {
                            if (Client.ClientRole != null && monster != null && Client.ClientRole.role_id == player.role_id)
                            {
                                monster.UsableSkills = Client.RoleSkills.GetUsableSkillsToGame();
                                monster.FairySkills = Client.RoleSkills.GetUsableFairySkillsToGame();
                            }
                            monster.ParsePlayer(player);
                            monster.ParseAttribute(player.battleAttr);

                            if (Client.ClientRole.role_id != player.role_id)
                            {
                                monster.ParseSkills(player.skills);
                            }

                            // offset becomes 1 once more than two players are listed.
                            int offset = 0;
                            if (Client.PlayerList.Count > 2)
                            {
                                offset = 1;
                            }

                            int direction = leftGroup ? -1 : 1;
                            int order = leftGroup ? leftIndex : rightIndex;
                            monster.After = mSceneControl.GetEquipName(player.body);
                            monster.NewWeapon = mSceneControl.GetEquipName(player.weapon);
                            ModelGameObject mGO = null;
                            if (player.battle_group == roleBattleGroup)
                            {
                                mGO = mSceneControl.InitFriendGamObj(Client.PlayerList.Count / 2, direction, player.role_id, monster, order, monster.After, monster.NewWeapon);
                                if (player.role_id == Client.ClientRole.role_id)
                                {
                                    mSceneControl.CreateUIPlayerInfo(mSceneControl.UILPlayerPanel, offset, player.role_id, monster, -1, false);
                                }
                            }
                            else
                            {
                                mGO = mSceneControl.InitEnemyGamObj(Client.PlayerList.Count / 2, direction, player.role_id, monster, order, monster.After, monster.NewWeapon);
                                mSceneControl.CreateUIPlayerInfo(mSceneControl.UIRPlayerPanel, offset, player.role_id, monster, -1, false);
                            }
                        }
                    }
                    if (leftGroup)
                    {
                        leftIndex++;
                    }
                    else
                    {
                        rightIndex++;
                    }
                }
            }
            mSceneControl.UILPlayerPanel.gameObject.SetActive(false);
            mSceneControl.UIRPlayerPanel.gameObject.SetActive(false);
        }

        /// <summary>
        /// The local role is created at once. For other players, the profession, skill, equipment
        /// and fashion assets are collected, and CreatePlayer_Impl runs with the PlayerAttr as user
        /// data when the bundles and their dependencies have downloaded.
        /// </summary>
        public void AddPlayer(PlayerAttr playerAttr)
        {
            if (Client.ClientRole.role_id != playerAttr.role_id)
            {
                LoaderTool tool = new LoaderTool();
                tool.LoadPlayerAsset(playerAttr.occupation);
                tool.LoadSkillsAsset(playerAttr.skills);
                tool.LoadEquipAsset(playerAttr.body, playerAttr.weapon);
                tool.LoadFashionAsset(playerAttr.fashion_battle_id);
                Singleton<Client>.Instance.BundleManager.DownLoadBundlesAndDependency(tool.AssetList, CreatePlayer_Impl, playerAttr);
            }
            else
            {
                CreatePlayer_Impl(playerAttr);
            }
        }

        /// <summary>
        /// The first pass sets RoleBattleGroup from PlayerDic before any player is added, because
        /// CreatePlayer_Impl compares each player's group against it. The second pass adds every
        /// entry of Client.PlayerList.
        /// </summary>
        private void CreatePlayers()
        {
            foreach (PlayerAttr item in Client.GangGvGMgr.PlayerDic)
            {
                if (item.role_id == Client.ClientRole.role_id)
                {
                    mSceneControl.mGangGvGControl.RoleBattleGroup = item.battle_group;
                }
            }

            foreach (PlayerAttr item in Client.PlayerList)
            {
                AddPlayer(item);
            }
        }

        /// <summary>
        /// Creates the actor for one GvG player after its assets are available. It builds the model
        /// the same way as the other builders, then places and orients the actor, marks it working
        /// and protected, and asks the server to sync players other than the local role.
        /// </summary>
        private void CreatePlayer_Impl(object userData)
        {
            PlayerAttr playerAttr = userData as PlayerAttr;

            // When PlayerDic no longer contains this PlayerAttr by the time the callback runs,
            // nothing is created.
            if (!Client.GangGvGMgr.PlayerDic.Contains(playerAttr))
            {
                return;
            }

            ModelGameObject mGO = null;
            mSceneControl.mBattleCacheContainer.AddBattleModelsContainer(playerAttr.role_id, playerAttr.specialIdArray);
            int roleId = Client.GetPlayerByProfession(playerAttr.occupation);
            if (roleId > 0)
            {
                ModelPlayer monster = mSceneControl.CreatePlayerModel(roleId);
                if (monster != null)
                {
                    if (Client.ClientRole != null && monster != null && Client.ClientRole.role_id == playerAttr.role_id)
                    {
                        monster.UsableSkills = Client.RoleSkills.GetUsableSkillsToGame();
                        monster.FairySkills = Client.RoleSkills.GetUsableFairySkillsToGame();
                    }
                    monster.ParsePlayer(playerAttr);
                    monster.ParseAttribute(playerAttr.battleAttr);

                    if (Client.ClientRole.role_id != playerAttr.role_id)
                    {
                        monster.ParseSkills(playerAttr.skills);
                    }
                    monster.After = mSceneControl.GetEquipName(playerAttr.body);
                    monster.NewWeapon = mSceneControl.GetEquipName(playerAttr.weapon);

                    // Friend or enemy follows RoleBattleGroup, so that value must be set before
                    // this callback runs.
                    if (playerAttr.battle_group == mSceneControl.mGangGvGControl.RoleBattleGroup)
                    {
                        // Every GvG player is created with direction 1 and order 0.
                        mGO = mSceneControl.InitFriendGamObj(Client.PlayerList.Count / 2, 1/*模型的方向*/, playerAttr.role_id, monster, 0, monster.After, monster.NewWeapon);
                    }
                    else
                    {
                        mGO = mSceneControl.InitEnemyGamObj(Client.PlayerList.Count / 2, 1, playerAttr.role_id, monster, 0, monster.After, monster.NewWeapon);
                    }
                    if (mGO != null)
                    {
                        // The local role is born at its side's camp point. Other players start at
                        // (-1000, 0, 0) until the sync request below updates them.
                        Vector3 bornPoint = Client.ClientRole.role_id == playerAttr.role_id ? GetBornPoint(playerAttr.battle_group) : new Vector3(-1000, 0, 0);

                        if (Client.ClientRole.role_id == playerAttr.role_id)
                        {
                            // Only the local role's born point is clamped into the current order's
                            // range.
                            mGO.CAction.ClampPosInCurOrder(ref bornPoint.x, ref bornPoint.y);
                        }

                        mGO.GObject.transform.position = bornPoint;
                        // UpdateDepth runs after the position is set. The fairy, when present, is
                        // then moved straight to its follow spot.
                        mGO.CAction.UpdateDepth();
                        if (mGO.CFairy != null)
                        {
                            mGO.CFairy.FollowDirect();
                        }
                        if (Client.ClientRole.role_id != playerAttr.role_id)
                        {
                            CClientSendMessage.SendGangGvGRequestSyncPlayer(Client.ClientRole.role_id, mGO.SessionId);
                        }
                        if (Client.ClientRole.role_id == playerAttr.role_id)
                        {
                            // cameraPos is half the width of m_Range. With left 0 and right 2000
                            // it is 1000, so a born x of 1500 faces left and 500 faces right.
                            float cameraPos = (mSceneControl.m_Range.right - mSceneControl.m_Range.left) * 0.5f;
                            int towardDir = bornPoint.x > cameraPos ? (int)Dir.Left : (int)Dir.Right;
                            mGO.CMove.ActionControl.SetDir(towardDir, 1f, true);
                            if (mGO.CCamera != null)
                            {
                                mGO.CCamera.RedressCamera();
                            }
                        }
                        mGO.Working = true;
                        // Every GvG player created here starts with CommonProtecting set.
                        mGO.CUnderAttack.CommonProtecting = true;

                        if (Client.ClientRole.role_id != playerAttr.role_id)
                        {
                            // Players other than the local role are drawn in additive render mode.
                            mGO.CAction.SpriteRender.renderMode = RRenderModelAsset.RenderMode.m_Additive;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the camp row for the side, as the seven-player builder does, but returns the first
        /// "x,y" entry without any offset. For "300,50" it returns (300, 50, 0).
        /// </summary>
        private Vector3 GetBornPoint(int battleGroup)
        {
            int camId = (battleGroup == (int)GlobeVar.BattleGroup.FirstGroup) ? (int)PVPCamID.UserLeft : (int)PVPCamID.UserRight;
            List<string> campStrList = StringParser.ParseSemicolonSymbol(CDataMgr.GameConfig.GetData<string>(camId, WDB_GameConfig.Param2));

            if (campStrList.Count != 2)
            {
                LKDebug.LogError("Error format in FieldBossConfig's RelivePoint!");
            }
            // Only the first semicolon entry is used for the point.
            List<string> campPos = StringParser.ParseCommaSymbol(campStrList[0]);
            return new Vector3(int.Parse(campPos[0]), int.Parse(campPos[1]), 0);
        }
    }
    #endregion

    #region class SceneOperatorIniterCompSoul
    /// <summary>
    /// Prepares the soul scene. After the base initialisation it resets the order and ranges,
    /// clears IsBegin and sets the role's starting x from the current soul city's table row.
    /// </summary>
    public sealed class SoulSceneOperatorIniterComp : SceneOperatorIniterCompBase
    {
        public SoulSceneOperatorIniterComp()
        {

        }

        public override void DoInit()
        {
            base.DoInit();
            mSceneControl.m_iCurrOrder = 1;
            mSceneControl.SetRightRange(mSceneControl.m_iCurrOrder);
            mSceneControl.SetLeftRange(mSceneControl.m_iCurrOrder);
            mSceneControl.IsBegin = false;

            // The SoulCity table is read with the current city as the row and PlayerBattlePos_X as
            // the column.
            mSceneControl.mRoleBeginXPos = CDataMgr.SoulCity.GetData<int>(Client.SoulManager.City, WDB_SoulCityField.PlayerBattlePos_X);
        }
    }
  #endregion

    #region class SceneOperatorIniterCompBoss
    public sealed partial class FieldBossSceneOperatorIniterComp : SceneOperatorIniterCompBase
    {
        public FieldBossSceneOperatorIniterComp()
        {

        }

        public override void DoInit()
        {
            base.DoInit();

            // Caps the pre-created effect count at the field-boss limit. A current count of 30
            // with a limit of 20 gives 20, and a lower current count is kept.
            mSceneControl.PreCreateEffectNum = Mathf.Min(mSceneControl.PreCreateEffectNum, Client.PerformanceManager.MaxEffectCountInFieldBoss);

            // The load-done message is sent before the field-boss control and players are created.
            CClientSendMessage.SendFieldBossLoadDone();
            mSceneControl.NeedSendMessageInPveMore = true;
            // The control is created before CreatePlayers, because CreatePlayers writes
            // RoleBattleGroup to it.
            mSceneControl.mSceneFieldBossControl = new SceneFieldBossControl();
            mSceneControl.m_iCurrOrder = 1;
            mSceneControl.SetRightRange(mSceneControl.m_iCurrOrder);
            mSceneControl.SetLeftRange(mSceneControl.m_iCurrOrder);
            mSceneControl.IsBegin = false;

            Vector3 isBeginPos = mSceneControl.UIExitButton.transform.localPosition;
            // The exit button's local z is set to -70 while its x and y are kept.
            isBeginPos.z = -70;
            mSceneControl.UIExitButton.transform.localPosition = isBeginPos;

            CreatePlayers();

            // DoWhenEnter runs after every creation request has been issued; downloaded players
            // may still arrive later through their callbacks.
            mSceneControl.SceneFieldBossControl.DoWhenEnter();
        }
        /// <summary>
        /// The local role is created at once. For other players, the profession, skill and
        /// equipment assets are downloaded first and CreatePlayer_Impl receives the PlayerAttr as
        /// user data. No fashion asset is requested here, unlike the GvG version.
        /// </summary>
        public void CreatePlayer(PlayerAttr playerAttr)
        {
            if (Client.ClientRole.role_id != playerAttr.role_id)
            {
                LoaderTool tool = new LoaderTool();
                tool.LoadPlayerAsset(playerAttr.occupation);
                tool.LoadSkillsAsset(playerAttr.skills);
                tool.LoadEquipAsset(playerAttr.body, playerAttr.weapon);
                Singleton<Client>.Instance.BundleManager.DownLoadBundlesAndDependency(tool.AssetList, CreatePlayer_Impl, playerAttr);
            }
            else
            {
                CreatePlayer_Impl(playerAttr);
            }
        }

        /// <summary>
        /// Two passes over PlayerDic.Values. The first records the local role's battle group on the
        /// field-boss control, so that group is set before any player creation starts. The second
        /// requests creation of every player.
        /// </summary>
        private void CreatePlayers()
        {
            foreach (PlayerAttr item in Client.FieldBossMgr.PlayerDic.Values)
            {
                if (item.role_id == Client.ClientRole.role_id)
                {
                    mSceneControl.mSceneFieldBossControl.RoleBattleGroup = item.battle_group;
                }
            }

            foreach (PlayerAttr item in Client.FieldBossMgr.PlayerDic.Values)
            {
                CreatePlayer(item);
            }
        }
    }
    #endregion
}
