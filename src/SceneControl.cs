/*
 * Sets up and drives a battle scene: it builds player models for show and castle scenes, lazily
 * creates the Fight and Ready banners that lead into PlayScene, and moves the party to another map
 * through ChuanSong. ChuanSong clears enemies, crosses, traps and bullets, reloads the map and
 * scene config, places friendly models again and sets up every order before resuming. Several
 * entry points (PlayPvp, StartPveMore, InitPVPAsyncEnd, InitPVEOneEnd) share the m_bCanBegin gate:
 * a call acts only if an earlier call already set the flag, and then sets it. The end handlers
 * record ResultState, and most of them turn off the socket no-delay setting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using net_protocol;
using UnityEngine;

public partial class SceneControl : MonoBehaviour
{
	/// <summary>
	/// Swaps the local role into index 0 of the shared Client.PlayerList, so it is placed at j = 0
	/// with no x offset. Each later player j is shifted left by j times the value of config entry
	/// 180. For example, with a value of v, the player at j = 2 ends up 2v left of the spot
	/// InitFriendGamObj gave it.
	/// </summary>
	private void InitShowScenePlayer()
	{
		if (Client.PlayerList != null && Client.PlayerList.Count > 0)
		{
			for (int i = 0; i < Client.PlayerList.Count; i++)
			{
				// The swap happens only when the role is not already first. It changes the order
				// of Client.PlayerList for every later reader.
				if (Client.PlayerList[i].role_id == Client.ClientRole.role_id && i != 0)
				{
					PlayerAttr playerAttr = Client.PlayerList[0];
					Client.PlayerList[0] = Client.PlayerList[i];
					Client.PlayerList[i] = playerAttr;
					break;
				}
			}
			for (int j = 0; j < Client.PlayerList.Count; j++)
			{
				PlayerAttr player = Client.PlayerList[j];
				if (player != null)
				{
					// This blanks the name on the PlayerAttr held in Client.PlayerList itself, so
					// the change persists after this method returns.
					player.name = string.Empty;
					mBattleCacheContainer.AddBattleModelsContainer(player.role_id, player.specialIdArray);
					int playerByProfession = Client.GetPlayerByProfession(player.occupation);
					// A non-positive profession result skips the player, so no model, position or
					// UI entry is made for it.
					if (playerByProfession > 0)
					{
						ModelPlayer modelPlayer = CreatePlayerModel(playerByProfession);
						if (modelPlayer != null)
						{
							// For the local role, stats and skills come from Client.ClientRole,
							// CurPlayerBattleAttr and RoleSkills rather than from the list entry.
							if (player.role_id == Client.ClientRole.role_id)
							{
								modelPlayer.ParsePlayer(Client.ClientRole);
								modelPlayer.ParseAttribute(Client.CurPlayerBattleAttr);
								modelPlayer.UsableSkills = Client.RoleSkills.GetUsableSkillsToGame();
								modelPlayer.FairySkills = Client.RoleSkills.GetUsableFairySkillsToGame();
							}
							else
							{
								modelPlayer.ParsePlayer(player);
								modelPlayer.ParseAttribute(player.battleAttr);
								modelPlayer.ParseSkills(player.skills);
							}
							modelPlayer.After = GetEquipName(player.body);
							modelPlayer.NewWeapon = GetEquipName(player.weapon);
							// Every player gets slot 0 here, so they all start at the same spot.
							// Only the x shift below separates them.
							ModelGameObject modelGameObject = InitFriendGamObj(Client.PlayerList.Count, -1, player.role_id, modelPlayer, 0, modelPlayer.After, modelPlayer.NewWeapon);
							Vector3 position = modelGameObject.GObject.transform.position;
							position.x -= CDataMgr.GameConfig.GetData<int>(180, WDB_GameConfig.Param) * j;
							modelGameObject.GObject.transform.position = position;
							// Depth is refreshed after the move because it must match the new
							// position.
							modelGameObject.CAction.UpdateDepth();
							if (player.role_id != Client.ClientRole.role_id)
							{
								CreateUIPlayerInfo(UILPlayerPanel, 1, player.role_id, modelPlayer);
							}
						}
					}
				}
			}
		}
		// Runs only after every model exists, so each non-local friendly model that has an AI
		// controller gets RoleModelGo as the target to follow.
		Dictionary<long, ModelGameObject>.Enumerator modelGoDicEnumerator = ModelGoDicEnumerator;
		while (modelGoDicEnumerator.MoveNext())
		{
			ModelGameObject modelGo = modelGoDicEnumerator.Current.Value;
			if (modelGo.SessionId != Client.ClientRole.role_id && modelGo.GroupType == SceneGroupType.FriendGroup && modelGo.PlayerAIController != null)
			{
				modelGo.PlayerAIController.FollowedGameObject = RoleModelGo;
			}
		}
	}

	/// <summary>
	/// Creates the Fight banner once and caches it in mFightUIComp. PlayScene and ContinueBattle
	/// destroy it and null the field, so the next call builds a fresh banner. PlayScene is passed
	/// as the callback for the banner.
	/// </summary>
	public void PlayFight()
	{
		if (mFightUIComp == null)
		{
			GameObject prefab = GetPrefab("Prefab/TextEffect/Fight");
			if (prefab != null)
			{
				Transform prefabTransform = prefab.transform;
				GameObject fightBanner = UnityEngine.Object.Instantiate(prefab, prefabTransform.position, prefabTransform.rotation) as GameObject;
				if (fightBanner != null)
				{
					if (SceneCamera2D != null)
					{
						// After parenting to the 2D camera, the prefab's local position, rotation
						// and scale are copied, so the banner keeps its prefab layout relative to
						// that camera.
						fightBanner.transform.parent = SceneCamera2D.transform;
						fightBanner.transform.localPosition = prefabTransform.localPosition;
						fightBanner.transform.localRotation = prefabTransform.localRotation;
						fightBanner.transform.localScale = prefabTransform.localScale;
					}
					mFightUIComp = fightBanner.GetComponent<FightUI>();
				}
			}
		}
		if (mFightUIComp != null)
		{
			mFightUIComp.Play(PlayScene);
		}
	}

	public void PlayReadEffect()
	{
		// Show scenes skip the Ready banner and go straight to PlayScene.
		if (!IsShowScene())
		{
			if (mReadyEffectUIComp == null)
			{
				GameObject prefab = GetPrefab("Prefab/TextEffect/Ready");
				if (prefab != null)
				{
					Transform prefabTransform = prefab.transform;
					GameObject readyBanner = UnityEngine.Object.Instantiate(prefab, prefabTransform.position, prefabTransform.rotation) as GameObject;
					if (readyBanner != null)
					{
						// The banner stays inactive until its receiver is set below, and only then
						// is it activated and played.
						readyBanner.SetActive(false);
						if (SceneCamera2D != null)
						{
							readyBanner.transform.parent = SceneCamera2D.transform;
							readyBanner.transform.localPosition = prefabTransform.localPosition;
							readyBanner.transform.localRotation = prefabTransform.localRotation;
							readyBanner.transform.localScale = prefabTransform.localScale;
						}
						mReadyEffectUIComp = readyBanner.GetComponent<ReadyEffect>();
						// The arena info message is sent only when the banner is first created,
						// not on later replays.
						Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_ARENA_INFO, GetInfo());
					}
				}
			}
			if (mReadyEffectUIComp != null)
			{
				mReadyEffectUIComp.receiver = base.gameObject;
				mReadyEffectUIComp.gameObject.SetActive(true);
				// The method name is passed as a string, with this gameObject set as the receiver
				// just above.
				mReadyEffectUIComp.Play("PlayScene");
			}
		}
		else
		{
			PlayScene();
		}
	}

	private void PlayFieldBossWaitingCount()
	{
	}

	public void LoadMap(string mapName)
	{
		// A null or empty name leaves SceneGameObject as it was.
		if (mapName != null && mapName != string.Empty)
		{
			SceneGameObject = LevelMgr.Load(mapName, null);
		}
	}

	public void SetBulletRange()
	{
		foreach (BulletControl cBullet in m_lCBullets)
		{
			if (cBullet != null)
			{
				cBullet.InitRange();
			}
		}
	}

	/// <summary>
	/// Teleports the model with the given session to a position. If sceneId is the current scene,
	/// the model is simply shown. Otherwise the model is hidden, and if it owns a camera, the
	/// UseSence and Map fields of that scene's row are read and ChuanSong runs. Whenever sceneId
	/// differs, the local role is also moved to the ChuanSong position, whichever session the
	/// message was for.
	/// </summary>
	public void NextSceneMsg(long session, int sceneId, Vector3 position)
	{
		ModelGameObject modelGo = GetModelGo(session);
		if (modelGo != null && modelGo.Valid)
		{
			// Movement is force-stopped only when the model is not standing, before the position
			// is overwritten.
			if (modelGo.CAction.CurrStatus != ActionControl.STATE_STAND)
			{
				modelGo.CMove.ForceStopMove();
			}
			modelGo.GObject.transform.position = position;
			if (mCurrentSceneId == sceneId)
			{
				modelGo.Visible = true;
			}
			else
			{
				modelGo.Visible = false;
				if (HaveCCamera(modelGo))
				{
					int field = 0;
					string mapName = string.Empty;
					string sceneName = string.Empty;
					WDBSheetLine data = CDataMgr.GameScene.GetData(sceneId);
					// If the row or a field is missing, the matching string stays empty and is
					// still passed to ChuanSong.
					if (data != null && CDataMgr.GameScene.GetFieldByName("UseSence", out field))
					{
						sceneName = data.GetData(field).ToString();
					}
					if (data != null && CDataMgr.GameScene.GetFieldByName("Map", out field))
					{
						mapName = data.GetData(field).ToString();
					}
					ChuanSong(mapName, sceneName);
					modelGo.Visible = true;
				}
			}
			// The model is turned to face positive x after the move, whether or not the scene
			// changed.
			modelGo.CAction.SetDir(1f, 0f, true);
			modelGo.CAction.UpdateDepth();
			if (modelGo.CFairy != null)
			{
				modelGo.CFairy.FollowDirect();
			}
		}
		if (mCurrentSceneId != sceneId && RoleModelGo != null && RoleModelGo.Valid)
		{
			RoleMovePosition(GetChuanSongPos());
		}
	}

	public void SetAutoFight(bool auto)
	{
		if (RolePlayerControl != null)
		{
			RolePlayerControl.SetAutoFight(auto);
		}
	}

	public void SwitchPlayerOperator(bool bOp)
	{
		if (RolePlayerControl != null)
		{
			RolePlayerControl.enabled = bOp;
			RolePlayerControl.DisplayOperate = bOp;
		}
	}

	/// <summary>
	/// The order of steps matters. Teardown runs before InitMap, and m_sSceneConfigName is set
	/// before InitSceneConfig reads it. InitBefore pauses the scene after setting up every order,
	/// and ResumePause then undoes that pause.
	/// </summary>
	public void ChuanSong(string mapName, string sceneName)
	{
		m_Scenecount += 1f;
		DestroyEnemys();
		DestoryCross();
		UnEnableAllTrap();
		ClearAllBullet();
		InitMap(mapName);
		m_sSceneConfigName = sceneName;
		InitSceneConfig();
		GC.Collect();
		// slot starts at 1 and goes up for each friendly model in dictionary order. The local
		// role's slot therefore depends on how many friends were enumerated before it.
		int slot = 1;
		Dictionary<long, ModelGameObject>.Enumerator modelGoDicEnumerator = ModelGoDicEnumerator;
		while (modelGoDicEnumerator.MoveNext())
		{
			ModelGameObject modelGo = modelGoDicEnumerator.Current.Value;
			if (modelGo == null || modelGo.GroupType != SceneGroupType.FriendGroup)
			{
				continue;
			}
			CameraControl cameraControl = modelGo.GObject.GetComponent<CameraControl>();
			if (cameraControl != null)
			{
				cameraControl.InitMapDate();
				cameraControl.InitCamera();
			}
			modelGo.CAction.InitRange();
			if (modelGo.SessionId == Client.ClientRole.role_id)
			{
				int groupCount = GetGroupCount(SceneGroupType.FriendGroup);
				// PVE always lays the role out as if four friends were present, whatever the real
				// count is.
				if (SceneType == SceneType_PVE)
				{
					groupCount = 4;
				}
				modelGo.GObject.transform.position = GetFriendInitPosition(groupCount, slot, -1, mRoleBeginXPos);
				if (modelGo.Valid)
				{
					PlayerControl playerControl = modelGo.GObject.GetComponent<PlayerControl>();
					if (playerControl != null)
					{
						playerControl.enabled = true;
						playerControl.DisplayOperate = true;
					}
					modelGo.Working = true;
					modelGo.CAction.UpdateDepth();
					// In multi-player PVE, the role's new position is sent to the server only when
					// NeedSendMessageInPveMore is set.
					if (SceneType == SceneType_PVEMORE && NeedSendMessageInPveMore)
					{
						CClientSendMessage.SendPveGameNextScene(modelGo.SessionId, mCurrentSceneId, modelGo.GObject.transform.position);
					}
				}
			}
			else if (modelGo.SessionId == mMercenaryBattleMgr.MyMercenarySessionId)
			{
				modelGo.GObject.transform.position = GetFriendInitPosition(4, 0, -1, mRoleBeginXPos);
			}
			else if (modelGo.Valid)
			{
				modelGo.Visible = true;
			}
			// Every non-local friendly model, including the mercenary, ends at slot 0 of the
			// four-slot layout.
			if (modelGo.SessionId != Client.ClientRole.role_id)
			{
				modelGo.GObject.transform.position = GetFriendInitPosition(4, 0, -1, mRoleBeginXPos);
			}
			slot++;
			modelGo.CAction.UpdateDepth();
			if (modelGo.CFairy != null)
			{
				modelGo.CFairy.FollowDirect();
			}
			if (cameraControl != null)
			{
				// The camera is corrected only after the model's final position is set.
				cameraControl.RedressCamera();
			}
			modelGo.CAction.SetDir(1f, 0f, true);
		}
		SetBulletRange();
		InitBefore();
		ResumePause();
		// InitSceneConfig has just reset m_iCurrOrder to 1, so this sets up index 0.
		if (SceneType == SceneType_PVE || SceneType == SceneType_PVEMORE)
		{
			InitScene(m_iCurrOrder - 1);
		}
		IsEnd = false;
		// With more than one friend in multi-player PVE, enemies and the role are stopped, a
		// waiting message is shown, and the order is reported to the room.
		if (SceneType == SceneType_PVEMORE && GetGroupCount(SceneGroupType.FriendGroup) > 1)
		{
			ClientStopPauseInPveMore();
			WaitingOtherPlayer();
			SceneStatue = 1;
			if (NeedSendMessageInPveMore)
			{
				CClientSendMessage.SendPveGameSceneOrder(Client.CurrentScene.RoomId, m_iCurrOrder, mCurrentSceneId);
			}
		}
		BossDeath = false;
		mSceneConfigMonsterIndex = 0;
		if (OnTransferToNextScene != null)
		{
			OnTransferToNextScene();
		}
		// In show scenes, the start time of the player pause is recorded along with the pause.
		if (IsShowScene())
		{
			mIsPausingPlayerForShowScene = true;
			mPausingPlayerBeginTimeForShowScene = Time.time;
			PausePlayer();
		}
	}

	/// <summary>
	/// The config loads only for a non-empty name, but the order is always reset to 1 and both
	/// ranges are set for it.
	/// </summary>
	private void InitSceneConfig()
	{
		if (!string.IsNullOrEmpty(m_sSceneConfigName))
		{
			LoadSceneConfig(m_sSceneConfigName);
		}
		m_iCurrOrder = 1;
		SetRightRange(m_iCurrOrder);
		SetLeftRange(m_iCurrOrder);
	}

	private void InitBefore()
	{
		// Orders are numbered from 1. BeforeInitOrder returns early for any order outside its
		// segment list.
		for (int i = 1; i <= mTotalOrderCount; i++)
		{
			BeforeInitOrder(i);
		}
		Pause();
	}

	public void PlayPvp(int time)
	{
		// -10 means "keep the current total time". RefreshPlayerBattleAttrDone passes it.
		if (time != -10)
		{
			m_fTotalTime = time;
		}
		if (m_bCanBegin)
		{
			SceneStatue = -1;
			if (mUISceneMessageComp != null && mUISceneMessageComp.Visible)
			{
				mUISceneMessageComp.Visible = false;
			}
			PlayFight();
		}
		m_bCanBegin = true;
	}

	/// <summary>
	/// The castle mode forces the order, CurrAttackOrder and the parameter to 1. Otherwise
	/// CurrAttackOrder copies m_iCurrOrder, and the parameter is used only for SetLeftRange when
	/// the role model is invalid.
	/// </summary>
	public void StartOrderMsg(int order)
	{
		SceneStatue = -1;
		if (Client.CurrentScene.PveMoreType == EPveMoreType.E_PVE_MORE_CASTLE)
		{
			CurrAttackOrder = m_iCurrOrder = order = 1;
		}
		else
		{
			CurrAttackOrder = m_iCurrOrder;
		}
		if (RoleModelGo != null)
		{
			if (!RoleModelGo.Valid)
			{
				SetLeftRange(order);
			}
			else
			{
				RoleModelGo.Working = true;
				PlayerControl playerControl = RoleModelGo.GObject.GetComponent<PlayerControl>();
				// A role whose controls were hidden gets them shown but stays disabled. The block
				// below enables it only if it is Waiting.
				if (playerControl != null && !playerControl.DisplayOperate)
				{
					playerControl.DisplayOperate = true;
					playerControl.enabled = false;
				}
			}
		}
		Dictionary<long, ModelGameObject>.Enumerator modelGoDicEnumerator = ModelGoDicEnumerator;
		while (modelGoDicEnumerator.MoveNext())
		{
			ModelGameObject modelGo = modelGoDicEnumerator.Current.Value;
			// Only enemy and hurtful-neutral models are woken. Friendly models keep their Working
			// state.
			if (modelGo.GroupType == SceneGroupType.EnemyGroup || modelGo.GroupType == SceneGroupType.HurtfulNeutralityGroup)
			{
				if (modelGo.Valid)
				{
					modelGo.Working = true;
				}
			}
		}
		IsBegin = true;
		if (mUISceneMessageComp != null)
		{
			mUISceneMessageComp.Visible = false;
		}
		if (RoleModelGo != null)
		{
			PlayerControl playerControl = RoleModelGo.GObject.GetComponent<PlayerControl>();
			if (playerControl != null && playerControl.Waiting)
			{
				playerControl.DisplayOperate = true;
				playerControl.enabled = true;
				playerControl.Waiting = false;
			}
		}
	}

	/// <summary>
	/// Halts enemies, hurtful neutrals and the role. Movement is stopped unless a model is in
	/// STATE_SCENE_PLAY, which would otherwise be interrupted.
	/// </summary>
	public void ClientStopPauseInPveMore()
	{
		IsBegin = false;
		Dictionary<long, ModelGameObject>.Enumerator modelGoDicEnumerator = ModelGoDicEnumerator;
		while (modelGoDicEnumerator.MoveNext())
		{
			ModelGameObject modelGo = modelGoDicEnumerator.Current.Value;
			if (modelGo.GroupType == SceneGroupType.EnemyGroup || modelGo.GroupType == SceneGroupType.HurtfulNeutralityGroup)
			{
				if (modelGo.Valid)
				{
					if (modelGo.CAction.CurrStatus != ActionControl.STATE_SCENE_PLAY)
					{
						modelGo.CMove.StopMove();
					}
					modelGo.Working = false;
				}
			}
		}
		if (RoleModelGo != null)
		{
			if (RoleModelGo.CAction.CurrStatus != ActionControl.STATE_SCENE_PLAY)
			{
				RoleModelGo.CMove.StopMove();
			}
			RoleModelGo.Working = false;
		}
		mIsWaitingMoveToNextOrder = false;
	}

	public void StartPveMore()
	{
		if (m_bCanBegin)
		{
			SceneStatue = -1;
			if (mUISceneMessageComp != null && mUISceneMessageComp.Visible)
			{
				mUISceneMessageComp.Visible = false;
			}
			// Only multi-player PVE does anything past the gate. Field boss mode goes to
			// PlayFieldBossWaitingCount and every other mode plays the Ready banner.
			if (SceneType == SceneType_PVEMORE && Client.CurrentScene.PveMoreType != EPveMoreType.E_PVE_MORE_FIELD_BOSS)
			{
				PlayReadEffect();
			}
			else if (SceneType == SceneType_PVEMORE)
			{
				PlayFieldBossWaitingCount();
			}
		}
		m_bCanBegin = true;
	}

	/// <summary>
	/// Pre-spawns the crosses, traps and monsters of one order from its segment JSON. Cell width is
	/// the order's scene length divided by column_count, and row height is the range height divided
	/// by row_count. For example, a length of 1200 with 12 columns gives 100, and a height of 300
	/// with 3 rows gives 100.
	/// </summary>
	private void BeforeInitOrder(int orderId)
	{
		if (mSceneSegmentContentList == null || orderId <= 0 || orderId > mSceneSegmentContentList.Length)
		{
			return;
		}
		LKJsonObj segmentContent = mSceneSegmentContentList[orderId - 1];
		if (segmentContent == null)
		{
			return;
		}
		float len = 0f;
		// A non-numeric count string makes Convert.ToInt32 throw a FormatException.
		len = Client.CurrentScene.GetCurrOrderSceneLength(orderId) / Convert.ToInt32((string)segmentContent["column_count"]);
		float gridRowLen = 0f;
		gridRowLen = (m_Range.top - m_Range.bottom) / Convert.ToInt32((string)segmentContent["row_count"]);
		LKJsonObj monsters = segmentContent["monsters"];
		if (monsters == null)
		{
			return;
		}
		int length = monsters.Length;
		for (int i = 0; i < length; i++)
		{
			LKJsonObj monsterContent = monsters[i];
			if (monsterContent == null)
			{
				continue;
			}
			ModelSceneMonster modelSceneMonster = new ModelSceneMonster();
			modelSceneMonster.ParseJSON(monsterContent);
			int spawnCount = 1;
			// A num of zero or less is treated as one copy.
			if (modelSceneMonster.num > 0)
			{
				spawnCount = modelSceneMonster.num;
			}
			for (int j = 0; j < spawnCount; j++)
			{
				if (modelSceneMonster.type == "cross")
				{
					AddBeforeCross(orderId, modelSceneMonster, len, gridRowLen);
				}
				else if (modelSceneMonster.type == "trap")
				{
					AddBeforeTrap(orderId, modelSceneMonster, len, gridRowLen);
				}
				else
				{
					AddBeforeMonster(orderId, modelSceneMonster, len, gridRowLen);
				}
			}
		}
	}

	public bool EndAddCross(int orderId)
	{
		// Client-side multi-player PVE never adds the end cross. Only the server side or other
		// modes reach the scan.
		if (SceneType == SceneType_PVEMORE && !Client.CurrentScene.IsPveMoreServer)
		{
			return false;
		}
		bool result = false;
		if (mMonsterContentList != null && orderId > 0)
		{
			for (int i = 0; i < mMonsterContentList.Length; i++)
			{
				ModelSceneMonster modelSceneMonster = new ModelSceneMonster();
				modelSceneMonster.ParseJSON(mMonsterContentList[i]);
				// Only the first cross entry with enter_scene 4 is used. It both reports the scene
				// as passed and adds the cross.
				if (modelSceneMonster.type == "cross" && modelSceneMonster.enter_scene == 4)
				{
					SendTowerScenePassed();
					AddEndSceneCross(modelSceneMonster);
					result = true;
					break;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// True only if some cross of type 5 belongs to CurrAttackOrder. A non-positive order always
	/// gives false.
	/// </summary>
	public bool HasChuansongExist()
	{
		if (CurrAttackOrder > 0)
		{
			foreach (CrossControl crossControl in CrossControlList)
			{
				if (crossControl != null && crossControl.SceneOrderId == CurrAttackOrder && crossControl.Data.CrossType == 5)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Returns the first cross of type 5 in list order, with no filter on scene order.
	/// </summary>
	public CrossControl GetChuansongControl()
	{
		for (int i = 0; i < CrossControlList.Count; i++)
		{
			if (CrossControlList[i].Data.CrossType == 5)
			{
				return CrossControlList[i];
			}
		}
		return null;
	}

	public void PveEnd(int result)
	{
		ResultState = result;
		SceneStatue = -1;
		if (mUISmallReliveComp != null)
		{
			mUISmallReliveComp.DestroyAll();
		}
	}

	/// <summary>
	/// The used time is pinned to the total before pausing and sending the battle detail.
	/// </summary>
	public void PvpTimeEnd()
	{
		m_fUseTime = m_fTotalTime;
		Pause();
		BattleDetail.SendBattleDetail();
		StartCoroutine(WaitSendPVPTimeOut());
	}

	/// <summary>
	/// There is no yield before the send, so the whole body runs inside the StartCoroutine call.
	/// </summary>
	private IEnumerator WaitSendPVPTimeOut()
	{
		BattleDetail.WiatState = PVPWaitState.SendtimeOut;
		if (BattleDetail.WiatState == PVPWaitState.SendtimeOut)
		{
			CClientSendMessage.SendPvpBattleInfoList();
			BattleDetail.WiatState = PVPWaitState.None;
		}
		yield break;
	}

	/// <summary>
	/// The combo level comes from the highest combo reached. The pass message goes out before
	/// ResultState is set.
	/// </summary>
	public void PveCastleEnd(int result)
	{
		C2SRoomScenePass c2SRoomScenePass = new C2SRoomScenePass();
		c2SRoomScenePass.sceneId = mCurrentSceneId;
		c2SRoomScenePass.result = result;
		c2SRoomScenePass.combo_level = SummaryComboLevel.GetComboLevel(m_iMaxCombo);
		Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_ROOOM_SCENE_PASSED, c2SRoomScenePass);
		ResultState = result;
		Client.NetWork.SetSocketSendNoDeley(false);
	}

	public void ConvoyBattleEnd(int result)
	{
		ResultState = result;
		Client.NetWork.SetSocketSendNoDeley(false);
	}

	public void PvpGameEnd(int winType, long prestige, long rongyu, long Jifen, long Xunzhang)
	{
		mShengWang = prestige;
		mRongYu = rongyu;
		mJiFen = Jifen;
		mXunZhang = Xunzhang;
		ResultState = winType;
		Client.NetWork.SetSocketSendNoDeley(false);
	}

	/// <summary>
	/// Like PlayScene, it wakes every model and its camera, but it resumes the pause only in PVP.
	/// </summary>
	public void ContinueBattle()
	{
		Dictionary<long, ModelGameObject>.Enumerator modelGoDicEnumerator = ModelGoDicEnumerator;
		while (modelGoDicEnumerator.MoveNext())
		{
			ModelGameObject modelGo = modelGoDicEnumerator.Current.Value;
			modelGo.Working = true;
			if (modelGo.CCamera != null)
			{
				modelGo.CCamera.Working = true;
			}
		}
		IsBegin = true;
		if (SceneType == SceneType_PVP)
		{
			ResumePause();
		}
		if (mFightUIComp != null)
		{
			UnityEngine.Object.Destroy(mFightUIComp.gameObject);
			mFightUIComp = null;
		}
		CanBegined = true;
	}

	public void PlayScene()
	{
		// The used time is reset only on the first play. Later calls, such as after ChuanSong,
		// keep counting.
		if (mIsFirstPlayScene)
		{
			m_fUseTime = 0f;
			mIsFirstPlayScene = false;
		}
		Dictionary<long, ModelGameObject>.Enumerator modelGoDicEnumerator = ModelGoDicEnumerator;
		while (modelGoDicEnumerator.MoveNext())
		{
			ModelGameObject modelGo = modelGoDicEnumerator.Current.Value;
			modelGo.Working = true;
			if (modelGo.CCamera != null)
			{
				modelGo.CCamera.Working = true;
			}
		}
		IsBegin = true;
		if (SceneType == SceneType_PVEMORE || SceneType == SceneType_PVE)
		{
			// Each play starts a fresh list of monster deaths for the server. Spawn checks run for
			// PVE and for server-side multi-player PVE only.
			mMonsterDeathInfoListForServer = new List<PBMonsterCount>();
			mNeedCheckBrushMonster = false;
			ResumePause();
			InitScene(m_iCurrOrder - 1);
			if ((SceneType == SceneType_PVEMORE && Client.CurrentScene.IsPveMoreServer) || SceneType == SceneType_PVE)
			{
				mNeedCheckBrushMonster = true;
			}
			// Client-side multi-player PVE restarts from the first config monster.
			if (SceneType == SceneType_PVEMORE && !Client.CurrentScene.IsPveMoreServer)
			{
				mSceneConfigMonsterIndex = 0;
			}
			if (SceneType == SceneType_PVEMORE && Client.CurrentScene.PveMoreType == EPveMoreType.E_PVE_MORE_CASTLE)
			{
				Client.PveCastle.BeginBrushMonster();
			}
		}
		else if (SceneType == ESceneType.E_PVPAsync && Client.MercenaryMgr.IsInTrialScene)
		{
			ResumePause();
		}
		else if (SceneType == ESceneType.E_PVPAsync && Client.PokerMgr.IsInPokerRob)
		{
			ResumePause();
		}
		else if (SceneType == SceneType_PVP)
		{
			ResumePause();
		}
		// Removing the banner lets a later PlayFight create a new one.
		if (mFightUIComp != null)
		{
			UnityEngine.Object.Destroy(mFightUIComp.gameObject);
			mFightUIComp = null;
		}
		CanBegined = true;
	}

	private void InitPVP()
	{
		if (SceneType != SceneType_PVP || Client.CurrentScene.PvpType == EPvpType.E_PVP_GANG_GVGPK)
		{
			return;
		}
		if (UIExitButton != null)
		{
			UIExitButton.SetActive(false);
		}
		// Resets the begin x position to -1 and the total time to 0 before any player check.
		if (mRoleBeginXPos != -1)
		{
			mRoleBeginXPos = -1;
		}
		m_fTotalTime = 0f;
		if (Client.PlayerList == null || Client.PlayerList.Count < 2)
		{
			return;
		}
		int playerCount = 0;
		int friendBeginIndex = 0;
		int enemyBeginIndex = 0;
		// Counts non-null players up to and including the local role. An odd playerCount gives (0,
		// 1), an even one (1, 0), and if the role is absent both stay 0 and no lists are built.
		foreach (PlayerAttr player in Client.PlayerList)
		{
			if (player != null)
			{
				playerCount++;
				if (player.role_id == Client.ClientRole.role_id)
				{
					if (playerCount % 2 == 0)
					{
						friendBeginIndex = 1;
						enemyBeginIndex = 0;
					}
					else
					{
						friendBeginIndex = 0;
						enemyBeginIndex = 1;
					}
					break;
				}
			}
		}
		if (friendBeginIndex != 0 || enemyBeginIndex != 0)
		{
			CreatPlayerListInPVP(friendBeginIndex);
			CreatPlayerListInPVP(enemyBeginIndex, 1);
			SceneStatue = 1;
		}
		// With exactly two players, each side gets a mercenary when its level reaches config entry
		// 73. When the local role is second, the mercenary session ids are swapped first and the
		// last argument becomes true.
		if (Client.PlayerList.Count == 2)
		{
			int mercenaryMinLevel = CDataMgr.GameConfig.GetData<int>(73, WDB_GameConfig.Param);
			if (Client.PlayerList[0].role_id == Client.ClientRole.role_id)
			{
				if (Client.PlayerList[0].level >= mercenaryMinLevel)
				{
					InitRoleMercenary(true, false);
				}
				if (Client.PlayerList[1].level >= mercenaryMinLevel)
				{
					InitEnemyMercenary(Client.PlayerList[1], true, false);
				}
			}
			else if (Client.PlayerList[1].role_id == Client.ClientRole.role_id)
			{
				mMercenaryBattleMgr.SwapMercenarySessionId();
				if (Client.PlayerList[0].level >= mercenaryMinLevel)
				{
					InitEnemyMercenary(Client.PlayerList[0], true, true);
				}
				if (Client.PlayerList[1].level >= mercenaryMinLevel)
				{
					InitRoleMercenary(true, true);
				}
			}
		}
		Pause();
	}

	public void SetBufferTips()
	{
		string path = "Prefab/UI/PVPSeven/BufferTips";
		// The tips are added under CenterObj and show the current GvG buffer list.
		GameObject prefab = (GameObject)Resources.Load(path, typeof(GameObject));
		if (prefab != null)
		{
			GameObject bufferTips = NGUITools.AddChild(CenterObj.gameObject, prefab);
			BufferTipsUI bufferTipsUI = bufferTips.GetComponent<BufferTipsUI>();
			bufferTipsUI.Init(Client.GangGvGMgr.mBufferList);
			bufferTipsUI.PlayAnima();
		}
	}

	public void BattleViewBuffer()
	{
		if (Client.GangGvGMgr.mBufferList != null && Client.GangGvGMgr.mBufferList.Count > 0)
		{
			for (int i = 0; i < Client.GangGvGMgr.mBufferList.Count; i++)
			{
				// Buffer ids are 1-based, hence id - 1 as the row index. Buffer i is drawn in
				// texture slot i.
				string dataByNumber = CDataMgr.GangGvGAssistItem.GetDataByNumber<string>(Client.GangGvGMgr.mBufferList[i].id - 1, WDB_GangGvGAssistItem.Icon);
				if (!string.IsNullOrEmpty(dataByNumber) && UIRoleInfo != null)
				{
					Singleton<TextureMgr>.Instance.GetMaterialSkill(dataByNumber, UIRoleInfo.UITextureList[i]);
					UIRoleInfo.UITextureList[i].gameObject.SetActive(true);
				}
			}
		}
	}

	/// <summary>
	/// Called after the player's battle attributes are refreshed. It starts the mode-specific entry
	/// flow and then refreshes the role's life.
	/// </summary>
	public void RefreshPlayerBattleAttrDone(PlayerBattleAttr playerBattleAttr)
	{
		if (SceneType == SceneType_PVE)
		{
			if (Client.CurrentScene.PveOne_Type == EPveOneType.E_PVE_CHALLENGE)
			{
				InitPVEChallenge();
			}
			else
			{
				InitPVEOneEnd();
			}
		}
		else if (SceneType == SceneType_PVEMORE)
		{
			StartPveMore();
		}
		else if (SceneType == ESceneType.E_PVPAsync)
		{
			InitPVPAsyncEnd();
		}
		else if (SceneType == SceneType_PVP && Client.CurrentScene.PvpType == EPvpType.E_PVP_SEVENPK)
		{
			BattleViewBuffer();
			SetBufferTips();
			PlayFight();
			// SEVENPK and the GHOST/CONVOY branch set the gate directly, so later gated calls act
			// at once.
			m_bCanBegin = true;
		}
		else
		{
			if (SceneType == SceneType_PVP && (Client.CurrentScene.PvpType == EPvpType.E_PVP_GHOST || Client.CurrentScene.PvpType == EPvpType.E_PVP_CONVOY))
			{
				if (mUISceneMessageComp != null)
				{
					mUISceneMessageComp.Visible = false;
				}
				if (mUIAutoFightMessageComp != null)
				{
					mUIAutoFightMessageComp.Visible = false;
				}
				if (mUICastleMsgComp != null)
				{
					mUICastleMsgComp.Visible = false;
				}
				PlayFight();
				m_bCanBegin = true;
			}
			else if (SceneType == SceneType_PVP)
			{
				PlayPvp(-10);
			}
		}
		if (RoleModelGo != null)
		{
			RoleModelGo.CUnderAttack.Data.ParseAttribute(playerBattleAttr);
			RoleModelGo.CUnderAttack.InitLife();
			RefreshRoleLevelUI();
			if (Client.GangMgr.BattleState != ENUM_BATTLE_STATE.ENUM_BATTLE_STATE_NONE && UIRoleInfo != null)
			{
				PBRoomPlayer roomPlayer = Client.GangMgr.GetRoomPlayer(Client.ClientRole.role_id);
				if (roomPlayer != null)
				{
					// The bar shows the room player's life as a fraction of its max. For example,
					// 300 out of 1200 gives 0.25.
					float percent = (float)roomPlayer.life / (float)roomPlayer.maxLife;
					UIRoleInfo.SetLife(percent, percent);
					RoleModelGo.CUnderAttack.Life = playerBattleAttr.life;
					// The current life comes from playerBattleAttr, while the maximum comes from
					// the room player.
					RoleModelGo.CUnderAttack.Data.Life = (int)roomPlayer.maxLife;
				}
			}
		}
	}

	public void InitPVPEnd()
	{
		// GVGPK skips the waiting message but still reports the scene as loaded.
		if (Client.CurrentScene.PvpType != EPvpType.E_PVP_GANG_GVGPK)
		{
			WaitingOtherPlayer();
		}
		CClientSendMessage.SendPvpSceneLoad();
	}

	public void InitPvsAsyncEnd()
	{
		CClientSendMessage.SendPvpSceneLoad();
	}

	public void InitPVPAsyncEnd()
	{
		if (m_bCanBegin)
		{
			PlayFight();
		}
		m_bCanBegin = true;
	}

	public void InitPVEOneEnd()
	{
		// Show scenes never play the Ready banner here, yet they still set the gate.
		if (m_bCanBegin && !IsShowScene())
		{
			PlayReadEffect();
		}
		m_bCanBegin = true;
	}

	public void InitPVEChallenge()
	{
		PlayFight();
		m_bCanBegin = true;
	}

	public void InitPVEMoreEnd()
	{
		// Field boss rooms set the status to -1 without waiting or reporting the load. Every other
		// mode shows the waiting text, sets the status to 1 and tells the room it is loaded.
		if (Client.CurrentScene.PveMoreType != EPveMoreType.E_PVE_MORE_FIELD_BOSS)
		{
			WaitingOtherPlayer();
			SceneStatue = 1;
			CClientSendMessage.SendPveGameSceneLoaded(Client.CurrentScene.RoomId);
		}
		else
		{
			SceneStatue = -1;
		}
	}

	public void WaitingOtherPlayer()
	{
		if (mUISceneMessageComp != null)
		{
			mUISceneMessageComp.Display(CDataMgr.GetText(EClientText.E_CT_6001));
		}
	}

	public void ShowPveCastleMsg(string text, bool bActive)
	{
		if (mUICastleMsgComp != null)
		{
			mUICastleMsgComp.Visible = bActive;
			// Hiding leaves the old text in place. Text is updated only when shown.
			if (bActive)
			{
				mUICastleMsgComp.Display(text);
			}
		}
	}

	/// <summary>
	/// A castle scene has a single order. The role's begin x comes from the castle scene and is
	/// raised to 0 if negative. Players are placed in consecutive slots, and slotIndex grows only
	/// when a model is made, so skipped players leave no gaps.
	/// </summary>
	private void InitPveCastle()
	{
		IsBegin = false;
		mCurrentSceneId = Client.CurrentScene.ID;
		mScenePlayType = 0;
		m_iCurrOrder = mTotalOrderCount = 1;
		SetRightRange(m_iCurrOrder);
		SetLeftRange(m_iCurrOrder);
		Client.PveCastle.InitSrcPos(m_Range);
		mRoleBeginXPos = ((Client.PveCastle.CurrCastleScene.BeginXPos <= 0) ? 0 : Client.PveCastle.CurrCastleScene.BeginXPos);
		if (Client.PlayerList != null && Client.PlayerList.Count > 0)
		{
			int slotIndex = 0;
			foreach (PlayerAttr player in Client.PlayerList)
			{
				if (player != null)
				{
					mBattleCacheContainer.AddBattleModelsContainer(player.role_id, player.specialIdArray);
					int playerByProfession = Client.GetPlayerByProfession(player.occupation);
					if (playerByProfession > 0)
					{
						ModelPlayer modelPlayer = CreatePlayerModel(playerByProfession);
						if (modelPlayer != null)
						{
							if (player.role_id == Client.ClientRole.role_id)
							{
								modelPlayer.ParsePlayer(Client.ClientRole);
								modelPlayer.ParseAttribute(Client.CurPlayerBattleAttr);
								modelPlayer.UsableSkills = Client.RoleSkills.GetUsableSkillsToGame();
								modelPlayer.FairySkills = Client.RoleSkills.GetUsableFairySkillsToGame();
							}
							else
							{
								modelPlayer.ParsePlayer(player);
								modelPlayer.ParseAttribute(player.battleAttr);
								modelPlayer.ParseSkills(player.skills);
							}
							modelPlayer.After = GetEquipName(player.body);
							modelPlayer.NewWeapon = GetEquipName(player.weapon);
							InitFriendGamObj(Client.PlayerList.Count, -1, player.role_id, modelPlayer, slotIndex, modelPlayer.After, modelPlayer.NewWeapon);
							if (player.role_id != Client.ClientRole.role_id)
							{
								CreateUIPlayerInfo(UILPlayerPanel, 1, player.role_id, modelPlayer);
							}
							slotIndex++;
						}
					}
				}
			}
		}
		m_bWinEnd = false;
		// The scene stays paused until a later start call resumes it.
		Pause();
	}
}
