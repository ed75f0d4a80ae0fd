/*
 * Builds a bracket page for the rank nodes whose batTp is 2, and keeps it in step with the shared
 * rank-battle data. Start spawns one object per node through Client.PvStrideMgr and keeps each
 * node paired with its object in mNodes. RefreshUI then updates role labels, path lines, flags and
 * a countdown. It runs on enable, on every PvsRankOrderChange event and once more after the page
 * is built. Update ticks the countdown held in Client.PvStrideMgr.pvsRankTimeCount down by one
 * each second while bShowTime is set, so other users of that counter see the same value.
 */
using System.Collections.Generic;
using net_protocol;
using UnityEngine;

public class PvsFinalBattleUIController : MonoBehaviour
{
    public GameObject PageContent;

    /// <summary>
    /// Pairs each kept rank node with its spawned object; filled once in CreatePage and read by
    /// every Refresh method.
    /// </summary>
    private List<St_Node> mNodes = new List<St_Node>();

    /// <summary>
    /// Gates the per-second countdown in Update; only RefreshTimeLbl turns it on, and disabling or
    /// a rank-order change turns it off until the next refresh.
    /// </summary>
    private bool bShowTime;

    /// <summary>
    /// Seconds gathered since the last countdown tick, summed from smoothDeltaTime.
    /// </summary>
    private float mDelta;

    public UILabel Lbl_Tishi;

    public UILabel Lbl_Time;

    public UIImageButton BeginBtn;
    
    private void OnBeginBtn()
    {
        Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_WORLDWAR_RANKINGGAME_READY);
    }

    void OnDestroy()
    {
        if (mNodes != null)
        {
            mNodes.Clear();
            mNodes = null;
        }
    }
    void Start ()
    {
        CreatePage();
    }

    /// <summary>
    /// Unity runs OnEnable before Start, so on first activation this RefreshUI finds mNodes empty
    /// and only the buttons and timer update; CreatePage refreshes again once the nodes exist.
    /// </summary>
    void OnEnable()
    {

        Singleton<Client>.Instance.PvsRankOrderChange += OnPvsRankOrderChange;
        bShowTime = false;
        RefreshUI();
    }

    void OnDisable()
    {
        // Unsubscribing here pairs with OnEnable, so a hidden page neither reacts to order changes
        // nor decrements the shared counter.
        Singleton<Client>.Instance.PvsRankOrderChange -= OnPvsRankOrderChange;
        bShowTime = false;
    }

    void OnPvsRankOrderChange()
    {
        bShowTime = false;
        RefreshUI();
    }

    private void CreatePage()
    {
        int id = 0;
        // Nodes with another batTp are skipped and get no entry in mNodes.
        for (int i = 0; i < Client.PvStrideMgr.PvsRankNodeList.Count; i++)
        {
            St_PvsRankNode node = Client.PvStrideMgr.PvsRankNodeList[i] as St_PvsRankNode;
            if (node.batTp != 2)
            {
                continue;
            }

            GameObject go = null;
            if (node.Kind == 1)//创建人物label
            {
                go = Client.PvStrideMgr.AddKuangNode(node, PageContent);
                UIDragXPage dragXpage = go.GetComponent<UIDragXPage>();
                if (dragXpage != null)
                {
                    GameObject.Destroy(dragXpage);
                }
                // Role labels get ids 1, 2, 3… in list order, and RefreshRoleLbl matches these ids
                // against ranking_game_group; a node of any other kind keeps whatever Id it
                // already had.
                id++;
                node.Id = id;
            }
            if (node.Kind == 2)//路线
            {
                go = Client.PvStrideMgr.AddPathNode(node, PageContent);
            }
            if (node.Kind == 3)//旗帜
            {
                go = Client.PvStrideMgr.AddFalgNode(node, PageContent);
            }

            // Added for every kept node, even one whose Kind is not 1, 2 or 3, in which case go
            // stays null.
            St_Node info = new St_Node();
            info.st_Node = node;
            info.go = go; 
            mNodes.Add(info);
        }

        RefreshUI();
    }

    void RefreshUI()
    {
        if (Client.PvStrideMgr.Pvs_RankBattleData == null)
        {
            return;
        }

        RefreshRoleLbl();
        RefreshPathLine();
        RefreshFlagState();
        RefreshTimeLbl();
    }

    void RefreshRoleLbl()
    {
        for (int i = 0; i < mNodes.Count; i++)
        {
            if (mNodes[i].st_Node.Kind != 1)
            {
                continue;
            }

            // For each role label, takes the first worldwar_attr entry in its group with
            // ranking_game_order of at least 4; entries with a lower order are skipped for this
            // label.
            for (int j = 0; j < Client.PvStrideMgr.Pvs_RankBattleData.worldwar_attr.Count; j++)
            {
                if (Client.PvStrideMgr.Pvs_RankBattleData.worldwar_attr[j].ranking_game_group != mNodes[i].st_Node.Id)
                {
                    continue;
                }
                if (Client.PvStrideMgr.Pvs_RankBattleData.worldwar_attr[j].ranking_game_order < 4)
                {
                    continue;
                }

                PvsRoleLblInfoCell role = mNodes[i].go.GetComponent<PvsRoleLblInfoCell>();
                if (role != null)
                {
                    // isOrder marks the local player's own entry (player_attr) and isCur marks the
                    // current opponent (oppo_attr), which may be null when there is none.
                    bool isOrder = false;
                    bool isCur = false;
                    if (Client.PvStrideMgr.Pvs_RankBattleData.worldwar_attr[j].playerAttr.role_id == Client.PvStrideMgr.Pvs_RankBattleData.player_attr.role_id)
                    {
                        isOrder = true;
                    }

                    if (Client.PvStrideMgr.Pvs_RankBattleData.oppo_attr != null && Client.PvStrideMgr.Pvs_RankBattleData.worldwar_attr[j].playerAttr.role_id == Client.PvStrideMgr.Pvs_RankBattleData.oppo_attr.role_id)
                    {
                        isCur = true;
                    }

                    string server = Client.PvStrideMgr.Pvs_RankBattleData.worldwar_attr[j].playerAttr.server_name;
                    string name = Client.PvStrideMgr.Pvs_RankBattleData.worldwar_attr[j].playerAttr.name;
                    role.SetData(PvsRoleLblInfoCell.EPvsModel.WarLbl, mNodes[i].st_Node.Id, server, name, isOrder, isCur, 
                        Client.PvStrideMgr.Pvs_RankBattleData.worldwar_attr[j].playerAttr, delegate(int _group,int _pos,PlayerAttr _attr) {
                            OtherPlayerInfo info = new OtherPlayerInfo(_attr, 1, true);
                            Client.DoGetPlayerDetail(info);
                    });
                }

                // Stops at the first matching entry even if the object has no PvsRoleLblInfoCell,
                // so a group never fills a label twice.
                break;
            }
        }
    }

    void RefreshPathLine()
    {
        for (int i = 0; i < mNodes.Count; i++)
        {
            if (mNodes[i].st_Node.Kind != 2)
            {
                continue;
            }

            // A path is shown only once its RankOrder is at or below the current elimination
            // round; for example, with round 2, paths of order 3 are hidden.
            if (mNodes[i].st_Node.RankOrder > (int)Client.PvStrideMgr.CurPvsRankBattOrder)//当前淘汰场次
            {
                mNodes[i].go.SetActive(false);
                continue;
            }

            mNodes[i].go.SetActive(true);
            PvsRankBattPath pathCust = mNodes[i].go.GetComponent<PvsRankBattPath>();
            if (pathCust != null)
            {
                // Every shown path starts unhighlighted and is lit only if one of its Relates ids
                // is in the set returned by GetCurOrderRankbattRoles(1, true).
                pathCust.SetActive(false);
                HashSet<int> winnerList = Client.PvStrideMgr.GetCurOrderRankbattRoles(1, true);
                if (winnerList != null)
                {
                    for (int j = 0; j < mNodes[i].st_Node.Relates.Count; j++)
                    {
                        if (winnerList.Contains(mNodes[i].st_Node.Relates[j]))
                        {
                            pathCust.SetActive(true);
                            break;
                        }
                    }
                }
            }
        }
    }
    void RefreshFlagState()
    {  
        for (int i = 0; i < mNodes.Count; i++)
        {
            if (mNodes[i].st_Node.Kind != 3)
            {
                continue;
            }

            // Only flags whose RankOrder equals the current round are visible; all others are
            // hidden.
            if (mNodes[i].st_Node.RankOrder == (int)Client.PvStrideMgr.CurPvsRankBattOrder)//当前场次
            {
                mNodes[i].go.SetActive(true);
            }
            else
            {
                mNodes[i].go.SetActive(false);
            }
        }
    }

    void RefreshTimeLbl()
    {
        if (Client.PvStrideMgr.Pvs_RankBattleData.worldwar_attr != null)
        {
            // The begin button and tip are hidden first and shown only if the local role appears
            // among worldwar_attr; if worldwar_attr is null they keep their current state.
            BeginBtn.gameObject.SetActive(false);
            Lbl_Tishi.gameObject.SetActive(false);
            for (int i = 0; i < Client.PvStrideMgr.Pvs_RankBattleData.worldwar_attr.Count; i++)
            {
                if (Client.PvStrideMgr.Pvs_RankBattleData.worldwar_attr[i].playerAttr.role_id == Client.ClientRole.role_id)
                {
                    BeginBtn.gameObject.SetActive(true);
                    Lbl_Tishi.gameObject.SetActive(true);
                }
            }
        }

        SetTimeLbl();

        // Turning this on starts the per-second ticking in Update from the value SetTimeLbl just
        // shown.
        bShowTime = true;
    }
    void SetTimeLbl()
    {
        // A negative counter is clamped to 0 and written back, so the label shows 00:00:00 rather
        // than negative parts.
        if (Client.PvStrideMgr.pvsRankTimeCount < 0)
        {
            Client.PvStrideMgr.pvsRankTimeCount = 0;
        }

        int time = Client.PvStrideMgr.pvsRankTimeCount;
        // The counter is in seconds; 3725 gives 1 hour, 3725/60%60 = 2 minutes and 3725%60 = 5
        // seconds, shown as "01:02:05".
        int hour = time / 3600;
        int mini = time / 60 % 60;
        int sed = time % 60;

        string timestr = string.Format("{0:d2}:{1:d2}:{2:d2}", hour, mini, sed);

        Lbl_Time.text = timestr;
    }

    void Update ()
    {
        if (bShowTime)
        {
            mDelta += Time.smoothDeltaTime;
            UpdateTimeLbl();
        }
    }

    void UpdateTimeLbl()
    {
        // Shows the current value, then decrements it. After 0 is shown, the counter becomes -1,
        // and the next tick stops the timer without changing the label.
        if (mDelta >= 1) //经过了1秒以上才触发更新
        {
            if (Client.PvStrideMgr.pvsRankTimeCount < 0)
            {
                bShowTime = false;
                return;
            }

            int time = Client.PvStrideMgr.pvsRankTimeCount;
            int hour = time / 3600;
            int mini = time / 60 % 60;
            int sed = time % 60;

            string timestr = string.Format("{0:d2}:{1:d2}:{2:d2}", hour, mini, sed);

            Lbl_Time.text = timestr;
            Client.PvStrideMgr.pvsRankTimeCount--;
            // Any time above one second is dropped, so a long frame delays ticks rather than
            // making the counter catch up.
            mDelta = 0; //置零保证下一次判定成立
        }
    }

    void OnHonorBtn()
    {
        Client.DoUINodeShow("ShopUI", true);
        Client.DoOpenShop((int)ShopTypes.ST_PVPStride);

    }
    void OnRuleBtn()
    {
        string str = CDataMgr.PVIntroduce.GetData<string>(1, 1);
        Client.DoOpenQuestionTextTips(7204, str);
    }

    /// <summary>
    /// Value type holding a rank node and its spawned object; its fields are only read after
    /// creation.
    /// </summary>
    private struct St_Node
    {
        public St_PvsRankNode st_Node;
        public GameObject go;
    }
}
