/*
 * Runs one row of an item-source hint list, bound to an ItemGain sheet line. Its go button checks
 * the role's level and required quest, then performs the line's action and destroys the hint
 * controller. DoItemGetHintAction is static. If the line names a mapped scene that differs from
 * the next scene, it loads that scene and stores the line on UIViewController. Otherwise it
 * dispatches on the line's action type, and only that path destroys the passed object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ItemGetHintCell : MonoBehaviour
{
    /// <summary>
    /// Only these keys route to the scene-loading branch. "GangScene" and "GangBattle" both map to
    /// the same gang-scene state.
    /// </summary>
    public static readonly Dictionary<string, EClientState> StrLevelToEClientStateMap = new Dictionary<string, EClientState>() 
    { 
        {"PVEMore", EClientState.E_CS_PVEMore },
        {"Star", EClientState.E_CS_Star},
        {"Angel", EClientState.E_CS_Angel},
        {"Ghost", EClientState.E_CS_Ghost},
        {"RuneScene", EClientState.E_CS_Rune},
        {"TowerScene", EClientState.E_CS_Tower},
        {"GangScene", EClientState.E_CS_GangScene},
        {"StoreHouse", EClientState.E_CS_StoreHouse},
        {"PVPUI", EClientState.E_CS_PVPUI},
        {"GangBattle", EClientState.E_CS_GangScene},
        {"GodWeapon", EClientState.E_CS_GodWeapon},
        {"ChallengeQuest", EClientState.E_CS_ChallengeQuest},
        {"Crystal", EClientState.E_CS_Crystal},
        {"Poker", EClientState.E_CS_Poker},
        {"SceneThrough",EClientState.E_CS_SceneThrough}
    
    };

    public UILabel IndexLbl;
    public UILabel DescLbl;
    /// <summary>
    /// Set by SetHIntRightLine; while it is null the go button does nothing.
    /// </summary>
    private WDBSheetLine mRightLine;

    private void OnGoBtn()
    {
        if (mRightLine == null)
        {
            return;
        }
        // A role below the line's level gets a message and no action.
        int level = mRightLine.GetData<int>(WDB_ItemGain.Lv);
        if (Client.ClientRole.level < level)
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_1100), 1);
            return;
        }
        int missionId = mRightLine.GetData<int>(WDB_ItemGain.QuestId);
        if (!CheckIfReqMissionIsDoneOrAccepted(missionId))
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_10355), 1);
            return;
        }
        // Passes the controller's object so the whole hint closes after the action.
        ItemGetHintController controller = GameObject.FindObjectOfType<ItemGetHintController>();
        DoItemGetHintAction(mRightLine, controller.gameObject);
    }

    public static void DoItemGetHintAction(WDBSheetLine rightLine, GameObject gameObjectToDestroy = null)
    {
        string sceneType = rightLine.GetData<string>(WDB_ItemGain.Scene);
        // All three conditions are needed: a non-empty scene, a scene that is not already the next
        // scene, and a scene present in the map.
        if (!string.IsNullOrEmpty(sceneType) && !sceneType.Equals(Client.NextScene) && StrLevelToEClientStateMap.ContainsKey(sceneType))//优先使用跳转场景
        {
            UIViewController.ItemGetHintSheetLine = rightLine;
            // PVP sets the async open type before the level load that reads it.
            if (sceneType.Equals("PVPUI"))
            {
                Singleton<Client>.Instance.openPvpType = ENUM_OPENPVP_TYPE.ENUM_OPENPVP_ASYNC;
            }
            // The scene-through entry is requested from the server instead of loaded locally.
            if (sceneType == "SceneThrough")
            {
                CClientSendMessage.SendGoIntoSceneThrough();
            }
            else
            {
                Singleton<Client>.Instance.AsyncLoadLevel(sceneType, StrLevelToEClientStateMap[sceneType]);
            }
            // This return skips the destroy step at the end.
            return;
        }
        else//否则使用
        {
            // methodName depends on the type: an activity id, a battle id, an NPC id, a UI name,
            // or tip text.
            ItemGainActionType actionType = (ItemGainActionType)rightLine.GetData<int>(WDB_ItemGain.Type);
            string methodName = rightLine.GetData<string>(WDB_ItemGain.MethodName);
            switch (actionType)
            {
                case ItemGainActionType.GangBattle:
                    {
                        Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_GANG_BATTLE_TERRITORY_ENTER);
                        break;
                    }
                case ItemGainActionType.DailyMission:
                    {
                        Client.DoUINodeShow("Quest", true);
                        Client.DoShowDailyQuest();                      
                        break;
                    }
                case ItemGainActionType.Activity:
                    {
                        ActivityUI.DoEnterActivity(int.Parse(methodName), null);
                        break;
                    }
                case ItemGainActionType.GoBattle:
                    {
                        int battleId = -1;
                        // A non-numeric methodName selects the equipment-recommendation path.
                        if (!int.TryParse(methodName, out battleId))//装备推荐会用到此处
                        {
                            int equipRecommendSceneId = -1;
                            CContainer equipContainer = Client.Inventory.GetEquipBag();
                            // Scans every equip slot in order, and the first slot with a positive
                            // recommended scene id wins.
                            for (int i = 0; i < EquipSlot.MAX; i ++)
                            {
                                CItem equip = equipContainer.LookItem(i);
                                int sceneId = EquipRecommendManager.GetRecommendPartEquipSceneId(equip, i);
                                if (sceneId > 0)//非武器的场景Id优先
                                {
                                    equipRecommendSceneId = sceneId;
                                    break;//如果存在非武器的场景Id就停止
                                }
                            }
                            // With no slot result, it falls back to the weapon recommendation line
                            // whose level range contains the role's level.
                            if (equipRecommendSceneId == -1)
                            {
                                WDBSheetLine line = CDataMgr.FirstMatchThenGetMinMaxBetweenMatchLine(CDataMgr.EquipRecommend, WDB_EquipRecommend.PartID, EquipSlot.WEAPON,
                                    WDB_EquipRecommend.PlayLvMin, WDB_EquipRecommend.PlayLvMax, Client.ClientRole.level);
                                if (line != null)
                                {
                                    int sceneId = line.GetData<int>(WDB_EquipRecommend.SceneID);
                                    int preSceneId = CDataMgr.GameScene.GetData<int>(sceneId, WDB_GameSceneField.Connect);
                                    // Only a scene with no prerequisite (Connect <= 0) is taken
                                    // here; the passed-scene check applies only when a
                                    // prerequisite exists.
                                    if (preSceneId <= 0)//id的场景没有前置场景,武器属于这种情况
                                    {
                                        equipRecommendSceneId = sceneId;
                                    }
                                    else if (!Client.BattleMgr.ContainsPassedScene(preSceneId))
                                    {
                                        equipRecommendSceneId = -1;
                                    }
                                }
                            }
                            // The battle opens only when a guide controller exists and a positive
                            // scene id was found. The id is also stored on RoleEquipItemCell.
                            GuideViewController controller = UIRoot.mSelf.mViewController.GetComponent<GuideViewController>();
                            if (controller != null && equipRecommendSceneId >0)
                            {
                                controller.OpenBattle(equipRecommendSceneId);
                                RoleEquipItemCell.EquipRecommendSceneId = equipRecommendSceneId;
                            }
                        }
                        else
                        {
                            // A numeric id asks for confirmation with the scene name in blue.
                            // Confirming sets the current scene as a normal PVE scene, with Level
                            // 2 for difficulty 2 and Level 1 otherwise (difficulty 3 gives Level
                            // 1), then sends enter-scene.
                            string sceneName = ColorOperation.MakeBlueColor(CDataMgr.GameScene.GetData(battleId, WDB_GameSceneField.Name));
                            string confirmStr = CDataMgr.GetText(40326) + sceneName + "?";
                            MessageBox.JustShow(confirmStr, () =>
                            {
                                Client.CurrentScene.ID = battleId;
                                Client.CurrentScene.PveOne_Type = EPveOneType.E_PVE_ONE_NORMAL;
                                int gameSceneType = CDataMgr.GameScene.GetData<int>(Client.CurrentScene.ID, WDB_GameSceneField.Difficulty);
                                if (gameSceneType == 2)//全民超神会用到这个设置：1:普通，2：精英
                                {
                                    Client.CurrentScene.Level = 2;
                                }
                                else
                                {
                                    Client.CurrentScene.Level = 1;
                                }
                                CClientSendMessage.SendEnterScene(battleId);
                            });
                        }
                        break;
                    }
                case ItemGainActionType.BuyForce:
                    {
                        ClientOperator.BuyStamina();
                        break;
                    }
                case ItemGainActionType.GoNPC:
                    {
                        CityControl.GetCitySceneControl().GoToNpc(System.Convert.ToInt32(methodName));
                        break;
                    }
                case ItemGainActionType.OpenUI:
                    {
                        // The auction UI has its own opener; every other name goes through the
                        // generic DoOpenUI.
                        if (methodName.Equals("AuctionUI"))
                        {
                            Client.DoOpenExchangeUI();
                        }
                        else
                        {
                            Client.DoOpenUI(null, methodName);
                        }
                        break;
                    }
                case ItemGainActionType.DoTips:
                    {
                        // No default case, so an unlisted type does nothing except the destroy
                        // below.
                        Client.DoTishiCentre(-1, methodName, 1);
                        break;
                    }
            }
        }
        // Reached only on the action-type path; a null object leaves the hint open.
        if (gameObjectToDestroy != null)
        {
            GameObject.Destroy(gameObjectToDestroy);
        }
    }

    /// <summary>
    /// -1 means no requirement. Any other id passes if the quest is finished, accepted or
    /// finishable.
    /// </summary>
    private bool CheckIfReqMissionIsDoneOrAccepted(int missionId)
    {
        if (missionId == -1)
        {
            return true;
        }
        if (Client.QuestMgr.FinishedQuests.Contains(missionId))
        {
            return true;
        }
        if (Client.QuestMgr.AcceptedQuests.Contains(missionId))
        {
            return true;
        }
        if (Client.QuestMgr.FinishableQuests.Contains(missionId))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Labels are numbered by the caller's index, so index 3 shows "3.".
    /// </summary>
    public void SetHIntRightLine(WDBSheetLine sheetLine, int index)
    {
        mRightLine = sheetLine;
        IndexLbl.text = index + ".";
        DescLbl.text = sheetLine.GetData<string>(WDB_ItemGain.Desc);
    }
}
