/*
 * Keeps a gang battle member list in step with the server. Start requests the player list and
 * repeats the request every second. While the object is enabled, each list reply from the Client
 * event reaches RefreshMemberList, which reuses a pool of MemberLine rows, creating missing rows
 * and hiding surplus ones.
 */
using System.Collections.Generic;

using UnityEngine;

public class MemberUI : MonoBehaviour
{
    /// <summary>
    /// Row i sits at y = -i * 54.
    /// </summary>
    const int MEMBERHIGHT = 54;

    public GameObject MemberPrefab;
    public GameObject MemberParent;

    private List<MemberLine> mMemberList = new List<MemberLine>();

    void OnEnable()
    {
        Singleton<Client>.Instance.GangBattlePlayerList += OnGangBattlePlayerList;
    }

    void OnDisable()
    {
        Singleton<Client>.Instance.GangBattlePlayerList -= OnGangBattlePlayerList;
    }

    void Start()
    {
        SendRefreshListCommand();
        InvokeRepeating("SendRefreshListCommand", 0f, 1f);
    }

    void OnDestroy()
    {
        CancelInvoke("SendRefreshListCommand");
    }

    private void SendRefreshListCommand()
    {
        CClientSendMessage.SendGangBattlePlayerList();
    }

    private void OnGangBattlePlayerList(net_protocol.S2CGangBattlePlayerList list)
    {
        RefreshMemberList(list);
    }

    private void RefreshMemberList(net_protocol.S2CGangBattlePlayerList list)
    {
        // Rows are never destroyed, so the pool only grows: with 3 rows and 5 players, rows 3 and
        // 4 are added at y -162 and -216; with 5 rows and 3 players, rows 3 and 4 are hidden.
        if (list.player.Count > mMemberList.Count)
        {
            for (int i = mMemberList.Count; i < list.player.Count; i++)
            {
                GameObject makeObj = NGUITools.AddChild(MemberParent,
                                                        Resources.Load(UIPrefabDummy.GetUIPrefabPath("GangBattle/MemberLine")) as
                                                        GameObject);
                makeObj.transform.localPosition = new Vector3(0, -i * MEMBERHIGHT, 0);

                AddDragObject(makeObj);

                mMemberList.Add(makeObj.GetComponent<MemberLine>());
            }
        }
        else if (list.player.Count < mMemberList.Count)
        {
            for (int i = list.player.Count; i < mMemberList.Count; i++)
            {
                mMemberList[i].gameObject.SetActive(false);
            }
        }

        // Every list index now has a row; a null entry hides its row instead of filling it.
        for (int j = 0; j < list.player.Count; j++)
        {
            net_protocol.PlayerAttr player = list.player[j];

            if (player != null)
            {
                mMemberList[j].gameObject.SetActive(true);
                mMemberList[j].Init(player);
            }
            else
            {
                mMemberList[j].gameObject.SetActive(false);
            }
        }
    }

    private void AddDragObject(GameObject go)
    {
        UIDragObject dobj = go.GetComponent<UIDragObject>();
        if (dobj == null)
        {
            dobj = go.AddComponent<UIDragObject>();
        }

        if (dobj != null)
        {
            // Zero x and z scale limit dragging to the vertical axis, and the target is
            // MemberParent, so dragging any row moves the whole list within its panel.
            dobj.scale = new Vector3(0, 1, 0);
            dobj.restrictWithinPanel = true;
            dobj.backTop = true;
            dobj.target = MemberParent.transform;
        }
        else
        {
            Debug.LogWarning("UIDragObject not found");
        }
    }

    void OnClose()
    {
        this.gameObject.SetActive(false);
    }
}
