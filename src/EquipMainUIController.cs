/*
 * Runs a tabbed equipment window in which each tab button opens the page in UIPages at the same
 * index. On enable, some tabs are hidden if their quest, level, system or bag check fails, the tab
 * layout's refresh counter is bumped, and page 0 is requested. SetUIOpenData lets whoever opens
 * the window jump to a tab by simulating its click, then broadcast the chosen equipment to that
 * page. currentOpenPage is the only state shared between these paths.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipMainUIController : MonoBehaviour {

    public GameObject[] UIPages;
    public UIRadioButton[] UIChangeTaps;
    /// <summary>
    /// -1 means no page has been opened yet; OnRadioBtnClick's range guard then skips the
    /// deactivate step.
    /// </summary>
    private int currentOpenPage = -1;

    void OnClose()
    {
        // Only the parent is deactivated, not destroyed, so currentOpenPage keeps its value into
        // the next OnEnable.
        transform.parent.gameObject.SetActive(false);
    }

    void OnEnable()
    {
        for(int i = 0; i < UIChangeTaps.Length; i++)
        {
            // Tab order must match UIPages order, because the tab's position is stored here and
            // pages are opened by that same index.
            UIChangeTaps[i].user_data = i;
            UIChangeTaps[i].gameObject.SetActive(true);
        }

        // Every tab is shown above, then tabs that fail their unlock check are hidden here, so a
        // tab reappears on the next enable once it unlocks.
        int level = Client.ClientRole.level;
        if( !CheckQuestId(CDataMgr.GetGameConfigByIndex((int)WDB_GameConfig.Key.EquipFurbishQuestId)))
        {
            UIChangeTaps[1].gameObject.SetActive(false);
        }
        if(level < CDataMgr.GetGameConfigByIndex((int)WDB_GameConfig.Key.EquipResolveLevel))
        {
            UIChangeTaps[2].gameObject.SetActive(false);
        }
        if (level < CDataMgr.GetGameConfigByIndex((int)WDB_GameConfig.Key.ItemMergeLevel))
        {
            UIChangeTaps[3].gameObject.SetActive(false);
        }
        if (!EquipPartStarManager.IsSystemOpen())
        {
            UIChangeTaps[4].gameObject.SetActive(false);
        }

        // The refactor tab stays visible only when the bag holds at least one refactorable item.
        List<CItem> canRefactorItems = EquipRefactorBagController.GetCanRefactorItemsFromBag();
        if(canRefactorItems.Count == 0)
        {
            UIChangeTaps[5].gameObject.SetActive(false);
        }

        UILineFlowLayout flowlayout = UIChangeTaps[0].transform.parent.GetComponent<UILineFlowLayout>();
        if(flowlayout != null)
        {
            // The same +2 bump is used by ItemGetHintController after it changes its layout's
            // children.
            flowlayout.mRefreshCount += 2;
        }
        // If page 0 was already open when the window closed, this call does nothing because the
        // index matches currentOpenPage.
        OnRadioBtnClick(0);
    }

    /// <summary>
    /// The wash and resolve cases repeat the unlock checks, so a locked tab is not opened. A null
    /// para is ignored.
    /// </summary>
    void SetUIOpenData(object para)
    {
        if(para == null)
        {
            return;
        }

        EquipOperator operatorData = para as EquipOperator;
        switch(operatorData.OperatorType)
        {
            case EquipOperatorType.Upgrade:
                SimulateClickTap(0);
                // The click comes before the broadcast because Unity does not send messages to
                // inactive objects. The page must already be active to receive the equipment.
                this.UIPages[0].BroadcastMessage("EquipSetUIOpenData", operatorData.Equip, SendMessageOptions.DontRequireReceiver);
                break;
            case EquipOperatorType.Wash:
                if( !CheckQuestId(CDataMgr.GetGameConfigByIndex((int)WDB_GameConfig.Key.EquipFurbishQuestId)) )
                {
                    break;
                }
                SimulateClickTap(1);
                this.UIPages[1].BroadcastMessage("EquipSetUIOpenData", operatorData.Equip, SendMessageOptions.DontRequireReceiver);
                break;
            case EquipOperatorType.Resolve:
                if(Client.ClientRole.level < CDataMgr.GetGameConfigByIndex(37))
                {
                    break;
                }
                SimulateClickTap(2);
                this.UIPages[2].BroadcastMessage("EquipSetUIOpenData", operatorData.Equip, SendMessageOptions.DontRequireReceiver);
                break;
            case EquipOperatorType.Orange:
                SimulateClickTap(3);
                break;
            case EquipOperatorType.Refactor:
                // Tab 5 is reactivated first because OnEnable hides it when the bag has no
                // refactorable items.
                GameObjectOperator.SetGameObjectActive(UIChangeTaps[5]);
                SimulateClickTap(5);
                break;
        }
    }

    void SimulateClickTap(int index)
    {
        // This sends OnClick to the tab as a user click would, so the tab's own click handling
        // runs.
        UIChangeTaps[index].SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
    }


    /// <summary>
    /// Other UI can call this static method to test the same quest unlock that hides tab 1, without
    /// needing an instance.
    /// </summary>
    public static bool CheckWashBtnOpen()
    {

        return CheckQuestId(CDataMgr.GetGameConfigByIndex((int)WDB_GameConfig.Key.EquipFurbishQuestId));
    }

    static bool CheckQuestId(int questId)
    {
        // Accepted, finishable and finished all count, so the tab stays unlocked once the quest is
        // accepted.
        if( Client.QuestMgr.AcceptedQuests.Contains(questId)
            || Client.QuestMgr.FinishableQuests.Contains(questId)
            || Client.QuestMgr.FinishedQuests.Contains(questId))
        {
            return true;
        }
        return false;
    }

    void OnRadioBtnClick(object obj)
    {
        int pageIndex = (int)obj;
        // Clicking the tab that is already open does nothing.
        if (currentOpenPage != pageIndex)
        {
            // 关闭当前
            if (currentOpenPage < UIPages.Length && currentOpenPage >= 0)
            {
                UIPages[currentOpenPage].SetActive(false);
            }

            // 打开新的UI界面
            currentOpenPage = pageIndex;
            // currentOpenPage is updated even for an out-of-range index. The range guard above
            // then skips deactivating it on the next click.
            if (pageIndex < UIPages.Length)
            {
                UIPages[pageIndex].SetActive(true);
            }
            else
            {
                LKDebug.Log("RadioBtn out of index");
            }
        }
    }
}
