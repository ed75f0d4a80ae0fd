/*
 * Drives an NGUI ranking panel where the player switches among ranking categories. Each category's
 * list is requested from the server once per opening, and a pool of row cells is filled with
 * either the top ten or a five-row extra list. Category buttons set mCurrentRankId and call
 * SetCurrentList, which either reads the stored reply or sends a request. A reply arrives through
 * the PveRankList event, is stored in RankDataDic and is drawn by ShowUITableList, which updates
 * the header and bottom labels through InitRightUI and SetRankBottomUI before placing rows. A
 * per-category on/off flag comes from a server bitmask, is kept in RankStateData and drives the
 * two check boxes; it changes only when C2S_RANK_SET_STATE is sent and the PveRankState event
 * answers. Wire rank types are always the RankID value plus one, in both directions.
 */
using System.Collections.Generic;
using UnityEngine;
using net_protocol;
using System;

public class PveRankController : MonoBehaviour
{
    /// <summary>
    /// Ranking categories. The server's rank_type is this value plus one, so lever is 1 and
    /// ladder_diamond is 19, and rank_max (19) bounds the category loops and the bit scan in
    /// InitRankingState.
    /// </summary>
    enum RankID
    {
        lever = 0,
        credit,
        attack,
        recovery,
        life,
        mercenary,
        /// <summary>
        /// Jumps to 8, so values 6 and 7 have no name, yet bit positions 6 and 7 are still decoded
        /// into RankStateData as unnamed values.
        /// </summary>
        combat_power = 8,
        pvprank,
        SceneThrough,
        PushTower,
        Ladder,
        Flower,
        ladder_copper,
        ladder_silver,
        ladder_yellow_gold,
        ladder_white_gold,
        ladder_diamond,
        rank_max
    }
    /// <summary>
    /// One category's on/off flag, as decoded from the server bitmask.
    /// </summary>
    struct RankingState
    {
        public RankID mType;
        public bool mValue;
    }
    public GameObject FirstChooseBtn;
    /// <summary>
    /// Index 0 is the box shown when the flag is off and index 1 the box shown when it is on.
    /// SetCheckBoxState and ChangeBottomBtnState assume exactly two entries.
    /// </summary>
    public PveRankCheckBox[] Check = new PveRankCheckBox[2];
    public GameObject CommonBtn;
    public GameObject LadderBtn;
    /// <summary>
    /// Holds the row cells as children. Child order matters, because InitRankingItem reuses the
    /// child whose index equals the row index.
    /// </summary>
    public PveRankList ItemParent;
    public GameObject ItemPrefab;
    public GameObject RankTopCommon;
    public GameObject RankTopLadder;
    public UILabel RankTopNUmLabel;
    public UILabel RankBottomTimeLabel;
    public UILabel RankBottomRoleIdxLabel;
    public UILabel RankBottomRoleValueLabel;
    public UILabel RankBottomRoleRankLabel;
    public UILabel RankBottomBtnLabel;
    public UILabel RankWarnmingLable;
    /// <summary>
    /// Set lazily in InitRightUI the first time a ladder category is shown. The ladder sub-button
    /// handlers use it, so one of those categories must have been shown first.
    /// </summary>
    ChannelChoosePop mChoose;
    /// <summary>
    /// The category on display and the target of the check-box requests. It also decides the
    /// ladder-versus-common layout in ChangeBottomBtnState and InitRankingItem.
    /// </summary>
    RankID mCurrentRankId = RankID.combat_power;
    /// <summary>
    /// Categories already requested since the panel was last enabled, so each is fetched at most
    /// once per opening, even before its reply arrives.
    /// </summary>
    List<RankID> mRankDataNUmCache = new List<RankID>();
    /// <summary>
    /// Latest server reply per category, keyed by rank_type minus one. Several methods index it
    /// directly and throw KeyNotFoundException when that category has not arrived yet.
    /// </summary>
    Dictionary<RankID, S2CRankListWithRoleData> RankDataDic = new Dictionary<RankID, S2CRankListWithRoleData>();
    /// <summary>
    /// Appended to on each InitRankingState call and never replaced. GetStartRankState takes the
    /// last match, so the newest decode wins.
    /// </summary>
    List<RankingState> RankStateData = new List<RankingState>();    
    /// <summary>
    /// Subscribes here and unsubscribes in OnDestroy, so the handlers stay attached for the
    /// component's whole life, across disable and enable cycles.
    /// </summary>
    void Awake()
    {
        Client.Instance.PveRankList += OnGetPveRankList;
        Client.Instance.PveRankState += OnPveRankState;
    }
    void OnDestroy()
    {
        Client.Instance.PveRankList -= OnGetPveRankList;
        Client.Instance.PveRankState -= OnPveRankState;
        ClearRankData();
    }

    /// <summary>
    /// Each opening drops cached replies so every list is fetched fresh, then decodes the client's
    /// stored flag bitmask and simulates a click on the first category button. DontRequireReceiver
    /// keeps SendMessage from raising an error if nothing handles the call. The bottom button, both
    /// check boxes and the warning start hidden until data decides their state.
    /// </summary>
    void OnEnable()
    {
        ClearRankData();
        InitRankingState(Client.Instance.m_PveRankState);
        FirstChooseBtn.SendMessage("OnChooseButton", SendMessageOptions.DontRequireReceiver);
        RankBottomBtnLabel.transform.parent.gameObject.SetActive(false);
        for (int i = 0; i < Check.Length; i++)
        {
            Check[i].gameObject.SetActive(false);
        }
        RankWarnmingLable.gameObject.SetActive(false);
    }

    /// <summary>
    /// Decodes bit i of state as the flag of RankID i, for i from 0 to 18. For example, state 257
    /// (bits 0 and 8) turns lever and combat_power on and every other entry off. Only the first 19
    /// of the 21 masks are read.
    /// </summary>
    void InitRankingState(int state)
    {
        int[] value = new int[] { 1, 2, 4, 8, 16, 32, 64, 128, 256, 512, 1024, 2048, 4096, 8192, 16384, 32768, 65536, 131072, 262144, 524288, 1048576 };
        RankingState one;
        // One struct is reused for all entries; because RankingState is a value type, each Add
        // stores its own copy.
        one = new RankingState();
        for (int i = 0; i < (int)RankID.rank_max; i++)
        {
            one.mType = (RankID)i;
            one.mValue = (state & value[i]) != 0 ? true : false;
            RankStateData.Add(one);
        }
    }

    void ClearRankData()
    {
        mRankDataNUmCache.Clear();
        RankDataDic.Clear();
    }

    /// <summary>
    /// Sends a request for a category at most once per cache lifetime. The id is recorded right
    /// after sending, so a second call made before the reply arrives sends nothing.
    /// </summary>
    void SendMessageToServer(RankID idx)
    {
        if (!mRankDataNUmCache.Contains(idx))
        {
            PBInt sendArr = new PBInt();
            // The server counts categories from 1, so combat_power (8) is sent as 9.
            sendArr.int_value = (int)idx + 1;

            Client.NetWork.SendNetMessage<PBInt>(
                NetOpcodes_C2SEnum.C2S_RANK_LIST,
                sendArr);
            mRankDataNUmCache.Add(idx);
        }
    }

    /// <summary>
    /// Handles a list reply. It hides the existing rows, clamps a negative own value to 0, and
    /// stores the reply or overwrites the earlier one. It then always draws the top-ten list, even
    /// if the extra list was on screen.
    /// </summary>
    void OnGetPveRankList(S2CRankListWithRoleData data)
    {
        ClearCellFirst();
        if (data != null)
        {
            data.role_rank_value = data.role_rank_value < 0 ? 0 : data.role_rank_value;
            
            // A reply with rank_type 9 is stored under combat_power.
            if (!RankDataDic.ContainsKey((RankID)(data.rank_data.rank_type - 1)))
            {                
                RankDataDic.Add((RankID)(data.rank_data.rank_type-1),data);
            }
            else
            {
                RankDataDic[(RankID)(data.rank_data.rank_type-1)] = data;
            }

            // ClearCellFirst may have shown the warning; data is now present, so it is hidden
            // again.
            if (RankWarnmingLable.gameObject.activeSelf)
            {
                RankWarnmingLable.gameObject.SetActive(false);
            }
            
            ShowUITableList(true, data);
        }
    }
    
    /// <summary>
    /// Switches between the ladder and common header and button sets, writes the category's time,
    /// header and own-value labels from text ids, and finishes with the bottom rank area. Except
    /// for pvprank, the value is read from RankDataDic[idx], so that entry must exist.
    /// </summary>
    void InitRightUI(RankID idx)
    {        
        // The ladder layout covers the combined Ladder category plus the five tier categories 14
        // to 18. The same test appears in InitRankingItem and ChangeBottomBtnState.
        if ((int)idx >= (int)RankID.ladder_copper && (int)idx <= (int)RankID.ladder_diamond
            || idx == RankID.Ladder)
        {
            LadderBtn.SetActive(true);
            RankTopLadder.SetActive(true);
            RankTopCommon.SetActive(false);
            CommonBtn.SetActive(false);
        }
        else
        {
            RankTopCommon.SetActive(true);
            CommonBtn.SetActive(true);
            RankTopLadder.SetActive(false);
            LadderBtn.SetActive(false);
        }

        switch (idx)
        {
            case RankID.lever:
                RankBottomTimeLabel.text = CDataMgr.GetText(7057) + " " + CDataMgr.GetText(7058) + " " + CDataMgr.GetText(7054);
                RankTopNUmLabel.text = CDataMgr.GetText(4027);
                // [fff8e7]...[-] is NGUI color markup around the number, and {0:d} needs an
                // integer value.
                RankBottomRoleValueLabel.text = CDataMgr.GetText(4027) + ": " +
                    string.Format("[fff8e7]{0:d}[-]", RankDataDic[RankID.lever].role_rank_value);
                break;
            case RankID.credit:
                RankBottomTimeLabel.text = CDataMgr.GetText(7057) + " " + CDataMgr.GetText(7048) + " " + CDataMgr.GetText(7054);
                RankTopNUmLabel.text = CDataMgr.GetText(6005);
                RankBottomRoleValueLabel.text = CDataMgr.GetText(6005) + ": " +
                    string.Format("[fff8e7]{0:d}[-]", RankDataDic[RankID.credit].role_rank_value);
                break;
            case RankID.attack:
                RankBottomTimeLabel.text = CDataMgr.GetText(7057) + " " + CDataMgr.GetText(7049) + " " + CDataMgr.GetText(7054);
                RankTopNUmLabel.text = CDataMgr.GetText(7021);
                RankBottomRoleValueLabel.text = CDataMgr.GetText(7021) + ": " +
                    string.Format("[fff8e7]{0:d}[-]", RankDataDic[RankID.attack].role_rank_value);
                break;
            case RankID.recovery:
                RankBottomTimeLabel.text = CDataMgr.GetText(7057) + " " + CDataMgr.GetText(7050) + " " + CDataMgr.GetText(7054);
                RankTopNUmLabel.text = CDataMgr.GetText(7022);
                RankBottomRoleValueLabel.text = CDataMgr.GetText(7022) + ": " +
                    string.Format("[fff8e7]{0:d}[-]", RankDataDic[RankID.recovery].role_rank_value);
                break;
            case RankID.life:
                RankBottomTimeLabel.text = CDataMgr.GetText(7057) + " " + CDataMgr.GetText(7051) + " " + CDataMgr.GetText(7054);
                RankTopNUmLabel.text = CDataMgr.GetText(7023);
                RankBottomRoleValueLabel.text = CDataMgr.GetText(7023) + ": " +
                    string.Format("[fff8e7]{0:d}[-]", RankDataDic[RankID.life].role_rank_value);
                break;
            case RankID.mercenary:
                RankBottomTimeLabel.text = CDataMgr.GetText(7057) + " " + CDataMgr.GetText(30039) + " " + CDataMgr.GetText(7054);
                RankTopNUmLabel.text = CDataMgr.GetText(30040);
                RankBottomRoleValueLabel.text = CDataMgr.GetText(30040) + ": " +
                    string.Format("[fff8e7]{0:d}[-]", RankDataDic[RankID.mercenary].role_rank_value);
                break;
            case RankID.combat_power:
                RankBottomTimeLabel.text = CDataMgr.GetText(7057) + " " + CDataMgr.GetText(7049) + " " + CDataMgr.GetText(7054);
                RankTopNUmLabel.text = CDataMgr.GetText(30040);
                RankBottomRoleValueLabel.text = CDataMgr.GetText(30040) + ": " +
                    string.Format("[fff8e7]{0:d}[-]", RankDataDic[RankID.combat_power].role_rank_value);
                break;
            // Shows the player's win count from Client.Pvp rather than the reply's
            // role_rank_value.
            case RankID.pvprank:
                RankBottomTimeLabel.text = CDataMgr.GetText(7057) + " " + CDataMgr.GetText(40205) + " " + CDataMgr.GetText(7054);
                RankTopNUmLabel.text = CDataMgr.GetText(30105);
                RankBottomRoleValueLabel.text = CDataMgr.GetText(30105) + ": " +
                    string.Format("[fff8e7]{0:d}[-]", Client.Pvp.PvpWinCount);
                break;
            case RankID.SceneThrough:
                RankBottomTimeLabel.text = string.Empty;
                RankTopNUmLabel.text = CDataMgr.GetText(41020);
                RankBottomRoleValueLabel.text = CDataMgr.GetText(41020) + ": " +
                    string.Format("[fff8e7]{0:d}[-]", RankDataDic[RankID.SceneThrough].role_rank_value);
                break;
            case RankID.PushTower:
                RankBottomTimeLabel.text = string.Empty;
                RankTopNUmLabel.text = CDataMgr.GetText(46115);                
                RankBottomRoleValueLabel.text = CDataMgr.GetText(46115) + ": " +
                    string.Format("[fff8e7]{0:d}[-]", RankDataDic[RankID.PushTower].role_rank_value);
                break;
            case RankID.Ladder:
            case RankID.ladder_copper:
            case RankID.ladder_silver:
            case RankID.ladder_yellow_gold:
            case RankID.ladder_white_gold:
            case RankID.ladder_diamond:
                {
                    // The chooser is looked up once here and then reused by the ladder sub-button
                    // handlers.
                    if (null == mChoose) { mChoose = LadderBtn.GetComponentInChildren<ChannelChoosePop>(); }
                    RankBottomTimeLabel.text = string.Empty;
                    RankTopNUmLabel.text = CDataMgr.GetText(45216);
                    // The combined and tier ladder categories each read their own entry through
                    // idx.
                    RankBottomRoleValueLabel.text = CDataMgr.GetText(45216) + ": " +
                        string.Format("[fff8e7]{0:d}[-]", RankDataDic[idx].role_rank_value);
                }
                break;
            case RankID.Flower:
                RankBottomTimeLabel.text = CDataMgr.GetText(7057) + " " + CDataMgr.GetText(47224) + " " + CDataMgr.GetText(7054)+CDataMgr.GetText(47225);
                RankTopNUmLabel.text = CDataMgr.GetText(7327);
                RankBottomRoleValueLabel.text = CDataMgr.GetText(7327) + ": " +
                    string.Format("[fff8e7]{0:d}[-]", RankDataDic[RankID.Flower].role_rank_value);
                break;
            // The unnamed values 6 and 7 leave the labels unchanged.
            default:
                break;
        }
        SetRankBottomUI(idx);
    }

    /// <summary>
    /// Picks the bottom area from the player's own rank index. Index 1 to 10 shows the flag check
    /// boxes, or the button for SceneThrough. Index 11 to 500 shows the button with the index.
    /// Anything else, such as 0 or 501, shows the button with a placeholder text instead of a
    /// number; for example, role_rank_index 37 takes the middle branch. The method indexes
    /// RankDataDic[idx], so it needs that entry.
    /// </summary>
    void SetRankBottomUI(RankID idx)
    {
        if (RankDataDic[idx].role_rank_index <= 10 && RankDataDic[idx].role_rank_index >= 1)
        {
            if (idx == RankID.SceneThrough)
            {
                // SceneThrough never shows flag boxes; its top-ten players get the button instead.
                ChangeBottomBtnState(true);
                RankBottomBtnLabel.text = CDataMgr.GetText(7028);
            }
            else
            {
                // Shows both boxes first; SetCheckBoxState below then keeps only the one that
                // matches the flag.
                ChangeBottomBtnState(false);
            }

            switch (idx)
            {
                case RankID.lever:
                    // SetCheckBoxState also hides the bottom button, so it must run after
                    // ChangeBottomBtnState.
                    SetCheckBoxState(GetStartRankState(RankID.lever));                    
                    RankBottomRoleRankLabel.text = CDataMgr.GetText(7055) + "(" + CDataMgr.GetText(7058) + ")";
                    break;
                case RankID.credit:
                    SetCheckBoxState(GetStartRankState(RankID.credit));
                    RankBottomRoleRankLabel.text = CDataMgr.GetText(7055) + "(" + CDataMgr.GetText(7048) + ")";
                    break;
                case RankID.attack:
                    SetCheckBoxState(GetStartRankState(RankID.attack));
                    RankBottomRoleRankLabel.text = CDataMgr.GetText(7055) + "(" + CDataMgr.GetText(7049) + ")";
                    break;
                case RankID.recovery:
                    SetCheckBoxState(GetStartRankState(RankID.recovery));
                    RankBottomRoleRankLabel.text = CDataMgr.GetText(7055) + "(" + CDataMgr.GetText(7050) + ")";
                    break;
                case RankID.life:
                    SetCheckBoxState(GetStartRankState(RankID.life));
                    RankBottomRoleRankLabel.text = CDataMgr.GetText(7055) + "(" + CDataMgr.GetText(7051) + ")";
                    break;
                case RankID.mercenary:
                    SetCheckBoxState(GetStartRankState(RankID.mercenary));
                    RankBottomRoleRankLabel.text = CDataMgr.GetText(7055) + "(" + CDataMgr.GetText(7051) + ")";
                    break;
                case RankID.combat_power:
                    SetCheckBoxState(GetStartRankState(RankID.combat_power));
                    RankBottomRoleRankLabel.text = CDataMgr.GetText(7055) + "(" + CDataMgr.GetText(7049) + ")";
                    break;
                case RankID.pvprank:
                    SetCheckBoxState(GetStartRankState(RankID.pvprank));
                    RankBottomRoleRankLabel.text = CDataMgr.GetText(7055) + "(" + CDataMgr.GetText(40205) + ")";
                    break;
                case RankID.SceneThrough:
                    RankBottomRoleRankLabel.text = String.Empty;
                    break;
                case RankID.PushTower:
                    // PushTower and the ladder categories hide both boxes even in the top ten,
                    // overriding the ChangeBottomBtnState call above.
                    for (int i = 0; i < Check.Length; i++)
                    {
                        Check[i].gameObject.SetActive(false);
                    }
                    RankBottomRoleRankLabel.text = string.Empty;
                    break;
                case RankID.Ladder:
                case RankID.ladder_copper:
                case RankID.ladder_silver:
                case RankID.ladder_yellow_gold:
                case RankID.ladder_white_gold:
                case RankID.ladder_diamond:
                    for (int i = 0; i < Check.Length; i++)
                    {
                        Check[i].gameObject.SetActive(false);
                    }
                    RankBottomRoleRankLabel.text = string.Empty;
                    break;
                case RankID.Flower:
                    SetCheckBoxState(GetStartRankState(RankID.Flower));
                    RankBottomRoleRankLabel.text = CDataMgr.GetText(7055) + "(" + CDataMgr.GetText(47224) + ")";
                    break;
                default:

                    break;
            }

            RankBottomRoleIdxLabel.text = CDataMgr.GetText(7029) + ": " +
                string.Format("[fff8e7]{0:d}[-]", RankDataDic[idx].role_rank_index);
        }
        else if (RankDataDic[idx].role_rank_index <= 500 && RankDataDic[idx].role_rank_index >= 11)
        {
            ChangeBottomBtnState(true);
            RankBottomBtnLabel.text = CDataMgr.GetText(7028);
            RankBottomRoleRankLabel.text = CDataMgr.GetText(7025);
            RankBottomRoleIdxLabel.text = CDataMgr.GetText(7029) + ": " +
                string.Format("[fff8e7]{0:d}[-]", RankDataDic[idx].role_rank_index);
        }
        else
        {
            // Covers unranked and out-of-range indexes, including 0 and negative values.
            ChangeBottomBtnState(true);
            RankBottomBtnLabel.text = CDataMgr.GetText(7027);
            RankBottomRoleRankLabel.text = CDataMgr.GetText(7026);
            RankBottomRoleIdxLabel.text = CDataMgr.GetText(7029) + ": " +
                string.Format("[fff8e7]{0}[-]", CDataMgr.GetText(7030));
        }
    }

    /// <summary>
    /// Draws either the top list (up to 10 rows from rank_list) or the extra list (up to 5 rows
    /// from rank_data_extra) for the reply's category, after updating the header and bottom labels.
    /// Rows are read back from RankDataDic, so listData must already be stored there. The row whose
    /// rank_index equals the player's own index is marked through bCheck.
    /// </summary>
    void ShowUITableList(bool bPreList, S2CRankListWithRoleData listData)
    {
        if (listData == null) return;
        InitRightUI((RankID)(listData.rank_data.rank_type - 1));

        int i = 0;
        bool bCheck = false;
        if (bPreList)
        {
            // If the pool holds any number of cells other than the 10 this list needs, all are
            // destroyed so InitRankingItem rebuilds exactly 10 in order. A pool of 5 left over
            // from the extra list is therefore discarded.
            if(ItemParent.transform.childCount != 10)
            {
                NGUITools.RemoveChildImmediate(ItemParent.transform);
            }

            // Stops any running SpringPosition on the parent, so it does not move the list while
            // rows are rebuilt and repositioned.
            SpringPosition sp = ItemParent.transform.GetComponent<SpringPosition>();
            if (sp != null)
            {
                sp.enabled = false;
            }

            foreach (S2CRankRowData oneCell in RankDataDic[(RankID)(listData.rank_data.rank_type-1)].rank_data.rank_list.rank_rows)
            {
                // Rows past the tenth are ignored. If fewer rows arrive, the remaining pooled
                // cells stay hidden from ClearCellFirst.
                if (i > 9)
                    break;
                if (RankDataDic[(RankID)(listData.rank_data.rank_type - 1)].role_rank_index == oneCell.rank_index)
                {
                    bCheck = true;
                }                
                InitRankingItem(bPreList, i, oneCell.rank_index, oneCell.obj_id, oneCell.obj_name, oneCell.rank_value, bCheck);
                i++;
                // Reset so that only the matching row is marked.
                bCheck = false;
            }
        }
        else
        {
            // The same pool rule applies to the five-row extra list.
            if (ItemParent.transform.childCount != 5)
            {
                NGUITools.RemoveChildImmediate(ItemParent.transform);
            }
            SpringPosition sp = ItemParent.transform.GetComponent<SpringPosition>();
            if (sp != null)
            {
                sp.enabled = false;
            }
            foreach (S2CRankRowData oneCell in RankDataDic[(RankID)(listData.rank_data.rank_type - 1)].rank_data_extra.rank_rows)
            {
                if (i > 4)
                    break;
                if (RankDataDic[(RankID)(listData.rank_data.rank_type - 1)].role_rank_index == oneCell.rank_index)
                {
                    bCheck = true;
                }
                InitRankingItem(bPreList, i, oneCell.rank_index, oneCell.obj_id, oneCell.obj_name, oneCell.rank_value, bCheck);
                i++;
                bCheck = false;
            }
        }

        // Positions are recalculated only after every row has been filled.
        ItemParent.ReFreshMyPosition();
        ItemParent.SetItemCellPosition();
    }

    /// <summary>
    /// Gets the cell for row idx. While the pool is below its target size (10 for the top list, 5
    /// for the extra list), a new cell is created and appended; otherwise the existing child at idx
    /// is reused and reactivated. Because creation appends in row order, child idx is row idx on
    /// both paths.
    /// </summary>
    void InitRankingItem(bool bPre, int idx, int rankIdx,long roleId
        , string rankName, object rankValue,bool bCheck)
    {
        int count = ItemParent.transform.childCount;
        GameObject cell = null;
        if ((bPre && count < 10) || (!bPre && count < 5))
        {
            cell = (GameObject)Instantiate(this.ItemPrefab);
            Transform trans = cell.transform;
            // Assigning transform.parent keeps the world scale, so the local scale is reset to 1
            // afterwards to match the parent's units.
            trans.parent = ItemParent.transform;
            Vector3 scale = trans.localScale;
            scale.x = 1f; scale.y = 1f; scale.z = 1f;
            trans.localScale = scale;
            // Dragging a row moves the whole list parent.
            UIDragObject targetScroll = cell.GetComponent<UIDragObject>();
            targetScroll.target = ItemParent.transform;
        }
        else
        {
            cell = ItemParent.transform.GetChild(idx).gameObject;
            if (!cell.activeSelf)
            {
                cell.SetActive(true);
            }
        }

        PveRankItemInfo info = cell.GetComponent<PveRankItemInfo>();

        // The ladder layout is chosen by mCurrentRankId, not by the list's own type. For ladder
        // categories rankValue must be a boxed int, because it is unboxed to look up the tier
        // name.
        if ((int)mCurrentRankId >= (int)RankID.ladder_copper && (int)mCurrentRankId <= (int)RankID.ladder_diamond
            || mCurrentRankId == RankID.Ladder)
        {
            string ladderName = LadderManager.GetFieldInfoFromSpecificLadderLine<string>((int)rankValue, WDB_Ladders.LadderName);
            info.InitItemCellInfo(idx, rankIdx, roleId, rankName, ladderName, rankValue);
        }
        else
        {
            // Other categories pass the value through with no second text.
            info.InitItemCellInfo(idx, rankIdx, roleId, rankName, rankValue, null);
        }    
        info.ChooseRoleCell(bCheck);
    }

    /// <summary>
    /// Returns stored data only for a valid id that was already requested and whose reply has
    /// arrived. An id not yet requested triggers a request and returns null. An id that was
    /// requested but is still pending also returns null, without sending again. Either way the
    /// caller then waits for OnGetPveRankList to draw the list.
    /// </summary>
    S2CRankListWithRoleData GetPveRankData(RankID rankIdx)
    {
        if ((int)rankIdx >= 0 && (int)rankIdx < (int)RankID.rank_max)
        {
            if (mRankDataNUmCache.Contains(rankIdx))
            {
                if (RankDataDic.ContainsKey(rankIdx))
                {
                    return RankDataDic[rankIdx];
                }
            }
            else
            {
                SendMessageToServer(rankIdx);
                return null;
            }
        }
        return null;
    }

    /// <summary>
    /// Hides the bottom button and shows exactly one of the two boxes. With the flag on, Check[1]
    /// is shown and disabled with SetEnable(false); with it off, Check[0] is shown and enabled.
    /// </summary>
    void SetCheckBoxState(bool bOn)
    {
        RankBottomBtnLabel.transform.parent.gameObject.SetActive(false);
        PveRankCheckBox onbox = Check[0].transform.GetComponent<PveRankCheckBox>();
        PveRankCheckBox offbox = Check[1].transform.GetComponent<PveRankCheckBox>();

        if (bOn)
        {
            onbox.gameObject.SetActive(false);
            offbox.gameObject.SetActive(true);
            offbox.SetEnable(false);
        }
        else
        {
            onbox.gameObject.SetActive(true);
            offbox.gameObject.SetActive(false);

            onbox.SetEnable(true);              
        }
  }

    /// <summary>
    /// Maps a prestige number to a name from the Knight table, read as ascending prestige
    /// thresholds, by returning the last record whose threshold is not above prestigeNum. With
    /// thresholds 0, 100 and 500, a value of 150 stops at 500 and returns record 1, and 600 passes
    /// them all and returns record 2. A value below the first threshold returns record 0.
    /// </summary>
    public static string GetKnight(int prestigeNum)
    {
        int knightField = 0, prestigeField = 0;
        WDBData data = CDataMgr.Knight;
        if (data != null)
        {
            // Column indexes are looked up by name and stay 0 if the table is null.
            data.GetFieldByName("Knight", out knightField);
            data.GetFieldByName("Prestige", out prestigeField);
        }
        for (int i = 0; i < CDataMgr.Knight.GetRecordCount(); i++)
        {
            int mNum = CDataMgr.Knight.GetDataByNumber<int>(i, prestigeField);
            if (prestigeNum < mNum )
            {
                if (i == 0)
                {
                    return CDataMgr.Knight.GetDataByNumber<string>(i, knightField);
                }
                else
                {
                    return CDataMgr.Knight.GetDataByNumber<string>(i - 1, knightField);
                }
            }
        }

        return CDataMgr.Knight.GetDataByNumber<string>(CDataMgr.Knight.GetRecordCount() - 1, knightField);
    }    
    /// <summary>
    /// Hides the rows, then draws only if the category's data is already stored. Otherwise
    /// GetPveRankData has sent or is awaiting a request, and the warning shown by ClearCellFirst
    /// stays until the reply arrives.
    /// </summary>
    void SetCurrentList(bool bPreList, RankID rankId)
    {
        ClearCellFirst();
        S2CRankListWithRoleData data = GetPveRankData(rankId);
        if (data != null)
        {
            if (RankWarnmingLable.gameObject.activeSelf)
            {
                RankWarnmingLable.gameObject.SetActive(false);
            }
            ShowUITableList(bPreList, data);
        }
    }  
    #region 顶部排行种类按钮点击切换排行数据
    void OnLeverBtn()
    {
        mCurrentRankId = RankID.lever;
        SetCurrentList(true, mCurrentRankId);
    }

    void OnCreditBtn()
    {
        mCurrentRankId = RankID.credit;
        SetCurrentList(true, mCurrentRankId);
    }

    void OnAttackBtn()
    {
        mCurrentRankId = RankID.attack;
        SetCurrentList(true, mCurrentRankId);
    }

    void OnRecoveryBtn()
    {
        mCurrentRankId = RankID.recovery;
        SetCurrentList(true, mCurrentRankId);
    }

    void OnLifeBtn()
    {
        mCurrentRankId = RankID.life;
        SetCurrentList(true, mCurrentRankId);
    }

    void OnPowerBtn()
    {
        mCurrentRankId = RankID.combat_power;
        SetCurrentList(true, mCurrentRankId);
    }

    void OnMercenaryBtn()
    {        
        mCurrentRankId = RankID.mercenary;
        SetCurrentList(true, mCurrentRankId);
    }

    void OnRankPvp()
    {
        mCurrentRankId = RankID.pvprank;
        SetCurrentList(true, mCurrentRankId);
    }

    void OnSceneThroughButton()
    {
        mCurrentRankId = RankID.SceneThrough;
        SetCurrentList(true, mCurrentRankId);
    }

    void OnPushTowerButton()
    {
        mCurrentRankId = RankID.PushTower;
        SetCurrentList(true, mCurrentRankId);
    }

    void OnLadderButton()
    {
        mCurrentRankId = RankID.Ladder;
        SetCurrentList(true, mCurrentRankId);
    }

    void OnFlowerButton()
    {
        mCurrentRankId = RankID.Flower;
        SetCurrentList(true, mCurrentRankId);
    }

    /// <summary>
    /// Sender is the pressed GameObject. Its label text becomes the chooser's caption and the
    /// chooser is collapsed before the tier list loads. mChoose must already have been set by
    /// InitRightUI showing a ladder category.
    /// </summary>
    void OnLadderCopperButton(object sender)
    {
        var btn = sender as GameObject;
        mChoose.SetCurrentText(btn.GetComponentInChildren<UILabel>().text);
        mChoose.PuckerOff();
        mCurrentRankId = RankID.ladder_copper;
        SetCurrentList(true, mCurrentRankId);
    }

    void OnLadderSilverButton(object sender)
    {
        var btn = sender as GameObject;
        mChoose.SetCurrentText(btn.GetComponentInChildren<UILabel>().text);
        mChoose.PuckerOff();
        mCurrentRankId = RankID.ladder_silver;
        SetCurrentList(true, mCurrentRankId);
    }

    void OnLadderYellowGoldButton(object sender)
    {
        var btn = sender as GameObject;
        mChoose.SetCurrentText(btn.GetComponentInChildren<UILabel>().text);
        mChoose.PuckerOff();
        mCurrentRankId = RankID.ladder_yellow_gold;
        SetCurrentList(true, mCurrentRankId);
    }

    void OnLadderWhiteGoldButton(object sender)
    {
        var btn = sender as GameObject;
        mChoose.SetCurrentText(btn.GetComponentInChildren<UILabel>().text);
        mChoose.PuckerOff();
        mCurrentRankId = RankID.ladder_white_gold;
        SetCurrentList(true, mCurrentRankId);
    }

    void OnLadderDiamondButton(object sender)
    {
        var btn = sender as GameObject;
        mChoose.SetCurrentText(btn.GetComponentInChildren<UILabel>().text);
        mChoose.PuckerOff();
        mCurrentRankId = RankID.ladder_diamond;
        SetCurrentList(true, mCurrentRankId);
    }

    /// <summary>
    /// Selects the combined Ladder category, with the same chooser update as the tier buttons.
    /// </summary>
    void OnLadderComprehensiveButton(object sender)
    {
        var btn = sender as GameObject;
        mChoose.SetCurrentText(btn.GetComponentInChildren<UILabel>().text);
        mChoose.PuckerOff();
        OnLadderButton();
    }

    /// <summary>
    /// Hides every pooled row instead of destroying it, so InitRankingItem can reuse them, and
    /// resets the bottom labels to placeholder texts. The warning label is shown only when there
    /// were rows to hide; callers hide it again once data is present.
    /// </summary>
    void ClearCellFirst()
    {
        if (ItemParent.transform.childCount > 0)
        {
            for (int i = 0; i < ItemParent.transform.childCount; i++)
            {
                GameObject cell = ItemParent.transform.GetChild(i).gameObject;
                cell.SetActive(false);
            }
            RankBottomRoleValueLabel.text = String.Empty;
            RankBottomRoleRankLabel.text = CDataMgr.GetText(7025);
            RankBottomRoleIdxLabel.text = CDataMgr.GetText(7029);
            RankWarnmingLable.gameObject.SetActive(true);
        }
    }
    #endregion
    #region 底部名次按钮点击切换排名表
    /// <summary>
    /// Shows the five-row extra list for the current category.
    /// </summary>
    void OnChooseLastBtn()
    {
        SetCurrentList(false, mCurrentRankId);
    }
    #endregion
    #region 网络接口处理
    /// <summary>
    /// Handles a new flag bitmask from the server after a set request. It appends the decoded
    /// flags, then refreshes the boxes and the bottom area for the current category.
    /// SetRankBottomUI indexes RankDataDic, so the current category must already be loaded.
    /// </summary>
    private void OnPveRankState(PBInt state)
    {
        InitRankingState(state.int_value);
        SetCheckBoxState(GetStartRankState(mCurrentRankId));
        SetRankBottomUI(mCurrentRankId);
    }

    /// <summary>
    /// Asks the server to set the current category's flag to 1. The boxes change only when
    /// OnPveRankState arrives.
    /// </summary>
    void OnCheckBtnOn()
    {
        C2SRankSetState state = new C2SRankSetState();
        state.rank_type = ((int)mCurrentRankId + 1);
        state.state = 1;
        Client.NetWork.SendNetMessage<C2SRankSetState>(
            NetOpcodes_C2SEnum.C2S_RANK_SET_STATE,
            state);
    }

    /// <summary>
    /// Sends state 0 for the current category only if at least one category's flag is on; the count
    /// covers all categories, not just the current one. With no flag on, nothing is sent.
    /// </summary>
    void OnCheckBtnOff()
    {
        int opNum = 0;
        for (int index = 0; index < (int)RankID.rank_max; index++)
        {
            if (GetStartRankState((RankID)index))
            {
                opNum++;
            }
        }

        if (opNum <= 0)
        {
            return;
        }
        else
        {
            C2SRankSetState state = new C2SRankSetState();
            state.rank_type = ((int)mCurrentRankId + 1);
            state.state = 0;
            Client.NetWork.SendNetMessage<C2SRankSetState>(
                NetOpcodes_C2SEnum.C2S_RANK_SET_STATE,
                state);
        }
    }
    #endregion
    #region 底部隐藏和取消排行
    /// <summary>
    /// For ladder categories, judged by mCurrentRankId, the button and both boxes are hidden
    /// whatever bChange is. Otherwise true shows the button and hides both boxes, and false does
    /// the reverse. The loop assumes Check has two entries.
    /// </summary>
    void ChangeBottomBtnState(bool bChange)
    {
        if ((int)mCurrentRankId >= (int)RankID.ladder_copper && (int)mCurrentRankId <= (int)RankID.ladder_diamond
            || mCurrentRankId == RankID.Ladder)
        {
            CommonBtn.SetActive(false);
            for (int i = 0; i < 2; i++)
            {
                Check[i].gameObject.SetActive(false);
            }
        }
        else
        {
            CommonBtn.SetActive(bChange);
            for (int i = 0; i < 2; i++)
            {
                Check[i].gameObject.SetActive(!bChange);
            }
        }
    }

    /// <summary>
    /// Scans the whole list and keeps the last match, so after several decodes the newest flag is
    /// returned. A category that was never decoded yields false.
    /// </summary>
    bool GetStartRankState(RankID idx)
    {
        bool result = false;
        foreach (RankingState state in RankStateData)
        {
            if (state.mType == idx)
            {
                result = state.mValue;
            }
        }
        return result;
    }
    #endregion

    /// <summary>
    /// Deactivating the panel means the next activation runs OnEnable again and refetches every
    /// list.
    /// </summary>
    void OnClose()
    {
        this.gameObject.SetActive(false);
    }
}
