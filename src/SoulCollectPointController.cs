/*
 * Drives one door on a soul-collection screen. Each door owns three hole cells, cloned from a
 * template on first enable, and maps them onto its own slice of Client.GhostMar's SoulSelectList
 * and SoulItemIdList, starting at door index × 3. SetData must run first, because the other
 * methods use mDoorIndex to pick that slice. SetSoulInfo fills the cells from a server hole list
 * and counts the unlocked holes. StartSetItem, raised when a selection finishes, copies the door's
 * chosen items from SoulPointDic into the unlocked cells. OpenHole raises the selectable count,
 * and OnDoorClicked passes that count on to the selection panel.
 */
using UnityEngine;
using System.Collections.Generic;
using net_protocol;

public class SoulCollectPointController : MonoBehaviour
{
    /// <summary>
    /// Both constants are 3. InitHole clones SoulPointNum cells, while all slot arithmetic uses
    /// HoleNum, so cell i lines up with slot door×3+i only while the two are equal.
    /// </summary>
    const int SoulPointNum = 3;
    const int HoleNum = 3;
    public GameObject mCloneHost;
    public UITexture mDoorTex;
    public UITexture mSequenceNum;
    public UILineFlowLayout soulPointParrent;
    public GameObject mReward;

    int mDoorIndex;
    /// <summary>
    /// Number of unlocked holes on this door. SetSoulInfo sets it through SetHasNum, OpenHole
    /// increments it, and OnDoorClicked hands it to GhostMar.
    /// </summary>
    int mCanSelectNum;

    List<SoulCollectItemCell> mCurItemCellList;
    
    void Start() 
    {
    }

    /// <summary>
    /// The first enable builds the cell list and three cells; later enables reuse them.
    /// </summary>
    void OnEnable()
    {
        // Removing before adding keeps each handler subscribed exactly once across repeated
        // enables. The handlers stay attached while the object is disabled and are only removed in
        // OnDestroy.
        Client.Instance.SoulCollectHoleOpen -= OpenHole;
        Client.Instance.SoulSellectFinish -= StartSetItem;
        Client.Instance.SoulCollectHoleOpen += OpenHole;
        Client.Instance.SoulSellectFinish += StartSetItem;
        // The null check means cells are cloned only on the first enable. OnDestroy sets the list
        // back to null.
        if (mCurItemCellList == null)
        {
            mCurItemCellList = new List<SoulCollectItemCell>();
            InitHole();
        }
    }

    void InitHole()
    {
        soulPointParrent.childrens.Clear();
        for (int i = 0; i < SoulPointNum; i++)
        {
            GameObject item = NGUITools.AddChildNotLoseScale(soulPointParrent.gameObject, mCloneHost, null);
            GameObjectOperator.SetGameObjectActive(item);
            soulPointParrent.AddChild(item, false);
            SoulCollectItemCell cell = item.GetComponent<SoulCollectItemCell>();
            mCurItemCellList.Add(cell);
        }
        soulPointParrent.mRefreshCount += 6;
    }

    void OnDestroy()
    {
        Client.Instance.SoulCollectHoleOpen -= OpenHole;
        Client.Instance.SoulSellectFinish -= StartSetItem;
        if (mCurItemCellList != null && mCurItemCellList.Count > 0)
        {
            mCurItemCellList.Clear();
            mCurItemCellList = null;
        }
    }

    void Update()
    {
    }

    //刷新Cell状态
    void RefreshState()
    {
        // Hides all three head icons and resets every slot that is not -1 to 0 in both shared
        // lists. For door 1, this touches slots 3, 4 and 5.
        for (int i = 0; i < HoleNum; i++)
        {
            mCurItemCellList[i].SetHeadIconActive = false;
            if (Client.GhostMar.SoulSelectList[mDoorIndex * HoleNum + i] != -1)
            {
                Client.GhostMar.SoulSelectList[mDoorIndex * HoleNum + i] = 0;
                Client.GhostMar.SoulItemIdList[mDoorIndex * HoleNum + i] = 0;
            }
        }
    }

    void StartSetItem()
    {
        if (Client.GhostMar.mCurDoorIndex == -1)        //返回主界面时。数据重新初始化
        {
            RefreshState();
        }
        List<CItem> item;
        int index = 0;
        if (Client.GhostMar.SoulPointDic.TryGetValue(mDoorIndex, out item))
        {
            if (item.Count > 0)
            {
                // Holes are walked in order, and index advances only when a cell receives an item,
                // so items go to unlocked holes in list order. Example: hole 0 locked, holes 1 and
                // 2 open, two items: item 0 goes to hole 1 and item 1 goes to hole 2. Items beyond
                // the open holes are not placed.
                for (int i = 0; i < HoleNum; i++)
                {
                    if (Client.GhostMar.SoulSelectList[mDoorIndex * HoleNum + i] != -1)
                    {
                        Client.GhostMar.SoulSelectList[mDoorIndex * HoleNum + i] = 0;
                    }
                    if (!mCurItemCellList[i].IsItemLock && index < item.Count)
                    {
                        Client.GhostMar.SoulSelectList[mDoorIndex * HoleNum + i] = item[index].ConstGhost.GetID();                        
                        Client.GhostMar.SoulItemIdList[mDoorIndex * HoleNum + i] = item[index].m_lItemID;
                        mCurItemCellList[i].SetItem(item[index]);
                        index++;

                    }
                    else
                    {
                        // A hole that gets no item is cleared to 0 in both lists and its icon is
                        // hidden. Slots marked -1 keep that value.
                        if (Client.GhostMar.SoulSelectList[mDoorIndex * HoleNum + i] != -1)
                        {
                            Client.GhostMar.SoulSelectList[mDoorIndex * HoleNum + i] = 0;
                            Client.GhostMar.SoulItemIdList[mDoorIndex * HoleNum + i] = 0;
                        }
                        mCurItemCellList[i].SetHeadIconActive = false;
                    }
                }
            }
            else
            {
                // An empty item list and a door missing from SoulPointDic both reset this door's
                // slice the same way.
                RefreshState();
            }
        }
        else
        {
            RefreshState();
        }
    }

    //收获后开启孔洞
    void OpenHole(PBInt holeIndex)
    {
        // holeIndex is a global hole number, and this door accepts only [door×3, door×3+3). For
        // example, door 2 reacts to 6, 7 and 8.
        if (holeIndex.int_value >= mDoorIndex*3 && holeIndex.int_value < (mDoorIndex + 1) * 3)
        {
            mCanSelectNum++;
        }
    }

    public void SetData(int index, string doorTexPath, string sequenceNumPath)
    {
        mDoorIndex = index;
        mDoorTex.material = Singleton<TextureMgr>.Instance.GetMaterialPath(doorTexPath, mDoorTex);
        mDoorTex.gameObject.transform.localScale = new Vector3(166f, 190f, 1f);
        mDoorTex.depth = 0;
    }

    //设置奖励
    public void SetAwardEffect(bool show)
    {
        // mReward is activated even when show is false. Because the scale multiplies the current
        // localScale, repeated calls compound: two calls on door 1 give 1.1 × 1.1 = 1.21.
        mReward.SetActive(true);
        string name = string.Empty;
        float scale = 1.0f;
        if (mDoorIndex == 1)
        {
            name = "PurpleHarvest";
            scale = 1.1f;
        }
        else
        {
            name = "BlueHarvest";
            scale = 0.9f;
        }
        mReward.transform.localScale *= scale;
        mReward.GetComponent<RewardAnimateController>().mSoulIcon.spriteName = name;
        if (show)
        {
            // DontRequireReceiver means no error is raised when no component under mReward handles
            // the message.
            mReward.BroadcastMessage("StartShow",SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            mReward.BroadcastMessage("StartClose", SendMessageOptions.DontRequireReceiver);
        }
    }

    //设置孔的数量
    public void SetHasNum(int canSelectNum)
    {
        mCanSelectNum = canSelectNum;
    }

    /// <summary>
    /// Used only inside SetSoulInfo as a counter before being passed to SetHasNum.
    /// </summary>
    int canSelectNum;
    public void SetSoulInfo(List<int> holeList)
    {
        // holeList is read with global indices, so it must hold at least (door+1)×3 entries. A
        // negative value locks a hole, 0 means open and empty, and a positive value is a soul id
        // to display. When holeList is null, all three cells are locked, the count is 0 and the
        // shared lists are left unchanged.
        int index = mDoorIndex * HoleNum;
        canSelectNum = 0;
        for (int i = index; i < index + HoleNum; ++i)
        {
            bool isLock = true;
            if (holeList != null)
            {
                Client.GhostMar.SoulSelectList[i] = holeList[i];
                if (holeList[i] >= 0) 
                {
                    isLock = false;
                    ++canSelectNum;
                }
                if (holeList[i] > 0) //如果有魂魄额话
                {
                    CItem soul = new CItem(holeList[i], 0);
                    mCurItemCellList[i - index].SetItem(soul);
                }
            }
            mCurItemCellList[i - index].SetAttribute(mDoorIndex, i - index, isLock);
            mCurItemCellList[i - index].SetLock(isLock);
        }
        SetHasNum(canSelectNum);
    }

    //开打采集门界面
    void OnDoorClicked()
    {
        // Only the NotStart state opens the selection flow. Harvest and every other state just
        // show a centred tip text.
        if (Client.GhostMar.mSoulCollectState == CollectState.NotStart)
        {
            int num = 0;
            // The selection list is rebuilt from this door's current items so the panel opens with
            // them already chosen.
            Client.GhostMar.CurSelectItemIdList.Clear();

            List<CItem> item;
            if (Client.GhostMar.SoulPointDic.TryGetValue(mDoorIndex, out item))
            {
                num = item.Count;
                for (int i = 0; i < item.Count; ++i )
                {
                    Client.GhostMar.CurSelectItemIdList.Add(item[i].m_lItemID);
                }
            }

            Client.GhostMar.mCurHasSelectNum = num;
            Client.GhostMar.mTotalGuardSoulNum = 0;//够买条件
            Client.GhostMar.mCurCanSelectNum = mCanSelectNum;
            Client.GhostMar.mCurDoorIndex = mDoorIndex;
            // With no open hole, a prompt built from config values is shown instead of the panel.
            // Confirming it calls SendOpenHole.
            if (mCanSelectNum == 0)
            {
                string content = string.Format(CDataMgr.GetText(47452), CDataMgr.GameConfig.GetData<int>(275, WDB_GameConfig.Param), 1, CDataMgr.GameConfig.GetData<int>(278, WDB_GameConfig.Param));
                MessageBox.JustShow(content, SendOpenHole, null);
            }
            else
            {
                Client.DoOpenSoulListPanel();
            }
        }
        else if (Client.GhostMar.mSoulCollectState == CollectState.Harvest)
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(47468), 1);
        }
        else
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(47469), 1);
        } 
    }

    void SendOpenHole()
    {
        // Requests the door's first global hole index; for example, door 2 sends 6.
        CClientSendMessage.SendOpenSoulCollectHole(mDoorIndex*3);
    }

}
