/*
 * Relays game events from server handlers to listeners through the shared Client instance. Almost
 * every static Do* method checks one of Client's delegate fields and invokes it only when
 * something is subscribed, so a call with no listener does nothing. A few methods first cache
 * values on the instance (stamina, alchemy counters, day counts, data counts, PVE rank state) so
 * listeners read the new values when they run. Offline experience is held back until the city
 * scene is awake, and HandleEnterGameHall later raises it. The rest reads game tables and scene
 * layout JSON to build per-scene monster and cross lists, picks a random scene of type 3, and
 * formats broadcast text.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using net_protocol;

public partial class Client : Singleton<Client>
{
    /// <summary>
    /// The sequence list and operation are passed on untouched. Every wrapper below uses the same
    /// check-then-invoke pattern, which keeps a missing subscriber from causing a null delegate
    /// call.
    /// </summary>
    public static void DoGodPowerUpdate(List<int> Seq, ENUM_ANGEL_OPERATE op)
    {
        if (Singleton<Client>.Instance.GodPowerUpdate != null)
        {
            Singleton<Client>.Instance.GodPowerUpdate(Seq, op);
        }
    }

    /// <summary>
    /// The lowercase instance accessor forwards to Instance, so this reaches the same lazily
    /// created Client as the wrappers that use Instance.
    /// </summary>
    public static void DoGodPowerEquipUpdate()
    {
        if (Singleton<Client>.instance.GodPowerEquipUpdate != null)
        {
            Singleton<Client>.instance.GodPowerEquipUpdate();
        }
    }

    /// <summary>
    /// The whole server merge message goes to the listener unparsed, so any field reading happens
    /// in the subscriber.
    /// </summary>
    public static void DoGodPowerMerge(S2CGodPowerMergeMessage msg)
    {
        if (Singleton<Client>.instance.GodPowerMerge != null)
        {
            Singleton<Client>.instance.GodPowerMerge(msg);
        }
    }

    /// <summary>
    /// Static front for the instance field m_sNextScene, so callers can record the scene to load
    /// next without holding a Client reference. Reading or writing it creates the Client if none
    /// exists yet.
    /// </summary>
    public static string NextScene
    {
        get { return Singleton<Client>.Instance.m_sNextScene; }
        set { Singleton<Client>.Instance.m_sNextScene = value; }
    }
    //////////////////任务////////////////////////////////////////////////////////////////////////////////////
    public static void DoQuestAccpetable(int questId)
    {
        // The quest wrappers only forward a quest id and store nothing here, so any quest state
        // must be kept by their subscribers.
        if (Singleton<Client>.Instance.QuestAcceptable != null)
        {
            Singleton<Client>.Instance.QuestAcceptable(questId);
        }
    }

    public static void DoConditionUpdate()
    {
        // Carries no arguments, so listeners must re-read whatever conditions they track when it
        // fires.
        if (Singleton<Client>.Instance.ConditionUpdate != null)
        {
            Singleton<Client>.Instance.ConditionUpdate();
        }
    }

    public static void DoQuestFinishable(int questId)
    {
        // The handler field is spelled QuestFinishbale. It is a separate field from QuestFinished,
        // which DoQuestFinished raises.
        if (Singleton<Client>.Instance.QuestFinishbale != null)
        {
            Singleton<Client>.Instance.QuestFinishbale(questId);
        }
    }

    public static void DoQuestAccpeted(int questId)
    {
        if (Singleton<Client>.Instance.QuestAccepted != null)
        {
            Singleton<Client>.Instance.QuestAccepted(questId);
        }
    }

    public static void DoQuestFinished(int questId)
    {
        if (Singleton<Client>.Instance.QuestFinished != null)
        {
            Singleton<Client>.Instance.QuestFinished(questId);
        }
    }

    public static void DoDailyQuestFinished(int questId)
    {
        if (Singleton<Client>.Instance.DailyQuestFinished != null)
        {
            Singleton<Client>.Instance.DailyQuestFinished(questId);
        }
    }

    public static void DoDailyQuestFinishable(int questId)
    {
        // Daily quests use their own set of handlers, apart from the main quest events above.
        if (Singleton<Client>.Instance.DailyQuestFinishable != null)
        {
            Singleton<Client>.Instance.DailyQuestFinishable(questId);
        }
    }

    public static void DoDailyQuestRefresh(int questId, int state, int level)
    {
        // State and level travel with the id, so one event carries everything a listener needs to
        // refresh a single daily quest entry.
        if (Singleton<Client>.Instance.DailyQuestRefresh != null)
        {
            Singleton<Client>.Instance.DailyQuestRefresh(questId, state, level);
        }
    }
    public static void DoGetDailyQuest()
    {
        // Takes no arguments, so listeners must fetch the daily quest data themselves when it
        // fires.
        if (Singleton<Client>.Instance.GetDailyQuest != null)
        {
            Singleton<Client>.Instance.GetDailyQuest();
        }
    }
    
    public static void DoDailyQuestAccepted(int questId)
    {
        if (Singleton<Client>.Instance.DailyQuestAccepted != null)
        {
            Singleton<Client>.Instance.DailyQuestAccepted(questId);
        }
    }

    public static void DoDailyQuestAbandon(int questId)
    {
        if (Singleton<Client>.Instance.DailyQuestAbandon != null)
        {
            Singleton<Client>.Instance.DailyQuestAbandon(questId);
        }
    }
    //////////////////应龙////////////////////////////////////////////////////////////////////////////////////

    //城主战改变声望
    public static void DoUpdateCityPrestige(long roleId, int prestige)
    {
        // The city-battle updates below key each change by roleId, so one handler can update
        // whichever player the server names, not only the local one.
        if (Singleton<Client>.Instance.UpdateCityPrestige != null)
        {
            Singleton<Client>.Instance.UpdateCityPrestige(roleId, prestige);
        }
    }
    //城主战改变等级
    public static void DoUpdateCityLevel(long roleId, int lv)
    {
        if (Singleton<Client>.Instance.UpdateCityLevel != null)
        {
            Singleton<Client>.Instance.UpdateCityLevel(roleId, lv);
        }
    }
    //城主战开通vip
    public static void DoUpdateCityVip(long roleId,int vipLv)
    {
        if (Singleton<Client>.Instance.UpdateCityVip != null)
        {
            Singleton<Client>.Instance.UpdateCityVip(roleId, vipLv);
        }
    }
    //城主战更新称号
    public static void DoUpdateCityTitle(long roleId, int titleId)
    {
        if (Singleton<Client>.Instance.UpdateCityTitle != null)
        {
            Singleton<Client>.Instance.UpdateCityTitle(roleId, titleId);
        }
    }
    //更新角色血量
    public static void DoUpdateCityHpBar(float oldValue, float newValue)
    {
        // Both the old and the new value are forwarded, so the listener can work from the change
        // and not only from the final value.
        if (Singleton<Client>.Instance.UpdateCityHpBar != null)
        {
            Singleton<Client>.Instance.UpdateCityHpBar(oldValue, newValue);
        }
    }
    //更新玩家战斗名字UI
    public static void DoUpdateBattleName(string name)
    {
        if (Singleton<Client>.Instance.UpdateBattleName != null)
        {
            Singleton<Client>.Instance.UpdateBattleName(name);
        }
    }
    //更新排名
    public static void DoUpdateCityRank(int type, List<S2CRankRowData> rankData)
    {
        // The type tells the listener which ranking the rows belong to. The list is a reference
        // type, so a listener that edits it also changes the caller's list.
        if (Singleton<Client>.Instance.UpdateCityRank != null)
        {
            Singleton<Client>.Instance.UpdateCityRank(type,rankData);
        }
    }
    public static void DoUpdateCityRankStatus(long roleId, List<PBRank> ranks, int rankStatus)
    {
        // Passes the role, that role's rank entries and a status number together.
        if (Singleton<Client>.Instance.UpdateCityRankStatus != null)
        {
            Singleton<Client>.Instance.UpdateCityRankStatus(roleId,ranks, rankStatus);
        }
    }
    //PVP///////////////////////////////////////////
    //进入PVPUI城市
    public static void DoEnterHall()
    {
        // Entering and leaving the hall are separate events; DoLeaveHall raises the matching
        // LeaveHall handler.
        if (Singleton<Client>.Instance.EnterHall != null)
        {
            Singleton<Client>.Instance.EnterHall();
        }
    }
    //进入PVP战场
    public static void DoEnterPVP()
    {
        if (Singleton<Client>.Instance.EnterPVP != null)
        {
            Singleton<Client>.Instance.EnterPVP();
        }
    }

    public static void DoCityEnterNotify()
    {
        if (Singleton<Client>.instance.CityEnterNotify != null)
        {
            Singleton<Client>.instance.CityEnterNotify();
        }
    }

    /// <summary>
    /// Only the role id of the player leaving the city is forwarded.
    /// </summary>
    public static void DoCityQuit(long role_id)
    {
        if (Singleton<Client>.instance.CityQuit != null)
        {
            Singleton<Client>.instance.CityQuit(role_id);
        }
    }

    public static void DoCityEquip(long role_id, int body_id, int eqip_id)
    {
        // An equipment change is described by role, body slot and equipment id, all forwarded as
        // given.
        if (Singleton<Client>.instance.CityEquip != null)
        {
            Singleton<Client>.instance.CityEquip( role_id,  body_id,  eqip_id);
        }
    }

    public static void DoCityHideNetPlayer(int iFlag)
    {
        // The flag is an int, not a bool, and is passed on as is; how its values are read is up to
        // the listener.
        if (Singleton<Client>.instance.CityHideNetPlayer != null)
        {
            Singleton<Client>.instance.CityHideNetPlayer(iFlag);
        }
    }

    public static void DoEnterPVPUIScene()
    {
        if (Singleton<Client>.Instance.EnterPVPUIScene != null)
        {
            Singleton<Client>.Instance.EnterPVPUIScene();
        }
    }

    public static void DoLeaveHall()
    {
        if (Singleton<Client>.Instance.LeaveHall != null)
        {
            Singleton<Client>.Instance.LeaveHall();
        }
    }

    //新手引导////////////////////////////////////////
    public static GuideManager GuideMgr
    {
        // Read-only: the guide manager lives on the Client instance and can be fetched, but not
        // replaced, through this property.
        get
        {
            return Singleton<Client>.Instance.m_GuideMgr;
        }
    }
    //声望改变事件
    public static void DoPrestigeChanged(int prestige)
    {
        if (Singleton<Client>.Instance.PrestigeChanged != null)
        {
            Singleton<Client>.Instance.PrestigeChanged(prestige);
        }
    }
    //离线挂机奖励
    public static void DoOffLineExp(long exp)
    {
        // The city scene control is looked up on each call, because offline experience can arrive
        // before that scene exists or has woken.
        CityControl csc = CityControl.GetCitySceneControl();
        if (csc != null && csc.IsAwake)
        {
            // The city scene is up and awake, so the OfflineExp event is raised at once through
            // the instance.
            Singleton<Client>.Instance.NotifyOffLineExp(exp);
        }
        else
        {
            // Otherwise the amount is parked on the instance for HandleEnterGameHall. A second
            // call before that overwrites the parked value; it does not add to it.
            Singleton<Client>.Instance.m_NotifyOffLineExp = exp;
        }
    }

    //将怪物信息列表转换为怪物计数列表
    public static void MonsterInfo2PBCount(List<MonsterInfo> moninfos, out List<PBCount> monsters)
    {
        // The out list is always a new list, with one PBCount per MonsterInfo in the same order.
        // Entries that share an ID are not merged.
        monsters = new List<PBCount>();
        //copy first
        foreach (MonsterInfo mi in moninfos)
        {
            PBCount pbc = new PBCount();
            pbc.id = mi.ID;
            pbc.count = mi.num;
            monsters.Add(pbc);
        }
    }
    
    public void HandleEnterGameHall()
    {
        // Zero doubles as nothing pending, so a parked amount of 0 is never raised. The field is
        // reset after raising, so entering the hall again does not repeat the reward.
        if (m_NotifyOffLineExp != 0)
        {
            NotifyOffLineExp(m_NotifyOffLineExp);
            m_NotifyOffLineExp = 0;
        }

        // m_OfflineHangSceneID works the same way: nonzero means a hang scene is waiting to be
        // processed.
        if (m_OfflineHangSceneID != 0)
        {
            List<MonsterInfo> monlist = null, crosslist = null;
            // The same id is passed both as the scene to read and as the id stamped on entries. On
            // failure the pending id is still cleared, so the lookup is not retried on the next
            // entry.
            if (!FetchMonsterListBySceneID(m_OfflineHangSceneID, m_OfflineHangSceneID,  ref monlist, ref crosslist))
            {
                m_OfflineHangSceneID = 0;
                return;
            }

            List<PBCount> mons;
            MonsterInfo2PBCount(monlist, out mons);
            // The id is cleared on the success path too, so each pending hang scene is processed
            // only once.
            m_OfflineHangSceneID = 0;
        }
    }
    private void NotifyOffLineExp(long exp) 
    {
        // Instance-side raise used by both DoOffLineExp and HandleEnterGameHall.
        if (OfflineExp != null)
        {
            OfflineExp(exp);
        }
    }

    //精力
    public static void DoStamina(long st)
    {
        // The static stamina cache is set before the event fires, so listeners that read
        // ClientRole.stamina see the new value. The cache is an int, so the cast narrows the long,
        // while listeners still receive the full long.
        ClientRole.stamina = (int)st;
        if (Singleton<Client>.instance.StaminaUpdate != null)
        {
            Singleton<Client>.instance.StaminaUpdate(st);
        }
    }

    //vip 等级
    public static void DoVIPLevelUpdate(long lv)
    {
        // The VIP level arrives as a long and is forwarded without narrowing.
        if (Singleton<Client>.instance.VIPLevelUpdate != null)
        {
            Singleton<Client>.instance.VIPLevelUpdate(lv);
        }
    }

    //炼金
    public static void DoAlchemy(int maxcountOfDay, int countOfDay, int money, int displayType, bool isNextBomb)
    {
        // The daily counters and the next-bomb flag are stored before the Alchemy event, so a
        // listener handling money and displayType can also read the updated count and flag.
        Singleton<Client>.instance.MaxAlchemyCountOfDay = maxcountOfDay;
        Singleton<Client>.instance.CurAlchemyCountOfDay = countOfDay;
        Singleton<Client>.instance.IsNextAlchemyMustBomb = isNextBomb;
        if (Singleton<Client>.instance.Alchemy != null)
        {
            Singleton<Client>.instance.Alchemy(money, displayType);
        }
    }
    //挂机
    public static void DoHangBegin(int sceneid, int totalcount, int actioncount, int interval, int lefttime, List<PBHangAward> awards, List<PBMonsterCount> monster)
    {
        // Begin, cancel, accelerate and offline action share one signature of scene, counts,
        // timing, awards and monster list. Each goes to its own handler.
        if (Singleton<Client>.Instance.HangBegin != null)
        {
            Singleton<Client>.Instance.HangBegin(sceneid,  totalcount,  actioncount,  interval,  lefttime,  awards,  monster);
        }
    }
    public static void DoHangCancel(int sceneid, int totalcount, int actioncount, int interval, int lefttime, List<PBHangAward> awards, List<PBMonsterCount> monster)
    {
        if (Singleton<Client>.Instance.HangCancel != null)
        {
            Singleton<Client>.Instance.HangCancel(sceneid,  totalcount,  actioncount,  interval,  lefttime,  awards,  monster);
        }
    }
    public static void DoHangAction(int sceneid, int totalcount, List<PBHangAward> awards)
    {
        // HangAction carries only the scene, total count and awards, with no timing or monster
        // data.
        if (Singleton<Client>.Instance.HangAction != null)
        {
            Singleton<Client>.Instance.HangAction(sceneid, totalcount, awards);
        }
    }
    public static void DoHangAccelerate(int sceneid, int totalcount, int actioncount, int interval, int lefttime, List<PBHangAward> awards, List<PBMonsterCount> monster)
    {
        if (Singleton<Client>.Instance.HangAccelerate != null)
        {
            Singleton<Client>.Instance.HangAccelerate(sceneid, totalcount, actioncount, interval, lefttime, awards, monster);
        }
    }
    public static void DoHangOfflineAction(int sceneid, int totalcount, int actioncount, int interval, int lefttime, List<PBHangAward> awards, List<PBMonsterCount> monster)
    {
        if (Singleton<Client>.Instance.HangOfflineAction != null)
        {
            Singleton<Client>.Instance.HangOfflineAction(sceneid, totalcount, actioncount, interval, lefttime, awards, monster);
        }
    }

    /// <summary>
    /// Collects every monster and cross listed in a scene's layout JSON into the two lists. Cross
    /// entries that lead to another scene are followed, and that scene's entries go into the same
    /// lists. scene is the id stamped on every entry, including entries from followed scenes;
    /// sceneid is the scene actually read. Returns false when the table row, the UseSence column,
    /// the layout file or the parsed JSON is missing.
    /// </summary>
    public static bool FetchMonsterListBySceneID(int scene,int sceneid, ref List<MonsterInfo> monsterInfoList, ref List<MonsterInfo> crossList)
    {
        // get current scene monsters
        if (monsterInfoList == null)
        {
            // Both lists are created before any check that can fail, so a caller that passed null
            // always gets non-null lists back, even on a false return.
            monsterInfoList = new List<MonsterInfo>();
        }
        if (crossList == null)
        {
            crossList = new List<MonsterInfo>();
        }
        // The row is looked up by sceneid, the scene being read at this level of recursion, not by
        // the root scene.
        WDBSheetLine gameSceneSheetLine = CDataMgr.GameScene.GetData(sceneid);
        if (gameSceneSheetLine == null)
        {
            return false;
        }

        int idxUseScene = -1;

        // The column is looked up by the name UseSence, spelled as in the table. Its cell names
        // the layout file loaded from under Data/Scenes/.
        if (!CDataMgr.GameScene.GetFieldByName("UseSence", out idxUseScene))
        {
            return false;
        }

        object objUseScene = gameSceneSheetLine.GetData(idxUseScene);
        if (objUseScene == null)
        {
            return false;
        }
        string strUseScene = objUseScene.ToString();
        objUseScene = Singleton<DataLoader>.Instance.LoadData("Data/Scenes/" + strUseScene);
        if (objUseScene == null)
        {
            return false;
        }
        string sceneStr = objUseScene.ToString();
        if (sceneStr == null)
        {
            return false;
        }
        // The text is encoded to UTF-8 bytes and decoded back into a string before it is handed to
        // the JSON parser.
        byte[] bytetmp = System.Text.Encoding.UTF8.GetBytes(sceneStr);
        sceneStr = System.Text.Encoding.UTF8.GetString(bytetmp, 0, bytetmp.Length);
        LKJson LkJ = new LKJson();
        LKJsonObj valueDic = LkJ.DeSerializer(sceneStr);

        if (valueDic == null)
        {
            return false;
        }

        // The layout is expected to hold a scene_segments array. Each segment may hold a monsters
        // array, and segments without one are skipped.
        LKJsonObj scenesegs = valueDic["scene_segments"];
        for (int segIdx = 0; segIdx < scenesegs.Length; segIdx++)
        {
            LKJsonObj item = scenesegs[segIdx];
            LKJsonObj monsters = item["monsters"];
            if (monsters != null)
            {
                for (int monIdx = 0; monIdx < monsters.Length; monIdx++)
                {
                    LKJsonObj monsterContent = monsters[monIdx];
                    // Entries typed cross are gates, not enemies. Every other entry, including one
                    // with no type key, is parsed as a monster group.
                    if (monsterContent != null && monsterContent.ContainsKey("type") && monsterContent["type"].ToString() == "cross")
                    {
                        //过场
                        ParseCrossObj(crossList, monsterContent, scene);
                        // A positive next scene id makes the method recurse with the same lists
                        // and the same root id. The recursive return value is ignored, so a
                        // follow-on scene that fails to load adds nothing and parsing goes on.
                        int nextsceneid = GetNextSceneId(monsterContent);
                        if (nextsceneid > 0)
                        {
                            FetchMonsterListBySceneID(scene, nextsceneid, ref monsterInfoList, ref crossList);
                        }
                    }
                    else
                    {
                        //怪物
                        ParseMonsterObj(monsterInfoList, monsterContent, scene);
                    }
                }
            }
        }
        return true;
    }

    static public int GetNextSceneId(LKJsonObj monsterContent)
    {
        // Returns next_scene only for a cross entry whose id is positive, whose table CrossType is
        // 5 and which has a next_scene key. Every other case yields 0, which the caller reads as
        // no follow-on scene.
        if (monsterContent != null && monsterContent != null && monsterContent.ContainsKey("type") && monsterContent["type"].ToString() == "cross")
        {
            //过场
            int id = Convert.ToInt32((string)monsterContent["id"]);
            if (id > 0)
            {
                int type = GetCrossType(id);
                if (type == 5 && monsterContent.ContainsKey("next_scene"))
                {
                    return Convert.ToInt32((string)monsterContent["next_scene"]);
                }
            }
        }
        return 0;
    }
    public static int GetCrossType(int id)
    {
        // Returns the CrossType cell of the MCross row for id. It returns 0 when id is not
        // positive, the table is not loaded, the row is missing or the column is missing. The cell
        // goes through int.Parse, so it must hold integer text.
        if (id > 0)
        {
           
            if (CDataMgr.MCross != null)
            {
                int colIdx = 0;
                WDBSheetLine goData = CDataMgr.MCross.GetData(id);
                if (goData != null)
                {
                    if (CDataMgr.MCross.GetFieldByName("CrossType", out colIdx))
                    {
                        return int.Parse(goData.GetData(colIdx).ToString());
                    }   
                }
                
            }
            
        }
        return 0;
    }
    public static void ParseCrossObj(List<MonsterInfo> list, LKJsonObj monsterContent, int sceneid)
    {
        // A cross entry is its own record, so its id is added directly; entries without an id key
        // are ignored.
        if (monsterContent == null || !monsterContent.ContainsKey("id"))//过场时，monster就是cross自身
        {
            return;
        }
        //过场
        int id = Convert.ToInt32((string)monsterContent["id"]);
        if (id > 0)
        {
            // Each cross id is listed once with num 1. Meeting the same cross again, here or in a
            // followed scene, leaves the existing entry unchanged.
            MonsterInfo mci = GetMonsterCountByID(list, id);
            if (mci == null)
            {
                mci = new MonsterInfo();
                mci.ID = id;
                mci.num = 1;
                mci.sceneid = sceneid;
                list.Add(mci);
            }
        }
    }

    public int GetPVPAsyncScene()
    {
        // Picks a random scene of SceneType 3 from the GameScene table. It falls back to 1001 when
        // the table is not loaded or no row qualifies.
        if (CDataMgr.GameScene != null)
        {
            // Keys are insertion indexes 0 to n-1, so a random index in that range maps straight
            // to a scene id.
            Dictionary<int, int> scenes = new Dictionary<int, int>();
            for (int i = 0; i < CDataMgr.GameScene.GetRecordCount(); i++)
            {
                WDBSheetLine sl = CDataMgr.GameScene.GetDataByNumber(i);
                int colIdx = 0;
                // Both column indexes are looked up again for every row. Rows without the columns
                // are skipped, and only positive SceneIDs are kept.
                if (sl != null && CDataMgr.GameScene.GetFieldByName("SceneType", out colIdx))
                {
                    int type = int.Parse(sl.GetData(colIdx).ToString());
                    if (type == 3)
                    {
                        if (CDataMgr.GameScene.GetFieldByName("SceneID", out colIdx))
                        {
                            int sceneid = int.Parse(sl.GetData(colIdx).ToString());
                            if (sceneid > 0)
                            {
                                scenes.Add(scenes.Count, sceneid);
                            }
                        }
                    }
                }
            }
            // The integer Random.Range excludes its upper bound, so with three candidates idx is
            // 0, 1 or 2. When there are no candidates, the Count check below keeps idx from being
            // used.
            int idx = UnityEngine.Random.Range(0, scenes.Count);
            if (scenes.Count > 0)
            {
                return scenes[idx];
            }
        }
        return 1001;
    }
    public static void ParseMonsterObj(List<MonsterInfo> list, LKJsonObj monsterContent, int sceneid)
    {
        // A null entry adds nothing.
        if (monsterContent == null)
        {
            return;
        }
        //怪物    
        string id = monsterContent["id"].ToString();
        // id holds one or more monster ids joined by '*', and num is the total number of monsters
        // in the group.
        int num = Convert.ToInt32((string)monsterContent["num"]);

        string[] monids_arr = id.Split(new char[]{'*'});
        //把怪物数量填补满
        if (num > 0)
        {
            int id_idx = 0;
            while (num > 0)
            {
                // Wraps back to the first id once every id has taken one monster.
                if (id_idx >= monids_arr.Length)
                {
                    id_idx = 0;
                }
                int monid = int.Parse(monids_arr[id_idx]);
                // A non-positive id logs and stops filling this group. Monsters already counted
                // before it stay in the list.
                if (monid > 0)
                {
                    // Counts merge into any existing entry for the same id, so a monster that
                    // appears in several groups or followed scenes ends up with its total. Only
                    // new entries get the scene tag and a name from the monster table; an existing
                    // entry keeps its first scene tag.
                    MonsterInfo mci = GetMonsterCountByID(list, monid);
                    if (mci == null)
                    {
                        mci = new MonsterInfo();
                        mci.sceneid = sceneid;
                        mci.ID = monid;
                        mci.num = 0;
                        mci.name = QueryMonsterName(mci.ID);                     
                        list.Add(mci);
                    }
                    mci.num++;
                    num--;
                }
                else
                {
                    Debug.Log("monst id is zero");
                    break;
                }
                id_idx++;
            }
        }
    }

    /// <summary>
    /// Linear search that returns the first entry with the id, or null when the list is null or has
    /// no match. ParseMonsterObj and ParseCrossObj use that null to decide whether to add a new
    /// entry.
    /// </summary>
    public static MonsterInfo GetMonsterCountByID(List<MonsterInfo> monlist, int monid)
    {
        if (monlist != null)
        {
            foreach (MonsterInfo mci in monlist)
            {
                if (mci.ID == monid)
                {
                    return mci;
                }
            }
        }
        return null;
    }

    public static bool IncMonsterCountByID(List<MonsterInfo> monlist, int monid, int num)
    {
        // Adds num to the first matching entry and returns true. With no match nothing is inserted
        // and the method returns false.
        foreach (MonsterInfo mci in monlist)
        {
            if (mci.ID == monid)
            {
                mci.num += num;
                return true;
            }
        }   
        return false;
    }

    //查询怪物名称。

    public static string QueryMonsterName(int monid)
    {
        //怪物表
        WDBSheetLine sl = CDataMgr.Monsters.GetData(monid);
        // A missing monster row or Name column gives an empty name instead of an exception, so
        // ParseMonsterObj still adds the entry.
        if (sl == null)
        {
            return string.Empty;
        }
        int idx = -1;
        if (!CDataMgr.Monsters.GetFieldByName("Name", out idx))
        {
            return string.Empty;
        }
        return sl.GetData(idx).ToString();
    }

    public static void DoAlchemyReset(int maxcountOfDay, int curcountOfDay)
    {
        // Resets only the two daily counters. Unlike DoAlchemy, it raises no event and leaves the
        // next-bomb flag as it was.
        Singleton<Client>.instance.MaxAlchemyCountOfDay = maxcountOfDay;
        Singleton<Client>.instance.CurAlchemyCountOfDay = curcountOfDay;        
    }

    public static void DoDayCountReset(List<PBDayCount> dclist)
    {
        // The server's list replaces the cached one wholesale. DoDayCountUpdate and
        // QueryDayCountByType later work on this same list object.
        Singleton<Client>.Instance.m_DayCountList = dclist;
        if (Singleton<Client>.Instance.DayCountReset != null)
        {
            Singleton<Client>.Instance.DayCountReset();
        }
        
    }

    public static void DoDayCountUpdate(PBDayCount daycount)
    {
        // Only the first entry with the same type is updated in place. A type missing from the
        // list is not added, yet the update event below still fires.
        foreach (PBDayCount dc in Singleton<Client>.Instance.m_DayCountList)
        {
            if (daycount.type == dc.type)
            {
                dc.count = daycount.count;
                break;
            }
        }
        
        if (Singleton<Client>.Instance.DayCountUpdate != null)
        {
            // The raw type is cast to DayCountEnum for listeners; a number with no enum member is
            // passed through as that number.
            Singleton<Client>.Instance.DayCountUpdate((DayCountEnum)daycount.type);
        }
        
    }

    public void DoUpdateDataCount(PBCount data)
    {
        // Same in-place update as for day counts, but on mDataCountList keyed by id. The event
        // fires whether or not a match was found.
        foreach (var item in mDataCountList)
        {
            if (item.id == data.id)
            {
                item.count = data.count;
                break;
            }
        }

        if (DataCountUpdate != null)
        {
            DataCountUpdate((DataCountEnum)data.id);
        }
    }

    public int QueryDataCountByEnum(DataCountEnum id)
    {
        // Returns the count of the first entry with that id. -1 means not found, which callers
        // must tell apart from a real count of 0.
        foreach (var item in mDataCountList)
        {
            if (item.id == (int)id)
            {
                return item.count;
            }
        }

        return -1;
    }

    public void DoSlotMachineNewOper(int slot, int op)
    {
        // The slot machine wrappers are instance methods, so callers need the Client instance
        // rather than a static call.
        if (SlotMachineNewOper != null)
        {
            SlotMachineNewOper(slot, op);
        }
    }
    public void DoSlotMachineNewAward(int awardType, long awardValue, int addCount)
    {
        if (SlotMachineNewAward != null)
        {
            SlotMachineNewAward(awardType, awardValue, addCount);
        }
    }
    public void DoSlotMachineStart(List<int> slots, PBAward award)
    {
        if (SlotMachineStart != null)
        {
            SlotMachineStart(slots, award);
        }
    }

    public void DoPveRankingList(S2CRankListWithRoleData data)
    {
        // The rank data object is passed through whole, with nothing kept on the instance.
        if (PveRankList != null)
        {
            PveRankList(data);
        }
    }

    public void DoBattleStarAward(int battleId, List<PBAward> awardList, string battle)
    {
        // The battle id, award list and battle string are forwarded together so a listener can
        // show the awards for that battle.
        if (BattleStarAward != null)
        {
            BattleStarAward(battleId, awardList, battle);
        }
    }

    public void DoPveRankState(PBInt state)
    {
        // Only the plain int is cached, before listeners run, while listeners still receive the
        // whole PBInt.
        m_PveRankState = state.int_value;
        if (PveRankState != null)
        {
            PveRankState(state);
        }
    }

    public static int QueryDayCountByType(DayCountEnum edc)
    {
        // Returns -1 before any reset has delivered a list, and also when the type is absent from
        // it.
        if (Singleton<Client>.Instance.m_DayCountList == null)
        {
            return -1;
        }
        foreach (PBDayCount dc in Singleton<Client>.Instance.m_DayCountList)
        {
            if (dc.type == (int)edc)
            {
                return dc.count;
            }
        }
        return -1;
    }

    //播报按照原有逻辑推送到每个连接用户
    public static void DoSplurge(string role_name, int type, string param1, string param2, string param3)
    {
        // The role name comes first, then the three params, as candidate format arguments in this
        // order.
        string[] param = {role_name,param1,param2,param3};
        int paraCount = 0;
        // Only non-empty strings are counted; when all four are empty the method returns without
        // showing anything.
        foreach (string strPara in param)
        {
            if(!string.IsNullOrEmpty(strPara))
                paraCount++;
        }

        if (paraCount == 0)
        {
            return;
        }

        // newParam takes the first paraCount entries by position, not the non-empty ones. With
        // role name, param1 and param3 set but param2 empty, paraCount is 3 and newParam holds
        // role name, param1 and the empty param2.
        string[] newParam = new string[paraCount];

        for (int paraIndex = 0; paraIndex < paraCount; paraIndex++)
        {
            newParam[paraIndex] = param[paraIndex];
        }

        // The format text is chosen by type: type 1 reads text 6201 and type 12 reads 6212.
        string strFormat = CDataMgr.GetText(6201 + (type - 1));
        

        //1.改写
        string result = string.Empty;
        if (type == 12)
        {
            // Type 12 reads param2 as a quality number and replaces the third format argument with
            // that quality's text. A number matching no case leaves the argument as it was.
            switch (Convert.ToInt32(param[2]))
            {
                case (int)SplurgeQualityType.Null:
                    newParam[2] = CDataMgr.GetText(4031).Trim();
                    break;
                case (int)SplurgeQualityType.Excellent://优秀
                    newParam[2] = CDataMgr.GetText(3004).Trim();
                    // For this quality, a param1 of five or more characters loses its last four
                    // and is formatted with text 5208. For example, "123456" becomes "12" and
                    // "50000" becomes "5".
                    if (param[1].Length >= 5)//>=5W
                    {
                        newParam[1] = string.Format(CDataMgr.GetText(5208), param[1].ToString().Substring(0, param[1].Length - 4));
                    }
                    break;
                case (int)SplurgeQualityType.Good://极品
                    newParam[2] =  CDataMgr.GetText(7006).Trim();
                    break;
                case (int)SplurgeQualityType.Special://绝世
                    newParam[2] = CDataMgr.GetText(3005).Trim();
                    break;
            }
        }
        else if (type == 17)
        {
            // Type 17 treats param1 as an item id and swaps it for the item's name.
            int itemId = Convert.ToInt32(param[1]);
            CItem item = new CItem();
            item.Init(itemId, 0, 0, string.Empty, null);
            newParam[1] = item.GetName();
        }
        else if (type == 18)
        {
            // Type 18 builds the whole message from text 40331: the role name in blue, the scene
            // name for param1 in blue, and the chat name of the item with id param2.
            string checkPoint = ColorOperation.MakeBlueColor(CDataMgr.GameScene.GetData(int.Parse(param1), WDB_GameSceneField.Name));
            CItem item = new CItem(int.Parse(param2), 0);
            result = string.Format(CDataMgr.GetText(40331), ColorOperation.MakeBlueColor(role_name), checkPoint, item.GetChatShowName());
        }
        else if (type == 19)
        {
            // Type 19 reads the use level and name of item param1 from the item table and fills
            // text 42000 with the role name.
            WDBSheetLine line = CDataMgr.Item.GetData(int.Parse(param1));
            int needLevel = (int)line.GetData(CItemTableField.UseLevel);
            string itemName = (string)line.GetData(CItemTableField.ItemName);

            result = string.Format(CDataMgr.GetText(42000), role_name, needLevel, itemName);
        }
        else if (type == (int)SplurgeType.OccupyGangTower)
        {
            int boundsId;
            // TryParse leaves boundsId at 0 when param1 is not a number, and that 0 is then used
            // for the tower lookup.
            int.TryParse(param1, out boundsId);
            result = string.Format(CDataMgr.GetText(30159), CDataMgr.GangTower.GetData(boundsId, WDB_GangTower.Name), role_name);
        }
        else if (type == (int)SplurgeType.RopCross)
        {
            // Fills text 30175 with the role name, the battle name for param2 and the
            // constellation name for param1.
            result = string.Format(CDataMgr.GetText(30175), role_name, CDataMgr.Battle.GetData(int.Parse(param2), WDB_BattleField.Name), CDataMgr.Constellation.GetData(int.Parse(param1), WDB_Constellation.Name));
        }
        else if (type == (int)SplurgeType.UnlockGhost)
        {
            // Fills text 46524 with the role name, the color name for the ghost's quality and the
            // ghost's name, both looked up by param1.
            result = string.Format(CDataMgr.GetText(46524), role_name, ColorOperation.GetColorNameByQuality(CDataMgr.Ghost.GetData<int>(int.Parse(param1), WDB_GhostField.Quality)), CDataMgr.Ghost.GetData(int.Parse(param1), WDB_GhostField.Name));
        }

        // Types 18 through 22 keep the message built above. Every other type is formatted from
        // strFormat with newParam, which replaces any result set earlier; this includes the
        // enum-named types unless their values fall between 18 and 22.
        if (type != 18 && type != 19 && type != 20 && type != 21 && type != 22)
            result = string.Format(strFormat, newParam);
        
        // The finished text is handed on in every case that got past the empty-argument check,
        // including types that only used the generic format.
        DoPrettyTishiCentre(0, result, 1);
    }
    #region GameItems
    //宝石相关
    public static void DoSelectGemEquip(CItem item)
    {
        // The gem wrappers forward the selected item or the slot details unchanged to their
        // handlers.
        if (Singleton<Client>.Instance.SelectGemEquip != null)
        {
            Singleton<Client>.Instance.SelectGemEquip(item);
        }
    }

    //info界面选中装备相关
    public static void DoSelectEquip(CItem item)
    {
    }
    
    public static void DoGemMerge(int gemID)
    {
        if (Singleton<Client>.instance.GemMerge != null)
        {
            Singleton<Client>.instance.GemMerge(gemID);
        }
    }

    public static void DoGemMakeSlot(int merSlot, int partId, int gemSlot, int gemId, bool isRed)
    {
        if (Singleton<Client>.instance.GemMakeSlot != null)
        {
            // The slot-making, embed and unload events share one argument list: mercenary slot,
            // part, gem slot, gem id and the isRed flag.
            Singleton<Client>.instance.GemMakeSlot(merSlot, partId, gemSlot, gemId, isRed);
        }
    }

    public static void DoGemEmbed(int merSlot, int partId, int gemSlot, int gemId, bool isRed)
    {
        if (Singleton<Client>.Instance.GemEmbed != null)
        {
            Singleton<Client>.Instance.GemEmbed(merSlot, partId, gemSlot, gemId, isRed);
        }
    }

    public static void DoGemUnLoad(int merSlot, int partId, int gemSlot, int gemId, bool isRed)
    {
        if (Singleton<Client>.Instance.GemUnLoad != null)
        {
            Singleton<Client>.Instance.GemUnLoad(merSlot, partId, gemSlot, gemId, isRed);
        }
    }
    #endregion
    #region RuneSttone
    //符石变化事件
    public static void DoRuneStoneChange()
    {
        // The rune stone and rune slot events carry no data, so listeners must re-read rune state
        // when they fire.
        if (Singleton<Client>.instance.UpdateRuneStone != null)
        {
            Singleton<Client>.instance.UpdateRuneStone();
        }
    }
    //符石栏位数变化事件
    public static void DoRuneOpenSizeChange()
    {
        if (Singleton<Client>.instance.UpdateRuneOpenSize != null)
        {
            Singleton<Client>.instance.UpdateRuneOpenSize();
        }
    }
    //符石改变通知
    public static void DoRuneUpdate(int flag = 0)
    {
        if (Singleton<Client>.instance.RuneUpdate != null)
        {
            // flag defaults to 0 when the caller gives none, and listeners receive that 0.
            Singleton<Client>.instance.RuneUpdate(flag);
        }
    }
    //符石改变通知
    public static void DoXiLian(CItem item, Enum_XiLianType type)
    {
        if (Singleton<Client>.instance.RuneXiLian != null)
        {
            // Passes the item with the Enum_XiLianType value, so one handler serves every kind of
            // the operation.
            Singleton<Client>.instance.RuneXiLian(item, type);
        }
    }
    //符石改变通知
    public static void DoHeritage(CItem item)
    {
        if (Singleton<Client>.instance.RuneHeritage != null)
        {
            // Only the item is forwarded; no type value comes with it.
            Singleton<Client>.instance.RuneHeritage(item);
        }
    }
    #endregion
    #region award
    //领取VIP抢红包
    public static void DoBtnEnable()
    {
        if (Singleton<Client>.instance.BtnEnable != null)
        {
            // Takes no arguments; listeners decide which button to enable.
            Singleton<Client>.instance.BtnEnable();
        }
    }

    public static void DoAwardVipGain(int lv)
    {
        if(Singleton<Client>.instance.AwardVipGain != null)
        {
            // Forwards the VIP level the gain refers to.
            Singleton<Client>.instance.AwardVipGain(lv);
        }
    }

    public static void DoSkillUnload(int skillId)
    {
        if(Singleton<Client>.instance.SkillUnload != null)
        {
            // Forwards the id of the skill taken off.
            Singleton<Client>.instance.SkillUnload(skillId);
        }
    }
    #endregion
    #region 好友列表引导

    public static void DoSetFriendList()
    {
        if(Singleton<Client>.instance.SetFriendList!=null)
        {
            // The friend-list events carry no data, so listeners must fetch the friend data
            // themselves.
            Singleton<Client>.instance.SetFriendList();
        }
    }


    public static void DoFriendBroadCast()
    {
        if (Singleton<Client>.instance.FriendBroadCast != null)
        {
            Singleton<Client>.instance.FriendBroadCast();
        }
    }

    public static void DoRefreshFriendData()
    {
        if(Singleton<Client>.instance.RefreshFriendData!=null)
        {
            Singleton<Client>.instance.RefreshFriendData();
        }
    }

    public static void DoSetPlayerBasicInfo(PlayerBasicInfoForShow playerInfo)
    {
        if (Singleton<Client>.instance.SetPlayerBasicInfo != null)
        {
            // The player info object is forwarded as given, with nothing cached on the instance.
            Singleton<Client>.instance.SetPlayerBasicInfo(playerInfo);
        }
    }

    public static void DoSetFriendDetial(S2CFriendDetail detial)
    {
        if(Singleton<Client>.instance.SetFriendDetial!=null)
        {
            Singleton<Client>.instance.SetFriendDetial(detial);
        }
    }

    public static void DoShowFriendDetial(PlayerBasicInfoForShow playerInfo, S2CFriendDetail detial)
    {
        if(Singleton<Client>.instance.ShowFriendDetial!=null)
        {
            // Basic info and friend detail arrive together, so one listener can show both at once.
            Singleton<Client>.instance.ShowFriendDetial(playerInfo, detial);
        }
    }
    #endregion
    #region GangShop
    public static void DoGangShopDataGet()
    {
        if(Singleton<Client>.instance.GangShopDataGet!=null)
        {
            // The gang shop events go straight through; the charge event names the shop position
            // by pos.
            Singleton<Client>.instance.GangShopDataGet();
        }
    }

    public static void DoGangShopCharge(int pos)
    {
        if(Singleton<Client>.instance.GangShopCharge!=null)
        {
            Singleton<Client>.instance.GangShopCharge(pos);
        }
    }
    #endregion
    #region WhiteBoard
    public static void DoGetPvaiRank(int rank)
    {
        if (Singleton<Client>.instance.GetPvaiRank != null)
        {
            // Both rank events forward a single rank number to their own handlers.
            Singleton<Client>.instance.GetPvaiRank(rank);
        }
    }

    public static void DoGetWorldWarScoreRank(int rank)
    {
        if (Singleton<Client>.instance.GetWorldWarScoreRank != null)
        {
            Singleton<Client>.instance.GetWorldWarScoreRank(rank);
        }
    }
    #endregion
    #region TuiGuang
    public static void DoDailyAwardDraw(int type)
    {
        if(Singleton<Client>.instance.DailyAwardDraw!=null)
        {
            // type picks which daily award the listener draws for.
            Singleton<Client>.instance.DailyAwardDraw(type);
        }
    }
    #endregion
    #region 帮派
    public static void DoRejectJoin()
    {
        if(Singleton<Client>.instance.GangRejectJoin!=null)
        {
            // Carries no data about which join request was refused.
            Singleton<Client>.instance.GangRejectJoin();
        }
    }
    #endregion
    public static void DoAwardFranchiseGain()
    {
        if(Singleton<Client>.instance.AwardFranchiseGain!=null)
        {
            Singleton<Client>.instance.AwardFranchiseGain();
        }
    }

    
    public static void DoActivityChangeState(PlayerAttr attr)
    {
        if(Singleton<Client>.instance.ActivityChangeState!=null)
        {
            // Listeners receive the whole PlayerAttr rather than single fields.
            Singleton<Client>.instance.ActivityChangeState(attr);
        }
    }
    //活动开始时刻
    public static void DoAcitivityStart(int activityid)
    {
        if (Singleton<Client>.instance.ActivityStart != null)
        {
            // Start and end are separate events keyed by the same activity id.
            Singleton<Client>.instance.ActivityStart(activityid);
        }
    }

    //活动结束时刻

    public static void DoActivityEnd(int activityid)
    {
        if (Singleton<Client>.instance.ActivityEnd != null)
        {
            Singleton<Client>.instance.ActivityEnd(activityid);
        }
    }

    public static void DoRuneBagSizeChanged()
    {
        if (Singleton<Client>.Instance.RuneBagSizeChanged != null)
        {
            // The bag-size event carries no size; listeners must read the new size themselves.
            Singleton<Client>.Instance.RuneBagSizeChanged();
        }
    }

    public static void DoBuySceneCount()
    {
        if (Singleton<Client>.Instance.BuySceneCount != null)
        {
            Singleton<Client>.Instance.BuySceneCount();
        }
    }

    public static void DoBuyItemSuccess(int itemId)
    {
        if (Singleton<Client>.Instance.BuyItemSuccess != null)
        {
            // Forwards only the bought item's id; counts and prices are not passed on.
            Singleton<Client>.Instance.BuyItemSuccess(itemId);
        }
    }

    public static void DoTipsBtnBuySuccess()
    {
        if (Singleton<Client>.Instance.TipsBtnBuySuccess != null)
        {
            // The last wrapper also takes no arguments and does nothing when no handler is
            // attached.
            Singleton<Client>.Instance.TipsBtnBuySuccess();
        }
    }
}
