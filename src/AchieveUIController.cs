/*
 * Drives the achievement battle screen as a chain of three selections: top tabs per part, left
 * tabs per condition type within that part, and a short row of scene cells for the chosen
 * condition. Each level rebuilds its children, waits one frame and then sends OnClick to a default
 * child. That click carries on to the next level through the buttons' user_data messages.
 * Selecting a scene sets mCurrAchieveBattle, which the award list, the condition label and the
 * enter button all read. State events update the label's progress fraction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AchieveUIController : MonoBehaviour
{
    public UILineFlowLayout mTopTabLayout;
    public GameObject mTabPrefab;

    public UILineFlowLayout mLeftTabLayout;
    public GameObject mLeftTabPrefab;

    public UILineFlowLayout mRightSceneCellLayout;
    public GameObject mRightSceneCellPrefab;

    //奖励部分
    //奖励的父
    public UILineFlowLayout RewardParentLayout;

    //预设的奖励格子.
    public GameObject mAwardPrefab;

    public UIImageButton mEnterBtn;

    public UILabel mEnterConditionLbl;

    /// <summary>
    /// These are kept so the next selection can destroy them before it builds new ones.
    /// </summary>
    private List<GameObject> mLeftTabs = new List<GameObject>();
    private List<GameObject> mRightSceneCells = new List<GameObject>();

    private AchieveBattle mCurrAchieveBattle;

    /// <summary>
    /// Captured once in Start, so every left-tab choice can reset the scroll position before
    /// offsetting it to the selected cell.
    /// </summary>
    private Vector3 mRightCellParentOrgPos;

    private void Start()
    {
        mRightCellParentOrgPos = mRightSceneCellLayout.transform.localPosition;

        var tabInfos = Client.AchieveMgr.GetTopTabIndexs();
        mTopTabLayout.childrens.Clear();
        for (int i = 0; i < tabInfos.Count; i++)
        {
            var newTab = NGUITools.AddChild(mTopTabLayout.gameObject, mTabPrefab);
            mTopTabLayout.AddChild(newTab, false);
            GameObjectOperator.SetGameObjectActive(newTab);
            var tabMaker = newTab.GetComponent<UIRadioButton>();
            // When clicked, the radio button sends its user_data, here the part number, to
            // OnChooseTopTabs on this object.
            tabMaker.user_data_recvs = new GameObject[] { gameObject };
            tabMaker.user_data = tabInfos[i].Index;
            var flag = tabMaker.GetComponent<AchieveTopTabFlag>();
            // The flag's setter checks at once whether this part has a playable battle.
            flag.ConditionType = tabInfos[i].Index;
            tabMaker.GetComponentInChildren<UILabel>().text = tabInfos[i].Title;
            tabMaker.user_data_send_name = "OnChooseTopTabs";
        }
        mTopTabLayout.mRefreshCount++;

        // The first tab is clicked one frame later, not here.
        StartCoroutine(WaitSelectFirstTab());
    }

    private void OnEnable()
    {
        Client.AchieveMgr.OnReceiveStateEve += OnReceiveStateEve;
    }

    private void OnDisable()
    {
        Client.AchieveMgr.OnReceiveStateEve -= OnReceiveStateEve;
    }

    /// <summary>
    /// Reacts only to progress for the selected battle's condition. Status at or above
    /// ConditionPara appends the fraction in green, otherwise in red: status 3 with para 5 shows
    /// the description plus (3/5) in red.
    /// </summary>
    private void OnReceiveStateEve(net_protocol.S2CAchieveStatus state)
    {
        if (mCurrAchieveBattle == null)
        {
            return;
        }

        if (mCurrAchieveBattle.ConditionType != state.type)
        {
            return;
        }

        if (state.status >= mCurrAchieveBattle.ConditionPara)
        {
            mEnterConditionLbl.text = mCurrAchieveBattle.SceneDesc + ColorOperation.MakeGreenColor(
                string.Format("({0}/{1})", state.status, mCurrAchieveBattle.ConditionPara));
        }
        else
        {
            mEnterConditionLbl.text = mCurrAchieveBattle.SceneDesc + ColorOperation.MakeRedColor(
                string.Format("({0}/{1})", state.status, mCurrAchieveBattle.ConditionPara));
        }
    }

    private IEnumerator WaitSelectFirstTab()
    {
        yield return 0;
        // Unity's overloaded null check is true once the component has been destroyed, so the
        // coroutine stops if the screen closed during the wait.
        if (this == null || this.gameObject == null)
        {
            yield break;
        }

        if (mTopTabLayout.childrens.Count > 0)
        {
            // Sent as a message so the tab's own click handling runs; it raises no error if
            // nothing receives it.
            mTopTabLayout.childrens[0].tran.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        }
    }

    private void OnChooseTopTabs(object obj)
    {
        //清理之前的加的左侧结果
        for (int i = 0; i < mLeftTabs.Count; i++)
        {
            GameObject.Destroy(mLeftTabs[i]);
        }
        mLeftTabs.Clear();
        mLeftTabLayout.childrens.Clear();

        // obj is the boxed int user_data set on the left tab's parent top tab, so the cast expects
        // an int.
        int topIndex = (int)obj;

        var tabInfos = Client.AchieveMgr.GetLeftTabIndexs(topIndex);
        for (int i = 0; i < tabInfos.Count; i++)
        {
            var newTab = NGUITools.AddChild(mLeftTabLayout.gameObject, mLeftTabPrefab);
            mLeftTabLayout.AddChild(newTab, false);
            GameObjectOperator.SetGameObjectActive(newTab);
            var tabMaker = newTab.GetComponent<UIRadioComplexButton>();
            tabMaker.user_data_recvs = new GameObject[] { gameObject };
            tabMaker.user_data = tabInfos[i].Index;
            tabMaker.GetComponentInChildren<UILabel>().text = tabInfos[i].Title;
            tabMaker.user_data_send_name = "OnChooseLeftTabs";

            var flag = tabMaker.GetComponent<AchieveLeftConditionFlag>();
            // Assigning the type makes the left-tab flag evaluate right away.
            flag.ConditionType = tabInfos[i].Index;

            mLeftTabs.Add(newTab);
        }
        mLeftTabLayout.mRefreshCount++;

        StartCoroutine(WaitSelectLeftCell());
    }

    private IEnumerator WaitSelectLeftCell()
    {
        yield return 0;
        if (this == null || this.gameObject == null)
        {
            yield break;
        }

        if(mLeftTabs.Count > 0)
        {
            mLeftTabs[0].SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Picks the anchor for the visible window. It takes the first playable battle, else the first
    /// one not passed, else the last battle when all are passed. It then returns up to three
    /// battles around that anchor.
    /// </summary>
    private List<AchieveBattle> ProcessNearBattles(List<AchieveBattle> battles)
    {
        var list = new List<AchieveBattle>();
        int realIndex = -1;
        for (int i = 0; i < battles.Count; i++)
        {
            if (battles[i].CanPlay)
            {
                realIndex = i;
                break;
            }
        }
        if (realIndex == -1)
        {
            int firstUnOpenIndex = -1;
            for (int i = 0; i < battles.Count; i++)
            {
                //找到第一个未通关的.
                if (battles[i].ShowCode != AchieveBattle.ShowCodeEnum.HAVE_PASSSED)
                {
                    firstUnOpenIndex = i;
                    break;
                }
            }
            if (firstUnOpenIndex == -1)
            {
                return ProcessBattles_imp(battles.Count - 1, battles);
            }
            else
            {
                return ProcessBattles_imp(firstUnOpenIndex, battles);
            }
        }
        else
        {
            return ProcessBattles_imp(realIndex, battles);
        }
    }

    /// <summary>
    /// Returns up to three consecutive battles that start at the anchor, and slides back near the
    /// end so the anchor stays included. With five battles, anchor 1 gives 1, 2, 3; anchor 3 gives
    /// 2, 3, 4; anchor 4 also gives 2, 3, 4.
    /// </summary>
    private List<AchieveBattle> ProcessBattles_imp(int canPlayIndex, List<AchieveBattle> battles)
    {
        // A negative anchor is treated as the first battle.
        if (canPlayIndex < 0)
        {
            canPlayIndex = 0;
        }

        List<AchieveBattle> list = new List<AchieveBattle>();
        if (canPlayIndex + 2 < battles.Count)
        {
            list.Add(battles[canPlayIndex + 0]);
            list.Add(battles[canPlayIndex + 1]);
            list.Add(battles[canPlayIndex + 2]);
        }
        else if (canPlayIndex + 1 < battles.Count)
        {
            if (canPlayIndex - 1 >= 0)
            {
                list.Add(battles[canPlayIndex - 1]);
            }
            list.Add(battles[canPlayIndex + 0]);
            list.Add(battles[canPlayIndex + 1]);
        }
        else
        {
            if (canPlayIndex - 2 >= 0)
            {
                list.Add(battles[canPlayIndex - 2]);
            }
            if (canPlayIndex - 1 >= 0)
            {
                list.Add(battles[canPlayIndex - 1]);
            }
            list.Add(battles[canPlayIndex]);
        }
        return list;
    }

    private void OnChooseLeftTabs(object obj)
    {
        //清理之前的加的右侧结果
        for (int i = 0; i < mRightSceneCells.Count; i++)
        {
            GameObject.Destroy(mRightSceneCells[i]);
        }
        mRightSceneCells.Clear();

        // The spring is disabled so it does not move the layout away from the position set below.
        var sp = mRightSceneCellLayout.GetComponent<SpringPosition>();
        if (sp != null)
        {
            sp.enabled = false;
        }

        mRightSceneCellLayout.transform.localPosition = mRightCellParentOrgPos;

        mRightSceneCellLayout.childrens.Clear();

        int leftIndex = (int)obj;

        var battles = Client.AchieveMgr.GetBattlesByConditionType(leftIndex);

        //处理只显示最近的几场战斗：显示胜利的最后一场战斗后的3场战斗。
        battles = ProcessNearBattles(battles);

        // This is an index within the displayed window, not within the sheet, and it falls back to
        // 0 when no cell is playable.
        int selectCellIndexInLayout = -1;

        for (int i = 0; i < battles.Count; i++)
        {
            var p = NGUITools.AddChild(mRightSceneCellLayout.gameObject, mRightSceneCellPrefab);
            mRightSceneCellLayout.AddChild(p, false);
            GameObjectOperator.SetGameObjectActive(p);
            var cell = p.GetComponent<SceneChooseCellController>();
            cell.Target = gameObject;
            ModelGameScene gs = new ModelGameScene();
            gs.LoadConfig(CDataMgr.GameScene, CDataMgr.GameScene.GetData(battles[i].SceneID));
            cell.IsAchieveScene = true;
            cell.SetCellData(gs, battles[i].CanPlay);
            if (battles[i].CanPlay && selectCellIndexInLayout == -1)
            {
                selectCellIndexInLayout = i;
            }
            // The ShowCode value is used as a text id; playable cells show it in green, others in
            // gold.
            string codeText = CDataMgr.GetText((int)battles[i].ShowCode);
            if (battles[i].CanPlay)
            {
                cell.mTag.text = ColorOperation.MakeGreenColor(codeText);
            }
            else
            {
                cell.mTag.text = ColorOperation.MakeGoldColor(codeText);
            }

            mRightSceneCells.Add(p);
        }

        if (selectCellIndexInLayout == -1)
        {
            selectCellIndexInLayout = 0;
        }

        // Shifts the row left by 247 plus the layout spacing for each cell before the selected
        // one. With index 2 and spacing 10, the row moves 514 units left.
        mRightSceneCellLayout.transform.localPosition = mRightCellParentOrgPos - new Vector3((247 + mRightSceneCellLayout.space) * selectCellIndexInLayout, 0, 0);

        mRightSceneCellLayout.mRefreshCount += 2;

        StartCoroutine(WaitSelectRightCell(selectCellIndexInLayout));
    }

    private IEnumerator WaitSelectRightCell(int index)
    {
        yield return 0;
        if (this == null || this.gameObject == null)
        {
            yield break;
        }

        // Skips the click when the index lies past the cells that were built.
        if (mRightSceneCells.Count > index)
        {
            mRightSceneCells[index].SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Reselecting the current scene does nothing. A new scene gets its row looked up by SceneID,
    /// its awards rebuilt, and the label reset to the plain description. The progress fraction
    /// appears only when OnReceiveStateEve handles a state of the matching type.
    /// </summary>
    private void OnSelectScene(ModelGameScene selectScene)
    {
        if (selectScene != null)
        {
            if (mCurrAchieveBattle == null || selectScene.SceneID != mCurrAchieveBattle.SceneID)
            {
                mCurrAchieveBattle = new AchieveBattle(selectScene.SceneID, -1);

                RefreshUI();

                mEnterConditionLbl.text = mCurrAchieveBattle.SceneDesc;

                //发送状态通知.
                CClientSendMessage.SendAchieveBattleState(mCurrAchieveBattle.SceneID);
            }
        }
    }

    private void RefreshUI()
    {
        // RefreshAwards reads mCurrAchieveBattle, so nothing is rebuilt before a scene is
        // selected.
        if (mCurrAchieveBattle == null)
        {
            return;
        }
        //刷新奖励
        RefreshAwards();
    }

    //刷新奖励
    private void RefreshAwards()
    {
        // Destroys the rewards shown earlier and clears the layout's list, so items from the
        // previous battle do not remain.
        for (int i = 0; i < RewardParentLayout.childrens.Count; i++)
        {
            GameObject.Destroy(RewardParentLayout.childrens[i].tran.gameObject);
        }
        RewardParentLayout.childrens.Clear();

        var awards = mCurrAchieveBattle.Awards;
        for (int i = 0; i < awards.Count; i++)
        {
            //新建一个奖励预设的克隆
            var rewardItem = NGUITools.AddChildNotLoseScale(RewardParentLayout.gameObject, mAwardPrefab);
            GameObjectOperator.SetGameObjectActive(rewardItem);

            //获取组件
            var baseItemCell = rewardItem.GetComponent<EquipBaseItemCell>();

            baseItemCell.SetItem(CItem.NewItem(awards[i].ItemId));
            baseItemCell.SetItemCount(awards[i].ItemCount);

            //添加到集合中
            RewardParentLayout.AddChild(rewardItem, false);
        }

        RewardParentLayout.mRefreshCount++;
    }

    private void OnEnterBtn()
    {
        if (mCurrAchieveBattle == null)
        {
            return;
        }

        // The current scene fields are set before the enter request is sent.
        Client.CurrentScene.ID = mCurrAchieveBattle.SceneID;
        Client.CurrentScene.Type = 0;
        Client.CurrentScene.PveOne_Type = 17;

        //进入副本.
        CClientSendMessage.SendAchieveBattleEnter(mCurrAchieveBattle.SceneID);
    }
}
