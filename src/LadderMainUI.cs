/*
 * Drives the ladder screen. Start loads all ladder pages into the page controller, opened at the
 * player's current ladder. It then takes two avatar controllers from the parent container's
 * RefObject list and hands them to the first two LadderPage children. The bottom area shows one of
 * two label groups. A ladder the player has reached shows its name, level, points and a progress
 * bar. A ladder not yet reached shows the points and win streak it requires. TurnToPage refreshes
 * that area from the page now displayed.
 */
using UnityEngine;
public class LadderMainUI : MonoBehaviour {
    public PageViewController pageCtrl;


    public EquipGroupAvatarShowController Avatar1;
    public EquipGroupAvatarShowController Avatar2;

    public UILabel CurLadderName;
    public UILabel CurLadderPoint;
    public UISlider CurLadderProcess;

    public UILabel ConditionLabel;
    public UILabel PointCondition;
    public UILabel WinCondition;

    void Start()
    {
        pageCtrl.SetDataSources<LadderLineData>(Client.LadderManager.LadderPageDatas, GetRightPageIndex());

        //从Container上获取模型的控制器
        UIParentMessageContainer container = this.transform.parent.GetComponent<UIParentMessageContainer>();
    
        // Without the container, Start stops here, so no avatars are assigned and the bottom info
        // is not filled.
        if (container == null)
        {
            return;
        }
        // Expects RefObject to hold at least two objects that carry avatar controllers.
        Avatar1 = container.RefObject[0].GetComponent<EquipGroupAvatarShowController>();
        Avatar2 = container.RefObject[1].GetComponent<EquipGroupAvatarShowController>();

        LadderPage[] pages = pageCtrl.GetComponentsInChildren<LadderPage>(true);
        if (pages == null || pages.Length == 0)
        {
            return;
        }
        if (pages.Length > 0)
        {
            pages[0].SetShowAvatar(Avatar1);
        }
        if (pages.Length > 1)
        {
            pages[1].SetShowAvatar(Avatar2);
        }
        // Fills the bottom info from the first ladder entry.
        RefreshLeftBottomInfo(Client.LadderManager.LadderPageDatas[0]);
    }
    /// <summary>
    /// Returns the last index whose Ladder equals CurLadder, or 0 when none matches.
    /// </summary>
    int GetRightPageIndex()
    {
        int rightIndex = 0;
        for (int i = 0; i < Client.LadderManager.LadderPageDatas.Count; i++)
        {
            if (Client.LadderManager.LadderPageDatas[i].Ladder == Client.LadderManager.CurLadder)
            {
                rightIndex = i;
            }
        }
        return rightIndex;
    }
    private void TurnToPage()
    {
        
        // Reads the page controller's current page data as LadderLineData.
        LadderLineData curPageData = pageCtrl.CurPageData as LadderLineData;
        RefreshLeftBottomInfo(curPageData);
    }
    /// <summary>
    /// 刷新底部左半部分分数显示
    /// </summary>
    /// <param name="data"></param>
    void RefreshLeftBottomInfo(LadderLineData data)
    {
        if (Client.LadderManager.IsArrichSpecificLadder(data.Ladder))
        {

            SwitchRightBottomInfo(true);
            if (Client.LadderManager.CurLadder == data.Ladder)
            {
                CurLadderName.text = string.Format(CDataMgr.GetText(45211), Client.LadderManager.CurLadderName, Client.LadderManager.CurLevel);
                CurLadderPoint.text = string.Format(CDataMgr.GetText(45213), Client.LadderManager.CurPoint, Client.LadderManager.CurLevelMaxPoint);
                // Progress is points over the level maximum. For example, 30 of 120 gives 0.25.
                CurLadderProcess.sliderValue = (float)Client.LadderManager.CurPoint / (float)Client.LadderManager.CurLevelMaxPoint;
            }
            else
            {
                //暂定设置
                CurLadderName.text = string.Format(CDataMgr.GetText(45211), data.LadderName, 9);
                // For a reached ladder that is not the current one, the name shows level 9, the
                // maximum comes from that ladder's level-9 row, and the bar is full.
                int maxPoints = LadderManager.GetFieldInfoFromSpecificLadderLine<int>(data.Ladder,9,WDB_Ladders.MaxNeedPoints);
                CurLadderPoint.text = string.Format(CDataMgr.GetText(45213), Client.LadderManager.CurPoint, maxPoints);
                CurLadderProcess.sliderValue = 1.0f;
            }
        }
        else
        {
            SwitchRightBottomInfo(false);
            ConditionLabel.text = CDataMgr.GetText(45215);
            // Shows the requirement as MinNeedPoints minus one; for example, 500 is shown as 499.
            PointCondition.text = string.Format(CDataMgr.GetText(45213), Client.LadderManager.CurPoint, data.MinNeedPoints - 1);
            WinCondition.text = string.Format(CDataMgr.GetText(45214),Client.LadderManager.WinSteakCount, data.WinningStreak_1);
        }
    }

    /// <summary>
    /// The two label groups are toggled in opposite directions, so exactly one group is visible.
    /// </summary>
    void SwitchRightBottomInfo(bool visiable)
    {
        CurLadderName.gameObject.SetActive(visiable);
        CurLadderPoint.gameObject.SetActive(visiable);
        CurLadderProcess.gameObject.SetActive(visiable);

        ConditionLabel.gameObject.SetActive(!visiable);
        PointCondition.gameObject.SetActive(!visiable);
        WinCondition.gameObject.SetActive(!visiable);
    }


    void OnLadderBtnClick()
    {
        this.gameObject.SetActive(false);
    }


    void OnDestroy()
    {
        // Deactivates both avatar controllers taken from the container, since they are not
        // children of this object.
        GameObjectOperator.SetGameObjectUnActive(Avatar1);
        GameObjectOperator.SetGameObjectUnActive(Avatar2);
    }
    void OnClose()
    {
        this.gameObject.SetActive(false);
    }
}
