/*
 * Holds state for a gang-versus-gang match: room and scene ids, the relive count, the wait type
 * and lists of player attributes and buffers. Clear empties only the two lists.
 */
using UnityEngine;
using net_protocol;
using System.Net.Sockets;
using System.Xml.Serialization;
using System.Collections.Generic;


public class GangGvGMgr
{
    public int Room_id;
    public long Scene_id;

    public int ReliveTimes;

    public GangGvGWaitType WaitType;

    public List<PlayerAttr> PlayerDic = new List<PlayerAttr>();
    public List<PBBufferItem> mBufferList = new List<PBBufferItem>();
    public void Clear()
    {
        PlayerDic.Clear();
        mBufferList.Clear();
    }
}
