/*
 * Shows early-activity award cells as a vertical list and keeps it in step with the client's
 * events. Handlers are attached to the client singleton in Awake and removed in OnDestroy, and
 * Start sends the request whose reply reaches RefreshUI. RemoveCell, fired by the draw event,
 * destroys a cell by id and closes the gap.
 */
using UnityEngine;
using System.Collections.Generic;
using net_protocol;

public class ServerAwardUI : MonoBehaviour
{
    public GameObject m_prefab;
    public GameObject m_parent;

    void Awake()
    {
        Singleton<Client>.Instance.EarlyActivityList += RefreshUI;
        Singleton<Client>.Instance.EarlyActivityDraw += RemoveCell;
    }
    void OnDestroy()
    {
        Singleton<Client>.Instance.EarlyActivityList -= RefreshUI;
        Singleton<Client>.Instance.EarlyActivityDraw -= RemoveCell;
    }
    void Start()
    {
        CClientSendMessage.SendGetEarlyActivityInfo();
    }

    void RefreshUI(List<S2CEarlyActivityData> list)
    {
        // i counts only the entries that are shown, so entries in other states leave no gaps:
        // three shown cells land at y 0, -108 and -216.
        int i = 0;
        foreach (S2CEarlyActivityData itemdata in list)
        {
            if (itemdata.state == 1)
	        {
		        GameObject obj = NGUITools.AddChild(m_parent,m_prefab) ;
                AwardItemCellUI item = obj.GetComponent<AwardItemCellUI>();
                item.SetItemData(itemdata.activityId, itemdata.title, itemdata.description, itemdata.awards);
                UIDragObject dragObject = obj.GetComponent<UIDragObject>();
                if (dragObject == null)
                {
                    dragObject = obj.AddComponent<UIDragObject>();
                }
                // Dragging a cell moves this object's parent, and the (0,1,0) scale keeps that
                // movement vertical.
                dragObject.target = transform.parent;
                dragObject.restrictWithinPanel = true;
                dragObject.backTop = true;
                dragObject.scale = new Vector3(0,1,0);
                Vector3 vec = obj.transform.localPosition;
                vec.y = -108 * i;
                obj.transform.localPosition = vec;
                i++;
	        }
        }
    }

    void RemoveCell(int activityID)
    {
        // Remaining cells are re-indexed in child order: with cells A, B and C at 0, -108 and
        // -216, removing B moves C up to -108.
        int i = 0;
        Vector3 vecPos = Vector3.zero;
        AwardItemCellUI[] itemCells = gameObject.GetComponentsInChildren<AwardItemCellUI>();
        foreach (AwardItemCellUI item in itemCells)
        {
            if (activityID != item.giftId)
            {
                vecPos.y = -108 * i;
                item.transform.localPosition = vecPos;
                i++;
            }
            else
            {
                GameObject.Destroy(item.gameObject);
            }
        }
    }


  
}
