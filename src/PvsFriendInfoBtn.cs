/*
 * On click, requests player details for the ID set by history rows.
 */
using UnityEngine;

public class PvsFriendInfoBtn : MonoBehaviour {
    [HideInInspector]
    public long ID;
    void OnClick()
    {
        CClientSendMessage.SendPvsPlayerDetail(ID);
    }
}
