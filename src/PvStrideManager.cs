/*
 * Holds the client-side state of the PvS mode and offers helpers that other classes reach through
 * Client.PvStrideMgr. This state is the overall state, the battle type, the current ranking round,
 * and the last server snapshot for each phase. Setting Pvs_RankBattleData or PvsRankRoomPlayers
 * also reloads pvsRankTimeCount from that snapshot's countdown, which the room panel then counts
 * down. Init fills the rank-node list from the PvsRank table. The Add*Node methods turn those
 * nodes into UI objects under a page, and show paths and flags only for the current round.
 * EnterPvsBattle turns a room message into Client.PlayerList and scene settings, then loads the
 * battle scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One row of the PvsRank table as built by Init: a player box, a path line or a flag placed on the
/// ranking bracket page.
/// </summary>
public class St_PvsRankNode
{
    /// <summary>
    /// Table ID; GetRankNode looks nodes up by it, and the Add*Node methods put it in the created
    /// object's name.
    /// </summary>
    public int Id;
    
    public int Kind;    //0 user, 1 line, 2 flag    
    /// <summary>
    /// True only when the table's direction column is 2; passed to PvsRankBattPath.SetData for path
    /// nodes.
    /// </summary>
    public bool bVertical;
    /// <summary>
    /// Local position under the parent page; Init always sets z to 0.
    /// </summary>
    public Vector3 Pos;
    /// <summary>
    /// Read from the scale column with z fixed at 1; used as the path length and direction data,
    /// and as the flag sprite's local scale.
    /// </summary>
    public Vector3 Scal;

    /// <summary>
    /// Node IDs from the relate column; left empty when its first entry is -1.
    /// </summary>
    public List<int> Relates= new List<int>();
    /// <summary>
    /// Round read from the opentime column; a path or flag is active only while this equals
    /// CurPvsRankBattOrder.
    /// </summary>
    public int RankOrder = 0;
    public int batTp = 0;//0 group, 1 final
}

/// <summary>
/// The static helpers below read Client.PvStrideMgr rather than this, so they see only the instance
/// stored there.
/// </summary>
public class PvStrideManager
{
    //是否当前在pvs ui逻辑里
    public bool bAtPvsRoom = false;
    /// <summary>
    /// Set true by EnterPvsBattle for both room types.
    /// </summary>
    public bool bPvsBattle = false;

    /// <summary>
    /// Ranking countdown in seconds; reloaded by two setters below and decremented once a second by
    /// PvSRoomController, which stops its timer once the count goes below 0.
    /// </summary>
    public int pvsRankTimeCount = 0;

    //总状态
    private PVS_State mCurPvsState = new PVS_State();

    //当前战斗类型
    private PvS_Type mCurPvsType = PvS_Type.PvS_PvsOne;
    
    //当前晋级赛进度
    private PvS_BattOrder mCurPvsRankBattOrder = PvS_BattOrder.PvS_BattOne;
    
    //混乱状态保存数据
    private net_protocol.WorldS2CLockUIData mPvs_NoBattle_Data = new net_protocol.WorldS2CLockUIData();

    //积分赛保存数据
    private net_protocol.WorldS2CScoreUIData mPvs_IntegralBattleData = new net_protocol.WorldS2CScoreUIData();

    //晋级赛保存数据
    private net_protocol.WorldS2CRankingUIData mPvs_RankBattleData = new net_protocol.WorldS2CRankingUIData();

    //进入晋级赛房间准备时数据
    private net_protocol.WorldS2CRankingReady mPvsRankRoomPalyers = new net_protocol.WorldS2CRankingReady();

    public delegate void OnRoomStateChange();
    public event OnRoomStateChange RoomStateChange;
    /// <summary>
    /// Raises RoomStateChange on the Client.PvStrideMgr instance; does nothing when no handler is
    /// subscribed.
    /// </summary>
    public static void DoRoomStateChange()
    {
        if (Client.PvStrideMgr.RoomStateChange != null)
        {
            Client.PvStrideMgr.RoomStateChange();
        }
    }

    public delegate void OnPvsRoleAttrUIOpen(net_protocol.PlayerAttr attr);
    public event OnPvsRoleAttrUIOpen PvsRoleAttrUIOpen;
    /// <summary>
    /// Same pattern, passing the attribute data on to PvsRoleAttrUIOpen subscribers.
    /// </summary>
    public static void DoPvsRoleAttrUIOpen(net_protocol.PlayerAttr attr)
    {
        if (Client.PvStrideMgr.PvsRoleAttrUIOpen != null)
        {
            Client.PvStrideMgr.PvsRoleAttrUIOpen(attr);
        }
    }   

    public PVS_State CurPvsState
    {
        get
        {
            return mCurPvsState;
        }
        set
        {
            mCurPvsState = value;
        }
    }
    public PvS_Type CurPvsType
    {
        get
        {
            return mCurPvsType;
        }
        set
        {
            mCurPvsType = value;
        }
    }
    public PvS_BattOrder CurPvsRankBattOrder
    {
        get
        {
            return mCurPvsRankBattOrder;
        }
        set
        {
            mCurPvsRankBattOrder = value;
        }
    }

    public net_protocol.WorldS2CLockUIData Pvs_NoBattle_Data
    {
        get
        {
            return mPvs_NoBattle_Data;
        }
        set
        {
            // A null value is ignored, so the getter keeps returning the previous snapshot or the
            // empty one created with the field.
            if (value != null)
            {
                mPvs_NoBattle_Data = value;
            }
        }
    }
    public net_protocol.WorldS2CScoreUIData Pvs_IntegralBattleData
    {
        get
        {
            return mPvs_IntegralBattleData;
        }
        set
        {
            if (value != null)
            {
                mPvs_IntegralBattleData = value;
            }
        }
    }
    public net_protocol.WorldS2CRankingUIData Pvs_RankBattleData
    {
        get
        {
            return mPvs_RankBattleData;
        }

        set
        {
            if (value != null)
            {
                mPvs_RankBattleData = value;
                // Restarts the countdown from the new snapshot; the room shows a countdown of 3725
                // as 01:02:05.
                pvsRankTimeCount = value.countdown;
            }
        }
    }

    public net_protocol.WorldS2CRankingReady PvsRankRoomPlayers
    {
        get
        {
            return mPvsRankRoomPalyers;
        }
        set
        {
            mPvsRankRoomPalyers = value;
            // Also overwrites the countdown, so whichever of this setter and Pvs_RankBattleData
            // ran last decides the time shown.
            pvsRankTimeCount = value.countdown;
        }
    }

    public void OnEnterPvStrideUI()
    {
        // Loads the PvS lobby scene asynchronously together with its client state.
        Singleton<Client>.Instance.AsyncLoadLevel("PvPStrideServer", EClientState.E_CS_PVPStride);
    }

    ///返回主城，或者是，在准备界面的时候退出按钮退出去
    public void QuitPvStrideUI()
    {
        Singleton<Client>.Instance.AsyncLoadLevel("GameHall", EClientState.E_CS_Hall);
    }

    //返回一个for图标，然后添加到传递进来的gameobject里面
    public GameObject AddKuangNode(St_PvsRankNode node, GameObject pageGo)
    {
        // The prefab is loaded on each call; NGUITools.AddChild parents the new copy under pageGo.
        GameObject prefab = (GameObject)Resources.Load("Prefab/UI/Pvstride/PvsRolelblInfo");

        GameObject go = NGUITools.AddChild(pageGo, prefab);
        go.name = "Kuang_" + node.Id.ToString();

        // Box nodes are forced to unit scale; Scal is not applied to them.
        go.transform.localScale = new Vector3(1, 1, 1);
        go.transform.localPosition = node.Pos;

        return go;
    }

    //路线图片
    public GameObject AddPathNode(St_PvsRankNode node, GameObject pageGo)
    {
        GameObject prefab = (GameObject)Resources.Load("Prefab/UI/Pvstride/PvsRankPath");

        GameObject go = NGUITools.AddChild(pageGo, prefab);
        go.name = "Path_" + node.Id.ToString();

        go.transform.localPosition = node.Pos;
        //修改长度方向
        PvsRankBattPath pathPic = go.GetComponent<PvsRankBattPath>();
        // Length and direction are applied only when the prefab carries a PvsRankBattPath
        // component.
        if(pathPic != null)
        {
            pathPic.SetData(node.bVertical, node.Scal);
        }
        //根据data来显示
        if( node.RankOrder == (int)Client.PvStrideMgr.CurPvsRankBattOrder)
        {
            go.SetActive(true);
        }
        else
        {
            go.SetActive(false);
        }
        return go;
    }

    public GameObject AddFalgNode(St_PvsRankNode node,GameObject pageGo)
    {
        GameObject prefab = (GameObject)Resources.Load("Prefab/UI/Pvstride/PvsRankFlag");

        GameObject go = NGUITools.AddChild(pageGo, prefab);
        go.name = "Flag_" + node.Id.ToString();

        go.transform.localPosition = node.Pos;
        //根据data来显示
        if (node.RankOrder == (int)Client.PvStrideMgr.CurPvsRankBattOrder)
        {
            go.SetActive(true);
        }
        else
        {
            go.SetActive(false);
        }

        //修改长度方向
        UISprite tmpSprite = go.GetComponentsInChildren<UISprite>(true)[0];
        tmpSprite.transform.localScale = node.Scal;

        return go;
    }

    /// <summary>
    /// Gives at least two digits for the time label: 7 gives "07", 42 gives "42", 100 keeps all
    /// three digits.
    /// </summary>
    public static string GetTimeStr(int num)
    {
        if (num < 10)
        {
            return string.Format("0{0:d}",num);
        }
        else
        {
            return string.Format("{0:d}",num);
        }
    }

    /// <summary>
    /// Collects entries from the rank snapshot that are still active (status 1) and whose round
    /// order is at or beyond the current round. For a group page (bFinal false) it returns their
    /// positions within Group. For the final page it returns their group numbers and ignores Group.
    /// Returns null when the snapshot or its attribute list is missing, and an empty set when
    /// nothing matches.
    /// </summary>
    public HashSet<int> GetCurOrderRankbattRoles(int Group, bool bFinal)
    {
        if (Client.PvStrideMgr.Pvs_RankBattleData != null && Client.PvStrideMgr.Pvs_RankBattleData.worldwar_attr != null)
        {
            HashSet<int> tmpSet = new HashSet<int>();
            for (int i = 0; i < Client.PvStrideMgr.Pvs_RankBattleData.worldwar_attr.Count; ++i)
            {
                if (!bFinal)
                {
                    if (Client.PvStrideMgr.Pvs_RankBattleData.worldwar_attr[i].ranking_game_group == Group && 
                        Client.PvStrideMgr.Pvs_RankBattleData.worldwar_attr[i].ranking_game_order >= (int)Client.PvStrideMgr.CurPvsRankBattOrder &&
                        Client.PvStrideMgr.Pvs_RankBattleData.worldwar_attr[i].ranking_game_status == 1)
                    {
                        // The HashSet drops repeats, so two entries at one position count once.
                        tmpSet.Add(Client.PvStrideMgr.Pvs_RankBattleData.worldwar_attr[i].ranking_game_position);
                    }
                }
                else
                {
                    if (Client.PvStrideMgr.Pvs_RankBattleData.worldwar_attr[i].ranking_game_order >= (int)Client.PvStrideMgr.CurPvsRankBattOrder &&
                         Client.PvStrideMgr.Pvs_RankBattleData.worldwar_attr[i].ranking_game_status == 1)
                    {
                        tmpSet.Add(Client.PvStrideMgr.Pvs_RankBattleData.worldwar_attr[i].ranking_game_group);
                    }
                }
            }
            return tmpSet;
        }

        return null;
    }
    /// <summary>
    /// Takes the score ranking from the score-match snapshot during Pvs_IntegralBattle, and from
    /// the rank snapshot in every other state; returns null when the chosen snapshot is missing.
    /// </summary>
    public static net_protocol.WorldS2CRank GetPvsScoreRankData()
    {
        //默认积分赛数据
        net_protocol.WorldS2CRank tmpData = null;
        if (Client.PvStrideMgr.CurPvsState == PVS_State.Pvs_IntegralBattle)
        {
            if (Client.PvStrideMgr.Pvs_IntegralBattleData != null)
            {
                tmpData = Client.PvStrideMgr.Pvs_IntegralBattleData.score_rank;
            }            
        }
        else
        {
            if (Client.PvStrideMgr.Pvs_RankBattleData != null)
            {
                tmpData = Client.PvStrideMgr.Pvs_RankBattleData.score_rank;
            }
        }
        return tmpData;
    }

    /// <summary>
    /// Filled by Init with St_PvsRankNode items; held as an untyped ArrayList, so readers cast each
    /// element.
    /// </summary>
    ArrayList mPvsRankNodeList = new ArrayList();
    public ArrayList PvsRankNodeList
    {
        get
        {
            return mPvsRankNodeList;
        }
    }

    /// <summary>
    /// The node of that id, or null when no node has it.
    /// </summary>
    public St_PvsRankNode GetRankNode(int nodeId)
    {
        // Linear scan; when IDs repeat, the first matching node in table order is returned.
        St_PvsRankNode node = null;

        for(int i = 0; i < mPvsRankNodeList.Count; ++i)
        {
            node = mPvsRankNodeList[i] as St_PvsRankNode;
            if(node.Id == nodeId)
            {
                return node;
            }
        }
        return null;
    }

    //读data
    public void Init()
    {
        // Clearing first lets Init run again without duplicating nodes.
        mPvsRankNodeList.Clear();

        for (int i = 0; i < CDataMgr.PvsRank.GetRecordCount(); ++i)
        {
            WDBSheetLine line = CDataMgr.PvsRank.GetDataByNumber(i);
            if (line != null)
            {              
                 St_PvsRankNode tmpNode = new St_PvsRankNode();
                 tmpNode.Id = line.GetData<int>(WDB_PvsRank.ID);
                 tmpNode.Kind = line.GetData<int>(WDB_PvsRank.kind);
                 tmpNode.bVertical = line.GetData<int>(WDB_PvsRank.direction) == 2 ? true : false;                

                 // The point column holds "x,y" integers: "120,-40" gives (120,-40,0). A missing
                 // or non-integer part makes the index or int.Parse throw.
                 string[] posStr = line.GetData<string>(WDB_PvsRank.point).Split(',');
                 tmpNode.Pos = new Vector3(int.Parse(posStr[0]), int.Parse(posStr[1]), 0);

                 string[] scaleStr = line.GetData<string>(WDB_PvsRank.scale).Split(',');
                 tmpNode.Scal = new Vector3(int.Parse(scaleStr[0]), int.Parse(scaleStr[1]), 1);

                 // The relate column is a comma list of node IDs: "-1" gives an empty list, and
                 // "3,4" gives [3,4].
                 string[] relateStr = line.GetData<string>(WDB_PvsRank.relate).Split(',');
                 if (int.Parse(relateStr[0]) != -1)
                 {
                     for (int j = 0; j < relateStr.Length; ++j)
                     {
                         tmpNode.Relates.Add(int.Parse(relateStr[j]));
                     }
                 }

                 tmpNode.RankOrder = line.GetData<int>(WDB_PvsRank.opentime);
                 tmpNode.batTp = line.GetData<int>(WDB_PvsRank.match);

                 mPvsRankNodeList.Add(tmpNode);
            }
        }
    }

    /// <summary>
    /// Orders room players by ascending seat for List.Sort.
    /// </summary>
    private static int Compare(net_protocol.PBRoomPlayer a, net_protocol.PBRoomPlayer b)
    {
        if(a.seat < b.seat)
        {
            return -1;
        }
        else if(a.seat > b.seat)
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }
        
    /// <summary>
    /// Appends only the player data of each room entry, keeping list order.
    /// </summary>
    private void AddPlayerList(List<net_protocol.PBRoomPlayer> plist)
    {
        foreach (net_protocol.PBRoomPlayer p in plist)
        {
            Client.PlayerList.Add(p.player);
        }
    }

    /// <summary>
    /// roomType 1 rebuilds Client.PlayerList with every player and loads the real-time PvP scene.
    /// roomType 2 lists only the other players and loads the async PvP scene. Any other room type
    /// changes nothing.
    /// </summary>
    public void EnterPvsBattle(net_protocol.WORLDS2CEnterPvpRoom pvroom)
    {        
        if (pvroom.roomType == 1)//组队 2v2
        {
            List<net_protocol.PBRoomPlayer> lelist = new List<net_protocol.PBRoomPlayer>();
            List<net_protocol.PBRoomPlayer> gglist = new List<net_protocol.PBRoomPlayer>();
            foreach (net_protocol.PBRoomPlayer p in pvroom.players.players)
            {
                // Seat parity splits the teams: seats 3,0,1,2 give [0,2] and [1,3] after sorting,
                // so PlayerList becomes the players at seats 0,2,1,3.
                if(p.seat %2 == 0)
                {
                    lelist.Add(p);
                }
                else
                {
                    gglist.Add(p);
                }
            }
            lelist.Sort(Compare);
            gglist.Sort(Compare);

            Client.PlayerList.Clear();
            AddPlayerList(lelist);
            AddPlayerList(gglist);

            Client.CurrentScene.ID = pvroom.scene;
            //pvs设置
            Client.CurrentScene.Type = SceneType.ST_PVP;
            Client.CurrentScene.PvpType = EPvpType.E_PVP_STRIDE;
            Singleton<Client>.Instance.AsyncLoadLevel("PvPScene", EClientState.E_CS_PVP);

            // Only the score match clears bAtPvsRoom here; in other states the flag keeps its
            // value, and PvStrideNotify reads it to choose between cancel and quit.
            if (Client.PvStrideMgr.CurPvsState == PVS_State.Pvs_IntegralBattle)
            {
                Client.PvStrideMgr.bAtPvsRoom = false;
            }            
            Client.PvStrideMgr.bPvsBattle = true;
        }
        else if(pvroom.roomType == 2)//1v1
        {
            Client.PlayerList.Clear();
            foreach(net_protocol.PBRoomPlayer p in pvroom.players.players)
            {
                // The local role is left out of the 1v1 list, unlike the team case, which keeps
                // every player.
                if (p.player.role_id != Client.ClientRole.role_id)
                {
                    Client.PlayerList.Add(p.player);
                }
            }            

            Client.CurrentScene.ID = pvroom.scene;
            //pvs设置
            Client.CurrentScene.Type = SceneType.ST_PVPASYNC;
            Singleton<Client>.Instance.AsyncLoadLevel("PvPScene", EClientState.E_CS_PVPAsync);

            if (Client.PvStrideMgr.CurPvsState == PVS_State.Pvs_IntegralBattle)
            {
                Client.PvStrideMgr.bAtPvsRoom = false;
            }            
            Client.PvStrideMgr.bPvsBattle = true;
        }
    }  
}
