/*
 * Extends the scene controller with mercenary spawning and assorted battle-scene helpers.
 * Mercenary setup runs in two steps: CreateMercenaryModel builds a ModelPlayer from the monster
 * table and battle attributes, then CreateMercenaryGo instantiates its prefab and wires skills,
 * life and AI. The Init*Mercenary methods place, colour, label and register each result in
 * mAllModelGoDic and pre-create clone men for its skills. The player's mercenary session ids are
 * recorded per slot in MercenaryBattleMgr.SessionSlotDic, which RefreshRoleMercenaryBattleAttr
 * later reads to find the object whose attributes the server updated. The rest covers combo decay,
 * a polling coroutine that shows or stops GoEffect from enemy state and camera position, boss and
 * death handling, range math for a two-order layout, and leaving the scene through asynchronous
 * level loads guarded by HasBeenQuit flags.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using net_protocol;
using EasyMotion2D;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;
using Vector3 = UnityEngine.Vector3;

public partial class SceneControl : MonoBehaviour
{
	/// <summary>
	/// Deactivates the scene root when it exists; with no root the call does nothing.
	/// </summary>
	public void HideScene()
	{
		if (SceneGameObject != null)
		{
			SceneGameObject.SetActive(false);
		}
	}


    /// <summary>
    /// Applies a server attribute update to one of the player's mercenaries, found by mapping the
    /// message's slot to the session id that InitRoleMercenary recorded for it. In the trial scene
    /// the update is ignored.
    /// </summary>
    public void RefreshRoleMercenaryBattleAttr(PBMercenaryAttr mercenaryAttr)
    {
        if (Client.MercenaryMgr.IsInTrialScene)
        {
            return;
        }
        // Fallback when the map is missing or lacks the slot; the update then goes to whatever
        // object GetModelGo finds for session id 1, and is skipped if it finds none.
        long sessionId = 1;
        if (MercenaryBattleMgr.SessionSlotDic != null &&
            MercenaryBattleMgr.SessionSlotDic.ContainsKey(mercenaryAttr.slot))
        {
            sessionId = MercenaryBattleMgr.SessionSlotDic[mercenaryAttr.slot];
        }

        ModelGameObject modelGo = GetModelGo(sessionId);
        if (modelGo != null)
        {
            ModelPlayer model = modelGo.CUnderAttack.Data;

            // newMercenary is a static map on ModelPlayer keyed by mercenary_id; it is created on
            // first use, and a later update for the same id overwrites the earlier battleAttr.
            if (ModelPlayer.newMercenary == null)
            {
                ModelPlayer.newMercenary = new Dictionary<int, PlayerBattleAttr>();
                ModelPlayer.newMercenary.Add(mercenaryAttr.mercenary_id, mercenaryAttr.battleAttr);
            }else if (ModelPlayer.newMercenary.ContainsKey(mercenaryAttr.mercenary_id))
            {
                ModelPlayer.newMercenary[mercenaryAttr.mercenary_id] = mercenaryAttr.battleAttr;
            }else
            {
                ModelPlayer.newMercenary.Add(mercenaryAttr.mercenary_id, mercenaryAttr.battleAttr);
            }
            // Attributes and skills are reparsed before SetSkillArray, so the skill component
            // receives the UsableSkills produced by this update; life is reinitialised last.
            model.ParseAttribute(mercenaryAttr.battleAttr);
            model.ParseSkills(mercenaryAttr.skills);

            modelGo.CSkill.SetSkillArray(model.UsableSkills);
            modelGo.CUnderAttack.InitLife();
        }
    }

    #region 佣兵战

    /// <summary>
    /// 初始化试炼佣兵
    /// </summary>
    /// <param name="mercenaryAttr"></param>
    private void InitTrialMercenary(PBMercenaryAttr mercenaryAttr, bool isMine, long sessionId)
    {
        // Builds one trial mercenary, either the player's own (isMine) or the opponent's. Its name
        // is the owner's role_name plus a text-table suffix. The own one joins the hero group,
        // gets the camera, spawns on the friend side facing right with a green name and is bound
        // to UIRoleInfo; the enemy one joins the monster group, spawns on the enemy side facing
        // left with a red name and gets a right-hand panel.
        int modelPlayerID = Client.MercenaryMgr.GetModelPlayerID(mercenaryAttr.mercenary_id);
        ModelPlayer modelPlayer = CreateMercenaryModel(modelPlayerID, mercenaryAttr.battleAttr);
        if (modelPlayer != null)
        {
            // Skills are parsed here, before CreateMercenaryGo, because CreateMercenaryGo hands
            // model.UsableSkills to the skill component; CreateMercenaryModel only parses
            // attributes.
            modelPlayer.ParseSkills(mercenaryAttr.skills);
            modelPlayer.Name = mercenaryAttr.role_name + CDataMgr.GetText(EClientText.E_CT_12051);
            // Passes false, so SetSendMsg(false) is applied to every trial mercenary.
            ModelGameObject modelGo = CreateMercenaryGo(modelPlayer, sessionId, false);
            if (modelGo != null)
            {
                if (isMine)
                {
                    modelPlayer.MercenaryType = PlayersType.MyMercenary;
                    modelGo.GroupType = (int)EVisualGroup.E_VG_HERO;
                    AddCCamera(modelGo);
                    // The own trial mercenary uses -1 and 0 for the last two position arguments,
                    // the same values used for swapped enemy mercenaries, instead of
                    // mRoleBeginXPos and a slot offset.
                    modelGo.GObject.transform.position = GetFriendInitPosition(2, 0, SceneConstant.DirType2Left, -1, 0);
                    modelGo.CMove.ActionControl.SetDir(1, 1, true);

                    ShowMercenaryName(modelGo, ColorOperation.GreenColor, modelPlayer.Name);
                    // Attaches UIRoleInfo to this mercenary's session id and fills it from the
                    // mercenary model.
                    UIRoleInfo.AttachedSessionId = modelGo.SessionId;
                    UIRoleInfo.InitInfo(modelPlayer);
                    mAllModelGoDic.Add(modelGo.SessionId, modelGo);
                }
                else
                {
                    modelPlayer.MercenaryType = PlayersType.EnemyMercenary;
                    modelGo.GroupType = (int)EVisualGroup.E_VG_MONSTER;
                    modelGo.GObject.transform.position = GetEnemyInitPosition(2, 0, SceneConstant.DirType1Right);

                    modelGo.CMove.ActionControl.SetDir(-1, 1, true);
                    ShowMercenaryName(modelGo, Color.red, modelPlayer.Name);
                    CreateUIPlayerInfo(UIRPlayerPanel, 0, modelGo.SessionId, modelPlayer, -1, false);
                    mAllModelGoDic.Add(modelGo.SessionId, modelGo);
                }
                // Runs after registration; scans the mercenary's skills for the clone-man buffer
                // type and pre-creates the clones it needs.
                CheckAndPreCreateCloneMan(modelGo);
            }
        }
    }
    /// <summary>
    /// 初始化角色佣兵
    /// </summary>
    /// <param name="needSendMessage">发送开场指令</param>
    /// <param name="needSwapPos">交换角色佣兵位置</param>
    private void InitRoleMercenary(bool needSendMessage, bool needSwapPos)
    {
        Debug.Log("InitRoleMercenary");
        if (Client.MercenaryMgr.CurBattleMercenary == null)
        {
            //没有出站佣兵
            return;
        }
        // Session ids start at MyMercenarySessionId and step by 2 per mercenary, e.g. a base of
        // 100 gives 100, 102, 104; the enemy side uses its own base with the same step.
        long sessionId = mMercenaryBattleMgr.MyMercenarySessionId;
        // Horizontal offset passed to GetFriendInitPosition, growing by 150 per mercenary: 0, 150,
        // 300.
        int i = 0;
        foreach (var item in Client.MercenaryMgr.CurBattleMercenary)
        {
            int modelPlayerID = Client.MercenaryMgr.GetModelPlayerID(item.MercenaryID);
            ModelPlayer modelPlayer = CreateMercenaryModel(modelPlayerID, item.MercenaryAttr);
            if (modelPlayer != null)
            {
                // Named after the client's own role, not after the mercenary data.
                modelPlayer.Name = Client.ClientRole.name + CDataMgr.GetText(EClientText.E_CT_12051);
                ModelGameObject modelGo = CreateMercenaryGo(modelPlayer, sessionId, needSendMessage);
                if (modelGo != null)
                {
                    modelPlayer.MercenaryType = PlayersType.MyMercenary;
                    modelGo.GroupType = (int) EVisualGroup.E_VG_HERO;
                    // needSwapPos puts the player's mercenaries on the enemy side: enemy spawn,
                    // facing left.
                    if (!needSwapPos)
                    {
                        modelGo.GObject.transform.position = GetFriendInitPosition(4, 0,
                            SceneConstant.DirType2Left, mRoleBeginXPos, i);
                        modelGo.CMove.ActionControl.SetDir(1, 1, true);
                    }
                    else
                    {
                        modelGo.GObject.transform.position = GetEnemyInitPosition(4, 0, SceneConstant.DirType1Right);
                        modelGo.CMove.ActionControl.SetDir(-1, 1, true);
                    }
                    // Each own mercenary's AI follows the main role model.
                    modelGo.PlayerAIController.FollowedGameObject = this.RoleModelGo;

                    CreateUIPlayerInfo(UILPlayerPanel, 1, modelGo.SessionId, modelPlayer, -1, true);

                    ShowMercenaryName(modelGo, ColorOperation.GreenColor, modelPlayer.Name);
                    mAllModelGoDic.Add(modelGo.SessionId, modelGo);

                    CheckAndPreCreateCloneMan(modelGo);
                }
            }
            // Records slot to session id so RefreshRoleMercenaryBattleAttr can find this mercenary
            // later. This runs even when the model or object could not be created, and an existing
            // slot entry is overwritten with the new id.
            if (MercenaryBattleMgr.SessionSlotDic == null)
            {
                MercenaryBattleMgr.SessionSlotDic = new Dictionary<int, long>();
                MercenaryBattleMgr.SessionSlotDic.Add(item.SlotID, sessionId);
            }
            else if (!MercenaryBattleMgr.SessionSlotDic.ContainsKey(item.SlotID))
            {
                MercenaryBattleMgr.SessionSlotDic.Add(item.SlotID, sessionId);
            }
            else
            {
                MercenaryBattleMgr.SessionSlotDic[item.SlotID] = sessionId;   
            }
            // Advanced even when creation failed, so each mercenary's id depends only on its
            // position in CurBattleMercenary.
            sessionId += 2;
            //出站佣兵位置
            i += 150;
        }
    }
    /// <summary>
    /// 初始化敌方佣兵
    /// </summary>
    /// <param name="playerAttr"></param>
    /// <param name="needSendMessage">发送开场指令</param>
    /// <param name="needSwapPos">交换角色佣兵位置</param>
    private void InitEnemyMercenary(PlayerAttr playerAttr, bool needSendMessage, bool needSwapPos)
    {
        // A null list means no mercenaries and returns early; an empty list simply loops zero
        // times.
        List<PBMercenaryAttr> items = playerAttr.mercenary_attr_items;
        if (items == null)
        {
            //没有出站佣兵
            return;
        }

        // Enemy ids start at EnemyMercenarySessionId and step by 2, matching the own-side scheme.
        long sessionId = mMercenaryBattleMgr.EnemyMercenarySessionId;
        //随从从屏幕右侧起始位置收边往外排, play1的初始位置是690
        int playerNum = 2;
        // playerNum starts at 2 and grows by one per item, failed ones included, and is passed to
        // CreateUIPlayerInfo: the first mercenary gets 2, the second 3.
        foreach (var i in items)
        {
            int modelPlayerID = Client.MercenaryMgr.GetModelPlayerID(i.mercenary_id);
            ModelPlayer modelPlayer = CreateMercenaryModel(modelPlayerID, i.battleAttr);
            if (modelPlayer != null)
            {
                modelPlayer.ParseSkills(i.skills);
                modelPlayer.Name = playerAttr.name + CDataMgr.GetText(EClientText.E_CT_12051);
                ModelGameObject modelGo = CreateMercenaryGo(modelPlayer, sessionId, needSendMessage);
                if (modelGo != null)
                {
                    modelPlayer.MercenaryType = PlayersType.EnemyMercenary;
                    modelGo.GroupType = (int)EVisualGroup.E_VG_MONSTER;
                    // Unswapped enemy mercenaries spawn on the enemy side facing left; swapped,
                    // they take the friend spawn facing right.
                    if (!needSwapPos)
                    {
                        modelGo.GObject.transform.position = GetEnemyInitPosition(4, 0, SceneConstant.DirType1Right);
                        modelGo.CMove.ActionControl.SetDir(-1, 1, true);
                    }
                    else
                    {
                        modelGo.GObject.transform.position = GetFriendInitPosition(4, 0,
                            SceneConstant.DirType2Left, -1, 0);
                        modelGo.CMove.ActionControl.SetDir(1, 1, true);
                    }

                    //clear ai.
                    if (needSendMessage)
                    {
                        // With needSendMessage set, the PlayerAIControl component is destroyed;
                        // Unity's Destroy removes it at the end of the current frame.
                        PlayerAIControl aiControl = modelGo.GObject.GetComponent<PlayerAIControl>();
                        Destroy(aiControl);
                    }

                    // Stores the opponent's role_id; it is set once per created mercenary, each
                    // time with the same value.
                    mMercenaryBattleMgr.EnemyMercenaryRoleSessionId = playerAttr.role_id;
                    CreateUIPlayerInfo(UIRPlayerPanel, 1, modelGo.SessionId, modelPlayer, playerNum, true);
                    // Moves the exit button to local y -181, keeping x and z, once an enemy
                    // mercenary has been created.
                    Vector3 pos = UIExitButton.transform.localPosition;
                    pos.y = -181;
                    UIExitButton.transform.localPosition = pos;

                    // In convoy PvP the enemy mercenary is created but left not working.
                    if (Client.CurrentScene.PvpType == EPvpType.E_PVP_CONVOY)
                        modelGo.Working = false;
                    ShowMercenaryName(modelGo, Color.red, modelPlayer.Name);
                    mAllModelGoDic.Add(modelGo.SessionId, modelGo);

                    CheckAndPreCreateCloneMan(modelGo);
                }
            }
            sessionId += 2;
            playerNum++;
        }
    }
    /// <summary>
    /// 利用佣兵属性创建佣兵model
    /// </summary>
    /// <param name="modelId">佣兵模型编号</param>
    /// <param name="battleAttr">佣兵战斗属性</param>
    /// <returns></returns>
    private ModelPlayer CreateMercenaryModel(int modelId, PlayerBattleAttr battleAttr)
    {
        // Returns null when modelId is 0 or negative, so callers skip that mercenary. A positive
        // id with no Monsters row still yields a model with only battleAttr parsed and no config
        // loaded.
        ModelPlayer modelPlayer = null;
        if (modelId > 0)
        {
            modelPlayer = new ModelPlayer();
            WDBSheetLine line = CDataMgr.Monsters.GetData(modelId);
            if (line != null)
            {
                modelPlayer.LoadConfig(CDataMgr.Monsters, line);
            }
            modelPlayer.ParseAttribute(battleAttr);
        }
        return modelPlayer;
    }
    /// <summary>
    /// 创建佣兵go
    /// </summary>
    /// <param name="model"></param>
    private ModelGameObject CreateMercenaryGo(ModelPlayer model, long sessionId, bool needSendMessage)
    {
        ModelGameObject modelGo = null;
        // Returns null when no prefab is found for model.Prefab. Otherwise the instance is
        // parented under mPlayersContainerGo and renamed, Body is set from Before ahead of
        // InitTree (which takes After), Init assigns the session id, skills come from
        // UsableSkills, sending is toggled and life is initialised. The AI is taken with
        // GetComponent, so the prefab is expected to carry a PlayerAIControl.
        var prefab = this.GetPrefab(model.Prefab);
        if (prefab != null)
        {
            var go = (GameObject)Instantiate(prefab);
            go.transform.parent = this.mPlayersContainerGo.transform;
            go.transform.name = "Mercenary";

            modelGo = new ModelGameObject();
            model.Body = model.Before;
            modelGo.GObject = go;
            modelGo.InitTree(model, model.After, string.Empty, false, new string[] { });

            modelGo.Init(model, sessionId);
            modelGo.CSkill.SetSkillArray(model.UsableSkills);
            modelGo.SetSendMsg(needSendMessage);
            modelGo.Valid = true;
            modelGo.CUnderAttack.InitLife();
            modelGo.CMove.CheckRange = true;

            modelGo.PlayerAIController = modelGo.GObject.GetComponent<PlayerAIControl>();
            modelGo.PlayerAIController.LoadAIConfig(model.AI_Ids);
            modelGo.PlayerAIController.Data = model;
            modelGo.PlayerAIController.Working = true;
        }
        return modelGo;
    }
    /// <summary>
    /// Creates the floating name only while CName is null, so a second call on a labelled object
    /// does nothing. The label is instantiated at the object's position and rotation and given
    /// LeftBottom's transform; CName is set only when the instance has a DisplayName, so without
    /// one a later call instantiates again.
    /// </summary>
    public void ShowMercenaryName(ModelGameObject mercenaryGo, Color color, string name)
    {
        if (mercenaryGo != null && mercenaryGo.CName == null)
        {
            Transform parentTransform = mercenaryGo.GObject.transform;
            var go = (GameObject)Instantiate(NamePrefab, parentTransform.position, parentTransform.rotation);
            DisplayName dn = go.GetComponent<DisplayName>();
            if (dn != null)
            {
                dn.SetMercenaryName(mercenaryGo, color, LeftBottom.transform, name);
                mercenaryGo.CName = dn;
            }
        }
    }
    #endregion


    public void SendShowScenePassed()
    {
        // Reports the pass with the combo level derived from the highest combo and the elapsed
        // time truncated to whole seconds, e.g. 83.7 becomes 83.
        int nComboLevel = SummaryComboLevel.GetComboLevel(m_iMaxCombo);
        CClientSendMessage.SendScenePassed(Client.CurrentScene.ID, Client.CurrentScene.Type, 1,
            (int)m_fUseTime, nComboLevel, 3, mMonsterDeathInfoListForServer, 0, m_iBossId);
    }



    /// <summary>
    /// True when the object belongs to the current attack order, or has order id 0, which is
    /// accepted for every order.
    /// </summary>
    public bool IsBelongToCurrentOrder(ModelGameObject modelGo)
    {
        if (modelGo.SceneOrderId == CurrAttackOrder || modelGo.SceneOrderId == 0)
            return true;
        else
            return false;
    }

    public void StopUniqueSkillEffect()
    {
        // Stops the unique-skill effect on the main camera when that camera carries one; otherwise
        // nothing happens.
        UniqueSkillEffectControll uniqueSkillEffect =
            mSelf.SceneMainCamera.gameObject.GetComponent<UniqueSkillEffectControll>();
        if (uniqueSkillEffect != null)
        {
            uniqueSkillEffect.Stop();
        }
    }
    private void SendRefreshRoleBattleAttr()
    {
        CClientSendMessage.SendGetPlayerBattleAttr();
    }

    /// <summary>
    /// Forwards to the castle effect when one exists; without it, this and DisPlayCastleGroupEffect
    /// do nothing.
    /// </summary>
    public void DisPlayCastlePassEffect(int pass, int totle)
    {
        if (mCastleEffect != null)
        {
            mCastleEffect.DisPlayPassEffect(pass, totle);
        }
    }
    public void DisPlayCastleGroupEffect(int group, int totle)
    {
        if (mCastleEffect != null)
        {
            mCastleEffect.DisPlayGroupEffect(group, totle);
        }
    }

    /// <summary>
    /// Stores the new name first, so the platform call, the floating name and the info panel all
    /// work from it. The name is percent-escaped with Uri.EscapeDataString before it is passed on,
    /// e.g. a space becomes %20.
    /// </summary>
    public void RefreshRoleName(string name)
    {
        Client.ClientRole.name = name;
        Singleton<PlatformCall>.Instance.Call("U3dOnRoleNameChanged", Uri.EscapeDataString(Client.ClientRole.name));
        if (RoleModelGo != null)
        {
            // The model's Name is updated before SetPlayererName and InitPlayerInfo, and
            // InitPlayerInfo receives that updated model.
            RoleModelGo.CAttack.Data.Name = name;
            if (RoleModelGo.CName != null)
            {
                RoleModelGo.CName.SetPlayererName(RoleModelGo, ColorOperation.GreenColor, LeftBottom.transform);
            }

            InitPlayerInfo(UIRoleInfo, RoleModelGo.CAttack.Data, RoleModelGo.SessionId);
        }
    }

    public void DoWhenDialogEnd()
    {
        // Only in the default scene and only while bind_name_flag is not 1 is the naming window
        // shown; setting the flag to 1 keeps later dialog ends from reopening it.
        if (m_iSceneId == CPlayerConfig.DefaultScene && Client.ClientRole.bind_name_flag != 1)
        {
            UICreteRoleNameGo.SetActive(true);
            Client.ClientRole.bind_name_flag = 1; //新手在弹出取名窗口的时候，完全不给跳过的机会，所以此时就可以认为对话已经结束.
        }
    }

    /// <summary>
    /// Polls once a second without end, acting only after every monster of the scene has been
    /// displayed. While not showing, it plays GoEffect and sets mIsShowingNotChangeOrderGo when all
    /// enemies both wait and are out of screen, or when the Chuansong control lies past the right
    /// edge. While showing, StopGoEffect is called when either enemy check fails and the Chuansong
    /// control is not past the right edge.
    /// </summary>
    private IEnumerator CheckAndShowNotChangeOrderGo()
    {
        while (true)
        {
            yield return new WaitForSeconds(1.0f);
            if (m_iDisplayedMonster >= m_iMonsterTotalNum)
            {
                if (mIsShowingNotChangeOrderGo == false)
                {
                    if ((IsAllEnemyWaiting() && IsAllEnemyOutScreen()) || IsChuansongExistAndOutRightScreen())
                    {
                        if (GoEffect.Working == false)
                            GoEffect.Play();
                        // The flag is set even when GoEffect was already playing, and only
                        // StopGoEffect clears it.
                        mIsShowingNotChangeOrderGo = true;
                    }
                }
                else
                {
                    if (!IsAllEnemyWaiting() || !IsAllEnemyOutScreen())
                    {
                        if (!IsChuansongExistAndOutRightScreen())
                        {
                            StopGoEffect();
                        }
                    } // end if 
                } //end if

            }
        }

    }

    /// <summary>
    /// False when no enemies are left. Otherwise true unless some enemy with a monster AI is in a
    /// state other than 8; enemies without CMonsterAi are not checked.
    /// </summary>
    private bool IsAllEnemyWaiting()
    {
        bool bIsAllEnemyWaiting = true;
        if (GetGroupCount(SceneConstant.Group_Enemy, -1) <= 0) //如果场上没敌人了，则直接返回假
        {
            bIsAllEnemyWaiting = false;
        }
        else
        {
            var e = ModelGoDicEnumerator;
            while (e.MoveNext())
            {
                var model = e.Current.Value;
                if (model.GroupType == SceneConstant.Group_Enemy && model.CMonsterAi != null &&
                    model.CMonsterAi.CurrState != 8)
                {
                    bIsAllEnemyWaiting = false;
                    break;
                }
            }
        } // end if

        return bIsAllEnemyWaiting;
    }

    /// <summary>
    /// False when no enemies are left. Only enemies of CurrAttackOrder are checked; one whose x
    /// lies strictly inside the camera's half-width on either side makes the result false. Example:
    /// camera at x 1000 with screenWidth 800 spans 600 to 1400 exclusive, so an enemy at exactly
    /// 1400 counts as out of screen.
    /// </summary>
    private bool IsAllEnemyOutScreen()
    {
        bool bIsAllEnemyOutScreen = true; //所有的敌人都出了屏幕
        if (GetGroupCount(SceneConstant.Group_Enemy, -1) <= 0) //如果场上没敌人了，则直接返回假
        {
            bIsAllEnemyOutScreen = false;
        }
        else
        {
            var e = ModelGoDicEnumerator;
            while (e.MoveNext())
            {
                var model = e.Current.Value;
                if (model.GroupType == SceneConstant.Group_Enemy)
                {
                    float fPosX = model.GObject.transform.position.x;
					if(model.SceneOrderId == CurrAttackOrder)
					{
						if(fPosX < SceneCamera2D.transform.position.x + SceneCamera2D.screenWidth * 0.5f)
						{
							if(fPosX > SceneCamera2D.transform.position.x - SceneCamera2D.screenWidth * 0.5f)
							{
								bIsAllEnemyOutScreen = false;
								break;
							}
						}
					}
                }
            } // end while
        }
        return bIsAllEnemyOutScreen;
    }

    /// <summary>
    /// True only when the control exists and its x lies past the camera's right edge; with the
    /// camera at 1000 and width 800 that means beyond 1400.
    /// </summary>
    private bool IsChuansongExistAndOutRightScreen()
    {
        CrossControl cChuansongControl = GetChuansongControl();
        if (cChuansongControl != null)
        {
            if (cChuansongControl.transform.position.x > SceneCamera2D.transform.position.x + SceneCamera2D.screenWidth * 0.5f)
            {
                return true;
            }
        }
        return false;
    }

    private void AddCastleMsg(GameObject sceneMessagePrefab)
    {
        // Builds the castle message under CenterObj, tints the first UILabel found in it red,
        // shifts it up 120 and forward 40 in local space and resets its scale. A linear ping-pong
        // scale tween between 1 and 1.1 over 0.4 s is added, and the message starts inactive.
        var msgGo = NGUITools.AddChild(CenterObj, sceneMessagePrefab);

        mUICastleMsgComp = msgGo.GetComponent<SceneMessage>();
        mUICastleMsgComp.gameObject.GetComponentInChildren<UILabel>().color = Color.red;
        mUICastleMsgComp.Init(sceneMessagePrefab.transform);
        mUICastleMsgComp.gameObject.transform.localPosition = new Vector3(
            mUICastleMsgComp.gameObject.transform.localPosition.x,
            mUICastleMsgComp.gameObject.transform.localPosition.y + 120,
            mUICastleMsgComp.gameObject.transform.localPosition.z + 40);
        mUICastleMsgComp.gameObject.transform.localScale = Vector3.one;
        
        var twinScale = mUICastleMsgComp.gameObject.AddComponent<TweenScale>();
        twinScale.duration = 0.4f;
        twinScale.from = Vector3.one;
        twinScale.to = new Vector3(1.1f, 1.1f, 1f);
        twinScale.method = UITweener.Method.Linear;
        twinScale.style = UITweener.Style.PingPongLoop;

        twinScale.enabled = true;

        mUICastleMsgComp.gameObject.SetActive(false);
    }

    /// <summary>
    /// Clears mIsShowingNotChangeOrderGo only when the effect was actually playing; if it was not,
    /// the flag stays as it was.
    /// </summary>
    private void StopGoEffect()
    {
        if (GoEffect != null && GoEffect.Working)
        {
            GoEffect.Stop();
            mIsShowingNotChangeOrderGo = false;
        }
    }

    #region The functions are only used by the not normal scene(not round and pve-boss and active boss scene)

    /// <summary>
    /// 告知客户端这个怪可以放技能了，请放出特殊说话指令.
    /// </summary>
    /// <param name="sessionId"></param>
    public void SendSkillAttackMsg(long sessionId, int modelId)
    {
        // Shows the skill's warning text through the object's monster AI; when the skill id is not
        // found, an empty string is shown instead.
        ModelGameObject curModelGo = GetModelGo(sessionId);
        if ((curModelGo != null) && (curModelGo.CSkill != null) && (curModelGo.SessionId == sessionId) && (curModelGo.CSkill != null))
        {
            string strWarn = string.Empty;
            var skillModel = curModelGo.CSkill.GetSkillModelById(modelId);
            if (skillModel != null)
            {
                strWarn = skillModel.Warn;
            }
            curModelGo.CMonsterAi.DisPlaySkillMsg(strWarn, true);
        }
    }

    /// <summary>
    /// 服务端反馈给客户端注异常次数.
    /// </summary>
    /// <param name="sessionId"></param>
    /// <param name="modelId"></param>
    /// <param name="enforceCount"></param>
    public void HandleAiEnforceCountMsg(long sessionId, int modelId, int enforceCount)
    {
        // Sets the enforce count on the first AI entry whose Id equals modelId; an unknown session
        // or id leaves everything unchanged.
        ModelGameObject modelGo = GetModelGo(sessionId);
        if (modelGo != null && modelGo.CMonsterAi != null)
        {
            for (int i = 0; i < modelGo.CMonsterAi.ModelAIList.Count; i++)
            {
                ModelMonsterAI line = modelGo.CMonsterAi.ModelAIList[i];
                if (line.Id == modelId)
                {
                    line.AiEnforceCount = enforceCount;
                    break;
                }
            }
        }
    }

    #endregion

    private void ForceMoveToNextOrder()
    {
        // Moves only when the role is grounded and not running, dead, hit, drop-moving, dizzy,
        // winning or casting. Player input is disabled and its operate display hidden, then the
        // role moves toward mWaitingMoveTargetPos with RoleMovePositionHandler passed as the
        // callback.
        if (RoleModelGo != null && RoleModelGo.CAction != null && 
            RoleModelGo.CAction.CurrStatus != ActionControl.STATE_RUN &&
            RoleModelGo.CAction.CurrStatus != ActionControl.STATE_DEAD &&
            RoleModelGo.CAction.CurrStatus != ActionControl.STATE_UNDERATTACK &&
            RoleModelGo.CAction.CurrStatus != ActionControl.STATE_DROPMOVE &&
            RoleModelGo.CAction.CurrStatus != ActionControl.STATE_DIZZY &&
            RoleModelGo.CAction.CurrStatus != ActionControl.STATE_WIN &&
            RoleModelGo.CAction.CurrStatus != ActionControl.STATE_SKILL &&
            RoleModelGo.CAction.IsInAir == false)
        {
            Point pointToMove = new Point();
            pointToMove.x = mWaitingMoveTargetPos.x;
            pointToMove.y = mWaitingMoveTargetPos.y;
            if (null != RolePlayerControl)
            {
                RolePlayerControl.enabled = false;
                RolePlayerControl.DisplayOperate = false;
            }
            RoleModelGo.CMove.BeginMove(0, pointToMove, Vector3.zero, RoleMovePositionHandler, false);
        }
    }
    #region combo控制

    private void UpdateCombo()
    {
        // Once more than ComboTime seconds have passed since mBeginComboTime, the combo is
        // reduced. While IsGoing or a dialog is showing, the start time is pushed forward by each
        // frame's delta so that time does not count, e.g. a 2 s dialog delays the decay by 2 s.
        if ((m_iCombo > 0) && ((Time.time - mBeginComboTime) > CPlayerConfig.ComboTime))
        {
            ReduceCombo();
        }
        else if (m_iCombo > 0)
        {
            if (this.IsGoing() || mIsShowingDialog)
            {
                mBeginComboTime += Time.deltaTime;
            }
        }
    }
	
    #endregion
	
	//初始化boss战的界面
	private void InitActivityBoss()
	{
        // Loads the boss UI and requests a blood refresh. With a positive LeftCD the role is
        // frozen (input hidden, protected, auto fight cleared) and the dead UI is shown with
        // RecoverRoleInitStateInActivityBossHandler as the callback that undoes it. Each other
        // player is then spawned as a friend with its own AI.
        Singleton<Client>.Instance.ActivityBossMgr.LoadGangBossUI();
        CClientSendMessage.SendRefreshActivityBossBlood(); //第一次打开宝箱界面时，刷新一次角色信息
	    if (Singleton<Client>.Instance.ActivityBossMgr.LeftCD > 0)
	    {
            if (RoleModelGo != null)
            {
                DisplayMainRoleOperate(false);
                RoleModelGo.CUnderAttack.CommonProtecting = true;
                UIRoleInfo.ResetAutoFight(null);
            }
            
            Singleton<Client>.Instance.ActivityBossMgr.LoadDeadUI(RecoverRoleInitStateInActivityBossHandler, ActivityBossManager.ActivityBossAutoReliveType.ENUM_AUTORELIVE_UNNORMAL);
	    }

        UIExitButton.SetActive(true);

        for (var i = 0; i < Client.PlayerList.Count; i++)
        {
            var playerAttr = Client.PlayerList[i];
            var profession = Client.GetPlayerByProfession(playerAttr.occupation);
            // Players whose profession maps to 0 or less, or whose model cannot be created, are
            // skipped; the value i + 1 comes from the list index, so skipped players leave gaps in
            // it.
            if (profession <= 0) continue;

            var model = CreatePlayerModel(profession);
            if (model == null) continue;

            model.ParsePlayer(playerAttr);
            model.ParseAttribute(playerAttr.battleAttr);
            model.ParseSkills(playerAttr.skills);
            model.After = GetEquipName(playerAttr.body);
            model.NewWeapon = GetEquipName(playerAttr.weapon);
            var modelGo = InitFriendGamObj(
                4,
                -1, playerAttr.role_id, model,
                i + 1,
                model.After,
                model.NewWeapon);

            // A new PlayerAIControl is added here rather than taken from the prefab; group and
            // scene are set before the config and data are loaded, and SetAttackObject runs last.
            modelGo.PlayerAIController = modelGo.GObject.AddComponent<PlayerAIControl>();
            modelGo.PlayerAIController.GroupType = modelGo.GroupType;
            modelGo.PlayerAIController.SceneControl = this;

            modelGo.PlayerAIController.LoadAIConfig(model.AI_Ids);
            modelGo.PlayerAIController.Data = model;
            modelGo.PlayerAIController.Working = true;
            modelGo.PlayerAIController.SetAttackObject();
        }
	}

	public void HandleActivityBossEnd(bool isWin)
	{
	    // Stores 1 for a win and 0 for a loss.
	    ResultState = isWin ? 1 : 0; //see Client.UpdateActivityBossScene
	}
	
	
	//After all Update Function has been called, this function will be called.
	private void LateUpdate()
	{
		// Plays the combo effect at most once per frame, after all Update calls, however often the
		// combo changed; the flag is cleared even when CombEffect is missing.
		if(mHasComboChanged)
		{
            if (CombEffect != null)
            {
                CombEffect.Play(m_iCombo);
            }
			mHasComboChanged = false;
		}
	}

    /// <summary>
    /// 是否为新手场景
    /// </summary>
    /// <returns></returns>
    public bool IsShowScene()
    {
        return m_iSceneId == CPlayerConfig.ShowScene;
    }
    public void RefreshRoleLevelUI()
    {
        // Refreshes the floating name and the info panel with the level and name from
        // CUnderAttack.Data.
        if (RoleModelGo != null)
        {
            if (RoleModelGo.CName != null)
            {
                RoleModelGo.CName.SetPlayererName(RoleModelGo, ColorOperation.GreenColor, LeftBottom.transform);
            }

            UIRoleInfo.SetName((int)RoleModelGo.CUnderAttack.Data.Level, RoleModelGo.CUnderAttack.Data.Name);
        }
    }
    public void HandleRoleDeadInActivityBoss(UIRelive.OperateDHandler handler)
    {
        // Keeps the relive callback for later, shows the dead UI with normal auto relive, hides
        // role input and reduces the combo.
        m_ReliveHandler = handler;
        Singleton<Client>.Instance.ActivityBossMgr.LoadDeadUI(null, ActivityBossManager.ActivityBossAutoReliveType.ENUM_AUTORELIVE_NORMAL);
        DisplayMainRoleOperate(false);
        ReduceCombo();
    }

    public void HandleRoleDeadInFieldBoss(UIRelive.OperateDHandler handler)
    {
        // Relive time is the configured value minus 3, e.g. a setting of 10 gives 7; the GvG
        // handler uses the same rule.
        SetReliveTimeInFieldBoss(CDataMgr.GameConfig.GetData<int>((int)EGameConfigKey.E_rongyuwudirushicaifenshu, WDB_GameConfig.Param) - 3);
        m_ReliveHandler = handler;
        mSceneFieldBossControl.DoWhenDead();
        ReduceCombo();
    }

    public void HandleRoleDeadIGangGvG(UIRelive.OperateDHandler handler)
    {
        SetReliveTimeInGangGvG(CDataMgr.GameConfig.GetData<int>((int)EGameConfigKey.E_rongyuwudirushicaifenshu, WDB_GameConfig.Param) - 3);
        m_ReliveHandler = handler;
        ReduceCombo();
    }

    public void HandleBossDeath()
    {
        // The full-screen win particles are created only when the UI camera is active in the
        // hierarchy; their particle systems join mTimeScaleNotEffectParticleSystemList. Invoke
        // calls DestroyBossDeathEffect by name after BossDeadEffectTime, so renaming that method
        // breaks the cleanup.
        if (SceneUICamera.gameObject.activeInHierarchy)
        {
            mBossDeathEffect = NGUITools.AddChildNotLoseScale(SceneUICamera.gameObject,
                GetPrefab("LiziEffects/Lizi/Win_single"), null);

            mBossDeathEffect.AddComponent(typeof(UIParticalAutoFullScreen));
            mTimeScaleNotEffectParticleSystemList.AddRange(mBossDeathEffect.GetComponentsInChildren<ParticleSystem>());

            Invoke("DestroyBossDeathEffect", Singleton<CPlayerConfig>.Instance.BossDeadEffectTime);
        }

        // The music path is Assets/Resources/ plus the configured name and plays whether or not
        // the effect was shown.
        string winMusic = "Assets/Resources/" + CDataMgr.GameConfig.GetData<string>((int)EGameConfigKey.E_shengli, WDB_GameConfig.Param2);
        BackMusic.Instance.Play(winMusic, false);

        DisplayMainRoleOperate(false);
    }

    //service结束后恢复service前的输入控制及角色的控制权
    private void RecoverRoleInitStateInActivityBossHandler()
    {
        // Undoes the freeze set in InitActivityBoss; auto fight is rebound to the role's auto AI
        // only in the multi boss scene.
        if (null == RoleModelGo)
        {
            return;
        }
        DisplayMainRoleOperate(true);
        RoleModelGo.CUnderAttack.CommonProtecting = false;

        //boss战中只有多人才有自动战斗按钮
        if (Client.CurrentScene.EBossSceneType == (int)EBossSceneType.E_Multi)
        {
            UIRoleInfo.ResetAutoFight(RoleModelGo.PlayerAutoAIController.ChangeFightState);
        }
    }

    private void DestroyBossDeathEffect()
    {
        // Skipped when the effect was never created or has already been destroyed.
        if (mBossDeathEffect != null)
        {
            Destroy(mBossDeathEffect);
        }
    }
    #region Only used by PVE_more pushtower, in the game we have two order.

    private int GetOrderLeftRange(int orderId)
    {
        // Order 1 starts at m_RangeInitLeft + mOrderBeginXPos and order 2 starts where order 1
        // ends; any other id throws. Example: base 0 + 200 with order 1 length 3000 gives 200 for
        // order 1 and 3200 for order 2.
        int leftPos = 0;
        if (orderId == 1)
        {
            leftPos = m_RangeInitLeft + mOrderBeginXPos;
        }
        else if (orderId == 2)
        {
            leftPos = m_RangeInitLeft + mOrderBeginXPos + Client.CurrentScene.GetCurrOrderSceneLength(1);
        }
        else
        {
            throw new UnityException("We do not have orders more than 2! Check it!");
        }
        return leftPos;
    }
    private int GetOrderRightRange(int orderId)
    {
        int rightPos = 0; //除初始垫板以外的最右侧场景布局的位置，往右边的位置用于预留massengers活动范围
        if (orderId == 1)
        {
            // Each order ends at its left edge plus its length: with base 200, order 1 length 3000
            // and order 2 length 2500, order 1 ends at 3200 and order 2 at 5700.
            rightPos = m_RangeInitLeft + mOrderBeginXPos + Client.CurrentScene.GetCurrOrderSceneLength(1);
        }
        else if (orderId == 2)
        {
            rightPos = m_RangeInitLeft + mOrderBeginXPos + Client.CurrentScene.GetCurrOrderSceneLength(1) + Client.CurrentScene.GetCurrOrderSceneLength(2);
        }
        else
        {
            throw new UnityException("We do not have orders more than 2! Check it!");
        }
        return rightPos;
    }

    #endregion

    #region Only used by round dungeon.

    private IEnumerator CheckAllEnemiesNoBloodInSceneThrough()
    {
        // Every 0.1 s checks whether all enemies have life 0 or less; then sets NeedStopTiming and
        // ends. With no enemies registered the check passes on the first pass.
        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            bool isAllNoBlood = true;
            var dicEnum = ModelGoDicEnumerator;
            while (dicEnum.MoveNext())
            {
                if (dicEnum.Current.Value.GroupType == SceneConstant.Group_Enemy)
                {
                    if (dicEnum.Current.Value.CUnderAttack.Life > 0)
                    {
                        isAllNoBlood = false;
                        break;
                    }
                } // end if
            } // end while
            if (isAllNoBlood)
            {
                NeedStopTiming = true;
                break;
            }
        }
    }
    #endregion

    public void SetAllCommonProtect(bool isProtected)
    {
        // Applies to every registered object, mercenaries and clones included.
        var e = mAllModelGoDic.GetEnumerator();
        while (e.MoveNext())
        {
            e.Current.Value.CUnderAttack.CommonProtecting = isProtected;
        }
    }

    public void RemoveCloneMan(long sessionId)
    {
        // Stops buffer effects, marks the object invalid and hides its name and fairy; the
        // dictionary entry is removed even when no object was found. The GameObject itself is not
        // destroyed here.
        ModelGameObject modelGo = GetModelGo(sessionId);
        if (modelGo != null)
        {
            modelGo.CBuffer.StopAllEffects();
            modelGo.Valid = false;
            if (modelGo.CName != null)
            {
                modelGo.CName.Visible = false;
            }
            if (modelGo.CFairy != null)
            {
                modelGo.CFairy.Visible = false;
            }
        }
        mAllModelGoDic.Remove(sessionId);
    }

    /// <summary>
    /// check  and precreate copyMan,bawang2027 used by master 
    /// </summary>
    /// <param name="modelGo"></param>
    private void CheckAndPreCreateCloneMan(ModelGameObject modelGo)
    {
        // Checks all three buffer slots of every skill; each slot of the clone-man type
        // pre-creates a clone through mSelf with that slot's second param and its fourth param
        // divided by 10000, e.g. 5000 gives 0.5. A skill with the type in several slots
        // pre-creates several clones.
        if (modelGo.CSkill == null || modelGo.CSkill.SkillList == null)
            return;
        var length = modelGo.CSkill.SkillList.Length;
        for (var i = 0; i < length; i++)
        {
            var skill = modelGo.CSkill.SkillList[i];
            if (skill == null)
                continue;
            const int backhaunt = (int)EBufferTypes.E_Clone_Man; //回魂
            if (skill.Buffer_1 == backhaunt)
            {
                mSelf.PreCreateCloneMan(modelGo, skill.Param_1_2, skill.Param_1_4/10000f);//创建倩影
            }
            if (skill.Buffer_2 == backhaunt)
            {
                mSelf.PreCreateCloneMan(modelGo, skill.Param_2_2, skill.Param_2_4/10000f);
            }
            if (skill.Buffer_3 == backhaunt)
            {
                mSelf.PreCreateCloneMan(modelGo, skill.Param_3_2, skill.Param_3_4/10000f);
            }
        }
    }

    private void NotifySceneStart()
    {
        // Passes scene type, play type, PveOne_Type and PveMoreType in that order.
        Client.DoNotifySceneStart(new int[] { SceneType, ScenePlayType, Client.CurrentScene.PveOne_Type, Client.CurrentScene.PveMoreType });
    }

    public void QuitPushTower()
    {
        // HasBeenQuit lets the quit run only once; later calls do nothing. PveMoreType is set
        // before the asynchronous load starts.
        if (mPushTowerBattleControl.HasBeenQuit == false)
        {
            mPushTowerBattleControl.HasBeenQuit = true;
            Client.CurrentScene.PveMoreType = (int)PveMoreType.ENUM_PVE_MORE_PUSH_TOWER;
            Singleton<Client>.Instance.AsyncLoadLevel("PushTowerUIScene", EClientState.E_CS_PushTower);
        }
    }

    public void QuitBalanceTower()
    {
        // Same once-only guard as QuitPushTower, shared through mPushTowerBattleControl, but
        // loading the balance tower UI scene.
        if (!mPushTowerBattleControl.HasBeenQuit)
        {
            mPushTowerBattleControl.HasBeenQuit = true;
            Client.CurrentScene.PveMoreType = (int)PveMoreType.ENUM_PVE_MORE_BALANCE_TOWER;
            Singleton<Client>.Instance.AsyncLoadLevel("BalanceTowerUIScene", EClientState.E_CS_BalanceTower);
        }
    }

    public void QuitFieldBoss()
    {
        // Once-only quit; starts loading the hall, then clears the field boss manager.
        if (mSceneFieldBossControl.HasBeenQuit == false)
        {
            mSceneFieldBossControl.HasBeenQuit = true;
            Client.CurrentScene.PveMoreType = (int)PveMoreType.ENUM_PVE_MORE_PLAY_FIELBOSS;
            Singleton<Client>.Instance.AsyncLoadLevel("GameHall", EClientState.E_CS_Hall);
            Client.FieldBossMgr.Clear();
        }
    }

    public void QuitGangGvG()
    {

        // Once-only quit that reloads the GangGvG scene after resetting Type and PvpType, then
        // clears the GvG manager.
        if (mGangGvGControl.HasBeenQuit == false)
        {
            mGangGvGControl.HasBeenQuit = true;
            Client.CurrentScene.Type = -1; //用于跳过主角城scene的各种处理(跳过了playScenceInfo函数)
            Client.CurrentScene.PvpType = (int)PVP_TYPE.PVP_NONE; //用于跳过主角城scene的各种处理(跳过了showppvptwo函数)
            Singleton<Client>.Instance.AsyncLoadLevel("GangGvG", EClientState.E_CS_GangGvG);
            Client.GangGvGMgr.Clear();
        }
    }

    public void QuitPVPSeven()
    {
        //修改传奇战场

        if (mPvpSevenControl.HasBeenQuit == false)
        {
            mPvpSevenControl.HasBeenQuit = true;
            Singleton<Client>.Instance.AsyncLoadLevel("PVPsenven", EClientState.E_CS_SevenPK);
        }
    }
}
