/*
 * Lists field-boss lines and lets the player enter one. Awake measures the row height, subscribes
 * to room-list replies and polls the server every 5 seconds. Each reply reuses, adds or destroys
 * row objects to match the list size, lays them out and rebinds them, then restores the earlier
 * choice. OnDestroy reverses the subscription, polling and main-UI hiding.
 */
using System.Collections.Generic;
using UnityEngine;

using net_protocol;

public class UIChangeLine : MonoBehaviour
{
    public GameObject ItemListContainer;
    public GameObject ScrollBtn;
    public GameObject LineItemTemplate;

    private float mItemHeight;

    // 当前的切线id
    private int mChooseLineId = -1;
    private List<ChangeLineItem> mLineItemList = new List<ChangeLineItem>(); 

    private void Awake()
    {
        // The template collider's height is used as the row spacing.
        mItemHeight = LineItemTemplate.GetComponent<BoxCollider>().size.y;
        Singleton<Client>.Instance.FieldBossRoomList += OnGetFieldBossRoomList;
        // RefreshLine is called by name, first immediately and then every 5 seconds, until
        // CancelInvoke in OnDestroy.
        InvokeRepeating("RefreshLine", 0f, 5f);

        if (SceneControl.mSelf != null)
            SceneControl.mSelf.MainUI.SetActive(false);
    }

    private void OnDestroy()
    {
        Singleton<Client>.Instance.FieldBossRoomList -= OnGetFieldBossRoomList;
        CancelInvoke();

        if (SceneControl.mSelf != null && SceneControl.mSelf.MainUI != null)
            SceneControl.mSelf.MainUI.SetActive(true);
    }

    private void OnGetFieldBossRoomList(S2CFieldBossRoomList list)
    {
        int newCount = list.state_list.Count;
        int oldCount = mLineItemList.Count;

        // The row list grows or shrinks to match the reply. For example, going from 5 rows to 3
        // destroys the objects at indices 3 and 4, then RemoveRange(3, 2) drops them from the
        // list.
        if (newCount > oldCount)
        {
            for (int i = oldCount; i < newCount; i++)
            {
                GameObject goItem = NGUITools.AddChild(ItemListContainer, LineItemTemplate);
                mLineItemList.Add(goItem.GetComponent<ChangeLineItem>());
            }
        }
        else if (newCount < oldCount)
        {
            int j = newCount;

            while (j < oldCount)
            {
                Destroy(mLineItemList[j].gameObject);
                j++;
            }

            mLineItemList.RemoveRange(newCount, oldCount - newCount);
        }

        if (newCount > 0)
        {
            for (int i = 0; i < newCount; i++)
            {
                ChangeLineItem lineItem = mLineItemList[i];
                // Row i sits at y = -i*height, so with a height of 40, row 2 sits at -80.
                lineItem.transform.localPosition = new Vector3(0, -i * mItemHeight, 0);
                AddDragObject(lineItem.gameObject);
                // Selecting a row only records its ID; entering happens in OnOkBtn.
                lineItem.SetData(list.state_list[i].id, list.state_list[i].state, list.state_list[i].boss_killed, delegate(int lineId)
                {
                    mChooseLineId = lineId;
                });
            }
        }

        // Re-clicks the previously chosen row so its highlight survives the rebind. If that line
        // is gone, the ID stays set and no row is highlighted.
        if (mChooseLineId != -1)
        {
            for (int i = 0; i < newCount; i++)
            {
                if (mLineItemList[i].LineID == mChooseLineId)
                {
                    mLineItemList[i].SendMessage("OnClick");
                }
            }
        }
    }

    private void AddDragObject(GameObject go)
    {
        // Ensures at least two drag components. The first drags the list vertically, and the
        // second drags the scroll button with an inverted y scale.
        List<UIDragObject> drags = new List<UIDragObject>(go.GetComponents<UIDragObject>());
        for (int i = drags.Count; i < 2; i++)
        {
            drags.Add(go.AddComponent<UIDragObject>());
        }
        drags[0].target = ItemListContainer.transform;
        drags[0].scale = new Vector3(0, 1, 0);
        drags[0].restrictWithinPanel = true;
        drags[0].backTop = true;
        drags[1].target = ScrollBtn.transform;
        drags[1].scale = new Vector3(0, -1, 0);
        drags[1].restrictWithinPanel = true;
        drags[1].backTop = false;
    }

    private void OnOkBtn()
    {
        // -1 means no line has been chosen yet, so tip 47120 is shown instead of sending a
        // request.
        if (mChooseLineId == -1)
        {
            Client.DoTishiCentreSimple(47120, 1);
        }
        else
        {
            CClientSendMessage.SendFieldBossEnter(mChooseLineId);
        }
    }

    private void OnCancelBtn()
    {
        gameObject.SetActive(false);
    }

    private void RefreshLine()
    {
        CClientSendMessage.SendFieldBossRoomList();
    }
}
