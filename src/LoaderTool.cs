/*
 * Builds the list of asset paths to preload before the next scene opens. LoadAll lowercases the
 * next scene's name and picks a branch. Battle scenes dispatch on the current scene's type and
 * sub-type to a loader, which walks table data from players to actors, skills, attacks, emitters,
 * bullets, buffers, effects and monsters. Town-like scenes add fixed UI paths, a map prefab and
 * every player model's clips, and the last two calls add fashion and equipment models for every
 * scene. Every helper appends to the shared public AssetList; only AddLoadAssetList and
 * AddAssetToList skip paths already present, ignoring case.
 */
using net_protocol;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 加载工具
/// </summary>
public class LoaderTool
{
    /// <summary>
    /// 所有资源
    /// </summary>
    public List<string> AssetList = new List<string>();

    /// <summary>
    /// Actor ids that LoadActorAsset checks before walking an actor row; an id found here makes it
    /// skip that actor's clips and effects.
    /// </summary>
    private List<int> m_LoadedActorList = new List<int>();

    /// <summary>
    /// 加载所有资源:根据场景加载资源 
    /// </summary>
    public void LoadAll()
    {
        // The next scene's name is lowercased, so the string tests below ignore case; which battle
        // it is comes from Client.CurrentScene instead.
        string sceneType = Client.NextScene.ToLower();
        // "pvpscene" covers every battle kind. If CurrentScene.Type matches none of the four tests
        // below, no combatant assets are added, but the map, sounds, skill icons, joystick,
        // element effects and table reads that follow still run.
        if (sceneType == "pvpscene")
        {
            if (Client.CurrentScene.Type == ESceneType.E_PVE_ONE)
            {
                if (Client.CurrentScene.PveOne_Type == EPveOneType.E_PVE_ONE_ACTIVITY_BOSS)
                    LoadActivityBossSceneAsset();
                else if (Client.CurrentScene.PveOne_Type == EPveOneType.E_PVE_ONE_Soul)
                    LoadSoulSceneAsset();
                else if (Client.CurrentScene.PveOne_Type == EPveOneType.E_PVE_CHALLENGE)
                    LoadChallengeBossAsset();
                else
                    LoadAssetPveOne();
            }
            else if (Client.CurrentScene.Type == ESceneType.E_PVE_MORE)
            {
                LoadAssetPveMore();
            }
            else if (Client.CurrentScene.Type == ESceneType.E_PVP)
                {
                    if (Client.CurrentScene.PvpType == EPvpType.E_PVP_GHOST)
                        LoadGhostGoAsset();
                    else if (Client.CurrentScene.PvpType == EPvpType.E_PVP_CONVOY)
                        LoadConvoyAsset();
                    else
                        LoadAssetPvp();
                   
                }
            else if (Client.CurrentScene.Type == ESceneType.E_PVPAsync)
            {
                LoadAssetPVPAsync();
            }
            // The map prefab comes from the GameScene row of CurrentScene.ID and is added after
            // the type-specific loader, for every battle kind.
            LoadMap();

            // These two summary sounds and the skill icons below are added directly, with no check
            // for duplicates.
            string itemDownSoundName = ("Assets/Resources/Music/Summary/item_down.wav");
            AssetList.Add(itemDownSoundName);
            string lightDownSoundName = ("Assets/Resources/Music/Summary/light_short.wav");
            AssetList.Add(lightDownSoundName);
            //加载主角技能显示图片

            ArrayList mainSkillList = Client.RoleSkills.GetRoleAndFairySkillsToGame();
            // Each usable role or fairy skill adds its icon as
            // "Assets/Resources/Textures/UI/SkillIcon/<icon>.png".
            foreach (GameUseableSkill skill in mainSkillList)
            {
                AssetList.Add("Assets/Resources/Textures/UI/SkillIcon/" + skill.skill.GetIcon() + ".png");
            }
            // The joystick paths are compared with exact case, unlike the case-insensitive check
            // in AddLoadAssetList.
            LoadJoyStickRes();
            LoadElementAssets();
            // Reads the battle data tables last, after every path for this scene has been added.
            PreLoadBattleSceneData();
        }
        else if (sceneType == "soulcollect")
        {
            // Soul collect reuses the soul battle loader and then adds the current scene's map.
            LoadSoulSceneAsset();
            LoadMap();
        }
        else if (sceneType == "gamehall" || sceneType == "gangbattle" || sceneType == "soul")
        {
            // These four UI effect paths are fixed; they are added below together with the
            // background prefab chosen by the scene name.
            string mouseEffect = ("Assets/Resources/Effects/UI/mouse_effect.asset");//角色移动特效
            string coordinateEffect = ("Assets/Resources/Effects/UI/fx_ui_quest_01.asset");//选择当前角色
            string pointEffect = ("Assets/Resources/Effects/UI/fx_ui_quest_02.asset");//目的地
            string npcEffect = ("Assets/Resources/Effects/UI/fx_ui_up_01.asset");    //npc专属功能,  功能开放

            // The outer test admits only three names, and each has a branch below, so city is
            // always set before it is added.
            string city = string.Empty;
            //主城
            if (sceneType == "gamehall")
            {
               
                // The BackGround cell is a path under Resources without its extension, so a cell
                // "a/b" becomes "Assets/Resources/a/b.prefab".
                city = CDataMgr.City.GetData<string>(Client.CurrentMapID, WDB_CityField.BackGround);
                
                city = "Assets/Resources/" + city + ".prefab";
            }//帮会据点战地图
            else if (sceneType == "gangbattle")
            {
               
                // The gang battle background is keyed by the player's gang id, not by the map id.
                city = CDataMgr.GangTower.GetData<string>(Client.GangMgr.GangID, WDB_GangTower.BackGround);
                
                city = "Assets/Resources/" + city + ".prefab";
            }//亡灵禁地
            else if (sceneType == "soul")
            {
               
                // The soul background and its refresh effect are keyed by SoulManager.City.
                city = CDataMgr.SoulCity.GetData<string>(Client.SoulManager.City, WDB_SoulCityField.BackGround);
                
                city = "Assets/Resources/" + city + ".prefab";
                // The refresh effect is added exactly as stored, with no prefix, extension or
                // empty check.
                string effect = CDataMgr.SoulCity.GetData<string>(Client.SoulManager.City, WDB_SoulCityField.Refresh_Effect);
                AssetList.Add(effect);
            }
            AssetList.Add(mouseEffect);
            // Trigger effects are looked up by Client.CurrentMapID in all three branches,
            // including the gang battle and soul scenes.
            GetTriggerAssets(Client.CurrentMapID);
            AssetList.Add(coordinateEffect);
            AssetList.Add(pointEffect);
            AssetList.Add(npcEffect);
            AssetList.Add(city);

            // Adds clips for every row of the Players table and then the fashions of the players
            // listed for the town.
            LoadPlayerAsset();
        }
        else if (sceneType == "ghost")
        {
            
            // Each equipped ghost item maps to a monster model, whose actor clip and Before/After
            // paths are converted to download paths.
            List<CItem> itemList = Client.GhostMar.GetEquipGhostItem();
            if (itemList.Count > 0)
            {
                for (int i = 0; i < itemList.Count; i++)
                {
                    CItem item = null;
                    item = itemList[i];
                    if (item != null)
                    {
                        ModelPlayer modelpaler = Client.GhostMar.GetMonsterModel(item.ConstGhost.GetMonsterID());
                        if (modelpaler != null)
                        {
                            // The actor clip path comes from the ghost manager by the model's
                            // Actor id, not from the Actor table as in the other loaders.
                            string actorPath = Client.GhostMar.GetActorClipByID(modelpaler.Actor);
                            string clipFullPath = BundleManager.GetDownLoadAssetPath(actorPath);
                            string prefix = BundleManager.GetDownLoadAssetPath(modelpaler.Before);
                            string suffix = BundleManager.GetDownLoadAssetPath(modelpaler.After);
                            AssetList.Add(clipFullPath);
                            AssetList.Add(prefix);
                            AssetList.Add(suffix);
                        }
                    }
                }

            }
        }
        else if (sceneType == "towerscene")
        {
            // These scenes add only fixed UI textures and, like every scene, the fashion assets
            // below.
            AssetList.Add("Assets/Resources/Textures/UITexture/Tower/tower_back.jpg");
        }
        else if (sceneType == "gangcity" || sceneType == "guardianship")
        {
            AssetList.Add("Assets/Resources/Textures/UITexture/GangCity/duizhanditu.jpg");
        }
        else if (sceneType == "wing")
        {
            AssetList.Add("Assets/Resources/Textures/UITexture/WingTex/wing_evil.jpg");
            AssetList.Add("Assets/Resources/Textures/UITexture/WingTex/wing_heaven.jpg");
        }
        else if (sceneType == "storehouse")
        {
        }
        else if (sceneType == "gvgscene")
        {
            //仙盟战场地
            AssetList.Add("Assets/Resources/Textures/UITexture/GVG/gvg_back.jpg");
        }
        else if (sceneType == "crystal")
        {
            LoadPlayerAsset();
            // The crystal scene adds the same player clips as the town scenes plus its own cursor
            // effect.
            string mouseEffect = ("Assets/Resources/Effects/UI/ui_chuizi.asset");
            AssetList.Add(mouseEffect);
        }
        else if (sceneType == "treeofworld")
        {
            // The world tree scene adds one fixed map prefab.
            string text = ("Assets/Resources/Maps/W2_jinglingshu.prefab");
            AssetList.Add(text);
        }


        // These two calls run for every scene name, matched or not, so fashion and equipment
        // models are always part of the list.
        LoadSceneNetPlayerFashionAsset();
        LoadRoleEquipFashionAsset();
    }

    private void LoadPlayerAsset()
    {
        // Player table ids run from 1 to the record count, inclusive.
        for (int i = 1; i <= CDataMgr.Players.GetRecordCount(); i++)
        {
            // For each table row, CreatePlayerModel builds a model whose Actor, Body and Weapon
            // fields give the paths below.
            ModelPlayer player = CityControl.CreatePlayerModel(i);
            string actorRead = CDataMgr.Actor.GetData(player.Actor, "Ready") as string;
            actorRead = BundleManager.GetDownLoadAssetPath(actorRead);
            string actorRun = CDataMgr.Actor.GetData(player.Actor, "Run") as string;
            actorRun = BundleManager.GetDownLoadAssetPath(actorRun);
            List<string> effectList = new List<string>();
            // Node effects are collected only for the Run and Stand states; the other states add
            // clips only.
            CityControl.GetActorNodeEffect(player.Actor, "Run", effectList);
            string actorStand = CDataMgr.Actor.GetData(player.Actor, "Stand") as string;
            actorStand = BundleManager.GetDownLoadAssetPath(actorStand);
            CityControl.GetActorNodeEffect(player.Actor, "Stand", effectList);
            string actorRun2 = CDataMgr.Actor.GetData(player.Actor, "Run2") as string;
            actorRun2 = BundleManager.GetDownLoadAssetPath(actorRun2);
            string actorStand2 = CDataMgr.Actor.GetData(player.Actor, "Stand2") as string;
            actorStand2 = BundleManager.GetDownLoadAssetPath(actorStand2);
            string actorRun3 = CDataMgr.Actor.GetData(player.Actor, "Run3") as string;
            actorRun3 = BundleManager.GetDownLoadAssetPath(actorRun3);
            string actorStand3 = CDataMgr.Actor.GetData(player.Actor, "Stand3") as string;
            actorStand3 = BundleManager.GetDownLoadAssetPath(actorStand3);
            string body = player.Body;
            body = BundleManager.GetDownLoadAssetPath(body);
            string weapon = player.Weapon;
            weapon = BundleManager.GetDownLoadAssetPath(weapon);
            // Each converted path is added only if non-empty, but is not checked against paths
            // already in the list.
            if (!string.IsNullOrEmpty(actorRead))
            {
                AssetList.Add(actorRead);
            }
            if (!string.IsNullOrEmpty(actorRun))
            {
                AssetList.Add(actorRun);
            }
            if (!string.IsNullOrEmpty(actorStand))
            {
                AssetList.Add(actorStand);
            }
            if (!string.IsNullOrEmpty(actorRun2))
            {
                AssetList.Add(actorRun2);
            }
            if (!string.IsNullOrEmpty(actorStand2))
            {
                AssetList.Add(actorStand2);
            }
            if (!string.IsNullOrEmpty(actorRun3))
            {
                AssetList.Add(actorRun3);
            }
            if (!string.IsNullOrEmpty(actorStand3))
            {
                AssetList.Add(actorStand3);
            }
            if (!string.IsNullOrEmpty(body))
            {
                AssetList.Add(body);
            }
            if (!string.IsNullOrEmpty(weapon))
            {
                AssetList.Add(weapon);
            }

            foreach (string effectIndex in effectList)
            {
                if (!string.IsNullOrEmpty(effectIndex))
                {
                    AssetList.Add(effectIndex);
                }
            }
        }
        // The fashion assets of the net city players are added after the loop, once for all rows.
        LoadCityNetPlayerFashionAsset();
    }

    /// <summary>
    /// 加载战斗场景中的时装
    /// </summary>
    private void LoadSceneNetPlayerFashionAsset()
    {
        // Both the normal and battle fashion ids of every listed player are passed on;
        // LoadFashionAsset ignores ids that have no Fashion row.
        for (int i = 0; i < Client.PlayerList.Count; i++)
        {
            LoadFashionAsset(Client.PlayerList[i].fashion_id);
            LoadFashionAsset(Client.PlayerList[i].fashion_battle_id);
        }
    }

    /// <summary>
    /// 加载城镇中的时装
    /// </summary>
    private void LoadCityNetPlayerFashionAsset()
    {

        //加载时装上的特效共用
        var gameEquipCloth = new EquipGroupRunTimeData(null);
        gameEquipCloth.PlayGroundEffect();

        //加载watingcontrol中的玩家
        for (int i = 0; i < Client.NetCityPlayerList.Count; i++)
        {
            var fashionId = Client.NetCityPlayerList[i].fashion_id;
            // A fashion_id of -1 skips both ids for that player, including the battle fashion.
            if (fashionId != -1)
            {
                LoadFashionAsset(fashionId);
                LoadFashionAsset(Client.NetCityPlayerList[i].fashion_battle_id);
            }
        }
    }

    /// <summary>
    /// 加载角色身上的时装
    /// </summary>
    private void LoadRoleEquipFashionAsset()
    {
        string weaponModel = string.Empty;
        string bodyModel = string.Empty;
        // With no client role, nothing is added, and the two empty locals above go unused.
        if (Client.ClientRole == null)
        {
            return;
        }
        // FashionData is built from the role before the equipped items are read, so it can replace
        // both models below.
        FashionData data = new FashionData(Client.ClientRole);
        // By default the models come from the equipped weapon and body items; a slot that is empty
        // or has no Const leaves its model empty.
        CItem weaponItem = Client.Inventory.GetEquipBag().LookItem(EquipSlot.WEAPON);
        if (weaponItem != null && weaponItem.Const != null)
        {
            weaponModel = weaponItem.Const.GetEquipModel();
        }
        CItem bodyItem = Client.Inventory.GetEquipBag().LookItem(EquipSlot.BODY);
        if (bodyItem != null && bodyItem.Const != null)
        {
            bodyModel = bodyItem.Const.GetEquipModel();
        }
        // A valid fashion replaces both equipment models, even where an item was equipped.
        if (data.IsValid)
        {
            weaponModel = data.WeaponModel;
            bodyModel = data.BodyModel;
        }
        // Both models are converted to download paths, and only non-empty results are added.
        weaponModel = BundleManager.GetDownLoadAssetPath(weaponModel);
        bodyModel = BundleManager.GetDownLoadAssetPath(bodyModel);
        if (!string.IsNullOrEmpty(weaponModel))
        {
            AssetList.Add(weaponModel);
        }
        if (!string.IsNullOrEmpty(bodyModel))
        {
            AssetList.Add(bodyModel);
        }

        // The role's own fashions are added after its equipment, with no duplicate check.
        LoadFashionAsset(Client.ClientRole.fashion_id);
        LoadFashionAsset(Client.ClientRole.fashion_battle_id);
    }

    /// <summary>
    /// 加载时装Asset
    /// </summary>
    /// <param name="fashionId"></param>
    public void LoadFashionAsset(int fashionId)
    {
        // An id with no Fashion row, such as -1, returns before anything is added.
        if (CDataMgr.Fashion.GetData(fashionId) == null)
        {
            return;
        }
        // The fashion's Actor column gives the actor row whose Run and Stand clips are loaded.
        int actorId = CDataMgr.Fashion.GetData<int>(fashionId, WDB_Fashion.Actor);
        string actorRun = CDataMgr.Actor.GetData(actorId, "Run") as string;
        // The run clip is added without an empty check, so a blank cell still adds whatever
        // GetDownLoadAssetPath returns for it.
        AssetList.Add(BundleManager.GetDownLoadAssetPath(actorRun));

        string actorStand = CDataMgr.Actor.GetData(actorId, "Stand") as string;

        FashionData data = new FashionData(fashionId);
        // Only fashions that change equipment add weapon and body models, which go between the run
        // and stand clips.
        if (data.IsChangeEquip)
        {
            AssetList.Add(BundleManager.GetDownLoadAssetPath(data.WeaponModel));
            AssetList.Add(BundleManager.GetDownLoadAssetPath(data.BodyModel));
        }
        AssetList.Add(BundleManager.GetDownLoadAssetPath(actorStand));
    }

    void GetTriggerAssets(int MapID)
    {
        // Rows are read by position, 0 to count minus 1, unlike GetData, which takes a row id.
        for (int i = 0; i < CDataMgr.CityTrigger.GetRecordCount(); i++)
        {
            WDBSheetLine line = CDataMgr.CityTrigger.GetDataByNumber(i);
            int map1 = (int)line.GetData(WDB_CityTriggerField.MapID1);
            int map2 = (int)line.GetData(WDB_CityTriggerField.MapID2);
            // Only triggers whose first map is the given map are kept. For MapID 3: (3,5) is kept,
            // (5,3) is skipped here, and (3,3) is skipped below.
            if (MapID != map1)
                continue;
            if (map1 == MapID && map2 == MapID)
                continue;
            string effect = (string)line.GetData(WDB_CityTriggerField.Effect);
            // The Effect cell is a Resources-relative name and gets the ".asset" extension.
            effect = "Assets/Resources/" + effect + ".asset";
            AssetList.Add(effect);
        }
    }

    private void LoadAssetReady()
    {
        // Adds the ready effect through the de-duplicating helper.
        AddLoadAssetList(ReadyEffect.m_effectName);
    }

    private void LoadAssetPveOne()
    {
        //服务器数据是谁发的谁加载模型
        if (Client.CurrentScene.ID == CPlayerConfig.ShowScene)
        {
            if (Client.PlayerList != null && Client.PlayerList.Count > 0)
            {
                foreach (PlayerAttr player in Client.PlayerList)
                {
                    if (player != null)
                    {
                        // Each non-null player adds its profession's clips, its own skill list and
                        // its body and weapon equipment.
                        LoadPlayerAsset(player.occupation);

                        LoadSkillsAsset(player.skills);
                        LoadEquipAsset(player.body, player.weapon);
                    }
                }
            }
        }
        else
        {
            // Outside the show scene, the local role's profession, usable skills and equipped
            // items are used.
            LoadPlayerAsset(Client.ClientRole.occupation);
            LoadSkillsAsset(Client.RoleSkills.GetRoleAndFairySkillsToGame());
            LoadRoleEquiping();
        }
        // Scene monsters are added after the players for both paths.
        LoadMonsterAsset();
        LoadAssetReady();

        // Effect id 1102 is requested by several scene loaders in this file.
        LoadEffectAsset(1102);


        // The current battle mercenaries are loaded as monsters through their model ids.
        if (Client.MercenaryMgr.CurBattleMercenary != null)
        {
            foreach (Mercenary mer in Client.MercenaryMgr.CurBattleMercenary)
            {
                LoadMercenaryRes(mer.MercenaryID);
            }
        }
    }

    private void LoadAssetPveMore()
    {

        // Every entry of the player list is loaded first, whatever the PvE type.
        if (Client.PlayerList != null && Client.PlayerList.Count > 0)
        {
            foreach (PlayerAttr player in Client.PlayerList)
            {
                if (player != null)
                {
                    LoadPlayerAsset(player.occupation);

                    LoadSkillsAsset(player.skills);
                    LoadEquipAsset(player.body, player.weapon);
                }
            }
        }


        // Castle monsters come from the current castle scene and are skipped when it is null.
        if (Client.CurrentScene.PveMoreType == EPveMoreType.E_PVE_MORE_CASTLE)
        {
            if (Client.PveCastle.CurrCastleScene != null)
                LoadPveCastleMonster();
        }
        else if (Client.CurrentScene.PveMoreType == EPveMoreType.E_PVE_MORE_PUSH_TOWER)
        {
            LoadPushTowerAsset();
        }
        else if (Client.CurrentScene.PveMoreType == EPveMoreType.E_PVE_BALANCE_TOWER)
        {

            Debug.Log("LoadMercenaryRes");
            // The balance tower loads the same push tower monsters and adds mercenaries from both
            // sides.
            LoadPushTowerAsset();
            if (Client.MercenaryMgr.CurBattleMercenary != null && Client.MercenaryMgr.CurBattleMercenary.Count > 0)
            {
                foreach (Mercenary mer in Client.MercenaryMgr.CurBattleMercenary)
                {
                    LoadMercenaryRes(mer.MercenaryID);
                }
            }

            // otherAttr starts as an empty PlayerAttr and is replaced only when the list holds
            // exactly two players and one has another role_id.
            var otherAttr=new net_protocol.PlayerAttr();
            if (Client.PlayerList.Count == 2)
            {
                foreach (var playerAttrAttr in Client.PlayerList)
                {
                    if (playerAttrAttr.role_id != Client.ClientRole.role_id)
                    {
                        otherAttr = playerAttrAttr;
                        break;
                    }
                }
            }

            // The other player's mercenaries are loaded only in the two-player case.
            if (Client.PlayerList.Count == 2 && otherAttr.mercenary_attr_items != null)
            {
                foreach (PBMercenaryAttr mer in otherAttr.mercenary_attr_items)
                {
                    LoadMercenaryRes(mer.mercenary_id);
                }
            }
        }
        else if (Client.CurrentScene.PveMoreType == EPveMoreType.E_PVE_MORE_FIELD_BOSS)
        {
            // Field boss players and the boss come from FieldBossMgr, not from the scene's monster
            // list.
            LoadFieldBossAsset();
        }
        else
        {
            // All other multi-player PvE types use the scene's monster and cross lists.
            LoadMonsterAsset();
        }


        // The ready effect and effect 1102 are added for every multi-player PvE type.
        LoadAssetReady();

        LoadEffectAsset(1102);

    }

    /// <summary>
    /// Load Castle Monster Asset
    /// </summary>
    private void LoadPveCastleMonster()
    {
        // Each monster id from the castle is loaded in full, with its actor, skills, attacks and
        // sounds.
        List<int> monsters = Client.PveCastle.GetMonsterAssets();
        if (monsters.Count > 0)
        {
            for (int i = 0; i < monsters.Count; i++)
            {
                LoadMonsterAsset(monsters[i]);
            }
        }
    }

    private void LoadAssetPvp()
    {
        // With an empty or null player list nothing is loaded here, and the arena message below is
        // not sent.
        if (Client.PlayerList != null && Client.PlayerList.Count > 0)
        {
            // The local role's usable skills are loaded once before the listed players.
            LoadSkillsAsset(Client.RoleSkills.GetRoleAndFairySkillsToGame());
            foreach (PlayerAttr player in Client.PlayerList)
            {
                if (player != null)
                {
                    LoadPlayerAsset(player.occupation);

                    LoadSkillsAsset(player.skills);
                    LoadEquipAsset(player.body, player.weapon);
                }
            }

            // Mercenaries are added only when the scene is PvP and exactly two players are listed,
            // so indexes 0 and 1 exist.
            if (Client.CurrentScene.Type == ESceneType.E_PVP && Client.PlayerList.Count == 2)
            {
                // Param of GameConfig row 73 is the level a listed player must reach before its
                // mercenaries are loaded.
                int mercenaryOpenLevel = CDataMgr.GameConfig.GetData<int>(73, WDB_GameConfig.Param);
                if (Client.PlayerList[0].level >= mercenaryOpenLevel &&
                    Client.PlayerList[0].mercenary_attr_items != null)
                {
                    foreach (PBMercenaryAttr mer in Client.PlayerList[0].mercenary_attr_items)
                    {
                        LoadMercenaryRes(mer.mercenary_id);
                    }
                }
                if (Client.PlayerList[1].level >= mercenaryOpenLevel &&
                    Client.PlayerList[1].mercenary_attr_items != null)
                {
                    foreach (PBMercenaryAttr mer in Client.PlayerList[1].mercenary_attr_items)
                    {
                        LoadMercenaryRes(mer.mercenary_id);
                    }
                }

                // Sending C2S_ARENA_INFO is a network side effect of preloading, made only in the
                // two-player case.
                Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_ARENA_INFO, CClientHandleMessage.GetResInfo());
            }
        }
    }

    private void LoadAssetPVPAsync()
    {
        // A trial scene loads only the two trial mercenaries; everything else in the method is
        // skipped.
        if (!Client.MercenaryMgr.IsInTrialScene)
        {
            // The local role is loaded first, then each listed opponent.
            LoadPlayerAsset(Client.ClientRole.occupation);
            LoadSkillsAsset(Client.RoleSkills.GetRoleAndFairySkillsToGame());
            LoadRoleEquiping();
            foreach (PlayerAttr player in Client.PlayerList)
            {
                if (player != null)
                {
                    LoadPlayerAsset(player.occupation);
                    LoadSkillsAsset(player.skills);
                    LoadEquipAsset(player.body, player.weapon);
                }
            }

            // The same GameConfig row 73 level gate as in the arena is applied to the local role
            // and, below, to a single listed opponent.
            int mercenaryOpenLevel = CDataMgr.GameConfig.GetData<int>(73, WDB_GameConfig.Param);

            if (Client.ClientRole.level >= mercenaryOpenLevel && Client.MercenaryMgr.CurBattleMercenary != null)
            {
                foreach (Mercenary mer in Client.MercenaryMgr.CurBattleMercenary)
                {
                    LoadMercenaryRes(mer.MercenaryID);
                }
            }

            // The opponent's mercenaries are read only when the list holds exactly one player.
            if (Client.PlayerList.Count == 1 && Client.PlayerList[0].level >= mercenaryOpenLevel &&
                Client.PlayerList[0].mercenary_attr_items != null)
            {
                foreach (PBMercenaryAttr mer in Client.PlayerList[0].mercenary_attr_items)
                {
                    LoadMercenaryRes(mer.mercenary_id);
                }
            }
        }
        else
        {
            LoadMercenaryRes(Client.MercenaryMgr.MyTrialMercenaryAttr.mercenary_id);
            LoadMercenaryRes(Client.MercenaryMgr.EnemyTrialMercenaryAttr.mercenary_id);
        }
    }

    public void LoadPlayerAsset(int profession)
    {
        // GetPlayerByProfession gives a Players row id; 0 or less means no row, and nothing is
        // loaded.
        int row = Client.GetPlayerByProfession(profession);

        if (row > 0)
        {
            WDBSheetLine line = CDataMgr.Players.GetData(row);

            if (line != null)
            {
                // The actor walk adds clips and effects for every state and attack field that the
                // Actor table defines.
                LoadActorAsset(line.GetData<int>(PlayerTableFiled.Actor));

                // Attack_Ids is a ';'-separated id list handed to the attack, emitter and bullet
                // chain.
                LoadAttacksAsset(line.GetData<string>(PlayerTableFiled.Attack_Ids));
                AddLoadAssetList(line.GetData<string>(PlayerTableFiled.Weapon));
                AddLoadAssetList(line.GetData<string>(PlayerTableFiled.Body));
                //下劈受击语音
                string sound = line.GetData<string>(PlayerTableFiled.UnderAttackSound);
                // The sound cell lists several sounds, each added as
                // "Assets/Resources/<name>.wav".
                if (!string.IsNullOrEmpty(sound))
                {
                    //用;分割
                    List<string> sounds = StringParser.ParseCommaSymbol(sound);
                    for (int index = 0; index < sounds.Count; index++)
                    {
                        AddAssetToList("Assets/Resources/" + sounds[index] + ".wav");
                    }
                }

                // The profession's BSSkillID skill and its icon are added only when the current
                // scene allows unique skills.
                if (UniqueSkillManager.CanUseUniqueSkill(Client.CurrentScene.ID))
                {
                    int uniqueSkillID = line.GetData<int>(PlayerTableFiled.BSSkillID);
                    if (uniqueSkillID > 0)
                    {
                        LoadSkillAsset(uniqueSkillID);
                        string icon = CDataMgr.Skills.GetData<string>(uniqueSkillID, WDB_SkillTableField.Icon);
                        AssetList.Add("Assets/Resources/Textures/UI/SkillIcon/" + icon + ".png");
                    }
                }

                //down lightEffect
                int dropdown = line.GetData<int>(PlayerTableFiled.DropDownEffectId);
                // LoadEffectAsset ignores ids of 0 or less, so an empty drop effect adds nothing.
                LoadEffectAsset(dropdown);
            }
        }
    }

    /// <summary>
    /// 加载装备资源
    /// </summary>
    /// <param name="body"></param>
    /// <param name="swepon"></param>
    public void LoadEquipAsset(int body, int swepon)
    {
        // Ids of 0 or less are skipped; GetEquipName can also return null, which AddLoadAssetList
        // ignores.
        if (body > 0)
        {
            AddLoadAssetList(GetEquipName(body));
        }
        if (swepon > 0)
        {
            AddLoadAssetList(GetEquipName(swepon));
        }
    }

    /// <summary>
    /// 获取装备名
    /// </summary>
    /// <param name="equipId"></param>
    /// <returns></returns>
    public string GetEquipName(int equipId)
    {
        // The Model column is looked up by name, and its cell for the equipment row is returned as
        // a string; a missing table or column returns null.
        if (equipId > 0 && CDataMgr.Equip != null)
        {
            int index = 0;
            if (CDataMgr.Equip.GetFieldByName("Model", out index))
            {
                return CDataMgr.Equip.GetData(equipId).GetData(index).ToString();
            }
        }
        return null;
    }

    private void LoadRoleEquiping()
    {
        // The show scene uses server-sent equipment, so the local equipment bag is not read there.
        if (Client.CurrentScene.ID == CPlayerConfig.ShowScene)
        {
            return;
        }

        // Weapon and body item models are added through the de-duplicating helper when the item
        // and its Const exist.
        CItem weaponItem = Client.Inventory.GetEquipBag().LookItem(EquipSlot.WEAPON);
        if (weaponItem != null && weaponItem.Const != null)  //武器model
        {
            AddLoadAssetList(weaponItem.Const.GetEquipModel());
        }

        CItem bodyItem = Client.Inventory.GetEquipBag().LookItem(EquipSlot.BODY);
        if (bodyItem != null && bodyItem.Const != null)  //身体model
        {
            AddLoadAssetList(bodyItem.Const.GetEquipModel());
        }
    }

    private void LoadActorAsset(int actor)
    {
        // Ids of 0 or less, and ids already in m_LoadedActorList, are skipped.
        if (actor > 0 && !m_LoadedActorList.Contains(actor))
        {
            LoadParseActorAsset(actor);
        }
    }

    private void LoadParseActorAsset(int actor)
    {
        // Column names for the state clips; a name that the Actor table lacks is skipped by
        // GetFieldByName.
        string[] actorStringField = new string[]{"Win", "Swim", "Enter", "Interim", "Ready", "Stand",
                                                "Stand2", "Intermission", "Walk", "Run", "Run2", "Flash",
                                                "Fast", "Dead", "Dropdown", "Wound",  "Dropready", "Drop", "AirDown" };

        // Column names for the attack and cast clips, read the same way as the state clips.
        string[] attackStringField = new string[] { "Attack_01", "Attack_02", "Attack_03", "Attack_04",
                                                    "Cast_01", "Cast_02", "Cast_03", "Cast_04", "Cast_05", "Cast_06", "Cast_07", "Cast_08", "Cast_09", "Cast_10",
                                                    "Cast_11", "Cast_12", "Cast_13", "Cast_14", "Cast_15", "Cast_16", "Cast_17", "Cast_18", "Cast_50", "Cast_51",
                                                    "Cast_52", "Cast_53", "Cast_54", "Cast_55", "Cast_56", "Cast_57", "Cast_58", "Cast_59"};

        // Column names whose cells are effect ids, resolved to effect asset names through the
        // Effects table.
        string[] actorEffectField = new string[] {  "Win_Effect_01", "Swim_Effect_01", "Enter_Effect_01", "Interim_Effect_01", "Interim_Effect_02",
                                                    "Ready_Effect_01", "Stand_Effect_01", "Stand2_Effect_01", "Intermission_Effect_01", "Walk_Effect_01",
                                                    "Run_Effect_01", "Run2_Effect_01", "Flash_Effect_01", "Fast_Effect_01", "Fly_Effect_01", "Wound_Effect_01", "Clear_Effect_01",
                                                    "Attack_01_Effect_01", "Attack_01_Effect_02", "Attack_01_Effect_03",
                                                    "Attack_02_Effect_01", "Attack_02_Effect_02", "Attack_02_Effect_03",
                                                    "Attack_03_Effect_01", "Attack_03_Effect_02", "Attack_03_Effect_03",
                                                    "Attack_04_Effect_01", "Attack_04_Effect_02", "Attack_04_Effect_03",
                                                    "Cast_01_Effect_01", "Cast_01_Effect_02", "Cast_01_Effect_03",
                                                    "Cast_02_Effect_01", "Cast_02_Effect_02", "Cast_02_Effect_03",
                                                    "Cast_03_Effect_01", "Cast_03_Effect_02", "Cast_03_Effect_03",
                                                    "Cast_04_Effect_01", "Cast_04_Effect_02", "Cast_04_Effect_03",
                                                    "Cast_05_Effect_01", "Cast_05_Effect_02", "Cast_05_Effect_03",
                                                    "Cast_06_Effect_01", "Cast_06_Effect_02", "Cast_06_Effect_03",
                                                    "Cast_07_Effect_01", "Cast_07_Effect_02", "Cast_07_Effect_03",
                                                    "Cast_08_Effect_01", "Cast_08_Effect_02", "Cast_08_Effect_03",
                                                    "Cast_09_Effect_01", "Cast_09_Effect_02", "Cast_09_Effect_03",
                                                    "Cast_10_Effect_01", "Cast_10_Effect_02", "Cast_10_Effect_03",
                                                    "Cast_11_Effect_01", "Cast_11_Effect_02", "Cast_11_Effect_03",
                                                    "Cast_12_Effect_01", "Cast_12_Effect_02", "Cast_12_Effect_03",
                                                    "Cast_13_Effect_01", "Cast_13_Effect_02", "Cast_13_Effect_03",
                                                    "Cast_14_Effect_01", "Cast_14_Effect_02", "Cast_14_Effect_03",
                                                    "Cast_15_Effect_01", "Cast_15_Effect_02", "Cast_15_Effect_03",
                                                    "Cast_16_Effect_01", "Cast_16_Effect_02", "Cast_16_Effect_03",
                                                    "Cast_17_Effect_01", "Cast_17_Effect_02", "Cast_17_Effect_03",
                                                    "Cast_18_Effect_01", "Cast_18_Effect_02", "Cast_18_Effect_03",
                                                    "Cast_50_Effect_01", "Cast_50_Effect_02", "Cast_50_Effect_03",
                                                    "Cast_51_Effect_01", "Cast_51_Effect_02", "Cast_51_Effect_03",
                                                    "Cast_52_Effect_01", "Cast_52_Effect_02", "Cast_52_Effect_03",
                                                    "Cast_53_Effect_01", "Cast_53_Effect_02", "Cast_53_Effect_03",
                                                    "Cast_54_Effect_01", "Cast_54_Effect_02", "Cast_54_Effect_03",
                                                    "Cast_55_Effect_01", "Cast_55_Effect_02", "Cast_55_Effect_03",
                                                    "Cast_56_Effect_01", "Cast_56_Effect_02", "Cast_56_Effect_03",
                                                    "Cast_57_Effect_01", "Cast_57_Effect_02", "Cast_57_Effect_03",
                                                    "Cast_58_Effect_01", "Cast_58_Effect_02", "Cast_58_Effect_03",
                                                    "Cast_59_Effect_01", "Cast_59_Effect_02", "Cast_59_Effect_03"};

        List<string> attackStringFieldList = new List<string>(attackStringField);
        List<string> actorEffectFieldList = new List<string>(actorEffectField);
        // Cast_99 and its three effects are appended only when the current scene allows unique
        // skills; the shared arrays are not modified.
        if (UniqueSkillManager.CanUseUniqueSkill(Client.CurrentScene.ID))
        {
            attackStringFieldList.Add("Cast_99");
            actorEffectFieldList.AddRange(new string[]{
                "Cast_99_Effect_01",
                "Cast_99_Effect_02",
                "Cast_99_Effect_03"});
        }


        int index = 0;
        // A missing actor row adds nothing.
        WDBSheetLine line = CDataMgr.Actor.GetData(actor);
        if (line != null)
        {
            for (int i = 0; i < actorStringField.Length; i++)
            {
                if (CDataMgr.Actor.GetFieldByName(actorStringField[i], out index))
                {
                    // State clips are read with ToString, attack clips with GetData<string>; both
                    // go through AddLoadAssetList, which drops null and "0".
                    AddLoadAssetList(line.GetData(index).ToString());
                }
            }

            foreach (string attackField in attackStringFieldList)
            {
                if (CDataMgr.Actor.GetFieldByName(attackField, out index))
                {
                    string clip = line.GetData<string>(index);
                    AddLoadAssetList(clip);
                }
            }

            foreach (string effectfield in actorEffectFieldList)
            {
                if (line != null && CDataMgr.Actor.GetFieldByName(effectfield, out index))
                {
                    // Each effect cell is read as an int id; 0 or less is ignored by
                    // LoadEffectAsset.
                    LoadEffectAsset(line.GetData<int>(index));
                }
            }
        }
    }

    /// <summary>
    /// load one scene monster Res
    /// </summary>
    private void LoadMonsterAsset()
    {
        List<MonsterInfo> monsterList = null, crossList = null;
        // monsterList holds plain monsters. crossList holds MCross ids, whose rows can chain to
        // further crosses and monsters.
        if (Client.FetchMonsterListBySceneID(Client.CurrentScene.ID, Client.CurrentScene.ID, ref monsterList, ref crossList))
        {
            // monsterList is used only when the fetch returns true; its null entries are skipped.
            foreach (MonsterInfo monsterInfo in monsterList)
            {
                if (monsterInfo != null)
                {
                    LoadMonsterAsset(monsterInfo.ID);
                }
            }

            // crossList may be null even when the fetch succeeds.
            if (crossList != null)
            {
                foreach (MonsterInfo monsterInfo in crossList)
                {
                    if (monsterInfo != null)
                    {
                        LoadCrossAsset(monsterInfo.ID);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 加载单个怪model
    /// </summary>
    /// <param name="monster"></param>
    private void LoadMonsterAsset(int monster)
    {
        // Ids of 0 or less, and ids with no Monsters row, add nothing.
        if (monster > 0)
        {
            int index = 0;
            WDBSheetLine line = CDataMgr.Monsters.GetData(monster);
            if (line != null)
            {
                // Each column is found by name, so a table without it skips that step; the actor,
                // skills and attacks each expand into their own chains.
                if (CDataMgr.Monsters.GetFieldByName("Actor", out index))
                {
                    LoadActorAsset(line.GetData<int>(index));
                }
                if (CDataMgr.Monsters.GetFieldByName("Skill_Ids", out index))
                {
                    LoadSkillsAsset(line.GetData<string>(index));
                }
                if (CDataMgr.Monsters.GetFieldByName("Attack_Ids", out index))
                {
                    LoadAttacksAsset(line.GetData<string>(index));
                }
                if (CDataMgr.Monsters.GetFieldByName("Before", out index))
                {
                    AddLoadAssetList(line.GetData<string>(index));
                }
                if (CDataMgr.Monsters.GetFieldByName("After", out index))
                {
                    AddLoadAssetList(line.GetData<string>(index));
                }
                //受击语音
                if (CDataMgr.Monsters.GetFieldByName("UnderAttackSound", out index))
                {
                    // The hit sound cell lists several sound names, each added as a ".wav" path
                    // under Resources.
                    string sound = line.GetData<string>(index);
                    if (!string.IsNullOrEmpty(sound))
                    {
                        //用;分割
                        List<string> sounds = StringParser.ParseCommaSymbol(sound);
                        for (int i = 0; i < sounds.Count; i++)
                        {
                            AddAssetToList("Assets/Resources/" + sounds[i] + ".wav");
                        }
                    }
                }
                if (CDataMgr.Monsters.GetFieldByName("DeadSound", out index))
                {
                    // The death sound is a single name, not a list.
                    string sound = line.GetData<string>(index);
                    if (!string.IsNullOrEmpty(sound))
                    {
                        AddAssetToList("Assets/Resources/" + sound + ".wav");
                    }
                }


                //游泳怪物文字警告
                if (CDataMgr.Monsters.GetFieldByName("WillWarning", out index))
                {
                    // Only a WillWarning value of exactly 1 adds the warning sound.
                    int warn = line.GetData<int>(index);
                    if (warn == 1)
                    {
                        // The warning sound name is Param2 of GameConfig row 176.
                        string sound = CDataMgr.GameConfig.GetData<string>(176, WDB_GameConfig.Param2);
                        AddAssetToList("Assets/Resources/" + sound + ".wav");
                    }

                }

                if (CDataMgr.Monsters.GetFieldByName("DropDownEffectId", out index))
                {
                    // The monster's drop effect id is resolved through the Effects table like any
                    // other effect.
                    LoadEffectAsset(line.GetData<int>(index));
                }
            }
        }
    }

    private void LoadCrossAsset(int id)
    {
        if (id > 0)
        {
            int index = 0;
            // A missing cross row returns before anything is added.
            WDBSheetLine line = CDataMgr.MCross.GetData(id);
            if (line == null)
            {
                return;
            }

            if (CDataMgr.MCross.GetFieldByName("Model", out index))
            {
                // Model and Effect cells are parsed with int.Parse, so a non-numeric cell throws.
                LoadActorAsset(int.Parse(line.GetData(index).ToString()));
            }

            if (CDataMgr.MCross.GetFieldByName("Effect", out index))
            {
                LoadEffectAsset(int.Parse(line.GetData(index).ToString()));
            }

            if (CDataMgr.MCross.GetFieldByName("Before", out index))
            {
                AddLoadAssetList(line.GetData(index).ToString());
            }

            if (CDataMgr.MCross.GetFieldByName("After", out index))
            {
                AddLoadAssetList(line.GetData(index).ToString());
            }

            int type, outid;

            type = 0;
            outid = 0;
            // Each of the three outputs pairs a type with an id. If the OutType column is missing,
            // that output is skipped; if only the Out column is missing, the id stays 0 and
            // LoadCrossNextAsset ignores it.
            if (CDataMgr.MCross.GetFieldByName("OutType_1", out index))
            {
                type = int.Parse(line.GetData(index).ToString());
                if (CDataMgr.MCross.GetFieldByName("Out_1", out index))
                {
                    outid = int.Parse(line.GetData(index).ToString());
                }
                LoadCrossNextAsset(type, outid);
            }

            type = 0;
            outid = 0;
            if (CDataMgr.MCross.GetFieldByName("OutType_2", out index))
            {
                type = int.Parse(line.GetData(index).ToString());
                if (CDataMgr.MCross.GetFieldByName("Out_2", out index))
                {
                    outid = int.Parse(line.GetData(index).ToString());
                }
                LoadCrossNextAsset(type, outid);
            }

            type = 0;
            outid = 0;
            if (CDataMgr.MCross.GetFieldByName("OutType_3", out index))
            {
                type = int.Parse(line.GetData(index).ToString());
                if (CDataMgr.MCross.GetFieldByName("Out_3", out index))
                {
                    outid = int.Parse(line.GetData(index).ToString());
                }
                LoadCrossNextAsset(type, outid);
            }



        }
    }

    /// <summary>
    /// Follows one cross output, recursing into another cross (type 1) or a monster (type 2); other
    /// types and ids of 0 or less add nothing.
    /// </summary>
    private void LoadCrossNextAsset(int type, int id)
    {
        if (type > 0 && id > 0)
        {
            if (type == 1)
            {
                LoadCrossAsset(id);
            }
            else if (type == 2)
            {
                LoadMonsterAsset(id);
            }
        }
    }

    /// <summary>
    /// 解析多个id
    /// </summary>
    /// <param name="values"></param>
    /// <returns></returns>
    private int[] ParseIds(string values)
    {
        // Splits on ';' only. An empty piece leaves 0 in its slot: "101;;205" gives {101, 0, 205},
        // and the callers skip ids of 0 or less.
        char[] seperators = { ';' };
        if (values != null)
        {
            // Split never returns null or an empty array, so "" gives one slot holding 0; only a
            // null string returns null.
            string[] tempIds = values.Split(seperators);
            if (tempIds != null && tempIds.Length > 0)
            {
                int[] retIds = new int[tempIds.Length];
                for (int i = 0; i < tempIds.Length; i++)
                {
                    string tempId = tempIds[i];
                    if (tempId != null && tempId != string.Empty)
                    {
                        // A non-numeric piece makes int.Parse throw.
                        retIds[i] = int.Parse(tempId);
                    }
                }

                return retIds;
            }
        }
        return null;
    }

    /// <summary>
    /// 加载资源
    /// </summary>
    /// <param name="attackIds"></param>
    private void LoadAttacksAsset(string attackIds)
    {
        if (attackIds != null)
        {
            int[] ids = ParseIds(attackIds);
            if (ids != null)
            {
                foreach (int id in ids)
                {
                    // Each parsed id goes through LoadAttackAsset, which skips 0 and ids with no
                    // Attacks row.
                    LoadAttackAsset(id);
                }
            }
        }
    }

    /// <summary>
    /// 加载单个Attack Asset
    /// </summary>
    /// <param name="attack"></param>
    private void LoadAttackAsset(int attack)
    {
        if (attack > 0)
        {
            int index = 0;
            WDBSheetLine line = CDataMgr.Attacks.GetData(attack);
            // An attack contributes only through its Emitter_Id, which starts a range of emitters.
            if (line != null && CDataMgr.Attacks.GetFieldByName("Emitter_Id", out index))
            {
                LoadEmitterRangeAsset(int.Parse(line.GetData(index).ToString()));
            }
        }
    }

    /// <summary>
    /// 加载发射器数据范围资源
    /// </summary>
    /// <param name="emitterRangeStartId"></param>
    private void LoadEmitterRangeAsset(int emitterRangeStartId)
    {
        // Loads ModelEmitter.MaxEmitterCountInRange consecutive emitter ids starting at the given
        // id, so a start of 5000 covers 5000 onward; ids with no row add nothing.
        for (int i = 0; i < ModelEmitter.MaxEmitterCountInRange; i++)
        {
            LoadEmitterAsset(emitterRangeStartId + i);
        }
    }

    /// <summary>
    /// 加载发射器Asset
    /// </summary>
    /// <param name="emitterid"></param>
    private void LoadEmitterAsset(int emitterId)
    {
        if (emitterId > 0)
        {
            int index = 0;
            WDBSheetLine line = CDataMgr.MEmitters.GetData(emitterId);
            if (line != null && CDataMgr.MEmitters.GetFieldByName("Bullet_Id_1", out index))
            {
                // Both bullet columns are followed, and each bullet receives this emitter's id so
                // it can skip a Next that points straight back here.
                LoadBulletAsset(int.Parse(line.GetData(index).ToString()), emitterId);
            }
            if (line != null && CDataMgr.MEmitters.GetFieldByName("Bullet_Id_2", out index))
            {
                LoadBulletAsset(int.Parse(line.GetData(index).ToString()), emitterId);
            }

        }
    }

    /// <summary>
    /// Skill ids given as a ';'-separated string, as stored in the Monsters table.
    /// </summary>
    private void LoadSkillsAsset(string skillIds)
    {
        if (skillIds != null)
        {
            int[] ids = ParseIds(skillIds);
            if (ids != null)
            {
                foreach (int id in ids)
                {
                    LoadSkillAsset(id);
                }
            }
        }
    }

    public void LoadSkillsAsset(List<Skill> skillList)
    {
        if (skillList != null)
        {
            foreach (Skill skill in skillList)
            {
                // Entries with a pos of -1 are skipped; all other entries load their skill_id.
                if (skill.pos != -1)
                {
                    LoadSkillAsset(skill.skill_id);
                }
            }
        }
    }

    private void LoadSkillsAsset(ArrayList skillList)
    {
        if (skillList != null)
        {
            foreach (GameUseableSkill useskill in skillList)
            {
                // Each GameUseableSkill is loaded by its skill's GetID.
                LoadSkillAsset(useskill.skill.GetID());
            }
        }
    }

    /// <summary>
    /// 加载单个技能Asset
    /// </summary>
    /// <param name="skill"></param>
    private void LoadSkillAsset(int skill)
    {
        // Skill ids of 0 or less add nothing; a missing SkillInitiatives row skips every step
        // below.
        if (skill > 0)
        {
            int index = 0;
            int eff = 0;
            WDBSheetLine line;
            line = CDataMgr.SkillInitiatives.GetData(skill);
            // The end effect and the emitter range come directly from the skill row.
            if (line != null && CDataMgr.SkillInitiatives.GetFieldByName("EndEffect_Id", out index))
            {
                LoadEffectAsset(int.Parse(line.GetData(index).ToString()));
            }
            if (line != null && CDataMgr.SkillInitiatives.GetFieldByName("Emitter_Id", out index))
            {
                LoadEmitterRangeAsset(int.Parse(line.GetData(index).ToString()));
            }

            if (line != null && CDataMgr.SkillInitiatives.GetFieldByName("Buffer_1", out index))
            {
                // For each buffer column, a buffer id of 15000 makes the matching Param_n_1 cell
                // load as a monster.
                LoadBuffer15000MonsterAsset("Buffer_1", "Param_1_1", skill);

                if (CDataMgr.SkillInitiatives.GetFieldByName("Param_1_5", out index))
                {
                    // Param_n_5 is read as an effect id for that buffer.
                    eff = int.Parse(line.GetData(index).ToString());
                }
                LoadEffectAsset(eff);
            }
            if (line != null && CDataMgr.SkillInitiatives.GetFieldByName("Buffer_2", out index))
            {
                LoadBuffer15000MonsterAsset("Buffer_2", "Param_2_1", skill);

                if (CDataMgr.SkillInitiatives.GetFieldByName("Param_2_5", out index))
                {
                    eff = int.Parse(line.GetData(index).ToString());
                }

                LoadEffectAsset(eff);
            }
            if (line != null && CDataMgr.SkillInitiatives.GetFieldByName("Buffer_3", out index))
            {
                LoadBuffer15000MonsterAsset("Buffer_3", "Param_3_1", skill);

                if (CDataMgr.SkillInitiatives.GetFieldByName("Param_3_5", out index))
                {
                    eff = int.Parse(line.GetData(index).ToString());
                }

                LoadEffectAsset(eff);
            }

            int bs_EffectIndex;
            // BS_Effect is read only when the current scene allows unique skills; entries that are
            // not integers are skipped by TryParse.
            if (UniqueSkillManager.CanUseUniqueSkill(Client.CurrentScene.ID) && line != null && CDataMgr.SkillInitiatives.GetFieldByName("BS_Effect", out bs_EffectIndex))
            {
                string bsEffects = line.GetData(bs_EffectIndex).ToString();
                List<string> effectIds = StringParser.ParseCommaSymbol(bsEffects);
                foreach (string effectStrId in effectIds)
                {
                    int id;
                    if (int.TryParse(effectStrId, out id))
                    {
                        LoadEffectAsset(id);
                    }
                }
            }
        }
    }

    private void LoadBulletAsset(int bullet, int parentEmitterId)
    {
        if (bullet > 0)
        {
            int index = 0;
            int eff = 0;
            WDBSheetLine line;
            line = CDataMgr.MBullets.GetData(bullet);
            // A bullet adds its flight, UA and end effects by id.
            if (line != null && CDataMgr.MBullets.GetFieldByName("Effect_Id", out index))
            {
                LoadEffectAsset(int.Parse(line.GetData(index).ToString()));
            }
            if (line != null && CDataMgr.MBullets.GetFieldByName("UA_Effect_Id", out index))
            {
                LoadEffectAsset(int.Parse(line.GetData(index).ToString()));
            }
            if (line != null && CDataMgr.MBullets.GetFieldByName("End_Effect_Id", out index))
            {
                LoadEffectAsset(int.Parse(line.GetData(index).ToString()));
            }
            // Next names another emitter. It is skipped when it equals the emitter that led here,
            // which would start the same walk over.
            if (line != null && CDataMgr.MBullets.GetFieldByName("Next", out index))
            {
                int bulletNext = int.Parse(line.GetData(index).ToString());
                if (bulletNext != parentEmitterId)
                {
                    LoadEmitterAsset(bulletNext);
                }
            }
            // Each buffer column that exists adds the effect in its Param_n_5 cell.
            if (line != null && CDataMgr.MBullets.GetFieldByName("Buffer_1", out index))
            {
                if (CDataMgr.MBullets.GetFieldByName("Param_1_5", out index))
                {
                    eff = int.Parse(line.GetData(index).ToString());
                }
                LoadEffectAsset(eff);
            }
            if (line != null && CDataMgr.MBullets.GetFieldByName("Buffer_2", out index))
            {
                if (CDataMgr.MBullets.GetFieldByName("Param_2_5", out index))
                {
                    eff = int.Parse(line.GetData(index).ToString());
                }

                LoadEffectAsset(eff);
            }
            if (line != null && CDataMgr.MBullets.GetFieldByName("Buffer_3", out index))
            {
                if (CDataMgr.MBullets.GetFieldByName("Param_3_5", out index))
                {
                    eff = int.Parse(line.GetData(index).ToString());
                }

                LoadEffectAsset(eff);
            }
        }
    }

    /// <summary>
    /// 加载效果Asset
    /// </summary>
    /// <param name="effect"></param>
    private void LoadEffectAsset(int effect)
    {
        // Ids of 0 or less, ids with no Effects row, and a missing Name column add nothing.
        if (effect > 0)
        {
            int index = 0;
            WDBSheetLine line = CDataMgr.Effects.GetData(effect);
            if (line != null && CDataMgr.Effects.GetFieldByName("Name", out index))
            {
                // The Name cell is an asset path that AddLoadAssetList converts to a download
                // path.
                AddLoadAssetList(line.GetData(index).ToString());
            }
        }
    }

    private void AddLoadAssetList(string asset)
    {
        // Null and "0" are dropped, but an empty string is not.
        if (asset != null && asset != "0")
        {
            // The path is converted before the duplicate check, so it is compared in the form it
            // is stored in.
            asset = BundleManager.GetDownLoadAssetPath(asset);
            bool exist = false;
            // A linear, case-insensitive scan over the whole list runs for every call.
            foreach (string a in AssetList)
            {
                if (a.ToLower() == asset.ToLower())
                {
                    exist = true;
                    break;
                }
            }
            if (!exist)
            {
                AssetList.Add(asset);
            }
        }
    }

    private void AddAssetToList(string asset)
    {
        // Empty strings are dropped; the path is stored as given, with no download-path
        // conversion.
        if (asset.Length == 0)
        {
            return;
        }

        // Uses the same case-insensitive duplicate scan as AddLoadAssetList.
        bool exist = false;
        foreach (string a in AssetList)
        {
            if (a.ToLower() == asset.ToLower())
            {
                exist = true;
                break;
            }
        }
        if (!exist)
        {
            AssetList.Add(asset);
        }
    }

    private void AddLoadMapAssetList(string asset)
    {
        // A map name that is null, empty or "0" is ignored; any other name becomes
        // "Assets/Resources/<name>.prefab" and is added with no duplicate check.
        if (asset != null && asset != string.Empty && asset != "0")
        {
            asset = "Assets/Resources/" + asset + ".prefab";
            AssetList.Add(asset);
        }
    }

    /// <summary>
    /// 加载当前场景的地图资源
    /// </summary>
    private void LoadMap()
    {
        if (CDataMgr.GameScene != null)
        {
            int index;
            // The map comes from the GameScene row of the current scene id; a missing row or
            // column adds nothing.
            WDBSheetLine line = CDataMgr.GameScene.GetData(Client.CurrentScene.ID);
            if (line != null && CDataMgr.GameScene.GetFieldByName("Map", out index))
            {
                string value = line.GetData(index).ToString();
                if (!string.IsNullOrEmpty(value))
                {
                    AddLoadMapAssetList(value);
                }
            }
        }
    }

    private void LoadMap(string name)
    {
        // Loads a map given by name, with the same filters as AddLoadMapAssetList.
        if (name != null && name != string.Empty)
        {
            AddLoadMapAssetList(name);
        }
    }

    /// <summary>
    /// Adds only the Stand clip of a monster's actor, not its skills or effects.
    /// </summary>
    private void LoadSoleAnim(int MonsterID)
    {
        int MonsterLineID = MonsterID;
        WDBSheetLine MonsterLine = CDataMgr.Monsters.GetData(MonsterLineID);
        if (MonsterLine == null)
            return;
        int actorID = -1;
        string ReadyAsset = string.Empty;
        int fieldIndex = 0;
        //角色
        if (CDataMgr.Monsters.GetFieldByName("Actor", out fieldIndex))
        {
            actorID = MonsterLine.GetData<int>(fieldIndex);
            WDBSheetLine ActorLine = CDataMgr.Actor.GetData(actorID);
            if (ActorLine != null)
            {
                if (CDataMgr.Actor.GetFieldByName("Stand", out fieldIndex))
                {
                    // If the Stand column is missing, ReadyAsset stays empty and AddLoadAssetList
                    // adds the converted empty path.
                    ReadyAsset = ActorLine.GetData<string>(fieldIndex);
                }
                AddLoadAssetList(ReadyAsset);
            }
        }
    }

    private void LoadAllSoleAnim()
    {
        // Ghost rows are read by position, and each row's monster is loaded in full.
        int count = CDataMgr.Ghost.GetRecordCount();
        for (int id = 0; id < count; id++)
        {
            WDBSheetLine ghostLine = CDataMgr.Ghost.GetDataByNumber(id);
            if (ghostLine != null)
            {
                int monsterid = ghostLine.GetData<int>(WDB_GhostField.MonsterID);
                LoadMonsterAsset(monsterid);
            }
        }
    }

    /// <summary>
    /// 加载绘制摇杆背景
    /// </summary>
    private void LoadJoyStickRes()
    {
        // Adds each joystick resource path not already present, comparing with exact case.
        foreach (string stickAssets in DrawStick.ResStringArray)
        {
            if (!AssetList.Contains(stickAssets))
            {
                AssetList.Add(stickAssets);
            }
        }
    }

    /// <summary>
    /// 加载佣兵资源
    /// </summary>
    /// <param name="mercenaryId"></param>
    private void LoadMercenaryRes(int mercenaryId)
    {
        // A mercenary id maps to a model id that is loaded as a monster; 0 or less adds nothing.
        int monsterId = Client.MercenaryMgr.GetModelPlayerID(mercenaryId);
        if (monsterId > 0)
        {
            LoadMonsterAsset(monsterId);
        }
    }

    private void PreLoadBattleSceneData()
    {
        //预加载战斗场景用到的wsd数据
        WDBData data = null;
        // Each table property is read and the value dropped, so any effect comes only from
        // evaluating these CDataMgr getters in this order.
        data = CDataMgr.Players;
        data = CDataMgr.Actor;
        data = CDataMgr.Attacks;
        data = CDataMgr.MEmitters;
        data = CDataMgr.MBullets;
        data = CDataMgr.Skills;
        data = CDataMgr.SkillInitiatives;
        data = CDataMgr.Monsters;
        data = CDataMgr.MonsterValue;
        data = CDataMgr.MonsterAIs;
        data = CDataMgr.BattleAreas;
        data = CDataMgr.Effects;
        data = CDataMgr.MBuffers;
        data = CDataMgr.MBulletCreates;
        data = CDataMgr.SkillLink;
    }

    private void LoadBuffer15000MonsterAsset(string bufferIdName, string paramName, int skillId)
    {

        // The buffer column is cast straight to int; a buffer id of 15000 marks the paired
        // parameter column as a monster id.
        int buffId = (int)CDataMgr.SkillInitiatives.GetData(skillId, bufferIdName);
        if (buffId == 15000)
        {
            // The monster id comes from the paramName column of the same skill row.
            int monsterId = (int)CDataMgr.SkillInitiatives.GetData(skillId, paramName);
            LoadMonsterAsset(monsterId);
        }
    }

    private void LoadActivityBossSceneAsset()
    {
        //服务器数据是谁发的谁加载模型
        LoadPlayerAsset(Client.ClientRole.occupation);
        // The local role is loaded first, then every listed player.
        LoadSkillsAsset(Client.RoleSkills.GetRoleAndFairySkillsToGame());
        LoadRoleEquiping();
        LoadMonsterAsset();
        LoadAssetReady();
        LoadEffectAsset(1102);

        // Each listed player adds its profession, its skills and its body and weapon.
        foreach (PlayerAttr player in Client.PlayerList)
        {
            LoadPlayerAsset(player.occupation);
            LoadSkillsAsset(player.skills);
            LoadEquipAsset(player.body, player.weapon);
        }
    }

    private void LoadPushTowerAsset()
    {
        // Config rows are read by id from 1 to the count. Each MonsterId cell is a list in which
        // PushTowerLevelAreaIndex picks one entry.
        for (int i = 1; i <= CDataMgr.PushTowerConfig.GetRecordCount(); i++)
        {
            WDBSheetLine line = CDataMgr.PushTowerConfig.GetData(i);
            string ids = line.GetData<string>(WDB_PushTowerConfig.MonsterId);
            List<string> monsterIdStrings = StringParser.ParseCommaSymbol(ids);
            if (Client.CurrentScene.PushTowerLevelAreaIndex > monsterIdStrings.Count)
            {
                LKDebug.LogError("Error tower MonsterId format for Push Tower.");
            }
            // The area index counts from 1: with an index of 2 and a cell listing three ids, the
            // second id is loaded.
            int monsterId = Convert.ToInt32(monsterIdStrings[Client.CurrentScene.PushTowerLevelAreaIndex - 1]);
            LoadMonsterAsset(monsterId);
        }
    }

    /// <summary>
    /// 世界boss预加载
    /// </summary>
    private void LoadFieldBossAsset()
    {
        // Players come from the field boss manager's dictionary; null values are skipped.
        foreach (PlayerAttr player in Client.FieldBossMgr.PlayerDic.Values)
        {
            if (player != null)
            {
                LoadPlayerAsset(player.occupation);

                LoadSkillsAsset(player.skills);
                LoadEquipAsset(player.body, player.weapon);
            }
        }
        // The boss is loaded after all players.
        LoadMonsterAsset(Client.FieldBossMgr.BossId);
    }

    private void LoadElementAssets()
    {
        // Element effect rows run by id from 1 to the count.
        for (int i = 1; i <= CDataMgr.ElementEffect.GetRecordCount(); i++)
        {
            int buffId = CDataMgr.ElementEffect.GetData<int>(i, WDB_ElementEffect.BuffID);
            // Param_5 of the element's buffer row is cast to int and used as an effect id.
            int effectId = (int)CDataMgr.MBuffers.GetData(buffId, "Param_5");

            LoadEffectAsset(effectId);
            // Each element also adds its hit effect.
            int hitEffectId = CDataMgr.ElementEffect.GetData<int>(i, WDB_ElementEffect.UnderAttackDamEffectId);
            LoadEffectAsset(hitEffectId);
        }
    }

    private void LoadSoulSceneAsset()
    {
        // The local role is loaded first, then the soul's monster, the minions and the
        // mercenaries.
        LoadPlayerAsset(Client.ClientRole.occupation);
        LoadSkillsAsset(Client.RoleSkills.GetRoleAndFairySkillsToGame());
        LoadRoleEquiping();
        LoadAssetReady();
        LoadEffectAsset(1102);//间隔特效
        
        // 加载场景怪物
        LoadMonsterAsset(CDataMgr.Ghost.GetData<int>(Client.SoulManager.SoulID, WDB_GhostField.MonsterID));
        //加载女神小怪
        for (int i = 0; i < Client.SoulManager.MonsterList.Count;i++)
        {
            // Every minion in the soul manager's monster list is loaded in full.
            LoadMonsterAsset(Client.SoulManager.MonsterList[i].MonsterID);
        }
        // Current battle mercenaries are loaded only when the list is not null.
        if (Client.MercenaryMgr.CurBattleMercenary != null)
        {
            foreach (Mercenary mer in Client.MercenaryMgr.CurBattleMercenary)
            {
                LoadMercenaryRes(mer.MercenaryID);
            }
        }
    }

    private void LoadConvoyAsset()
    {
        // Listed players load first when the list is non-empty, followed by the local role.
        if (Client.PlayerList != null && Client.PlayerList.Count > 0)
        {
            LoadSkillsAsset(Client.RoleSkills.GetRoleAndFairySkillsToGame());
            foreach (PlayerAttr player in Client.PlayerList)
            {
                if (player != null)
                {
                    LoadPlayerAsset(player.occupation);
                    LoadSkillsAsset(player.skills);
                    LoadEquipAsset(player.body, player.weapon);
                }
            }
        }
        LoadPlayerAsset(Client.ClientRole.occupation);
        LoadSkillsAsset(Client.RoleSkills.GetRoleAndFairySkillsToGame());
        LoadRoleEquiping();
        LoadAssetReady();
        LoadEffectAsset(1102);//间隔特效
        // The local mercenaries come from GetMercenaryBySlotID, not from CurBattleMercenary.
        if (Client.MercenaryMgr.GetMercenaryBySlotID() != null)
        {
            foreach (Mercenary mer in Client.MercenaryMgr.GetMercenaryBySlotID())
            {
                LoadMercenaryRes(mer.MercenaryID);
            }
        }

        // Index 0 is read only when PlayerList holds at least one entry.
        if (Client.PlayerList != null && Client.PlayerList.Count > 0 && Client.PlayerList[0].mercenary_attr_items != null)
        {
            // Only the first listed player's mercenaries are loaded.
            foreach (PBMercenaryAttr mer in Client.PlayerList[0].mercenary_attr_items)
            {
                LoadMercenaryRes(mer.mercenary_id);
            }
        }
    }

    private void LoadGhostGoAsset()
    {
        // Same sequence as the convoy loader: listed players, the local role, slot mercenaries,
        // then the first player's mercenaries.
        if (Client.PlayerList != null && Client.PlayerList.Count > 0)
        {
            LoadSkillsAsset(Client.RoleSkills.GetRoleAndFairySkillsToGame());
            foreach (PlayerAttr player in Client.PlayerList)
            {
                if (player != null)
                {
                    LoadPlayerAsset(player.occupation);
                    LoadSkillsAsset(player.skills);
                    LoadEquipAsset(player.body, player.weapon);
                }
            }
        }
        LoadPlayerAsset(Client.ClientRole.occupation);
        LoadSkillsAsset(Client.RoleSkills.GetRoleAndFairySkillsToGame());
        LoadRoleEquiping();
        LoadAssetReady();
        LoadEffectAsset(1102);//间隔特效
        if (Client.MercenaryMgr.GetMercenaryBySlotID() != null)
        {
            foreach (Mercenary mer in Client.MercenaryMgr.GetMercenaryBySlotID())
            {
                LoadMercenaryRes(mer.MercenaryID);
            }
        }

        if (Client.PlayerList != null && Client.PlayerList.Count > 0 && Client.PlayerList[0].mercenary_attr_items != null)
        {
            foreach (PBMercenaryAttr mer in Client.PlayerList[0].mercenary_attr_items)
            {
                LoadMercenaryRes(mer.mercenary_id);
            }
        }
        // 加载场景怪物
        if (Client.SoulManager == null || Client.SoulManager.GhostIdList == null)
        {
            Debug.Log("Manager = null");
            return;
        }
        for (int i = 0; i < Client.SoulManager.GhostIdList.Count; i++)
        {
            // Each ghost id maps to a monster id through the Ghost table.
            int monsterid = CDataMgr.Ghost.GetData<int>(Client.SoulManager.GhostIdList[i], WDB_GhostField.MonsterID);
            LoadMonsterAsset(monsterid);
        }
    }

    private void LoadChallengeBossAsset()
    {
        // The local role, ready effect, effect 1102 and mercenaries are added before the boss list
        // is checked.
        LoadPlayerAsset(Client.ClientRole.occupation);
        LoadSkillsAsset(Client.RoleSkills.GetRoleAndFairySkillsToGame());
        LoadRoleEquiping();
        LoadAssetReady();
        LoadEffectAsset(1102);//间隔特效
        if (Client.MercenaryMgr.CurBattleMercenary != null)
        {
            foreach (Mercenary mer in Client.MercenaryMgr.CurBattleMercenary)
            {
                LoadMercenaryRes(mer.MercenaryID);
            }
        }

        // 加载场景怪物
        if (Client.ChallengeBossMgr == null || Client.ChallengeBossMgr.MonsterList == null)
        {
            Debug.Log("Manager = null");
            return;
        }
        // An empty list is rebuilt from the combat power in ChallengeInfo before the bosses are
        // loaded.
        if (Client.ChallengeBossMgr.MonsterList == null || Client.ChallengeBossMgr.MonsterList.Count == 0)//防止打中点击返回键 数据消失得情况 
        {
            Client.ChallengeBossMgr.MonsterList = WDB_Challenge.GetChallengeData(Client.ChallengeBossMgr.ChallengeInfo.combat_power);
        }
        for (int i = 0; i < Client.ChallengeBossMgr.MonsterList.Count; i++)
        {
            // Each challenge entry adds its BossID as a monster.
            int monsterid = Client.ChallengeBossMgr.MonsterList[i].BossID;
            LoadMonsterAsset(monsterid);
        }
    }
}
