/*
 * Scene-level hub for the tutorial guide. Awake subscribes the dialog, click and icon handlers to
 * GuideManager events and ShowAutoPath to the client's AutoPath event, resets the opened-button
 * count and calls the client's after-enter-data hook. OnDestroy removes the same handlers, and
 * Update ticks GuideMgr. The public Open methods reach the discussion or battle map by toggling
 * hall objects and sending them messages.
 */
using UnityEngine;

public class GuideViewController : MonoBehaviour
{
    public GuideDialog guideDialog;
    public GuideClick guideClick;

    public MainFunctionButtonController m_BottomHorizontal;
    public MainFunctionButtonController m_BottomHorizontal2;
    public MainFunctionButtonController m_BottomVertical;
    public SimpleButtonController m_TopRightHorizontal;
    public GameHallBgTouch m_GameHallBgTouch;

    public GameObject m_GameHallDiscuss;
    public GameObject m_GameHallOutDoor;
    public GameObject m_DiscussCenter;
    public GameObject m_BattleMap;
    public NpcDialog m_NpcDialog;
    public GameObject m_AutoPath;
    public GameObject m_Convoy;

    void Awake()
    {
        if (guideDialog != null)
        {
            // guideClick.Open is also added here, but only under the guideDialog check, so
            // guideClick has to be assigned whenever guideDialog is.
            Client.GuideMgr.OpenGuideDialog += new GuideManager.OnOpenGuideDialog(guideDialog.Open);
            Client.GuideMgr.OpenGuideDialog += new GuideManager.OnOpenGuideDialog(guideClick.Open);
        }
        if (guideClick != null)
        {
            Client.GuideMgr.OpenGuideIcon += new GuideManager.OnOpenGuideIcon(guideClick.Open);
            Client.GuideMgr.OpenGameHallBGGuideIcon += new GuideManager.OnOpenGameHallBGGuideIcon(OpenGameHallBGIcon);
            Client.GuideMgr.OpenPVPMainGuideIcon += new GuideManager.OnOpenPVPMainGuideIcon(guideClick.OpenPVPMainUI);
            Client.GuideMgr.GuideSectionOver += new GuideManager.OnGuideSectionOver(guideClick.OnGuideSectionOver);
        }
        Singleton<Client>.Instance.m_OpenExtBtnCount = 0;
        Client.GuideMgr.InitOpenedButton();

        Singleton<Client>.Instance.AutoPath += ShowAutoPath;
        Singleton<Client>.Instance.DoSomeThingAfterEnterData();
    }

    private void ShowAutoPath( bool isShow )
    {
        // isShowGuideClick follows GuideIcon's enable state. The auto-path object is therefore
        // shown only while the guide icon is visible; a request to show it at any other time still
        // hides it.
        if (Client.GuideMgr.isShowGuideClick)
        {
            m_AutoPath.SetActive(isShow);
        }
        else
        {
            m_AutoPath.SetActive(false);
        }
    }

    void OnDestroy()
    {
        if (guideDialog != null)
        {
            // A newly built delegate removes the matching one, because delegate equality compares
            // target and method. Each -= here undoes the += in Awake.
            Client.GuideMgr.OpenGuideDialog -= new GuideManager.OnOpenGuideDialog(guideDialog.Open);
            Client.GuideMgr.OpenGuideDialog -= new GuideManager.OnOpenGuideDialog(guideClick.Open);
        }
        if (guideClick != null)
        {
            Client.GuideMgr.OpenGuideIcon -= new GuideManager.OnOpenGuideIcon(guideClick.Open);
            Client.GuideMgr.OpenGameHallBGGuideIcon -= new GuideManager.OnOpenGameHallBGGuideIcon(OpenGameHallBGIcon);
            Client.GuideMgr.OpenPVPMainGuideIcon -= new GuideManager.OnOpenPVPMainGuideIcon(guideClick.OpenPVPMainUI);
            Client.GuideMgr.GuideSectionOver -= new GuideManager.OnGuideSectionOver(guideClick.OnGuideSectionOver);
        }
        Singleton<Client>.Instance.AutoPath -= ShowAutoPath;
    }

    /// <summary>
    /// Both bottom bars get the same button name, and either one may be unassigned.
    /// </summary>
    private void OpenBottomHorizontal(string strBtn)
    {
        if (m_BottomHorizontal != null)
        {
            m_BottomHorizontal.GuideOpen(strBtn);
        }
        if (m_BottomHorizontal2 != null)
        {
            m_BottomHorizontal2.GuideOpen(strBtn);
        }
    }

    private void OpenBottomVertical(string strBtn)
    {
        if (m_BottomVertical != null)
        {
            m_BottomVertical.GuideOpen(strBtn);
        }
    }

    private void OpenTopRightHorizontal(string strBtn)
    {
        if (m_TopRightHorizontal != null)
        {
            m_TopRightHorizontal.GuideOpen(strBtn);
        }
    }
    private void OpenGameHallBgBtn(string strBtn)
    {
        if (m_GameHallBgTouch != null)
        {
            m_GameHallBgTouch.GuideOpen(strBtn);
        }
    }

    /// <summary>
    /// If the discussion center is already open, the NPC dialog opens directly.
    /// </summary>
    public void OpenDiscussCenter(int npcId)
    {
        if (m_DiscussCenter == null)
            return;

        if (m_DiscussCenter.activeSelf)
        {
            m_NpcDialog.OnOpen(npcId);
        }
        else
        {
            // The hall discussion object is active only while it receives OnClickWithData with the
            // NPC id, and is then switched back off.
            m_GameHallDiscuss.SetActive(true);
            m_GameHallDiscuss.SendMessage("OnClickWithData", npcId);
            m_GameHallDiscuss.SetActive(false);
        }
    }

    public void OpenBattle(int sceneId)
    {
        if (m_GameHallOutDoor == null)
            return;
        // Returns when no scene is requested, none is pending and LastBattle is not positive. A
        // sceneId of -1 with a pending GuideScene of 3 still goes on, and resets GuideScene to -1.
        if( sceneId == -1 && Client.BattleMgr.GuideScene == -1 && Client.BattleMgr.LastBattle <= 0)
            return;
        Client.BattleMgr.GuideScene = sceneId;
        Client.BattleMgr.GuideType = SceneGuideType.SGT_Quest;
        // Turning the open map off and on gives its components OnDisable and OnEnable, so they can
        // pick up the new GuideScene set just before.
        if (m_BattleMap.activeSelf)
        {
            m_BattleMap.SetActive(false);
            Client.BattleMgr.GuideScene = sceneId;
            m_BattleMap.SetActive(true);
        }
        else
        {
            m_GameHallOutDoor.SetActive(true);
            m_GameHallOutDoor.SendMessage("OnClick");
            m_GameHallOutDoor.SetActive(false);
        }
    }

    /// <summary>
    /// Returns false without navigating when the scene is neither passed nor opened. It also
    /// returns false when the scene is opened but no accepted or finishable main quest with Direct
    /// above 1000 has an opened scene. Otherwise it sets the Mat guide type, opens the map the same
    /// way as OpenBattle and returns true.
    /// </summary>
    public bool OpenMatBattle(int sceneId)
    {
        if (m_GameHallOutDoor == null)
            return false;
        if (!Client.BattleMgr.ContainsPassedScene(sceneId))
        {
            if (Client.BattleMgr.ContainsOpenedScene(sceneId))
            {
                bool noMainSceneOpened = true;
                foreach (int item in Client.QuestMgr.AcceptedQuests)
                {
                    Quest quest = Client.QuestMgr.GetQuest(item);
                    if (quest.Direct > 1000 && quest.Type == QuestType.QT_Main)
                    {
                        int buffSecne = Client.BattleMgr.GetFirstOpenedScene(quest.Direct);
                        if (buffSecne != -1)
                        {
                            noMainSceneOpened = false;
                            break;
                        }
                    }
                }
                if (noMainSceneOpened)
                {
                    // Finishable quests are searched only when the accepted quests found no opened
                    // main-quest scene.
                    foreach (int item in Client.QuestMgr.FinishableQuests)
                    {
                        Quest quest = Client.QuestMgr.GetQuest(item);
                        if (quest.Direct > 1000 && quest.Type == QuestType.QT_Main)
                        {
                            int buffSecne = Client.BattleMgr.GetFirstOpenedScene(quest.Direct);
                            if (buffSecne != -1)
                            {
                                noMainSceneOpened = false;
                                break;
                            }
                        }
                    }
                }
                if (noMainSceneOpened)
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        Client.BattleMgr.GuideScene = sceneId;
        Client.BattleMgr.GuideType = SceneGuideType.SGT_Mat;
        if (m_BattleMap.activeSelf)
        {
            m_BattleMap.SetActive(false);
            Client.BattleMgr.GuideScene = sceneId;
            m_BattleMap.SetActive(true);
        }
        else
        {
            m_GameHallOutDoor.SetActive(true);
            m_GameHallOutDoor.SendMessage("OnClick");
            m_GameHallOutDoor.SetActive(false);
        }
        return true;
    }

    /// <summary>
    /// Compares the popup's WindowName with each hall button's target name. The first match gets
    /// the guide icon; if nothing matches, no icon is shown.
    /// </summary>
    private void OpenGameHallBGIcon(PopUp pop)
    {
        if (m_GameHallBgTouch == null)
            return;
        foreach (GameHallBtn btn in m_GameHallBgTouch.Btns)
        {
            if (btn.Target.name == pop.WindowName)
            {
                guideClick.OpenGameHallBG(pop, btn);
                break;
            }
        }
    }

    void Update()
    {
        // The guide manager is ticked from here every frame.
        Client.GuideMgr.Update();
    }
}
