using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The soul list a door's tap opens (Client.DoOpenSoulListPanel): the soul bag's cells in door
/// mode, whose picks it keeps as the door's souls (GhostMar.SoulPointDic[mCurDoorIndex]); its sure
/// button closes it and tells the doors to lay their souls into the holes.
/// </summary>
public class SoulListPanel : MonoBehaviour
{
    public GameObject m_List;
    public GhostBagController m_GhostBag;

    void Awake()
    {
        Singleton<Client>.Instance.OpenSoulListPanel += OnOpenSoulListPanel;
        Singleton<Client>.Instance.SoulCollectPanelClick += OnSoulCollectPanelClick;
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.OpenSoulListPanel -= OnOpenSoulListPanel;
        Singleton<Client>.Instance.SoulCollectPanelClick -= OnSoulCollectPanelClick;
        Client.CurrentScene.OpenSoulListType = (int)WanbaoItem.OpenSoulListType.FromMain;
    }

    void OnOpenSoulListPanel()
    {
        Client.CurrentScene.OpenSoulListType = (int)WanbaoItem.OpenSoulListType.FromDoor;
        m_List.SetActive(true);
        m_GhostBag.RefreshBag();
    }

    void OnSoulCollectPanelClick(CItem curItem, bool select)
    {
        List<CItem> items;
        if (!Client.GhostMar.SoulPointDic.TryGetValue(Client.GhostMar.mCurDoorIndex, out items))
        {
            items = new List<CItem>();
            Client.GhostMar.SoulPointDic[Client.GhostMar.mCurDoorIndex] = items;
        }
        items.RemoveAll(item => item.m_lItemID == curItem.m_lItemID);
        if (select)
        {
            items.Add(curItem);
        }
        Client.GhostMar.mCurHasSelectNum = items.Count;
    }

    void OnSureClick()
    {
        Client.CurrentScene.OpenSoulListType = (int)WanbaoItem.OpenSoulListType.FromMain;
        m_List.SetActive(false);
        Client.DoSoulSellectFinish();
    }
}
