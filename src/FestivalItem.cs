/*
 * Shows one holiday reward group in a list. SetData stores the group's index, item ids and
 * description, then shows one item slot per id with its current count. While the object exists,
 * the client's FestivalItem event reruns the count refresh with a new award list. Clicking sends
 * the group index to the server.
 */
using System.Collections.Generic;
using UnityEngine;
using net_protocol;

public class FestivalItem : MonoBehaviour
{
    public GameObject[] items;
    public UILabel m_desLable;
    private int m_index;
    private List<int> m_itemIds = new List<int>();
    private string m_des = string.Empty;
    // Use this for initialization
    void Awake()
    {
        Singleton<Client>.Instance.FestivalItem += RefreshItem;
    }
    
    void OnDestroy()
    {
        Singleton<Client>.Instance.FestivalItem -= RefreshItem;
    }
    
    public void SetData(S2CHolidayAward holidayAward,List<PBAward> awards)
    {
        m_index = holidayAward.index;
        m_itemIds = holidayAward.item_ids;
        m_des = holidayAward.desc.str_value;
        
        m_desLable.text = m_des;
        
        RefreshItem(awards);
    }
    
    
    /// <summary>
    /// All slots are hidden first, so slots past the id count stay empty. Ids fill slots from 0 in
    /// order, so items needs at least as many entries as m_itemIds. An id matching an award's
    /// param1 shows param2 in green: id 7 with award (7, 3) shows "3". An id with no award shows a
    /// white 0.
    /// </summary>
    private void RefreshItem(List<PBAward> awards)
    {
        for (int i = 0; i < items.Length; i++)
            items[i].SetActive(false);
        int index = 0;
        foreach (int id in m_itemIds)
        {
            items[index].SetActive(true);
            CItemData item = new CItemData();
            item.Init(id);
            items[index].GetComponent<ItemCellData>().SetItemData(item);
            
            bool HasFound = false;
            foreach (PBAward award in awards)
            {
                if (id == (int)award.param1)
                {
                    items[index].GetComponent<ItemCellData>().SetCountStr("[00ff00]"+ award.param2 + "[-]");
                    HasFound = true;
                    break;
                }
                
            }
            
            if (HasFound == false)
                items[index].GetComponent<ItemCellData>().SetCountStr("[ffffff]0[-]");
            index++;
        }
    }
    
    
    private void OnAwardClick()
    {
        CClientSendMessage.SendHolidayAwardShow(m_index);
    }
}
