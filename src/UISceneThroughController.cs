/*
 * Stage-selection screen for scene-through mode. A fixed row of content slots shows a window of
 * consecutive stage indices: JumpToCurrentThroughScene positions the window around the player's
 * current stage, and MoveSceneContentSteps shifts it one stage left or right. Checking a slot sets
 * mCheckedContentId, and RefreshCheckedContent then writes the selected index to the manager,
 * looks up the scene id, fills the detail panel and refreshes the award hint. Buttons send
 * enter-battle, fast-pass and reset requests. Their results arrive through the
 * FastSceneThroughResult and SceneThroughReset events, which are subscribed in Awake and removed
 * in OnDestroy, and which re-centre the window.
 */
using UnityEngine;
using System.Collections.Generic;
using net_protocol;

public class UISceneThroughController : MonoBehaviour
{
    public List<UISceneThroughContent> SceneThroughContentList;     
    
    public UITexture BackgroundTexture;

    public UILabel CurrentSceneCharacteristicLabel;
    public UILabel RoleSwordLabel;
    public UILabel RequiredSwordLabel;
    public UILabel ContinueThroughLabel;
    public UILabel BackToThroughLabel;

    public UILabel PointsTextLabel;
    public UILabel PointsNumLabel;

    public GameObject ResetSceneThroughBtn;
    public GameObject FastThroughButton;
    public GameObject ContinueThroughButton;
    public GameObject BackToThroughButton;
    public GameObject ThroughAgainButton;

    public GameObject RankingListGo;

    public  UISceneThroughAwardHint AwardHint;

    /// <summary>
    /// Scene id of the checked stage, set by RefreshCheckedContent and used by OnContinueThrough
    /// when entering battle.
    /// </summary>
    private SafeInteger mSelectedSceneId = 0;
    /// <summary>
    /// A slot position from 0 to Count - 1, not a stage index.
    /// </summary>
    private int mCheckedContentId = 0;

    private static readonly int mRoleContentPos = 2;                            // 主角关卡在第3位 从0开始计算


    void RefreshSceneContent(UISceneThroughContent content)
    {
        CurrentSceneCharacteristicLabel.text = CDataMgr.SceneThrough.GetData<string>(content.SceneIndex, WDB_SceneThrough.LevelCharacteristics);

        int roleSword = Client.CurPlayerBattleAttr.combat_power;
        int needSword = CDataMgr.SceneThrough.GetData<int>(content.SceneIndex, WDB_SceneThrough.NeedSword);

        // Combat power is coloured green when it meets the stage requirement and red otherwise.
        if (roleSword >= needSword)
        {
            RoleSwordLabel.color = ColorOperation.GreenColor;
        }
        else
        {
            RoleSwordLabel.color = Color.red;
        }
        RoleSwordLabel.text = roleSword.ToString();

        RequiredSwordLabel.text = needSword.ToString();


        // On the current stage, fast-pass and continue are offered. Any other stage offers a way
        // back to the current one, and replay is offered only for stages below the current index.
        if (content.SceneIndex == (int) Client.SceneThroughManager.CurrentSceneThroughIndex)
        {
            FastThroughButton.SetActive(true);
            ContinueThroughButton.SetActive(true);
            BackToThroughButton.SetActive(false);
            ThroughAgainButton.SetActive(false);
        }
        else
        {
            FastThroughButton.SetActive(false);
            ContinueThroughButton.SetActive(false);
            BackToThroughButton.SetActive(true);

            if (content.SceneIndex > (int) Client.SceneThroughManager.CurrentSceneThroughIndex)
            {
                ThroughAgainButton.SetActive(false);
            }
            else
            {
                ThroughAgainButton.SetActive(true);
            }


            BackToThroughLabel.text = string.Format(CDataMgr.GetText(EClientText.E_CT_41009), Client.SceneThroughManager.CurrentSceneThroughIndex);
        }
    }

    void MoveSceneContentSteps(int deltaSteps)
    {
        int minIndex = 1;
        // The last slot may not pass the current index plus Count minus mRoleContentPos, capped at
        // the record count. With Count 5 and current stage 10 that limit is 13, which the window
        // placed by JumpToCurrentThroughScene already reaches.
        int maxIndex = Mathf.Min((int)Client.SceneThroughManager.CurrentSceneThroughIndex + SceneThroughContentList.Count - mRoleContentPos, CDataMgr.SceneThrough.GetRecordCount());
        // A move is rejected whole, with no partial shift, if either end of the window would leave
        // 1 to maxIndex; a zero step is also ignored.
        if ((deltaSteps < 0 && SceneThroughContentList[0].SceneIndex + deltaSteps < minIndex) || (deltaSteps > 0 && SceneThroughContentList[SceneThroughContentList.Count - 1].SceneIndex + deltaSteps > maxIndex) || deltaSteps == 0)
        {
            return;
        }

        for (int i = 0; i < SceneThroughContentList.Count; i++)
        {
            SceneThroughContentList[i].SceneIndex += deltaSteps;
            SceneThroughContentList[i].RefreshPresent();
        }

        // The checked slot moves opposite to the window so the same stage stays checked. If that
        // would leave the row, it is clamped: slot 0 moved by +1 stays at slot 0, which now holds
        // a different stage.
        mCheckedContentId = Mathf.Clamp(mCheckedContentId - deltaSteps, 0, SceneThroughContentList.Count - 1);
        SceneThroughContentList[mCheckedContentId].CheckBox.isChecked = true;
        
        this.RefreshCheckedContent();
    }

    void JumpToCurrentThroughScene(bool needUpdateCheckbox)
    {
        for (int i = 0; i < SceneThroughContentList.Count; i++)
        {
            // Near the start the window begins at the current index, so current 1 gives slots 1,
            // 2, 3 and onward.
            if ((int)(Client.SceneThroughManager.CurrentSceneThroughIndex) < mRoleContentPos)
            {
                SceneThroughContentList[i].SceneIndex = (int) Client.SceneThroughManager.CurrentSceneThroughIndex + i;
            }
            else if ((int)(Client.SceneThroughManager.CurrentSceneThroughIndex) > CDataMgr.SceneThrough.GetRecordCount() - SceneThroughContentList.Count + mRoleContentPos)
            {
                SceneThroughContentList[i].SceneIndex = CDataMgr.SceneThrough.GetRecordCount() - SceneThroughContentList.Count + i + 1;
            }
            else
            {
                // Worked example: current 10 with Count 5 gives slots 9 to 13, so the current
                // stage lands in slot mRoleContentPos - 1.
                SceneThroughContentList[i].SceneIndex = (int) (Client.SceneThroughManager.CurrentSceneThroughIndex) - mRoleContentPos + i + 1;
            }

            SceneThroughContentList[i].RefreshPresent();

            // Awake passes false because it marks the current slot through startsChecked instead.
            if (needUpdateCheckbox && SceneThroughContentList[i].SceneIndex == (int) Client.SceneThroughManager.CurrentSceneThroughIndex)
            {
                SceneThroughContentList[i].CheckBox.isChecked = true;
                RefreshCheckedContent();
            }
        }
        // The reset button is re-evaluated after every repositioning, since a reset or fast pass
        // changes the current index.
        SetSceneThroughResetBtn();
    }

    void RefreshCheckedContent()
    {
        Client.SceneThroughManager.CurrentSelectSceneThroughIndex = SceneThroughContentList[mCheckedContentId].SceneIndex;
        mSelectedSceneId = CDataMgr.SceneThrough.GetData<int>(SceneThroughContentList[mCheckedContentId].SceneIndex, WDB_SceneThrough.SceneID);

        RefreshSceneContent(SceneThroughContentList[mCheckedContentId]);

        AwardHint.RefreshAwardHint((int)Client.SceneThroughManager.CurrentSelectSceneThroughIndex);
    }


    void Awake()
    {
        // The synchronously loaded texture is released in OnDestroy.
        BackgroundTexture.material = Singleton<Client>.Instance.BundleManager.SyncLoadTex("SceneThrough/SceneThroughBackground.jpg", false);

        JumpToCurrentThroughScene(false);
        
        for (int i = 0; i < SceneThroughContentList.Count; i++)
        {
            if (SceneThroughContentList[i].SceneIndex == (int) (Client.SceneThroughManager.CurrentSceneThroughIndex))
            {
                SceneThroughContentList[i].CheckBox.startsChecked = true;
            }
        }

        // The label chosen here depends on whether the current index is at most 1.
        if ((int)Client.SceneThroughManager.CurrentSceneThroughIndex <= 1)
        {
            ContinueThroughLabel.text = CDataMgr.GetText(41024);        //开启下一关        
        }
        else
        {
            ContinueThroughLabel.text = CDataMgr.GetText(41008);        //继续闯关        
        }

        EClientText textID;
        long pointNum = 0;
        // When no points have been earned this week, last week's total is shown with different
        // text.
        if (Client.SceneThroughManager.PointsThisWeek == 0)
        {
            textID = EClientText.E_CT_41018;
            pointNum = Client.SceneThroughManager.PointsLastWeek;
        }
        else
        {
            textID = EClientText.E_CT_41006;
            pointNum = Client.SceneThroughManager.PointsThisWeek;
        }

        SetPointNum(textID, pointNum);

        Singleton<Client>.Instance.FastSceneThroughResult += OnFastThroughResult;
        Singleton<Client>.Instance.SceneThroughReset += OnSceneThroughReset;
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.FastSceneThroughResult -= OnFastThroughResult;
        Singleton<Client>.Instance.SceneThroughReset -= OnSceneThroughReset;

        BackgroundTexture.ReleaseSyncLoadMaterial();
    }

    private void OnSceneThroughReset()
    {
        JumpToCurrentThroughScene(true);
    }


    void Update()
    {
        // Drives the client's per-frame update while this screen is active.
        Singleton<Client>.Instance.Update();
    }

    void OnLeftSceneClick()
    {
        this.MoveSceneContentSteps(-1);
    }

    void OnRightSceneClick()
    {
        this.MoveSceneContentSteps(1);
    }

    void OnCheckChanged(bool isChecked)
    {
        if (!isChecked)
        {
            return;
        }

        // The first checked slot wins; if none is checked, mCheckedContentId keeps its old value.
        for (int i = 0; i < SceneThroughContentList.Count; i++)
        {
            if (SceneThroughContentList[i].CheckBox.isChecked)
            {
                mCheckedContentId = i;
                break;
            }
        }

        this.RefreshCheckedContent();
    }

    void OnContinueThrough()
    {
        int roleSword = Client.CurPlayerBattleAttr.combat_power;
        int needSword = CDataMgr.SceneThrough.GetData<int>(SceneThroughContentList[mCheckedContentId].SceneIndex, WDB_SceneThrough.NeedSword);

        // Combat power is checked again before entering; on failure only a tip is shown and
        // nothing is sent.
        if (roleSword < needSword)
        {
            Client.DoTishiCentreSimple((int)EClientText.E_CT_41015, 1);
        }
        else
        {
            // The scene id and PvE type are set on the client before the enter request is sent.
            Client.CurrentScene.ID = (int)mSelectedSceneId;
            Client.CurrentScene.PveOne_Type = EPveOneType.E_PVE_ONE_SceneThrough;
            CClientSendMessage.SendEnterSceneThroughBattle((int)Client.SceneThroughManager.CurrentSelectSceneThroughIndex);
        }
    }

    void OnFastThrough()
    {
        // Above the discounted historical maximum the fast pass is requested at once. Otherwise a
        // confirmation box showing the cost and that maximum appears first, and the request is
        // sent only on confirm.
        if ((int)Client.SceneThroughManager.CurrentSceneThroughIndex > Client.SceneThroughManager.DiscountedHistoricalMaxSceneNo)
        {
            CClientSendMessage.SendSceneThroughFastPassing(); 
        }
        else
        {
            int moneyToFast = Client.SceneThroughManager.FastThroughRequireMoney;
            MessageBox mb = new MessageBox();
            mb.Show(string.Format(CDataMgr.GetText(EClientText.E_CT_41027), moneyToFast, Client.SceneThroughManager.DiscountedHistoricalMaxSceneNo), this.gameObject, () =>
            {
                CClientSendMessage.SendSceneThroughFastPassing();
            }, null);
        }
    }

    void OnFastThroughResult(int curSceneIndex, List<S2CSceneThroughPassedAward> awardsList)
    {
        FastThroughController.Open(curSceneIndex, awardsList);
        // After a fast pass, this week's points are always shown.
        SetPointNum(EClientText.E_CT_41006, Client.SceneThroughManager.PointsThisWeek);
        JumpToCurrentThroughScene(true);
    }

    void SetPointNum(EClientText textId, long point)
    {
        // The number label is cleared and the point count is appended to the text label instead.
        PointsNumLabel.text = string.Empty;
        PointsTextLabel.text = CDataMgr.GetText(textId) + point.ToString();
    }

    void OnBackToThrough()
    {
        JumpToCurrentThroughScene(true);
    }

    void OnThroughAgain()
    {
        // Replay reuses the continue path for the checked slot, including its combat power check.
        this.OnContinueThrough();
    }

    void OnOpenRankingList()
    {
        RankingListGo.SetActive(true);
        // The ranking list's radio button is chosen only when the component is found under it.
        ButtonEnableController baseButton = RankingListGo.GetComponentInChildren<ButtonEnableController>();
        if (baseButton != null)
        {
            baseButton.ChooseRadioBtnByCode(RadioBtnIndex.SceneThrough);       
        }
    }

    void SetSceneThroughResetBtn()
    {
        // The reset button is hidden when no resets are allowed at all, and shown but disabled
        // while the current index is 1.
        if (Client.SceneThroughManager.GetSceneThroughResetMaxCount() > 0)
        {
            ResetSceneThroughBtn.SetActive(true);
            if ((int)Client.SceneThroughManager.CurrentSceneThroughIndex == 1)
            {
                ResetSceneThroughBtn.GetComponent<UIImageButton>().enable = false;
            }
            else
            {
                ResetSceneThroughBtn.GetComponent<UIImageButton>().enable = true;
            }
        }
        else
        {
            ResetSceneThroughBtn.SetActive(false);
        }
    }

    void OnResetSceneThrough()
    {
        int alreadyReset = Client.QueryDayCountByType(DayCountEnum.THROUGH_RESET_TIMES);
        int leastPrice = CDataMgr.GameConfig.GetData<int>((int)WDB_GameConfig.eExpression.SceneThroughResetMinCost, WDB_GameConfig.Param);
        int addPrice = CDataMgr.GameConfig.GetData<int>((int)WDB_GameConfig.eExpression.SceneThroughResetAddCost, WDB_GameConfig.Param);
        // Worked example: a minimum of 50, a step of 20 and 2 resets already used today give a
        // price of 90.
        int curPrice = leastPrice + alreadyReset * addPrice;

        MessageBox mb = new MessageBox();
        mb.Show(string.Format(CDataMgr.GetText(41037),curPrice), this.gameObject, () =>
        {
            CClientSendMessage.SendSceneThroughReset();
        }, null);
    }

    void OnClose()
    {
        // The server is told the player is leaving before the hall level loads.
        CClientSendMessage.SendGoOutSceneThrough();
        Singleton<Client>.Instance.AsyncLoadLevel("GameHall", EClientState.E_CS_Hall);

    }

}
