/*
 * Shows one barrier's details and a growing list of hang awards. Init fills the labels, sets the
 * two buttons from the barrier state and lays out the scene's item icons. OnEnter and OnAutoPlay
 * send the stored barrier's scene ID, so Init must run first. Each GodWeaponHang event, subscribed
 * in Awake, is merged into one text block that CreateAwardList places below the earlier ones.
 * ModifyAwardPos then scrolls the list once more than four blocks exist. offsety, maddy,
 * mItemIndex and targetPos carry over between events, and Init does not reset them.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class GodWeaponSceneInfo : MonoBehaviour {
    public UILabel SceneName;           // 关卡名称
    public UILabel SceneType;           // 关卡类型
    public UILabel SceneLevel;          // 关卡等级要求
    public UILabel MonsterSpecialty;    // 怪物说明
    public GameObject ItemParent;       // 装备列表
    public GameObject ItemPrefab;       // 装备Prefab
    public UIImageButton Enter;         // 进入按钮
    public UIImageButton AutoPlay;      // 挂机按钮
    private Barrier mBar;               // 关卡
    public GameObject listParentGo;

    /// <summary>
    /// Extra height of the latest block, 20 per award beyond three, so 5 awards give 40;
    /// ModifyAwardPos reads it after CreateAwardList sets it.
    /// </summary>
    private float maddy;//每项文字额外增高度
    /// <summary>
    /// Y of the last placed block; it starts at 30 and only decreases, by 100 plus maddy per block.
    /// </summary>
    private float offsety = 30f;    //第一个挂机奖励放的位置Y值
    private int mItemIndex = 0;
    /// <summary>
    /// Accumulates across scrolls, so each tween builds on the previous target rather than the
    /// mid-tween position.
    /// </summary>
    private Vector3 targetPos = Vector3.zero;

    void Awake()
    {
        // Captures the list's start position so the first scroll is measured from it.
        targetPos = listParentGo.transform.localPosition;
        Singleton<Client>.Instance.GodWeaponHang += new Client.OnGodWeaponHang(OnGodWeaponHang);
    }
    void OnDestroy()
    {
        // A new delegate for the same instance and method compares equal, so this removes the
        // Awake subscription and stops events reaching a destroyed panel.
        Singleton<Client>.Instance.GodWeaponHang -= new Client.OnGodWeaponHang(OnGodWeaponHang);
    }
    /// <summary>
    /// 设置场景
    /// </summary>
    public void Init(Barrier bar)
    {
        mBar = bar;
        SceneName.text = bar.SceneName;
        // The type text is chosen by offset from E_CT_7290, so GateType 2 reads the entry two past
        // it.
        string type = CDataMgr.GetText((EClientText)((int)EClientText.E_CT_7290 + bar.GateType));
        string format = CDataMgr.GetText(EClientText.E_CT_10405);
        SceneType.text = String.Format(format, type);

        format = CDataMgr.GetText(EClientText.E_CT_10406);
        SceneLevel.text = String.Format(format, bar._SceneLevel);

        MonsterSpecialty.text = bar.Dec;

        AutoPlay.enable = true;
        Enter.enable = true;
        // A finished barrier can still be entered but can no longer be hung on.
        if (bar.State == (int)eBarrierState.finish)
        {
            AutoPlay.enable = false;
            Enter.enable = true;
        }
        GameScene scene = Client.BattleMgr.GetScene(mBar.SceneID);
        if (scene != null)
        {
            for (int i = 0; i < WDB_GameSceneField.MaxItemNum; ++i)
            {
                AddItem(i, scene.Items[i]);
            }

        }
    }

    void AddItem(int index, int itemId)
    {
        if (itemId == -1)
            return;
        GameObject go = (GameObject)Instantiate(ItemPrefab);
        Transform trans = go.transform;
        trans.parent = ItemParent.transform;

        Vector3 pos = trans.localPosition;
        // Slots sit 85 apart from -276, so slot 0 is at -276 and slot 3 at -21; empty slots (-1)
        // are skipped but keep their gap.
        pos.x = -276 + 85 * index;
        pos.y = -183;
        pos.z = 0;
        trans.localPosition = pos;

        Vector3 local = trans.localScale;
        local.x = 1;
        local.z = 1;
        local.y = 1;
        trans.localScale = local;

        go.GetComponent<ItemCellProto>().SetItemProto(itemId);

    }

    /// <summary>
    /// 创建挂机奖励
    /// </summary>
    /// <param name="awardStr"></param>
    private void CreateAwardList(string awardStr,int count)
    {
        GameObject goItem = (GameObject)Resources.Load(@"Prefab/UI/GodWeaponBattle/GodWeaponHangAward", typeof(GameObject));
        GameObject item = NGUITools.AddChild(listParentGo, goItem);
        item.transform.parent = listParentGo.transform;
        // Blocks step down 100 each, plus 20 per award over three; a first block of 5 awards lands
        // at 30 - 140 = -110.
        if (count > 3)
        {
            maddy = (count - 3) * 20;
            offsety += (-100-maddy);
        }
        else
        {
            maddy = 0;
            offsety += (-100);
        }
        item.transform.localPosition = new Vector3(item.transform.localPosition.x, offsety, -1);
        item.transform.localScale = new Vector3(1, 1, 1);
        // Dragging any entry moves the whole list, because its drag target is the list parent.
        item.GetComponent<UIDragObject>().target = listParentGo.transform;
        var ghcoa = item.GetComponent<GodWeaponHangAward>();
        ghcoa.LbL_HangAwad.text = awardStr;
        
    }
    void OnEnter()
    {
        CClientSendMessage.SendGodWeaponEnterScene(mBar.SceneID);
    }
    void OnAutoPlay()
    {
        CClientSendMessage.SendGodWeaponHang(mBar.SceneID);
    }

    /// <summary>
    /// Text 10413 is used as a format whose {0} gets the item's Name column; if the row or column
    /// is missing, the text is returned unformatted.
    /// </summary>
    string BuildString(int itemid)
    {
        int colname = 0;
        string RetVal = Client.GetText(10413);
        var line = CDataMgr.Item.GetData(itemid);
        if (line != null && CDataMgr.Item.GetFieldByName("Name", out colname))
        {
            string itemname = line.GetData<string>(colname);
            RetVal = string.Format(RetVal, itemname);
        }


        return RetVal; ;
    }

    void OnGodWeaponHang(net_protocol.S2CGodWeaponHang gwh)
    {

        // The block is a header line followed by one line per merged award.
        string awards = CDataMgr.GetText(EClientText.E_CT_7155) + "\n";
        // Non-item awards merge by award type; item awards merge by the item ID in param1.
        Dictionary<int, KeyValuePair<long, int>> HashTable = new Dictionary<int, KeyValuePair<long, int>>();
        Dictionary<long, int> HashTableItem = new Dictionary<long, int>();

        foreach (var var in gwh.awards)
        {
            KeyValuePair<long, int> tem = new KeyValuePair<long, int>(var.param1, var.param2);
            if (var.type != (int)net_protocol.EAwardType.EAT_GODWEAPON_ITEM)
            {
                if (HashTable.Count > 0)
                {
                    if (HashTable.ContainsKey(var.type))
                    {
                        // For a repeated type the param1 amounts add while param2 takes the latest
                        // value, so AVC awards of 50 and 30 give 80.
                        HashTable[var.type] = new KeyValuePair<long, int>(HashTable[var.type].Key + tem.Key, tem.Value);
                    } 
                    else
                    {
                        HashTable.Add(var.type, tem);
                    }
                }
                else
                {
                    HashTable.Add(var.type, tem);
                }
            }
            else
            {
                if (HashTableItem.Count > 0)
                {
                    if (HashTableItem.ContainsKey(tem.Key))
                    {
                        // Counts of one item add, so item 1001 awarded 2 and then 3 gives one line
                        // with 5.
                        HashTableItem[tem.Key] += tem.Value;
                    }
                    else
                    {
                        HashTableItem.Add(tem.Key, tem.Value);
                    }
                }
                else
                {
                    HashTableItem.Add(tem.Key, tem.Value);
                }
            }
            
        }

        foreach (KeyValuePair<int, KeyValuePair<long, int>> kv in HashTable)
        {
            awards += BuildStrByAAward(kv.Key,kv.Value.Key,kv.Value.Value);
        }
        foreach (KeyValuePair<long, int> kv in HashTableItem)
        {
            awards += BuildStrByAAward((int)net_protocol.EAwardType.EAT_GODWEAPON_ITEM, kv.Key, kv.Value);
        }

        int count = HashTable.Count + HashTableItem.Count;
        CreateAwardList(awards,count);
        // The count passed above excludes the header, and the index is raised after placement, so
        // the fifth block is the first to scroll.
        mItemIndex++;
        ModifyAwardPos();
    }

    void ModifyAwardPos()
    {
        Vector3 pos = targetPos;
        if (mItemIndex > 4)
        {
            // Each scroll raises the list by 100 plus the latest block's extra height, the
            // distance that block sat below the one before; from y 0, a fifth block of 3 awards
            // tweens to y 100 over one second.
            targetPos = new Vector3(pos.x, pos.y + 100 + maddy, pos.z);
            TweenPosition.Begin(listParentGo, 1f, targetPos);
        }
    }

    private string BuildStrByAAward(int type, long value1, int value2)
    {
        // Every line starts with text 8244, except player experience, which replaces it with the
        // role name.
        string RetVal1 = CDataMgr.GetText(8244) + "  ";

        if (type == (int)net_protocol.EAwardType.EAT_PLAYER_EXP)
        {
            RetVal1 = string.Empty;
            // Each amount is wrapped in an NGUI colour tag as [6fff21] +amount [-], with value1
            // shown as an int.
            RetVal1 += (Client.ClientRole.name + "  " + CDataMgr.GetText(3003) + string.Format("[{0:s}]{1:d}{2:s}", "6fff21", " +" + ((int)value1).ToString(), "[-]"));

        }
        if (type == (int)net_protocol.EAwardType.EAT_AVC)
        {
            RetVal1 += (CDataMgr.GetText(3004) + string.Format("[{0:s}]{1:d}{2:s}", "6fff21", " +" + ((int)value1).ToString(), "[-]"));
        }
        if (type == (int)net_protocol.EAwardType.EAT_GODWEAPON)
        {
            RetVal1 += (CDataMgr.GetText(3005) + string.Format("[{0:s}]{1:d}{2:s}", "6fff21", " +" + ((int)value1).ToString(), "[-]"));
        }
        if (type == (int)net_protocol.EAwardType.EAT_GODWEAPON_ITEM)
        {
            // For items value1 is the item ID whose name is looked up and value2 is the count
            // shown.
            RetVal1 += ((string)CDataMgr.Item.GetData(((int)value1), CItemTableField.ItemName) + string.Format("[{0:s}]{1:d}{2:s}", "6fff21", " +" + value2.ToString(), "[-]"));
        }

        if (type == (int)net_protocol.EAwardType.EAT_PLAYER_MONEY)
        {
            RetVal1 += (CDataMgr.GetText(4031) + string.Format("[{0:s}]{1:d}{2:s}", "6fff21", " +" + ((int)value1).ToString(), "[-]"));
        }
        if (type == (int)net_protocol.EAwardType.EAT_BOUND_DIAMOND)
        {
            RetVal1 += (CDataMgr.GetText(7006) + string.Format("[{0:s}]{1:d}{2:s}", "6fff21", " +" + ((int)value1).ToString(), "[-]"));
        }
        if (type == (int)net_protocol.EAwardType.EAT_COUPONS)
        {
            RetVal1 += (CDataMgr.GetText(6005) + string.Format("[{0:s}]{1:d}{2:s}", "6fff21", " +" + ((int)value1).ToString(), "[-]"));
        }
        if (type == (int)net_protocol.EAwardType.EAT_DIAMOND)
        {
            RetVal1 += (CDataMgr.GetText(43) + string.Format("[{0:s}]{1:d}{2:s}", "6fff21", " +" + ((int)value1).ToString(), "[-]"));
        }

        // A type that matches none of the branches yields only the prefix and the newline.
        return RetVal1 + "\n";
    }
}
