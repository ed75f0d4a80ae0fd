/*
 * Controls the gem window's tabs. Each radio button carries its own index; clicking one hides the
 * previous page and shows the new one, sets GemRoleUI.GemType and, for the two mercenary tabs, the
 * current mercenary slot, then raises the shared refresh. Tabs 1 and 4 appear only when there are
 * enough fighting mercenaries. A gem sent for combining switches to tab 2 and is stored for the
 * compose list. The open page index is static so cells can read it, and it is reset when the
 * window is destroyed.
 */
using UnityEngine;
using System.Collections.Generic;
using net_protocol;

public class GemStoneUI : MonoBehaviour
{
    public GameObject[] UIPages;
    public UIRadioButton[] UIChangeTaps;

    /// <summary>
    /// -1 means no page has been opened yet.
    /// </summary>
    private static int currentOpenPage = -1;

    void OnDestroy()
    {
		Singleton<Client>.Instance.PutGemCombine -= PutGemCombine;
        currentOpenPage = -1;
        IsInGemUI = false;
    }

    void PutGemCombine(CItem gem)
    {
		// Tab 2 maps to GemType 3, the compose page.
		UIChangeTaps[2].SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		Client.GemStoneMgr.GemToCombie = gem;
    }


    void OnClose()
    {
        gameObject.transform.parent.gameObject.SetActive(false);
    }

    public static bool IsInGemUI = false;
    void Awake()
    {
        IsInGemUI = true;
    }
    void OnEnable()
    {
		for (int i = 0; i < UIChangeTaps.Length; i++)
		{
			UIChangeTaps[i].user_data = i;
		}
        // Tab 1 needs one fighting mercenary and tab 4 needs two; with none, both are hidden.
        if (GetSelectedMercenaryList().Count == 0)
        {
            GameObjectOperator.SetGameObjectUnActive(UIChangeTaps[1]);
            GameObjectOperator.SetGameObjectUnActive(UIChangeTaps[4]);
        }
        else if (GetSelectedMercenaryList().Count == 1)
        {
            GameObjectOperator.SetGameObjectUnActive(UIChangeTaps[4]);
            GameObjectOperator.SetGameObjectActive(UIChangeTaps[1]);
        }
        else
        {
            GameObjectOperator.SetGameObjectActive(UIChangeTaps[1]);
            GameObjectOperator.SetGameObjectActive(UIChangeTaps[4]);
        }
        Singleton<Client>.Instance.PutGemCombine += PutGemCombine;
        OnRadioBtnClick(0);
    }

    void OnRadioBtnClick(object obj)
    {
        int id = (int)obj;
        GemRoleUI.GemType = id + 1;
        // A tab whose GemType equals MercCompose is treated as the mercenary page.
        if (GemRoleUI.GemType == (int)GemEquipType.MercCompose)
        {
            GemRoleUI.GemType = (int)GemEquipType.Mercenary;
        }
        if ((int)obj == 1)
        {
            // Tabs 1 and 4 select the first and second fighting mercenary by ascending slot.
            Client.MercenaryMgr.CurMercenarySlotId = GetSelectedMercenaryList()[0].SlotID;
            Debug.Log("Client.MercenaryMgr.CurMercenarySlotId : " + Client.MercenaryMgr.CurMercenarySlotId);
        }

        if ((int)obj == 4)
        {
            Client.MercenaryMgr.CurMercenarySlotId = GetSelectedMercenaryList()[1].SlotID;
            Debug.Log("Client.MercenaryMgr.CurMercenarySlotId : " + Client.MercenaryMgr.CurMercenarySlotId);
        }

        // Clicking the tab that is already open skips the page switch but still raises the
        // refresh.
        if (currentOpenPage != id)
        {
            if (currentOpenPage < UIPages.Length && currentOpenPage >= 0)
            {
                UIPages[currentOpenPage].SetActive(false);
            }
            currentOpenPage = id;
            UIPages[id].SetActive(true);
        }
        Client.DoRefreshGemEquipUI();
    }

    public static int getCurOpenPage()
    {
        return currentOpenPage;
    }
    //获取两个出战佣兵
    public List<Mercenary> GetSelectedMercenaryList()
    {
        // Keeps only mercenaries with Selected == 1, sorted by ascending SlotID.
        List<Mercenary> mercenaryList = new List<Mercenary>();
        foreach (Mercenary mercenary in Client.MercenaryMgr.MercenaryList)
        {
            if (mercenary.Selected == 1)
            {
                mercenaryList.Add(mercenary);
            }
        }
        mercenaryList.Sort(CompartBySlot);
        return mercenaryList;
    }
    private static int CompartBySlot(Mercenary x, Mercenary y)
    {
        if (x.SlotID > y.SlotID)
        {
            return 1;
        }
        return -1;
    }
}
