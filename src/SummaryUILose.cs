/*
 * Fills the defeat window and routes the player out of it. Open sets up the relive controls, title
 * and notes for the scene. SceneThourghOpen is the time-over variant, with a repeat button in
 * place of relive. Start grades the player's combat power against the scene's recommended power.
 * OnExit loads the scene that matches the battle type, first sending a leave or failure message
 * for some types. OnLoseOperateHandler forwards a chosen lose option to the relive component and
 * exits unless it was relive or retry.
 */
using UnityEngine;
using net_protocol;

public class SummaryUILose : MonoBehaviour
{
    public GameObject ExitButton;
    public GameObject ReliveButton;
    public GameObject SceneThroughRepeatButton;
    public UIRelive ReliveComp;
    public GameObject NoteNormal;
    public UILabel NoteSpecial;
    public UILabel TitleLabel;
    public UILabel SceneThroughTimeTipLabel;

    public UILabel RecommendSwordLabel;
    public UILabel SwordSuggestionLabel;

    public Vector2 ExitButtonNewPos;

    public void Open(UIRelive.OperateDHandler handler, bool auto,bool canRelive)
    {
        // A null handler removes the relive button, and auto relive is passed only when reliving
        // is allowed.
        if (null == handler)
        {
            ReliveButton.SetActive(false);
        }
        ReliveComp.Display(handler, auto && canRelive);

        // The guide's PVE failure hook is skipped for strategy-map, attendant and scene-through
        // runs of PVE_MORE scenes.
        bool isPveOneSceneStrategy = false;
        if (Client.CurrentScene.Type == ESceneType.E_PVE_MORE)
        {
            if (Client.CurrentScene.PveOne_Type == (int)PVEOneType.StrategyMaps
                ||  Client.CurrentScene.PveOne_Type == (int)PVEOneType.Attendant
                ||  Client.CurrentScene.PveOne_Type == (int)PVEOneType.SceneThrough )
            { 
                isPveOneSceneStrategy = true;
            }
        }

        if(!isPveOneSceneStrategy)
        {
            Client.GuideMgr.OnPVEFailed();
        }


        if (SceneControl.mSelf.SceneType == (int)GameSceneType.GSC_PVE &&
            Client.CurrentScene.PveOne_Type == (int)PVEOneType.SceneThrough)
        {
            TitleLabel.text = CDataMgr.GetText(EClientText.E_CT_41011);
        }
        else
        {
            TitleLabel.text = CDataMgr.GetText(EClientText.E_CT_40110);
        }

        // Without relive, the normal note is hidden and a special note is shown for PVE_MORE or
        // PVE stairs scenes. The exit button moves to ExitButtonNewPos and keeps its z.
        if (!canRelive)
        {
            ReliveButton.SetActive(false);
            NoteNormal.SetActive(false);

            if (SceneControl.mSelf.SceneType == (int)GameSceneType.GSC_PVE_MORE)
            {
                NoteSpecial.gameObject.SetActive(true);
                NoteSpecial.text = CDataMgr.GetText(EClientText.E_CT_40100);
            }

            if (SceneControl.mSelf.SceneType == (int)GameSceneType.GSC_PVE &&
                SceneControl.mSelf.ScenePlayType == (int)PVEType.PVE_Stairs)
            {
                NoteSpecial.gameObject.SetActive(true);
                NoteSpecial.text = CDataMgr.GetText(EClientText.E_CT_40101);
            }

            Vector3 exitPos = ExitButton.transform.localPosition;
            exitPos.x = ExitButtonNewPos.x;
            exitPos.y = ExitButtonNewPos.y;
            ExitButton.transform.localPosition = exitPos;
        }
    }

    public void SceneThourghOpen(UIRelive.OperateDHandler handler)
    {
        ReliveButton.SetActive(false);  
        // Relive is turned off entirely: no handler and no auto relive.
        ReliveComp.Display(null, false);

        TitleLabel.text = CDataMgr.GetText(EClientText.E_CT_41011);

        SceneThroughRepeatButton.SetActive(true);
        SceneThroughRepeatButton.GetComponentInChildren<UILabel>().text = CDataMgr.GetText(41017);

        SceneThroughTimeTipLabel.gameObject.SetActive(true);
        SceneThroughTimeTipLabel.text = CDataMgr.GetText(40101);

        ReliveButton.SetActive(false);
        NoteNormal.SetActive(false);
    }

    private void OnRepeatSceneThrough()
    {
        // Scene id and type are set before the enter request, so the client state matches the
        // battle being re-entered.
        Client.CurrentScene.ID = CDataMgr.SceneThrough.GetData<int>(
            (int)Client.SceneThroughManager.CurrentSelectSceneThroughIndex, WDB_SceneThrough.SceneID);
        Client.CurrentScene.PveOne_Type = (int)PVEOneType.SceneThrough;

        CClientSendMessage.SendEnterSceneThroughBattle((int)Client.SceneThroughManager.CurrentSelectSceneThroughIndex);
    }

    void Start()
    {
        Button.SetDelegateToButton(ExitButton, OnExit);

        int needPower = CDataMgr.GameScene.GetData<int>(Client.CurrentScene.ID, WDB_GameSceneField.RecommendPower);
        int power = Client.CurPlayerBattleAttr.combat_power;

        // Below the recommended power the label turns red with one suggestion; equal or higher
        // power gives green with another.
        if (needPower > power)
        {
            RecommendSwordLabel.text = ColorOperation.MakeRedColor(CDataMgr.GetText(44200) + needPower);
            SwordSuggestionLabel.text = CDataMgr.GetText(44201);
        }
        else
        {
            RecommendSwordLabel.text = ColorOperation.MakeGreenColor(CDataMgr.GetText(44200) + needPower);
            SwordSuggestionLabel.text = CDataMgr.GetText(44202);
        }
    }

    private void OnExit()
    {

        // Tower runs of PVE_MORE return to the room scene and other runs to the PVEMore scene.
        // Scene types other than PVE_MORE and PVE go to the hall.
        if (SceneControl.mSelf.SceneType == (int)GameSceneType.GSC_PVE_MORE)
        {
            if (Client.CurrentScene.IsTower)
                Singleton<Client>.Instance.AsyncLoadLevel("RoomScene", EClientState.E_CS_RoomScene);
            else
                Singleton<Client>.Instance.AsyncLoadLevel("PVEMore", EClientState.E_CS_PVEMore);
        }
        else if (SceneControl.mSelf.SceneType == (int)GameSceneType.GSC_PVE)
        {
            if (Client.CurrentScene.PveOne_Type == (int)PVEOneType.StrategyMaps)
            {
                Singleton<Client>.Instance.AsyncLoadLevel("GodWeapon", EClientState.E_CS_GodWeapon);
                Singleton<Client>.Instance.IsOpenGwBattleMap = true;
            }
            else if (Client.CurrentScene.PveOne_Type == (int)PVEOneType.Attendant )//翅膀副本
            {
                // The attendant case only requests data and loads no scene here.
                Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_WING_GET_DATA);
            }
            else if (Client.CurrentScene.PveOne_Type == (int)PVEOneType.ActivityBoss)
            {
                CClientSendMessage.SendActivityBossSceneOut();
                if(Client.CurrentScene.EBossSceneType == (int)EBossSceneType.GangBoss )
                {
                    Singleton<Client>.Instance.AsyncLoadLevel("GangScene", EClientState.E_CS_GangScene);
                }

                else 
                {
                    Singleton<Client>.Instance.AsyncLoadLevel("GameHall", EClientState.E_CS_Hall);  
                }
               
            }
            else if (Client.CurrentScene.PveOne_Type == (int)PVEOneType.SceneThrough)
            {
                // Reports the scene-through as failed before leaving for its scene.
                CClientSendMessage.SendSceneThroughPassed(false,(int)Client.SceneThroughManager.CurrentSelectSceneThroughIndex,1);//失败

                Singleton<Client>.Instance.AsyncLoadLevel("SceneThrough", EClientState.E_CS_SceneThrough);
            }
            else if (Client.CurrentScene.PveOne_Type == (int)PVEOneType.GangBoss)
            {
                Singleton<Client>.Instance.AsyncLoadLevel("GangScene", EClientState.E_CS_GangScene);
            }
            else if (Client.CurrentScene.PveOne_Type == (int)PVEOneType.Rune)
            {
                Singleton<Client>.Instance.AsyncLoadLevel("RuneScene", EClientState.E_CS_Rune);
            }
            else
            {
                if (Client.CurrentScene.PveOne_Type == (int)PVEOneType.InstantBattle)
                {
                    // Only instant battles set this flag before the hall loads.
                    Singleton<Client>.Instance.IsBattleFailedJustNow = true;
                }
                Singleton<Client>.Instance.AsyncLoadLevel("GameHall", EClientState.E_CS_Hall);
            }
        }
        else
        {
            Singleton<Client>.Instance.AsyncLoadLevel("GameHall", EClientState.E_CS_Hall);
        }
    }

    private void OnLoseOperateHandler(GameObject go)
    {
        LoseOperateController controller = go.GetComponent<LoseOperateController>();
        // Objects without a LoseOperateController are ignored.
        if (null == controller)
        {
            return;
        }
        ELoseOperateType type = controller.type;

        if (null != ReliveComp)
        {
            ReliveComp.OnLoseOperateHandler(type);
        }

        // The choice is stored on the client. Only RELIVE and ONE_MORE_TIME_AGAIN keep the window
        // open; every other type also exits.
        Singleton<Client>.Instance.LoseOperateType = type;
        if (type != ELoseOperateType.RELIVE && type != ELoseOperateType.ONE_MORE_TIME_AGAIN)
        {
            OnExit();
        }
    }
}
