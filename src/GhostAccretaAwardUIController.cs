/*
 * Shows a running list of award messages each time the client raises its soul-possess result
 * event, and sends a possess request for the entry currently chosen. Each S2CSoulPossess message
 * is merged by award type into one text block. That block becomes a new cell placed under
 * listParentGo, below the previous cell. Once more than four cells exist, the list parent is
 * tweened upward so new entries stay in view. InitUIData sets from outside which id the button
 * sends and whether SendBtn is enabled, and OnBtnClick sends that id to the server.
 */
using UnityEngine;
using System.Collections.Generic;
using net_protocol;


public class GhostAccretaAwardUIController : MonoBehaviour
{
    public UIImageButton SendBtn;
    public GameObject listParentGo;

    /// <summary>
    /// Id sent with the possess request; only InitUIData sets it.
    /// </summary>
    int mCurCellId;
    /// <summary>
    /// Count of award cells created so far; it is passed to CreateAwardList as the index and
    /// decides in ModifyAwardPos when scrolling starts.
    /// </summary>
    int mItemIndex;

    /// <summary>
    /// Extra gap for the last block that had more than three award lines. CreateAwardList writes it
    /// and keeps it until the next such block, and ModifyAwardPos reads it, so the two must run in
    /// that order.
    /// </summary>
    float maddy = 0.0f;

    /// <summary>
    /// Position the list parent is tweened toward. It starts at the parent's own local position and
    /// climbs with each scroll step.
    /// </summary>
    Vector3 targetPos = Vector3.zero;
    /// <summary>
    /// Y of the most recently placed cell; each new cell goes at least 100 below it, so the first
    /// normal cell lands at 150.
    /// </summary>
    float offsety = 250f;

    void Awake()
    {
        // Captured before any cell exists, so scroll steps add up from the list's starting
        // position.
        targetPos = listParentGo.transform.localPosition;
        Singleton<Client>.Instance.GhostAccretaAward += OnGhostAccretaAward;
    }

    void OnDestroy()
    {
        // Removes the handler so the client singleton no longer calls into this destroyed
        // component.
        Singleton<Client>.Instance.GhostAccretaAward -= OnGhostAccretaAward;
    }

    void OnGhostAccretaAward(S2CSoulPossess data)
    {
        // A null message adds no cell and leaves the counters and positions unchanged.
        if (data == null)
        {
            return;
        }

        string tmpAwardStr = CDataMgr.GetText((int)EClientText.E_CT_7155) + "\n";

        // Non-item awards keyed by type. The long sums param1 over entries of the same type, while
        // the int keeps the param2 of the latest entry.
        Dictionary<int, KeyValuePair<long, int>> mSpecialDic = new Dictionary<int, KeyValuePair<long, int>>();//V!=3
        // Item awards keyed by item id (param1) with counts (param2) summed; e.g. two entries for
        // item 501 with counts 2 and 3 become one entry with count 5.
        Dictionary<long, int> mItemDic = new Dictionary<long, int>();   //V==3

        KeyValuePair<long, int> tmpKV;

        foreach (PBAward getAward in (data.awards))
        {
            tmpKV = new KeyValuePair<long, int>(getAward.param1, getAward.param2);
            // Type 3 entries go to the item table; every other type is merged per type.
            if (getAward.type != 3)
            {
                if (mSpecialDic.Count > 0)
                {
                    if (mSpecialDic.ContainsKey(getAward.type))
                    {
                        mSpecialDic[getAward.type] = new KeyValuePair<long, int>(mSpecialDic[getAward.type].Key + tmpKV.Key, tmpKV.Value);
                    }
                    else
                    {
                        mSpecialDic.Add(getAward.type, tmpKV);
                    }
                }
                else
                {
                    mSpecialDic.Add(getAward.type, tmpKV);
                }
            }
            else
            {
                if (mItemDic.Count > 0)
                {
                    if (mItemDic.ContainsKey(tmpKV.Key))
                    {
                        mItemDic[tmpKV.Key] = mItemDic[tmpKV.Key] + tmpKV.Value;
                    }
                    else
                    {
                        mItemDic.Add(tmpKV.Key, tmpKV.Value);
                    }
                }
                else
                {
                    mItemDic.Add(tmpKV.Key, tmpKV.Value);
                }
            }
        }


        // Non-item lines come before item lines; within each group the order is the dictionary's
        // enumeration order.
        foreach (KeyValuePair<int, KeyValuePair<long, int>> getSpecial in mSpecialDic)
        {
            tmpAwardStr += BuildStrByAAward(getSpecial.Key, getSpecial.Value.Key, getSpecial.Value.Value);
        }

        foreach (KeyValuePair<long, int> getItem in mItemDic)
        {
            tmpAwardStr += BuildStrByAAward((int)EAwardType.E_AWARD_ITEM, getItem.Key, getItem.Value);
        }

        // Number of distinct lines in the block, which CreateAwardList uses to widen the gap for
        // long blocks.
        int alltypecount = mSpecialDic.Count + mItemDic.Count;

        CreateAwardList(mItemIndex, tmpAwardStr, alltypecount);

        // Incremented after the cell is created, so ModifyAwardPos sees the new total; the first
        // scroll happens when the fifth cell arrives.
        mItemIndex++;

        ModifyAwardPos();
    }

    void ModifyAwardPos()
    {
        // Each step raises the target by 100 plus the current maddy, matching the downward step
        // used for new cells; e.g. with maddy 0 the target y goes from y to y + 100.
        Vector3 tmppos = targetPos;
        if (mItemIndex > 4)
        {
            targetPos = new Vector3(tmppos.x, tmppos.y + 100f + maddy, tmppos.z);
            // Tweens over one second from wherever the list is now, so quick successive awards
            // chain toward the accumulated target.
            TweenPosition.Begin(listParentGo, 1.0f, targetPos);
        }
    }

    void CreateAwardList(int idx, string awardStr,int count)
    {
        // The prefab is loaded again for every cell, and its path must lie under a Resources
        // folder.
        GameObject Prefab = (GameObject)Resources.Load("Prefab/UI/Ghost/GhostAccretaAwardCell", typeof(GameObject));
        GameObject tmpgo = NGUITools.AddChild(listParentGo, Prefab);
        tmpgo.transform.parent = listParentGo.transform;

        // Blocks with more than three lines get 20 extra units per line beyond three; e.g. count 5
        // gives maddy 40, so this cell sits 140 below the previous one instead of 100.
        if(count>3)
        {
            maddy = (count - 3) * 20;
            offsety += -100f - maddy;
        }
        else
        {
            offsety += -100f;
        }

        // Keeps the prefab's x and sets only y and z.
        tmpgo.transform.localPosition = new Vector3(tmpgo.transform.localPosition.x, offsety, -1.0f);
        tmpgo.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        // Dragging any cell drags the whole list parent.
        tmpgo.GetComponent<UIDragObject>().target = listParentGo.transform;

        GhostAccretaAwardCellController mCellCon = tmpgo.GetComponent<GhostAccretaAwardCellController>();
        mCellCon.Lbl_award.text = awardStr;
    }

    /// <summary>
    /// Chooses which entry a later send uses. less is the remaining count, and the button is
    /// enabled only while it is positive.
    /// </summary>
    public void InitUIData(int accretaId,int less)
    {
        mCurCellId = accretaId;

        if(less>0)
        {
            SendBtn.enable = true;
        }
        else
        {
            SendBtn.enable = false;
        }
    }

   void OnBtnClick() 
   {
       SendMsgToServer();
   }

   void SendMsgToServer()
   {
       Debug.Log("   ***   mCurCellId = "+mCurCellId);

       // The request carries only mCurCellId wrapped in a PBInt.
       PBInt pb = new PBInt();
       pb.int_value = mCurCellId;
       Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_SOUL_POSSESS, pb);
   }

    /// <summary>
    /// Builds one newline-terminated line: a label for the award type, then the amount as " +N"
    /// inside NGUI colour markup. Every type except player experience starts with the E_CT_8244
    /// text, while experience starts with the player's name instead. An unrecognised type gives
    /// only the prefix and the newline.
    /// </summary>
    string BuildStrByAAward(int type,long value1,int value2)
    {
        string retStr = CDataMgr.GetText((int)EClientText.E_CT_8244) + "  ";
        if (type == (int)EAwardType.E_AWARD_PLAYER_EXP)
        {
            retStr = string.Empty;
            // For non-item types the amount is value1 narrowed to int; value2 is not shown.
            retStr +=Client.ClientRole.name +"  " + CDataMgr.GetText((int)EClientText.E_CT_3003) + 
            string.Format("[{0:s}]{1:d}{2:s}", "6fff21", (" +" + ((int)value1).ToString()), "[-]");
        }
        else if (type == (int)EAwardType.E_AWARD_PLAYER_COINS)
        {
            retStr += CDataMgr.GetText((int)EClientText.E_CT_3004) + 
            string.Format("[{0:s}]{1:d}{2:s}", "6fff21", (" +" + ((int)value1).ToString()), "[-]");
        }
        else if (type == (int)EAwardType.E_AWARD_PLAYER_DIAMONDS)
        {
            retStr +=CDataMgr.GetText((int)EClientText.E_CT_3005) + 
            string.Format("[{0:s}]{1:d}{2:s}", "6fff21", (" +" + ((int)value1).ToString()), "[-]");
        }
        else if (type == (int)EAwardType.E_AWARD_ITEM)
        {
            // Here value1 is the item id, narrowed to int for the table lookup, and the amount
            // shown is the summed count value2.
            retStr +=(string)CDataMgr.Item.GetData(((int)value1), CItemTableField.ItemName) +
            string.Format("[{0:s}]{1:d}{2:s}", "6fff21", (" +" + value2.ToString()), "[-]");
        }
        else if (type == (int)EAwardType.E_AWARD_SOUL)
        {
            retStr += CDataMgr.GetText((int)EClientText.E_CT_4031) + 
            string.Format("[{0:s}]{1:d}{2:s}", "6fff21", (" +" + ((int)value1).ToString()), "[-]");
        }
        else if (type == (int)EAwardType.E_AWARD_BOSS_EXP)
        {
            retStr += CDataMgr.GetText((int)EClientText.E_CT_7006) +
            string.Format("[{0:s}]{1:d}{2:s}", "6fff21", (" +" + ((int)value1).ToString()), "[-]");
        }
        else if (type == (int)EAwardType.E_AWARD_BOSS_WAR_FLAG)
        {
            retStr += CDataMgr.GetText((int)EClientText.E_CT_6005) +
            string.Format("[{0:s}]{1:d}{2:s}", "6fff21", (" +" + ((int)value1).ToString()), "[-]");
        }
        else if (type == (int)EAwardType.E_AWARD_MODEL)
        {
            retStr += CDataMgr.GetText((int)EClientText.E_CT_43) + 
            string.Format("[{0:s}]{1:d}{2:s}", "6fff21", (" +" + ((int)value1).ToString()), "[-]");
        }
        return retStr + "\n";
    }
}
