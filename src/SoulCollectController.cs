using System.Collections.Generic;
using UnityEngine;
using net_protocol;

/// <summary>
/// The soul field's map (scene SoulCollect): asks for the field on the way in and lays out its
/// doors (SoulCollectPointController) with their holes from the server's answer; its buttons start
/// the collecting and harvest it, the labels show the collecting's state and what a harvest gave.
/// </summary>
public class SoulCollectController : MonoBehaviour
{
    const int DoorNum = 3;
    public GameObject m_DoorPrefab;
    public GameObject m_Doors;
    public UILabel m_StateLabel;
    public UILabel m_HarvestLabel;

    List<SoulCollectPointController> mDoors = new List<SoulCollectPointController>();

    void Start()
    {
        Client.Instance.EnterSoulCollect += OnEnterSoulCollect;
        Client.Instance.SoulCollectPickUp += OnPickUp;
        CClientSendMessage.SendOnEnterSoulCollect();
    }

    void OnDestroy()
    {
        Client.Instance.EnterSoulCollect -= OnEnterSoulCollect;
        Client.Instance.SoulCollectPickUp -= OnPickUp;
    }

    void OnEnterSoulCollect(S2CSoulCollectInfo info)
    {
        while (Client.GhostMar.SoulSelectList.Count < info.hole_soul_ids.Count)
        {
            Client.GhostMar.SoulSelectList.Add(0);
            Client.GhostMar.SoulItemIdList.Add(0);
        }
        for (int i = 0; i < DoorNum; i++)
        {
            if (mDoors.Count <= i)
            {
                SoulCollectPointController door = NGUITools.AddChild(m_Doors, m_DoorPrefab).GetComponent<SoulCollectPointController>();
                door.name = "Door" + i;
                door.SetData(i, "Textures/UI/SoulCollect/Door" + i, "Textures/UI/SoulCollect/Num" + i);
                mDoors.Add(door);
            }
            mDoors[i].SetSoulInfo(info.hole_soul_ids);
        }
        Client.GhostMar.mSoulCollectState = (CollectState)info.state;
        m_StateLabel.text = Client.GhostMar.mSoulCollectState.ToString();
    }

    void OnPickUp(S2CSoulCollectInfo info)
    {
        m_HarvestLabel.text = info.harvest.ToString();
        OnEnterSoulCollect(info);
    }

    void OnStartClick()
    {
        CClientSendMessage.SendStartCollectSoul(Client.GhostMar.SoulSelectList, Client.GhostMar.SoulItemIdList);
    }

    void OnHarvestClick()
    {
        CClientSendMessage.SendHarvestSoul();
    }
}
