/*
 * Scene controller for the 7v7 lobby. Awake stores itself in the static Owner, sets the scene id
 * from config, starts FightSevenControl and subscribes handlers to client events. It then sends
 * the buffer list and quick-match requests. Button handlers join or leave the queue, buy extra
 * entries through a confirm dialog, start or claim the quick battle, and open the help, equipment
 * and shop screens. SetButtonState turns the quick-match status into FightSevenControl's label,
 * countdown and isAward values, and OnDestroy removes the handlers Awake added.
 */
using UnityEngine;
using net_protocol;

public class PVPSevenControl : MonoBehaviour
{
    public static PVPSevenControl Owner;

    public FightSevenControl FightControl;
    public GameObject EnterButton;
    public GameObject PropertyObj;

    // 角色组
    public int RoleGroup = 0;
    public bool HasBeenQuit = false;
	public BackgroundGenerator backGenerator;
    void Awake()
    {
        Owner = this;
        // 根据配表获得，当前是几号场景
        if (Client.PvpMgr != null)
        {
            // Scene id from config row 261; the buffer list request below also sends it.
            Client.PvpMgr.CurSceneId = CDataMgr.GameConfig.GetData<int>(261, WDB_GameConfig.Param);
        }

        // 连接信号
        if (FightControl != null)
        {
            FightControl.gameObject.SetActive(true);
            FightControl.InitRoleInfo();

            if (Client.Pvp != null)
            {
                // Server state changes go straight to FightSevenControl, which redraws the entry
                // button and the counters.
                Client.Pvp.SevenPvpChange += FightControl.SetEnterButtonText;
                Client.Pvp.SevenPvpQuickEnd += SetPVPSevenQuickEnd;
                Client.Pvp.SevenPvpQuickEnter += SetPVPSevenQuickEnter;
                Client.Pvp.SevenPvpQuickStart += SetPVPSevenQuickStart;
            }
            Singleton<Client>.Instance.DayCountUpdate += FightControl.SetDayCount;
        }
        CClientSendMessage.SendGetBufferList(Client.PvpMgr.CurSceneId);
        // Loads the AssistShop prefab and attaches it under PropertyObj.
        NGUITools.AddChildNotLoseScale(PropertyObj, Resources.Load(UIPrefabDummy.GetUIPrefabPath("HeroGang/AssistShop")) as GameObject);
        CClientSendMessage.SendSevenQuickEnterMessage();
    }

    void Start()
    {
        EnterButton.SetActive(false);
		backGenerator.SetTitle(47375);
    }
    private static MessageBox.OnOK acq;
    void Update()
    {
        Singleton<Client>.Instance.Update();
    }

    void OnClose()
    {
        // Only a queued player is taken out of the queue before returning to the hall.
        if (Client.PvpSevenMgr.SevenPKState == ENUM_SEVENPK_STATE.Ready)
        {
            CClientSendMessage.SendSevenPKLeaveMessage();
        }

        Singleton<Client>.Instance.AsyncLoadLevel("GameHall", EClientState.E_CS_Hall);
        // Resetting PvpType means later checks of it no longer see 7v7.
        Client.CurrentScene.PvpType = (int)PVP_TYPE.PVP_NONE;
    }

    void RefreshCount()
    {
        //弹出购买

        if (FightControl.ExlDiamondCount > FightControl.DiamondCount)
        {
            MessageBox mw = new MessageBox();
            // The price shown is config row 251 plus 10 for each purchase already made: a base of
            // 50 with 2 bought shows 70.
            mw.Show(string.Format(CDataMgr.GetText(47372), CDataMgr.GameConfig.GetData<int>(251, WDB_GameConfig.Param) + FightControl.DiamondCount * 10, FightControl.DiamondCount, FightControl.ExlDiamondCount), gameObject, delegate()
            {
                //表扣钱数
                if (Client.ClientRole.coin >= CDataMgr.GameConfig.GetData<int>(251,WDB_GameConfig.Param))
                {
                    CClientSendMessage.SendBuyCountMessage();
                }
                else
                {
                    Client.DoTishiCentre(0, CDataMgr.GetText(5205), 2);
                }
            });
        }
        else
        {
            if (CDataMgr.Vip.GetData<int>(Client.VipMgr.Vip.Level + 1, WDB_VipField.Level) == 0) //已是最大的vip
            {
                Client.DoTishiCentreSimple(47374, 1);
            }
            else
            {
                Client.DoTishiCentreSimple(47373, 1);
            }
        }
    }
    void OnEnter()
    {
        CContainer item = Client.Inventory.GetContainerEx(0);
        // Entry is refused when bag container 0 has no free slot.
        if (item.GetFreeCount() == 0)
        {
            Client.ShowSystemText(EClientText.E_CT_2104);
            return;
        }
        // With no free entries left, the purchase flow replaces the join request.
        if (FightControl.FreeCount <= 0)
        {
            RefreshCount();
        }
        else
        {
            // The button toggles: None sends ready, Ready sends leave, and other states do
            // nothing.
            if (Client.PvpSevenMgr.SevenPKState == ENUM_SEVENPK_STATE.None)
            {
                CClientSendMessage.SendSevenPKReadyMessage();
            }
            else if (Client.PvpSevenMgr.SevenPKState == ENUM_SEVENPK_STATE.Ready)
            {
                CClientSendMessage.SendSevenPKLeaveMessage();
            }
        }
    }
    /// <summary>
    /// Quick end and quick start refresh both the button and the whole role panel; quick enter
    /// refreshes only the button.
    /// </summary>
    public void SetPVPSevenQuickEnd()
    {
        SetButtonState();
        FightControl.InitRoleInfo();
    }
    public void SetPVPSevenQuickEnter()
    {
        SetButtonState();
    }

    public void SetPVPSevenQuickStart()
    {
        SetButtonState();
        FightControl.InitRoleInfo();
    }
    void SetButtonState()
    {
        // Nothing changes unless the manager, FightSevenControl and both quick battle widgets are
        // present.
        if (Client.PvpSevenMgr != null && FightControl != null && FightControl.Label_QuickBattle != null && FightControl.Button_QuickBattle != null)
        {
            switch (Client.PvpSevenMgr.SevenQuickData.status)
            {
                case (int)SEVENVSSEVEN_MATCHER.MATCHER_NONE:
                    {
                        FightControl.Label_QuickBattle.text = CDataMgr.GetText(47455);
                        FightControl.quickTime = 0f;
                        FightControl.isAward = true;
                    }
                    break;
                case (int)SEVENVSSEVEN_MATCHER.MATCHER_ING:
                    {
                        // The countdown runs five seconds past the server time, so 60 becomes 65;
                        // Update fills the label from it.
                        FightControl.quickTime = Client.PvpSevenMgr.SevenQuickData.time+5;
                        FightControl.isAward = true;
                    }
                    break;
                case (int)SEVENVSSEVEN_MATCHER.MATCHER_REWARD:
                    {
                        FightControl.Label_QuickBattle.text = CDataMgr.GetText(7074);
                        // With isAward false and quickTime zero, Update sets isAward back to true
                        // on the next frame, which enables the claim in FastAward.
                        FightControl.isAward = false;
                        FightControl.quickTime = 0f;
                    }
                    break;
            }
        }
    }
    void FastAward()
    {
        // Players below the minimum level of row 0 get a tip that carries that level, and nothing
        // is sent.
        if (Client.ClientRole.level < CDataMgr.SevenKillReward.GetDataByNumber<int>(0, WDB_SevenKillReward.MinLevel))
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(7064), CDataMgr.SevenKillReward.GetDataByNumber<int>(0, WDB_SevenKillReward.MinLevel));
            return;
        }
        if (Client.PvpSevenMgr != null && Client.PvpSevenMgr.SevenQuickData != null)
        {
            switch (Client.PvpSevenMgr.SevenQuickData.status)
            {
                case (int)SEVENVSSEVEN_MATCHER.MATCHER_NONE:
                    // Starting a quick battle needs a free entry; with none left, the purchase
                    // dialog opens instead.
                    if (FightControl.FreeCount <= 0)
                    {
                        RefreshCount();
                    }
                    else
                    {
                        CClientSendMessage.SendSevenQuickStartMessage();
                    }
                    break;
                case (int)SEVENVSSEVEN_MATCHER.MATCHER_ING:
                    //取消不要做任何事情
                    break;
                case (int)SEVENVSSEVEN_MATCHER.MATCHER_REWARD:
                    // The claim is only sent while isAward is true, that is, when no countdown is
                    // in progress.
                    if (FightControl != null && FightControl.isAward)
                    {
                        CClientSendMessage.SendSevenQuickEndMessage();

                    }
                    break;
            }
        }
    }

    void OnQuestionTip()
    {
        int titleId = 47403;
        System.Collections.Generic.List<int> descIdList = new System.Collections.Generic.List<int>();
        descIdList.Add(47399);
        descIdList.Add(47404);
        descIdList.Add(47409);
        Client.DoOpenQuestionTips(titleId, descIdList);
    }
    void OnStrengthen()
    {
        EquipOperator eo = new EquipOperator(EquipOperatorType.Refactor);
        Client.DoOpenUI(eo, "EquipUI");  //打开强化界面
    }
    void OnGetReward()
    {
        Client.DoUINodeShow("ShopUI", true);
        Client.DoOpenShop((int)SHOP_ID.SHOP_ID_7V7KILL);
    }
    void OnDestroy()
    {
        if (Client.Pvp != null)
        {
            Client.Pvp.SevenPvpChange -= FightControl.SetEnterButtonText;
            Client.Pvp.SevenPvpQuickEnd -= SetPVPSevenQuickEnd;
            Client.Pvp.SevenPvpQuickEnter -= SetPVPSevenQuickEnter;
            Client.Pvp.SevenPvpQuickStart -= SetPVPSevenQuickStart;
        }
        // This mirrors the subscriptions in Awake, so the client stops calling handlers on this
        // destroyed object.
        Singleton<Client>.Instance.DayCountUpdate -= FightControl.SetDayCount;
    }

}
