
/*
 * Picks, for the scene now loaded, the three components that set up a battle, check its result and
 * act on it, and holds the per-mode result handlers. CreateCompsContainer tests the type and
 * sub-type of Client.CurrentScene in a fixed order and fills a fresh SceneOperatorContainer. A
 * handler's DoHandle receives the result state; overrides first run cleanup shared by both
 * outcomes, then the base passes the call to DoWin or DoFailed. The base versions send the battle
 * detail and set ResultState to Undefined, and each mode adds its own messages and summary screen
 * before or after them. All handlers work on the owning SceneControl through mSceneControl.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using net_protocol;


public partial class SceneControl : MonoBehaviour
{
    /// <summary>
    /// Chooses the setup, result check and result handling for the current scene. The branches are
    /// tested in order, so a specific mode must come before the catch-all branch of its battle
    /// type. If no branch matches, the container is returned with all three components unset.
    /// </summary>
    private static class SceneOperatorComponentFactory
    {
        /// <summary>
        /// Each test reads Client.CurrentScene again. An E_PVE_ONE scene whose PveOne_Type matches
        /// none of the four earlier sub-type tests ends in the E_PVE_ONE catch-all, with the normal
        /// check and handler.
        /// </summary>
        public static SceneOperatorContainer CreateCompsContainer()
        {
            // A new container and new component instances are made on every call, so no component
            // state carries over from an earlier scene.
            SceneOperatorContainer comp_container_ = new SceneOperatorContainer();

            //Pvp
            //七皇战
            if (Client.CurrentScene.Type == ESceneType.E_PVP && Client.CurrentScene.PvpType == EPvpType.E_PVP_SEVENPK)
            {
                // Seven PK shares the generic PvP result check but has its own setup and handler.
                // It must stay ahead of the E_PVP catch-all.
                comp_container_.IniterComp = new SceneControl.SevenPVPSceneOperatorIniterComp();
                comp_container_.CheckResultComp = new SceneControl.PVPSceneOperatorCheckResultComp();
                comp_container_.ResultHandlerComp = new SceneControl.SevenPKResultHandler();
            }
            //英雄祭坛结算
            else if (Client.CurrentScene.Type == ESceneType.E_PVE_ONE && Client.CurrentScene.PveOne_Type == EPveOneType.E_PVE_CHALLENGE)
            {
                // Challenge is tested before the other E_PVE_ONE branches and has its own setup,
                // check and handler.
                comp_container_.IniterComp = new SceneControl.ChallengePVEOneOperatorIniterComp();
                comp_container_.CheckResultComp = new SceneControl.ChallengePVEOneSceneOperatorCheckResultComp();
                comp_container_.ResultHandlerComp = new SceneControl.ChallengePVEOneResultHandler();
            }
            //PVE
            //单人过关
            else if (Client.CurrentScene.Type == ESceneType.E_PVE_ONE && Client.CurrentScene.PveOne_Type == (int)PveOneType.SceneThrough)
            {
                // The normal setup is shared by SceneThrough, ActivityBoss, Castle and the
                // E_PVE_ONE, E_PVE_MORE and E_PVP catch-alls.
                comp_container_.IniterComp = new SceneControl.NormalSceneOperatorIniterComp();
                comp_container_.CheckResultComp = new SceneControl.SceneThroughSceneOperatorCheckResultComp();
                comp_container_.ResultHandlerComp = new SceneControl.SceneThroughSceneOperatorResultHandlerComp();
            }
            //封神BOSS
            else if (Client.CurrentScene.Type == ESceneType.E_PVE_ONE && Client.CurrentScene.PveOne_Type == (int)PveOneType.ActivityBoss)
            {
                // ActivityBoss keeps the normal setup but has its own result check and handler.
                comp_container_.IniterComp = new SceneControl.NormalSceneOperatorIniterComp();
                comp_container_.CheckResultComp = new SceneControl.ActivityBossSceneOperatorCheckResultComp();
                comp_container_.ResultHandlerComp = new SceneControl.ActivityBossSceneOperatorResultHandlerComp();
            }
            //神灵PVE
            else if (Client.CurrentScene.Type == ESceneType.E_PVE_ONE && Client.CurrentScene.PveOne_Type == (int)PveOneType.Soul)
            {
                // Soul keeps its own setup and check. On a loss, the PVAI handler it gets also
                // opens the PvP summary for these scenes.
                comp_container_.IniterComp = new SceneControl.SoulSceneOperatorIniterComp();
                comp_container_.CheckResultComp = new SceneControl.SoulSceneOperatorCheckResultComp();
                comp_container_.ResultHandlerComp = new SceneControl.PVAISceneOperatorResultHandlerComp();
            }
            //其他
            else if (Client.CurrentScene.Type == ESceneType.E_PVE_ONE)
            {
                // Catch-all for Normal scenes. Any Normal sub-type that needs its own handling
                // must be tested above this branch.
                comp_container_.IniterComp = new SceneControl.NormalSceneOperatorIniterComp();
                comp_container_.CheckResultComp = new SceneControl.PVEOneNormalSceneOperatorCheckResultComp();
                comp_container_.ResultHandlerComp = new SceneControl.PVEOneNormalSceneOperatorResultHandlerComp();
            }
            //PVAI
            else if (Client.CurrentScene.Type == ESceneType.E_PVPAsync)
            {
                // E_PVPAsync scenes use the PVAI components throughout. The handler picks its end
                // message from manager flags, not from the scene type.
                comp_container_.IniterComp = new SceneControl.PVAISceneOperatorIniterComp();
                comp_container_.CheckResultComp = new SceneControl.PVAISceneOperatorCheckResultComp();
                comp_container_.ResultHandlerComp = new SceneControl.PVAISceneOperatorResultHandlerComp();
            }
            //PVE
            //弑天城
            else if (Client.CurrentScene.Type == ESceneType.E_PVE_MORE && Client.CurrentScene.PveMoreType == (int)PveMoreType.Castle)
            {
                comp_container_.IniterComp = new SceneControl.NormalSceneOperatorIniterComp();
                comp_container_.CheckResultComp = new SceneControl.CastleSceneOperatorCheckResultComp();
                comp_container_.ResultHandlerComp = new SceneControl.CastleSceneOperatorResultHandlerComp();
            }
            //生死塔
            else if (Client.CurrentScene.Type == ESceneType.E_PVE_MORE && (Client.CurrentScene.PveMoreType == (int)PveMoreType.PushTower || Client.CurrentScene.PveMoreType == (int)PveMoreType.ENUM_PVE_MORE_BALANCE_TOWER))
            {
                // PushTower and the balance tower share one set of components, and this single
                // test accepts both sub-type values.
                comp_container_.IniterComp = new SceneControl.PushTowerSceneOperatorIniterComp();
                comp_container_.CheckResultComp = new SceneControl.PushTowerSceneOperatorCheckResultComp();
                comp_container_.ResultHandlerComp = new SceneControl.PushTowerSceneOperatorResultHandlerComp();
            }
            //锄魔
            else if (Client.CurrentScene.Type == ESceneType.E_PVE_MORE && Client.CurrentScene.PveMoreType == (int)PveMoreType.EradicationDevil)
            {
                // Eradication reuses all three PushTower components unchanged.
                comp_container_.IniterComp = new SceneControl.PushTowerSceneOperatorIniterComp();
                comp_container_.CheckResultComp = new SceneControl.PushTowerSceneOperatorCheckResultComp();
                comp_container_.ResultHandlerComp = new SceneControl.PushTowerSceneOperatorResultHandlerComp();
            }
            //野外BOSS
            else if (Client.CurrentScene.Type == ESceneType.E_PVE_MORE && Client.CurrentScene.PveMoreType == (int)PveMoreType.FieldBoss)
            {
                // The FieldBoss handler overrides only DoWin, so a loss here is handled by its
                // shared cleanup plus the base DoFailed.
                comp_container_.IniterComp = new SceneControl.FieldBossSceneOperatorIniterComp();
                comp_container_.CheckResultComp = new SceneControl.FieldBossSceneOperatorCheckResultComp();
                comp_container_.ResultHandlerComp = new SceneControl.FieldBossSceneOperatorResultHandlerComp();
            }
            //其他
            else if (Client.CurrentScene.Type == ESceneType.E_PVE_MORE)
            {
                // Catch-all for E_PVE_MORE. It must stay after Castle, PushTower, Eradication and
                // FieldBoss, or it would take their scenes.
                comp_container_.IniterComp = new SceneControl.NormalSceneOperatorIniterComp();
                comp_container_.CheckResultComp = new SceneControl.PVEMoreNormalSceneOperatorCheckResultComp();
                comp_container_.ResultHandlerComp = new SceneControl.PVEMoreSceneOperatorResultHandlerComp();
            }
            //Pvp
            //家族占领战
            else if (Client.CurrentScene.Type == ESceneType.E_PVP && Client.CurrentScene.PvpType == EPvpType.E_PVP_GANG_GVGPK)
            {
                // The E_PVP sub-type branches can come after the E_PVE_MORE ones because each test
                // also requires its own Type.
                comp_container_.IniterComp = new SceneControl.GangGvGSceneOperatorIniterComp();
                comp_container_.CheckResultComp = new SceneControl.GangGvGSceneOperatorCheckResultComp();
                comp_container_.ResultHandlerComp = new SceneControl.GangGvGSceneOperatorResultHandlerComp();
            }
            //幽灵战场
            else if (Client.CurrentScene.Type == ESceneType.E_PVP && Client.CurrentScene.PvpType == EPvpType.E_PVP_GHOST)
            {
                comp_container_.IniterComp = new SceneControl.GhostPVPSceneOperatorIniterComp();
                comp_container_.CheckResultComp = new SceneControl.GhostPVPSceneOperatorCheckResultComp();
                comp_container_.ResultHandlerComp = new SceneControl.GhostPVPResultHandler();
            }
            //护送妲姬
            else if (Client.CurrentScene.Type == ESceneType.E_PVP && Client.CurrentScene.PvpType == EPvpType.E_PVP_CONVOY)
            {
                // Convoy gets its own setup, check and handler. Its handler opens the summary
                // before the base step runs.
                comp_container_.IniterComp = new SceneControl.ConvoySceneOperatorIniterComp();
                comp_container_.CheckResultComp = new SceneControl.ConvoyPVPSceneOperatorCheckResultComp();
                comp_container_.ResultHandlerComp = new SceneControl.ConvoyPVPResultHandler();
            }
            //其他
            else if (Client.CurrentScene.Type == ESceneType.E_PVP)
            {
                // Catch-all for Pvp scenes not matched by an earlier branch.
                comp_container_.IniterComp = new SceneControl.NormalSceneOperatorIniterComp();
                // The handler chosen here is the one whose OpenUI separates ladder scenes from
                // other PvP scenes.
                comp_container_.CheckResultComp = new SceneControl.PVPSceneOperatorCheckResultComp();
                comp_container_.ResultHandlerComp = new SceneControl.PVPSceneOperatorResultHandlerComp();
            }
            return comp_container_;
        }
    }
    /// <summary>
    /// Base for per-mode result handlers. Only Win and Failed are acted on; any other result state
    /// is ignored.
    /// </summary>
    public abstract class SceneOperatorResultHandlerCompBase : SceneOperatorComponentBase
    {
        protected SceneOperatorResultHandlerCompBase()
        {
        }
        /// <summary>
        /// Overrides run their shared cleanup for both Win and Failed first and then call this.
        /// That cleanup therefore always happens before DoWin or DoFailed.
        /// </summary>
        public virtual void DoHandle(int resultState)
        {
            if (resultState == SceneResultState.Failed)
            {
                // DoFailed and DoWin are virtual, so each call runs the override of the handler
                // the factory chose.
                DoFailed();
            }
            else if (resultState == SceneResultState.Win)
            {
                DoWin();
            }
        }
        /// <summary>
        /// Derived DoWin overrides call this first, except Ghost, Convoy and Challenge, which open
        /// their summary before calling it.
        /// </summary>
        protected virtual void DoWin()
        {
            // The battle detail is sent before ResultState is cleared, on every win path that
            // reaches the base.
            BattleDetail.SendBattleDetail();
            // The result state goes back to Default once the outcome is handled.
            mSceneControl.ResultState = SceneResultState.Undefined;
        }
        /// <summary>
        /// Among loss overrides, only Ghost, Convoy and Challenge call this last. The others run it
        /// first, so the scene is already paused and input is off when their messages and summary
        /// screens follow.
        /// </summary>
        protected virtual void DoFailed()
        {
            BattleDetail.SendBattleDetail();
            // Cleared before the pause and input switch below, in the same position as in DoWin.
            mSceneControl.ResultState = SceneResultState.Undefined;
            // Derived DoHandle overrides start the win track before calling into this. On a loss,
            // the failed track is therefore started after the win track.
            BackMusic.Instance.Play(BattleFailedAudioPath, false);
            // Handlers whose DoHandle has already paused the scene call Pause a second time here.
            mSceneControl.Pause();
            // A scene without an exit button skips the hide step and still loses input below.
            if (mSceneControl.UIExitButton != null)
            {
                mSceneControl.UIExitButton.SetActive(false);
            }
            // Turns off player input once the loss is shown.
            mSceneControl.SwitchPlayerOperator(false);
        }
    }
    /// <summary>
    /// Handler for the E_PVE_ONE catch-all. A win may hand off to a further stage, and a loss
    /// reports to the server according to the sub-type.
    /// </summary>
    public sealed class PVEOneNormalSceneOperatorResultHandlerComp : SceneOperatorResultHandlerCompBase
    {
        public PVEOneNormalSceneOperatorResultHandlerComp()
        {
        }
        protected override void DoWin()
        {
            // IsEnd is set before the early returns, so it holds even when the win screen is
            // skipped.
            base.DoWin();
            mSceneControl.IsEnd = true;
            // While a transport point or a further stage (EndAddCross) remains, the combo effect
            // and traps stay and the win check is not run.
            if (mSceneControl.HasChuansongExist())
            {
                return;
            }
            if (mSceneControl.EndAddCross(mSceneControl.CurrAttackOrder))
            {
                return;
            }
            // Reached only when both stage checks return false. Effects and traps are removed
            // before ResultCheckWin runs.
            mSceneControl.DestroyComboEffect();
            mSceneControl.DestroyTrap();
            mSceneControl.ResultCheckWin();
        }
        protected override void DoFailed()
        {
            base.DoFailed();
            mSceneControl.DestroyComboEffect();
            // Must come before the next call, which uses SummaryResultUI without a null check.
            mSceneControl.LoadSummaryUI();
            mSceneControl.IsEnd = true;
            // The last argument is true for an ordinary loss and false when m_bTimeOver is set.
            mSceneControl.SummaryResultUI.Lose(null, false, !mSceneControl.m_bTimeOver);
            // The star level is only sent in the Constellation and scene-passed branches below.
            int star_level = mSceneControl.CalcStarLevelByCombo();
            // GodWeapon, Wing and Achievement each send one message of their own, so the combo and
            // star values are not used for them.
            if (Client.CurrentScene.PveOne_Type == (int)PveOneType.GodWeapon)
            {
                CClientSendMessage.SendGodWeaponOutScene(Client.CurrentScene.ID, 0);
            }
            else if (Client.CurrentScene.PveOne_Type == EPveOneType.E_PVE_ONE_WING)
            {
                 CClientSendMessage.SendWingOutScene(false);
            }
            else if (Client.CurrentScene.PveOne_Type == (int)PveOneType.Achievement)
            {
                CClientSendMessage.SendAchieveBattleEnd(Client.CurrentScene.ID, false);
            }
            else
            {
                // The combo level is derived from the highest combo reached, m_iMaxCombo.
                int combo_level = SummaryComboLevel.GetComboLevel(mSceneControl.m_iMaxCombo);
                if (Client.CurrentScene.PveOne_Type == (int)PveOneType.Constellation)
                {
                    // The cast of m_fUseTime to int drops the fraction, so 83.9 seconds is sent as
                    // 83.
                    CClientSendMessage.SendConstellationPassed(Client.CurrentScene.ID, Client.CurrentScene.Type, 0, (int)mSceneControl.m_fUseTime, combo_level, star_level, mSceneControl.mMonsterDeathInfoListForServer, 0, mSceneControl.m_iBossId);
                }
                else
                {
                    // The default scene reports 1 in the third argument and every other scene
                    // reports 0. The rest of the call is the same.
                    if (mSceneControl.m_iSceneId == CPlayerConfig.DefaultScene)
                    {
                        CClientSendMessage.SendScenePassed(Client.CurrentScene.ID, Client.CurrentScene.Type, 1, (int)mSceneControl.m_fUseTime, combo_level, star_level, mSceneControl.mMonsterDeathInfoListForServer, 0, mSceneControl.m_iBossId);
                    }
                    else
                    {
                        CClientSendMessage.SendScenePassed(Client.CurrentScene.ID, Client.CurrentScene.Type, 0, (int)mSceneControl.m_fUseTime, combo_level, star_level, mSceneControl.mMonsterDeathInfoListForServer, 0, mSceneControl.m_iBossId);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Handler for ActivityBoss scenes. Both outcomes reset auto-fight and clear the old summary,
    /// and a loss opens the boss summary through ActivityBossMgr.
    /// </summary>
    public sealed class ActivityBossSceneOperatorResultHandlerComp : SceneOperatorResultHandlerCompBase
    {
        public ActivityBossSceneOperatorResultHandlerComp()
        {
        }
        /// <summary>
        /// Shared cleanup for both outcomes, run before the base dispatches to DoWin or DoFailed.
        /// </summary>
        public override void DoHandle(int resultState)
        {
            if (resultState == SceneResultState.Failed || resultState == SceneResultState.Win)
            {
                // IsEnd is set here, before the base dispatch, so it already holds inside DoWin
                // and DoFailed.
                mSceneControl.IsEnd = true;
                mSceneControl.DestroyComboEffect();
                mSceneControl.DestroyTrap();
                // Auto-fight is reset for both outcomes, before the summary is removed.
                mSceneControl.UIRoleInfo.ResetAutoFight(null);
                mSceneControl.DestorySummaryResultUI();
            }
            base.DoHandle(resultState);
        }
        protected override void DoWin()
        {
            base.DoWin();
            // ResultCheckWin runs after base.DoWin has set ResultState to Undefined.
            mSceneControl.ResultCheckWin();
        }
        protected override void DoFailed()
        {
            base.DoFailed();
            // HandleWhenWin is also called on a loss in this mode.
            mSceneControl.HandleWhenWin();
            // Stops the music that base.DoFailed has just started.
            BackMusic.Instance.Stop();
            if (mSceneControl.RoleModelGo != null)
            {
                // Working is turned off only when a role model exists; the summary loads either
                // way.
                mSceneControl.RoleModelGo.Working = false;
            }
            Singleton<Client>.Instance.ActivityBossMgr.LoadGangBossSummaryUI(false);
        }
    }
    /// <summary>
    /// Handler for SceneThrough scenes. A win follows the same stage checks as the E_PVE_ONE
    /// catch-all, and a loss reports the selected stage index and a time level.
    /// </summary>
    public sealed class SceneThroughSceneOperatorResultHandlerComp : SceneOperatorResultHandlerCompBase
    {
        public SceneThroughSceneOperatorResultHandlerComp()
        {
        }
        protected override void DoWin()
        {
            base.DoWin();
            mSceneControl.IsEnd = true;
            // Unlike the loss path, a win sends no SceneThrough message from this handler.
            if (mSceneControl.HasChuansongExist())
            {
                return;
            }
            if (mSceneControl.EndAddCross(mSceneControl.CurrAttackOrder))
            {
                return;
            }
            mSceneControl.DestroyComboEffect();
            mSceneControl.DestroyTrap();
            mSceneControl.ResultCheckWin();
        }
        protected override void DoFailed()
        {
            base.DoFailed();
            mSceneControl.LoadSummaryUI();
            // IsEnd is set after the summary loads but before the loss message and screen.
            mSceneControl.IsEnd = true;
            mSceneControl.DestroyComboEffect();
            // The loss is reported to the server before the summary screen opens.
            CClientSendMessage.SendSceneThroughPassed(false, (int)Client.SceneThroughManager.CurrentSelectSceneThroughIndex, SummaryTimeLevel.GetTimeLevel((int)mSceneControl.m_fUseTime));
            // A time-out loss opens its own screen; any other loss opens the generic lose screen.
            if (mSceneControl.m_bTimeOver)
            {
                mSceneControl.SummaryResultUI.SceneThroughTimeOverLose(null);
            }
            else
            {
                // Reached only when m_bTimeOver is false, so the last argument is always true
                // here.
                mSceneControl.SummaryResultUI.Lose(null, false, !mSceneControl.m_bTimeOver);
            }
        }
    }
    /// <summary>
    /// Used for PVAI scenes and also for Soul scenes, as chosen by the factory.
    /// </summary>
    public sealed class PVAISceneOperatorResultHandlerComp : SceneOperatorResultHandlerCompBase
    {
        public PVAISceneOperatorResultHandlerComp()
        {
        }
        /// <summary>
        /// Both outcomes set IsBegin false and m_bWinEnd true. A win then runs HandleWhenWin before
        /// either DeferWinCall or Win.
        /// </summary>
        protected override void DoWin()
        {
            base.DoWin();

            mSceneControl.IsBegin = false;
            // m_bWinEnd is also set true on a loss, so in this handler it does not tell the two
            // outcomes apart.
            mSceneControl.m_bWinEnd = true;
            mSceneControl.DestroyComboEffect();
            mSceneControl.HandleWhenWin();

            if (mSceneControl.RoleModelGo != null)
            {
                // With a role model present, the win is passed to DeferWinCall. Without one, Win
                // runs at once.
                mSceneControl.DeferWinCall(mSceneControl.RoleModelGo);
            }
            else
            {
                mSceneControl.Win();
            }
        }
        protected override void DoFailed()
        {
            base.DoFailed();
            mSceneControl.IsBegin = false;
            mSceneControl.m_bWinEnd = true;
            mSceneControl.DestroyComboEffect();
            // A loss counts as having used the full time limit.
            mSceneControl.m_fUseTime = mSceneControl.m_fTotalTime;
            // Only the first matching mode reports its end. Arena is the fallback when none of the
            // others is active.
            if (Client.CSMgr.EnterBattle)
            {
                // The checks run top to bottom. If both CSMgr.EnterBattle and
                // PokerMgr.IsInPokerRob are true, only SendConvoyWrestEnd(0) is sent.
                CClientSendMessage.SendConvoyWrestEnd(0);
            }
            else if (Client.PvStrideMgr.bPvsBattle)
            {
                CClientSendMessage.SendWorldWarPvAiEnd(0);
            }
            else if (Client.MercenaryMgr.IsInTrialScene)
            {
                // Mercenary trial and poker rob report the bool false, while the other modes send
                // 0.
                CClientSendMessage.SendMercenaryTrialEnd(false);
            }
            else if (Client.PokerMgr.IsInPokerRob)
            {
                CClientSendMessage.SendPokerRobBattleEnd(false);
            }
            else
            {
                CClientSendMessage.SendArenaEnd(0);
            }

			// Soul scenes send this message in addition to the one chosen above.
			if ( mSceneControl.SceneType == ESceneType.E_PVE_ONE
				&& Client.CurrentScene.PveOne_Type == (int)PveOneType.Soul )
			{
                CClientSendMessage.SendSoulChallengeEnd(0);
			}

            // LoadPVPSumeraUI is called before mPVPSummaryUIComp is used, the same order as in the
            // other PvP summary paths.
            mSceneControl.LoadPVPSumeraUI();
            mSceneControl.mPVPSummaryUIComp.AsyncOpen(false);
        }
    }
    /// <summary>
    /// Handler for the E_PVE_MORE catch-all. A win follows the stage checks of the E_PVE_ONE
    /// catch-all, and a loss reports to the server before the summary opens.
    /// </summary>
    public sealed class PVEMoreSceneOperatorResultHandlerComp : SceneOperatorResultHandlerCompBase
    {
        public PVEMoreSceneOperatorResultHandlerComp()
        {
        }
        protected override void DoWin()
        {
            base.DoWin();
            mSceneControl.IsEnd = true;
            if (mSceneControl.HasChuansongExist())
            {
                return;
            }
            if (mSceneControl.EndAddCross(mSceneControl.CurrAttackOrder))
            {
                return;
            }
            mSceneControl.DestroyComboEffect();
            mSceneControl.DestroyTrap();
            mSceneControl.ResultCheckWin();
        }
        protected override void DoFailed()
        {
            base.DoFailed();
            // SendPveEnd is only sent for server-run PveMore scenes, while SendPveServerEnd is
            // always sent.
            if (Client.CurrentScene.IsPveMoreServer)
            {
                CClientSendMessage.SendPveEnd(0);
            }
            // Without a role model the gold reported is 0.
            int gold = mSceneControl.RoleModelGo != null ? mSceneControl.RoleModelGo.GainedDropMoney : 0;
            
			// Sent as 0, RoomId, gold, 0. With a role model that gained 350 drop money, the third
			// argument is 350.
			CClientSendMessage.SendPveServerEnd(0, Client.CurrentScene.RoomId, gold, 0);
            mSceneControl.IsEnd = true;
            mSceneControl.DestroyComboEffect();
            mSceneControl.LoadSummaryUI();
            // This handler alone checks SummaryResultUI for null after loading. Lose gets false as
            // its last argument whether or not time ran out.
            if(mSceneControl.SummaryResultUI != null)
            {
                mSceneControl.SummaryResultUI.Lose(null, false, false);
            }
        }
    }
    public sealed class PVPSceneOperatorResultHandlerComp : SceneOperatorResultHandlerCompBase
    {
        public PVPSceneOperatorResultHandlerComp()
        {
        }
        /// <summary>
        /// Resets m_iPvpPlayerCount to 0 so that DoWin counts from zero.
        /// </summary>
        public override void DoHandle(int resultState)
        {
            if (resultState == SceneResultState.Failed || resultState == SceneResultState.Win)
            {
                // SceneStatue returns to Normal for both outcomes, before DoWin or DoFailed runs.
                mSceneControl.Pause();
                mSceneControl.SceneStatue = (int)SceneStatu.Normal;
                mSceneControl.DestroyComboEffect();
                BackMusic.Instance.Play(BattleWinAudioPath, false);
                mSceneControl.m_iPvpPlayerCount = 0;
            }
            base.DoHandle(resultState);
        }
        protected override void DoWin()
        {
            base.DoWin();
            // HandleWhenWin runs before any model is visited.
            mSceneControl.HandleWhenWin();
            // First pass: counts the valid players in MONSTER_BATTLE_GROUP and hides their name
            // labels.
            Dictionary<long, ModelGameObject>.Enumerator iter = mSceneControl.ModelGoDicEnumerator;
            while (iter.MoveNext())
            {
                ModelGameObject go = iter.Current.Value;
                // Only Player actors are counted. With three valid players and one valid pet in
                // the group, m_iPvpPlayerCount ends at 3.
                if (go.GroupType == SceneConfig.MONSTER_BATTLE_GROUP && go.Valid && go.ActorType == (int)ActorType.Player)
                {
                    if (go.CName != null)
                    {
                        go.CName.Visible = false;
                    }
                    mSceneControl.m_iPvpPlayerCount++;
                }
            }
            // Set when the local role's model is in the battle group but is no longer valid.
            bool is_self_death = false;
            // The enumerator is exhausted after the first pass, so a fresh one is taken for the
            // second pass.
            iter = mSceneControl.ModelGoDicEnumerator;
            while (iter.MoveNext())
            {
                // Unlike the count above, this pass takes every non-pet actor type in the group,
                // not only players.
                ModelGameObject go = iter.Current.Value;

                // Second pass: each valid non-pet member of MONSTER_BATTLE_GROUP gets a deferred
                // win call.
                if (go.GroupType == SceneConfig.MONSTER_BATTLE_GROUP && go.ActorType != (int)ActorType.Pet)
                {
                    if (go.Valid)
                    {
                        mSceneControl.DeferWinCall(go);
                    }
                    else if (go.SessionId == Client.ClientRole.role_id && !go.Valid)
                    {
                        // The local role is found by matching SessionId with
                        // Client.ClientRole.role_id; an invalid model of any other actor is
                        // skipped.
                        is_self_death = true;
                    }
                }
            }
            // When the local role is found dead, the win screen opens here and does not wait for
            // the deferred calls.
            if (is_self_death)
            {
                // When the local role is still valid, this method does not open the win screen
                // itself.
                OpenUI(true);
            }
        }
        protected override void DoFailed()
        {
            base.DoFailed();
            OpenUI(false);
        }
        /// <summary>
        /// Called by DoWin only when the local role has died, and by every DoFailed.
        /// LoadPVPSumeraUI runs before mPVPSummaryUIComp is used.
        /// </summary>
        private void OpenUI(bool bWin)
        {
            mSceneControl.LoadPVPSumeraUI();

            // Ladder opens the standard PvP summary and then the ladder panel with game config
            // entry 165.
            if (Client.CurrentScene.Type == ESceneType.E_PVP && Client.CurrentScene.PvpType == EPvpType.E_PVP_LADDER) //天梯
            {
                // Read before PvpOpen and passed unchanged to LadderOpen, together with the same
                // outcome flag.
                float multiple = CDataMgr.GetGameConfig(165);
                mSceneControl.mPVPSummaryUIComp.PvpOpen(bWin, mSceneControl.mShengWang, mSceneControl.mRongYu, mSceneControl.mJiFen, mSceneControl.mXunZhang);
                mSceneControl.mPVPSummaryUIComp.LadderOpen(bWin, multiple);
            }
            else
            {
                // Every PvP type other than ladder that reaches this handler gets PvpOpen alone.
                mSceneControl.mPVPSummaryUIComp.PvpOpen(bWin, mSceneControl.mShengWang, mSceneControl.mRongYu, mSceneControl.mJiFen, mSceneControl.mXunZhang);
            }
        }
    }
    public sealed class CastleSceneOperatorResultHandlerComp : SceneOperatorResultHandlerCompBase
    {
        public CastleSceneOperatorResultHandlerComp()
        {

        }
        /// <summary>
        /// Castle only overrides the shared cleanup; the base DoWin and DoFailed handle the
        /// outcome.
        /// </summary>
        public override void DoHandle(int resultState)
        {
            if (resultState == SceneResultState.Failed || resultState == SceneResultState.Win)
            {
                // Castle plays the win track, sets m_bWinEnd and runs WinOperate for a loss as
                // well as a win.
                BackMusic.Instance.Play(BattleWinAudioPath, false);
                mSceneControl.DestroyComboEffect();
                mSceneControl.m_bWinEnd = true;
                if (mSceneControl.UIRPlayerPanel != null)
                {
                    mSceneControl.UIRPlayerPanel.AllNoDisPlayer();
                }
                // WinOperate runs before base.DoHandle, so it comes before the battle detail is
                // sent and ResultState is reset.
                mSceneControl.WinOperate();
                mSceneControl.SceneStatue = (int)SceneStatu.Normal;
            }
            base.DoHandle(resultState);
        }
    }
    /// <summary>
    /// Shared by the PushTower, balance tower and Eradication sub-types.
    /// </summary>
    public sealed class PushTowerSceneOperatorResultHandlerComp : SceneOperatorResultHandlerCompBase
    {
        public PushTowerSceneOperatorResultHandlerComp()
        {
        }
        public override void DoHandle(int resultState)
        {
            if (resultState == SceneResultState.Failed || resultState == SceneResultState.Win)
            {
                // The same shared cleanup as the GangGvG and FieldBoss handlers, without the
                // m_iPvpPlayerCount reset done by the PvP handler.
                mSceneControl.Pause();
                mSceneControl.SceneStatue = (int)SceneStatu.Normal;
                mSceneControl.DestroyComboEffect();
                BackMusic.Instance.Play(BattleWinAudioPath, false);
            }
            base.DoHandle(resultState);
        }
        protected override void DoWin()
        {
            base.DoWin();
            // Unlike the PvP handler, no players are counted and no screen opens on a win here.
            mSceneControl.HandleWhenWin();
            Dictionary<long, ModelGameObject>.Enumerator iter = mSceneControl.ModelGoDicEnumerator;
            while (iter.MoveNext())
            {
                ModelGameObject go = iter.Current.Value;
                // Every valid non-pet member of MONSTER_BATTLE_GROUP gets a deferred win call.
                if (go.GroupType == SceneConfig.MONSTER_BATTLE_GROUP && go.ActorType != (int)ActorType.Pet && go.Valid)
                {
                    mSceneControl.DeferWinCall(go);
                }
            }
        }

        protected override void DoFailed()
        {
            base.DoFailed();
            // The PvP summary is removed before the normal summary loads, so the PushTower result
            // shows on that screen.
            mSceneControl.DestoryPVPSummaryUI();
            // Loads the normal summary. It must come before OpenPushTower, which is called on
            // SummaryResultUI without a null check.
            mSceneControl.LoadSummaryUI();

            // Result, kill count, dead count and score are all read from PushTowerBattleControl at
            // this point.
            mSceneControl.SummaryResultUI.OpenPushTower(mSceneControl.PushTowerBattleControl.Result, mSceneControl.PushTowerBattleControl.KillCount, mSceneControl.PushTowerBattleControl.DeadCount, mSceneControl.PushTowerBattleControl.SummaryScore);
        }
    }
    /// <summary>
    /// Handler for GangGvG PvP. A win only defers win calls, and a loss rebuilds the PvP summary to
    /// show the GangGvG panel.
    /// </summary>
    public sealed class GangGvGSceneOperatorResultHandlerComp : SceneOperatorResultHandlerCompBase
    {
        public GangGvGSceneOperatorResultHandlerComp()
        {
        }
        public override void DoHandle(int resultState)
        {
            if (resultState == SceneResultState.Failed || resultState == SceneResultState.Win)
            {
                mSceneControl.Pause();
                mSceneControl.SceneStatue = (int)SceneStatu.Normal;
                mSceneControl.DestroyComboEffect();
                BackMusic.Instance.Play(BattleWinAudioPath, false);
            }
            base.DoHandle(resultState);
        }
        protected override void DoWin()
        {
            // The win path matches PushTower's: HandleWhenWin, then a deferred call for each valid
            // non-pet member of the battle group.
            base.DoWin();
            mSceneControl.HandleWhenWin();
            Dictionary<long, ModelGameObject>.Enumerator iter = mSceneControl.ModelGoDicEnumerator;
            while (iter.MoveNext())
            {
                ModelGameObject go = iter.Current.Value;
                if (go.GroupType == SceneConfig.MONSTER_BATTLE_GROUP && go.ActorType != (int)ActorType.Pet && go.Valid)
                {
                    mSceneControl.DeferWinCall(go);
                }
            }
        }

        protected override void DoFailed()
        {
            base.DoFailed();
            // The PvP summary is destroyed and loaded again, so GangGvGResultPanel(false) runs on
            // a freshly loaded instance.
            mSceneControl.DestoryPVPSummaryUI();
            mSceneControl.LoadPVPSumeraUI();
            mSceneControl.mPVPSummaryUIComp.GangGvGResultPanel(false);
        }
    }
    /// <summary>
    /// Handler for FieldBoss scenes. It overrides only DoWin, so a loss gets the shared cleanup
    /// plus the base DoFailed and no summary screen from this class.
    /// </summary>
    public sealed class FieldBossSceneOperatorResultHandlerComp : SceneOperatorResultHandlerCompBase
    {
        public FieldBossSceneOperatorResultHandlerComp()
        {
        }
        public override void DoHandle(int resultState)
        {
            if (resultState == SceneResultState.Failed || resultState == SceneResultState.Win)
            {
                // FieldBoss uses the same shared cleanup as PushTower and GangGvG.
                mSceneControl.Pause();
                mSceneControl.SceneStatue = (int)SceneStatu.Normal;
                mSceneControl.DestroyComboEffect();
                BackMusic.Instance.Play(BattleWinAudioPath, false);
            }
            base.DoHandle(resultState);
        }
        protected override void DoWin()
        {
            base.DoWin();
            // HandleWhenWin runs before the models are given CommonProtecting.
            mSceneControl.HandleWhenWin();
            Dictionary<long, ModelGameObject>.Enumerator iter = mSceneControl.ModelGoDicEnumerator;
            while (iter.MoveNext())
            {
                ModelGameObject go = iter.Current.Value;
                // Every model is given CommonProtecting and additive rendering. Only valid non-pet
                // members of MONSTER_BATTLE_GROUP get a deferred win call.
                go.CUnderAttack.CommonProtecting = true;
                go.CAction.SpriteRender.renderMode = RRenderModelAsset.RenderMode.m_Additive;
                if (go.GroupType == SceneConfig.MONSTER_BATTLE_GROUP && go.ActorType != (int)ActorType.Pet && go.Valid)
                {
                    mSceneControl.DeferWinCall(go);
                }
            }
        }
    }
    public sealed class SevenPKResultHandler : SceneOperatorResultHandlerCompBase
    {
        public SevenPKResultHandler()
        {
        }
        public override void DoHandle(int resultState)
        {
            if (resultState == SceneResultState.Failed || resultState == SceneResultState.Win)
            {
                mSceneControl.Pause();
                mSceneControl.SceneStatue = (int)SceneStatu.Normal;
                mSceneControl.DestroyComboEffect();
                BackMusic.Instance.Play(BattleWinAudioPath, false);
                // The count is reset here even though this handler's DoWin does not count players.
                mSceneControl.m_iPvpPlayerCount = 0;
            }
            base.DoHandle(resultState);
        }
        protected override void DoWin()
        {
            // Here the base runs first and the summary opens afterwards.
            base.DoWin();
            // IsEnd and m_bWinEnd are set after base.DoWin has cleared ResultState.
            mSceneControl.IsEnd = true;
            mSceneControl.m_bWinEnd = true;
            mSceneControl.LoadPVPSumeraUI();
            // The local role's level is passed to PvpSevenOpen together with the outcome.
            mSceneControl.mPVPSummaryUIComp.PvpSevenOpen(true,Client.ClientRole.level);
        }
        protected override void DoFailed()
        {
            base.DoFailed();
            mSceneControl.IsEnd = true;
            // m_bWinEnd is set false on a loss, where PVAI and Castle set it true for both
            // outcomes.
            mSceneControl.m_bWinEnd = false;
            mSceneControl.LoadPVPSumeraUI();
            mSceneControl.mPVPSummaryUIComp.PvpSevenOpen(false,Client.ClientRole.level);
        }
    }

    /// <summary>
    /// Handler for the Ghost battlefield. It sets IsEnd and m_bWinEnd itself and calls PvpGhostOpen
    /// before the base step, so ResultState is still Win or Failed while the summary opens.
    /// </summary>
    public sealed class GhostPVPResultHandler : SceneOperatorResultHandlerCompBase
    {
        public GhostPVPResultHandler()
        {
        }
        public override void DoHandle(int resultState)
        {
            if (resultState == SceneResultState.Failed || resultState == SceneResultState.Win)
            {
                mSceneControl.Pause();
                mSceneControl.SceneStatue = (int)SceneStatu.Normal;
                mSceneControl.DestroyComboEffect();
                BackMusic.Instance.Play(BattleWinAudioPath, false);
                mSceneControl.m_iPvpPlayerCount = 0;
            }
            base.DoHandle(resultState);
        }
        protected override void DoWin()
        {
            // The summary opens before base.DoWin sends the battle detail.
            mSceneControl.IsEnd = true;
            mSceneControl.m_bWinEnd = true;
            mSceneControl.LoadPVPSumeraUI();
            mSceneControl.mPVPSummaryUIComp.PvpGhostOpen(true);
            // ResultState becomes Undefined only here, after the summary has been shown.
            base.DoWin();
        }
        protected override void DoFailed()
        {
            // The summary opens before base.DoFailed pauses the scene, hides the exit button and
            // turns off input.
            mSceneControl.IsEnd = true;
            mSceneControl.m_bWinEnd = false;
            mSceneControl.LoadPVPSumeraUI();
            mSceneControl.mPVPSummaryUIComp.PvpGhostOpen(false);
            base.DoFailed();
        }
    }

    /// <summary>
    /// Handler for Convoy PvP. It follows the same order as the Ghost handler, with ConvoyEnd as
    /// its summary call.
    /// </summary>
    public sealed class ConvoyPVPResultHandler : SceneOperatorResultHandlerCompBase
    {
        public ConvoyPVPResultHandler() { }

        public override void DoHandle(int resultState)
        {
            if (resultState == SceneResultState.Failed || resultState == SceneResultState.Win)
            {
                mSceneControl.Pause();
                mSceneControl.SceneStatue = (int)SceneStatu.Normal;
                mSceneControl.DestroyComboEffect();
                BackMusic.Instance.Play(BattleWinAudioPath, false);
                mSceneControl.m_iPvpPlayerCount = 0;
            }
            base.DoHandle(resultState);
        }

        protected override void DoWin()
        {
            // The summary opens before base.DoWin runs.
            mSceneControl.IsEnd = true;
            // m_bWinEnd records the outcome here: true on a win and false on a loss.
            mSceneControl.m_bWinEnd = true;
            mSceneControl.LoadPVPSumeraUI();
            mSceneControl.mPVPSummaryUIComp.ConvoyEnd(true);
            base.DoWin();
        }

        protected override void DoFailed()
        {
            // The summary opens before base.DoFailed pauses the scene and turns off input.
            mSceneControl.IsEnd = true;
            mSceneControl.m_bWinEnd = false;
            mSceneControl.LoadPVPSumeraUI();
            mSceneControl.mPVPSummaryUIComp.ConvoyEnd(false);
            // base.DoFailed plays the failed track after ConvoyEnd(false) has already been called.
            base.DoFailed();
        }
    }

    /// <summary>
    /// Handler for Challenge scenes. It has the same shared cleanup and order as Ghost and Convoy,
    /// with ChallengeBossEnd as its summary call.
    /// </summary>
    public sealed class ChallengePVEOneResultHandler : SceneOperatorResultHandlerCompBase
    {
        public ChallengePVEOneResultHandler() { }

        public override void DoHandle(int resultState)
        {
            if (resultState == SceneResultState.Failed || resultState == SceneResultState.Win)
            {
                mSceneControl.Pause();
                mSceneControl.SceneStatue = (int)SceneStatu.Normal;
                mSceneControl.DestroyComboEffect();
                BackMusic.Instance.Play(BattleWinAudioPath, false);
                mSceneControl.m_iPvpPlayerCount = 0;
            }
            base.DoHandle(resultState);
        }

        protected override void DoWin()
        {
            // The summary opens before base.DoWin runs.
            mSceneControl.IsEnd = true;
            mSceneControl.m_bWinEnd = true;
            mSceneControl.LoadPVPSumeraUI();
            // ChallengeBossEnd takes the outcome flag; it is called with true here and false in
            // DoFailed.
            mSceneControl.mPVPSummaryUIComp.ChallengeBossEnd(true);
            base.DoWin();
        }

        protected override void DoFailed()
        {
            // IsEnd and m_bWinEnd are set before the summary loads, and base.DoFailed runs last.
            mSceneControl.IsEnd = true;
            mSceneControl.m_bWinEnd = false;
            mSceneControl.LoadPVPSumeraUI();
            mSceneControl.mPVPSummaryUIComp.ChallengeBossEnd(false);
            base.DoFailed();
        }
    }

}
