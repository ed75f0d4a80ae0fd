/*
 * Holds the client's wing-mode state and turns server wing messages into view data by joining them
 * with the static tables loaded through CDataMgr. EnterWingScene fills everything through InitData
 * before loading the Wing scene, and QuitWingScene empties it with ClearData before returning to
 * the hall, so the virtue, map and light collections exist only between those calls. Later server
 * replies update the stored objects in place and then raise one of the events through the static
 * Do helpers, which notify whatever UI has subscribed. AddWing is a separate static helper that
 * spawns the wing prefab on a character.
 */
using net_protocol;
using System.Collections;
using UnityEngine;

public class WingManager
{
    public delegate void OnRefreshWingVirtueUI(St_Virtue virtue, UpgreadeType bSuccess);   // 刷新赎罪界面的委托
    /// <summary>
    /// Each static Do helper raises its event on the Client.WingMgr instance rather than on a
    /// caller-supplied one, and the null check skips the call when nothing has subscribed.
    /// </summary>
    public static void DoRefreshWingVirtueUI(St_Virtue virtue, UpgreadeType bSuccess)
    {
        if (Client.WingMgr.RefreshWingVirtueUI != null)
        {
            Client.WingMgr.RefreshWingVirtueUI(virtue, bSuccess);
        }
    }

    public delegate void OnRefreshRedemptionUI();   // 刷新赎罪界面的委托
    public static void DoRefreshRedemptionUI()
    {
        if (Client.WingMgr.RefreshRedemptionUI != null)
        {
            Client.WingMgr.RefreshRedemptionUI();
        }
    }

    public delegate void OnSelectWingLight(St_WingMapLight light, int addNum);   // 点亮神之光器官的委托
    public static void DoSelectWingLight(St_WingMapLight light, int addNum)
    {
        if (Client.WingMgr.SelectWingLight != null)
        {
            Client.WingMgr.SelectWingLight(light, addNum);
        }
    }

    public delegate void OnRefreshWingLight();  // 刷新神之光
    public static void DoRefreshWingLight()
    {
        if (Client.WingMgr.RefreshWingLight != null)
        {
            Client.WingMgr.RefreshWingLight();
        }
    }

    public delegate void OnOpenWingBattleUI(St_WingMapBatt batt); // 打开翅膀战斗的委托
    public static void DoOpenWingBattleUI(St_WingMapBatt batt)
    {
        if (Client.WingMgr.OpenWingBattleUI != null)
        {
            Client.WingMgr.OpenWingBattleUI(batt);
        }
    }

    public delegate void OnOpenWingVirtueUI(St_Virtue virtue); // 打开赎罪UI的委托
    public static void DoOpenWingVirtueUI(St_Virtue virtue)
    {
        if (Client.WingMgr.OpenWingVirtueUI != null)
        {
            Client.WingMgr.OpenWingVirtueUI(virtue);
        }
    }

    public delegate void OnHideWing();  // 是否隐藏翅膀的委托
    public static void DoHideWing()
    {
        if (Client.WingMgr.HideWing != null)
        {
            Client.WingMgr.HideWing();
        }
    }

    /// <summary>
    /// C# lets only this class invoke these events, so the static Do methods above are the members
    /// that fire them.
    /// </summary>
    public event OnOpenWingBattleUI OpenWingBattleUI; // 打开翅膀战斗的事件
    public event OnOpenWingVirtueUI OpenWingVirtueUI; // 打开赎罪的事件
    public event OnRefreshWingVirtueUI RefreshWingVirtueUI; // 刷新赎罪界面的事件
    public event OnRefreshRedemptionUI RefreshRedemptionUI; // 刷新赎罪界面的事件
    public event OnSelectWingLight SelectWingLight; // 选择神之光器官
    public event OnRefreshWingLight RefreshWingLight;   // 刷新神之光器官
    public event OnHideWing HideWing;   // 是否隐藏翅膀

    public int TurntoPage = -1;         // 请求进入战斗的关卡，1在地狱战斗，2在天国赎罪界面，默认值为-1
    public bool bOutFromBattle = false; // 是否从翅膀战斗结束后出来，如是，则在刷牌子时就转向

    private St_Wing mCurWing = new St_Wing();    // 个人翅膀数据
    public St_Wing CurWing { get { return mCurWing; } }

    private St_WingLight mCurWingLight = null;  // 神之光数据
    public St_WingLight CurWingLight { get { return mCurWingLight; } }

    private ArrayList mWingVirtueList = null;    // 赎罪数据列表
    public ArrayList WingVirtueList { get { return mWingVirtueList; } }

    private ArrayList mWingMapList = null;       // 地图数据列表
    public ArrayList WingMapList { get { return mWingMapList; } }

    /// <summary>
    /// Linear search by MapId over the current map list, returning null when no map matches; the
    /// list is non-null only after InitData has run and before ClearData, so calling outside that
    /// window throws.
    /// </summary>
    public St_WingMap GetMapData(int mapId)
    {
        for (int i = 0; i < mWingMapList.Count; i++)
        {
            St_WingMap map = mWingMapList[i] as St_WingMap;
            if (map != null && map.MapId == mapId)
            {
                return map;
            }
        }

        return null;
    }

    /// <summary>
    /// Drops the light data and empties and nulls both lists, so the next InitData rebuilds them
    /// from scratch instead of appending to old entries; CurWing itself is kept.
    /// </summary>
    public void ClearData()
    {
        if (mCurWingLight != null) mCurWingLight = null;

        if (mWingVirtueList != null)
        {
            mWingVirtueList.Clear();
            mWingVirtueList = null;
        }

        if (mWingMapList != null)
        {
            mWingMapList.Clear();
            mWingMapList = null;
        }
    }

    /// <summary>
    /// Sets only the display level and shows the wing when the level is above zero, so level 0
    /// hides it and level 3 shows it.
    /// </summary>
    public void InitWing(int level)
    {
        mCurWing.DisPlayWing = level;
        mCurWing.bShow = (level > 0);
    }

    /// <summary>
    /// Copies the scalar wing fields from the message, then builds virtues, maps and lights in that
    /// order; a null message leaves all state untouched.
    /// </summary>
    private void InitData(S2CWingData data)  // 获取数据
    {
        if (data == null)
        {
            return;
        }

        if (mCurWing == null)
        {
            mCurWing = new St_Wing();
        }
        mCurWing.Level = data.wingType;
        mCurWing.GodFeatherNum = data.godFeatherNum;
        mCurWing.bShow = data.isShow;
        mCurWing.RoleBody = data.body;
        mCurWing.RoleWeapon = data.weapon;
        mCurWing.DisPlayWing = data.displayWingType;

        // The three builders append to their collections, so these calls rely on ClearData having
        // emptied them since any previous InitData.
        InitVirtueData(data.virtueList);
        InitMapData(data.hellList);

        InitWingLightData(data.heaven);
    }

    /// <summary>
    /// Builds one St_Virtue per WingVirtue table row, starting from the unredeemed look (level -1,
    /// Evil, evil name, "dirty" sprite) and overriding it from the server entry with the same id.
    /// If data is null the list is created but left empty.
    /// </summary>
    private void InitVirtueData(System.Collections.Generic.List<Virtue> data)   // 初始化赎罪数据
    {
        if (mWingVirtueList == null) mWingVirtueList = new ArrayList();

        if (data != null)
        {

            for (int i = 0; i < CDataMgr.WingVirtue.GetRecordCount(); i++)
            {
                WDBSheetLine line = CDataMgr.WingVirtue.GetDataByNumber(i);
                if (line != null)
                {
                    St_Virtue virtuedata = new St_Virtue();

                    virtuedata.ID = line.GetData<int>(WDB_WingVirtue.ID);
                    virtuedata.Level = -1;
                    virtuedata.Type = VirtueType.Evil;
                    virtuedata.ViName = line.GetData<string>(WDB_WingVirtue.EvilName);
                    virtuedata.SpName = "dirty";
                    // VirPos holds "x,y" integers, so a row value "120,-40" gives Pos (120, -40,
                    // 0).
                    string[] pos = line.GetData<string>(WDB_WingVirtue.VirPos).Split(',');
                    virtuedata.Pos = new Vector3(int.Parse(pos[0]), int.Parse(pos[1]), 0);
                    virtuedata.nameColor = line.GetData<string>(WDB_WingVirtue.Colour);

                    foreach (Virtue item in data)
                    {
                        if (item.id == virtuedata.ID)
                        {
                            virtuedata.Level = item.level;
                            virtuedata.Type = (VirtueType)item.status;
                            // Only a redeemed virtue switches to the virtue name and the
                            // level-based icon; other statuses keep the evil name and "dirty"
                            // sprite but still take level, points and bless flag below.
                            if (virtuedata.Type == VirtueType.Virtue)
                            {
                                virtuedata.ViName = line.GetData<string>(WDB_WingVirtue.VirName);
                                virtuedata.SpName = WDB_VirtueLevel.GetIconName(virtuedata.Level);
                            }
                                virtuedata.GodPoint = item.godPoint;
                                virtuedata.bBless = item.isBless;


                            break;
                        }
                    }

                    mWingVirtueList.Add(virtuedata);
                }
            }
        }
    }

    /// <summary>
    /// Creates one St_WingMap per WingHell table row. A row without a server entry stays Map_Evil
    /// with no stages; a matched row takes the server status, and Map_Hide rows are left out of the
    /// list entirely.
    /// </summary>
    private void InitMapData(System.Collections.Generic.List<Hell> data)  // 初始化地图数据
    {
        if (mWingMapList == null) mWingMapList = new ArrayList();

        if (data != null)
        {
            for (int i = 0; i < CDataMgr.WingHell.GetRecordCount(); i++)
            {
                WDBSheetLine line = CDataMgr.WingHell.GetDataByNumber(i);
                if (line != null)
                {
                    St_WingMap map = new St_WingMap();
                    map.MapId = line.GetData<int>(WDB_WingHell.ID);
                    map.Name = line.GetData<string>(WDB_WingHell.HellName);
                    map.state = WingMapType.Map_Evil;

                    foreach (Hell info in data)
                    {
                        if (info.id == map.MapId)
                        {
                            map.state = (WingMapType)info.status;
                            if (map.state == WingMapType.Map_Virtue)//登天了
                            {
                                map.Name = line.GetData<string>(WDB_WingHell.HeavenName);
                            }

                            // Stages are attached only while the map is still Map_Evil, so a
                            // redeemed map keeps an empty stage list. Stages are found by scanning
                            // every WingBattle row whose HellLv equals this map id.
                            if (map.state != WingMapType.Map_Hide)
                            {
                                for (int j = 0; j < CDataMgr.WingBattle.GetRecordCount(); j++)
                                {
                                    WDBSheetLine battLine = CDataMgr.WingBattle.GetDataByNumber(j);
                                    if (battLine != null && battLine.GetData<int>(WDB_WingBattle.HellLv) == map.MapId)
                                    {
                                        if (map.state == WingMapType.Map_Evil)
                                        {
                                            map.MapBattList.Add(InitMapBattData(map.MapId, battLine, info.barrierList));
                                        }
                                    }
                                }
                            }

                            break;
                        }
                    }

                    if (map.state != WingMapType.Map_Hide)
                    {
                        mWingMapList.Add(map);
                    }
                    
                }
            }
        }
    }

    /// <summary>
    /// Counts server barriers whose id is one of this map's boss ids and whose status is 2, and
    /// reports the map passed when that count equals the number of boss ids; a map with no boss ids
    /// therefore counts as passed.
    /// </summary>
    private bool BmapPassed(int MapId, System.Collections.Generic.List<Barrier> barrierList)
    {
        int num = 0;
        foreach (int id in WDB_WingBattle.GetBossId(MapId))
        {
            foreach (Barrier info in barrierList)
            {
                if (info.id == id && info.status == 2)
                    num++;
            }
        }
        if (num == WDB_WingBattle.GetBossId(MapId).Count)
            return true;

        return false;
    }

    /// <summary>
    /// Builds a stage from its WingBattle row, defaulting to Open, then lets the matching server
    /// barrier set the state and pick the picture and layout. Without a match SpName stays null,
    /// Pos zero and Scale one.
    /// </summary>
    private St_WingMapBatt InitMapBattData(int mapId, WDBSheetLine battLine, System.Collections.Generic.List<Barrier> barrierList)
    {
        St_WingMapBatt batt = new St_WingMapBatt();
        batt.BattId = battLine.GetData<int>(WDB_WingBattle.ID);
        batt.Name = battLine.GetData<string>(WDB_WingBattle.BarName);
        batt.HellLevel = mapId;
        batt.bBoos = (battLine.GetData<int>(WDB_WingBattle.Boss) == 1);
        batt.SceneId = battLine.GetData<int>(WDB_WingBattle.SceneID);
        batt.Introduce = battLine.GetData<string>(WDB_WingBattle.Introduce);
        batt.State = WingMapBattState.Open;
        // PreBar is a comma list of stage ids, so "101,102" gives PreBattList [101, 102].
        string[] evalu = battLine.GetData<string>(WDB_WingBattle.PreBar).Split(',');
        for (int i = 0; i < evalu.Length; i++)
        {
            batt.PreBattList.Add(int.Parse(evalu[i]));
        }

        foreach (Barrier item in barrierList)
        {
            if (item.id == batt.BattId)
            {
                batt.State = (WingMapBattState)item.status;

                // Each BarPhoto column is "name,x,y,scaleX,scaleY": Hide uses BarPhoto3, Open
                // BarPhoto2 and Pass BarPhoto1. For "gate,100,50,1,1" this gives SpName "gate",
                // Pos (100, 50, 0) and Scale (1, 1, 1).
                string[] sprites = new string[5];
                switch (batt.State)
                {
                    case WingMapBattState.Hide:
                        sprites = battLine.GetData<string>(WDB_WingBattle.BarPhoto3).Split(',');
                        break;
                    case WingMapBattState.Open:
                        sprites = battLine.GetData<string>(WDB_WingBattle.BarPhoto2).Split(',');
                        break;
                    case WingMapBattState.Pass:
                        sprites = battLine.GetData<string>(WDB_WingBattle.BarPhoto1).Split(',');
                        break;
                }
                batt.SpName = sprites[0];
                batt.Pos = new Vector3(int.Parse(sprites[1]), int.Parse(sprites[2]), 0);
                batt.Scale = new Vector3(int.Parse(sprites[3]), int.Parse(sprites[4]), 1);

                break;
            }
        }

        return batt;
    }

    /// <summary>
    /// Creates the light container if needed, copies the reset flag, and adds one light per
    /// WingHeaven table row. With a null message the container exists but has no lights.
    /// </summary>
    private void InitWingLightData(Heaven data)
    {
        if (mCurWingLight == null)
        {
            mCurWingLight = new St_WingLight();
        }

        if (data != null)
        {
            mCurWingLight.bTreble = data.isTreble;

            for (int i = 0; i < CDataMgr.WingHeaven.GetRecordCount(); ++i)
            {
                WDBSheetLine line = CDataMgr.WingHeaven.GetDataByNumber(i);
                if (line != null)
                {
                    mCurWingLight.WingLightList.Add(InitMapLightData(line, data.godLightList));
                }
            }
        }
    }

    /// <summary>
    /// Reads id, opening hell level and "x,y" position from the table; type and state come from the
    /// server entry with the same id, and a light without one keeps the enums' default values.
    /// </summary>
    private St_WingMapLight InitMapLightData(WDBSheetLine line, System.Collections.Generic.List<GodLight> lightList)
    {
        St_WingMapLight data = new St_WingMapLight();

        data.LightId = line.GetData<int>(WDB_WingHeaven.ID);
        data.OpenHellLevel = line.GetData<int>(WDB_WingHeaven.OpenLight);

        string[] pos = line.GetData<string>(WDB_WingHeaven.LightPos).Split(',');
        data.Pos = new Vector3(int.Parse(pos[0]), int.Parse(pos[1]), 0);

        foreach (GodLight item in lightList)
        {
            if (item.id == data.LightId)
            {
                data.Type = (WingMapLightType)item.type;
                data.State = (WingMapLightState)item.status;
                break;
            }
        }

        return data;
    }

    /// <summary>
    /// Resets one virtue's god points to the maximum for its current level and clears its bless
    /// flag, then refreshes its UI with UpgreadeType.None; an unknown id changes nothing.
    /// </summary>
    public void RefreshVirtueData(int virtueId)
    {
        for (int i = 0; i < mWingVirtueList.Count; i++)
        {
            St_Virtue virtue = mWingVirtueList[i] as St_Virtue;
            if (virtue.ID == virtueId)
            {
                virtue.GodPoint = WDB_VirtueLevel.GetVirtueGodPointMaxValue(virtue.Level);
                virtue.bBless = false;
                DoRefreshWingVirtueUI(virtue, UpgreadeType.None);
                break;
            }
        }
    }

    /// <summary>
    /// Applies an upgrade reply: the wing totals first, then the matching virtue's bless flag,
    /// points, level and level icon. Both refresh events fire only when the virtue id is found,
    /// with Success or Lost taken from isSuc.
    /// </summary>
    public void RefreshVirtueData(S2CUpgradeVirtue data)
    {
        if (data == null)
        {
            return;
        }

        mCurWing.GodFeatherNum = data.godFeatherNum;
        mCurWing.Level = data.wingType;

        for (int i = 0; i < mWingVirtueList.Count; i++)
        {
            St_Virtue virtue = mWingVirtueList[i] as St_Virtue;
            if (virtue.ID == data.virtue.id)
            {
                virtue.bBless = data.virtue.isBless;
                virtue.GodPoint = data.virtue.godPoint;
                virtue.Level = data.virtue.level;
                virtue.SpName = WDB_VirtueLevel.GetIconName(virtue.Level);
                DoRefreshWingVirtueUI(virtue, data.isSuc ? UpgreadeType.Success : UpgreadeType.Lost);
                DoRefreshRedemptionUI();
                break;
            }
        }
    }

    public void RefreshMapLightData(S2CCollectGodLight data)
    {
        if (data == null)
        {
            return;
        }

        // The gain must be taken before the stored total is overwritten; an old total of 30 and a
        // reply of 45 give addNum 15.
        int addNum = data.godFeatherNum - mCurWing.GodFeatherNum;
        mCurWing.GodFeatherNum = data.godFeatherNum ;

        // The chosen light is marked UnActive and the reset flag updated only when the reply's id
        // matches a stored light; the feather total above is updated regardless.
        foreach (var light in mCurWingLight.WingLightList)
        {
            if (light.LightId == data.id)
            {
                light.State = WingMapLightState.UnActive;
                mCurWingLight.bTreble = data.isTreble;
                DoSelectWingLight(light, addNum);
                break;
            }
        }
    }

    /// <summary>
    /// Syncs the state and type of every stored light from the refreshed heaven list, leaving
    /// lights with no matching id unchanged, then raises one refresh event for the whole set.
    /// </summary>
    public void RefreshMapLightList(S2CRefreshHeaven data)
    {
        if (data == null)
        {
            return;
        }

        mCurWingLight.bTreble = data.heaven.isTreble;

        for (int i = 0; i < mCurWingLight.WingLightList.Count; i++)
        {
            foreach (GodLight item in data.heaven.godLightList)
            {
                if (item.id == mCurWingLight.WingLightList[i].LightId)
                {
                    mCurWingLight.WingLightList[i].State = (WingMapLightState)item.status;
                    mCurWingLight.WingLightList[i].Type = (WingMapLightType)item.type;
                    break;
                }
            }
        }

        DoRefreshWingLight();
    }

    /// <summary>
    /// Data is initialised before the asynchronous scene load is started, so it is already in place
    /// when the load begins.
    /// </summary>
    public void EnterWingScene(net_protocol.S2CWingData data)
    {
        InitData(data);
        Singleton<Client>.Instance.AsyncLoadLevel("Wing", EClientState.E_CS_WingScene);
    }

    public void QuitWingScene()
    {
        ClearData();
        Singleton<Client>.Instance.AsyncLoadLevel("GameHall", EClientState.E_CS_Hall);
    }

    /// <summary>
    /// True as soon as any map in the list is Map_Virtue; false for an empty list.
    /// </summary>
    public bool IsPassedWingEvil()
    {
        for (int i = 0; i < mWingMapList.Count; i++)
        {
            St_WingMap map = mWingMapList[i] as St_WingMap;
            if (map != null && map.state == WingMapType.Map_Virtue)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Loads the wing prefab from Resources and spawns it at the target's position with the
    /// prefab's own local rotation and unit scale, then hands the target transform, occupation,
    /// level and battle flag to its WingController. Returns null when the prefab cannot be loaded.
    /// </summary>
    public static WingController AddWing(GameObject target, int occupation,
        int wingLevel,bool bBattle)
    {
        GameObject origObj = Resources.Load("Prefab/Player/Wing", typeof(GameObject)) as GameObject;
        if (origObj != null)
        {
            GameObject wingObj = (GameObject)GameObject.Instantiate(origObj,
                        target.transform.position, origObj.transform.localRotation);
            wingObj.name = "CityPlayerWing";
            wingObj.transform.localScale = new Vector3(1f, 1f, 1f);

            WingController resController = wingObj.GetComponent<WingController>();
            resController.SetData(target.transform,occupation,wingLevel,bBattle);
            return resController;
        }

        return null;
    }
}
