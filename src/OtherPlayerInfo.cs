/*
 * Holds another player's display data, built from either of two server messages. Both constructors
 * turn each inventory item into an initialized CEquipItem. Once the player's level reaches game
 * config 235, they attach each part's star level from the equip star list. The PlayerAttr overload
 * copies the weapon and body ids straight from the message. The S2CPlayerInfo overload derives
 * those ids from the items in the weapon and body slots and sets the star level only on items
 * whose function is equipment.
 */
using net_protocol;
using System.Collections.Generic;
using UnityEngine;
public class OtherPlayerInfo
{
    public long PlayerId;
    public List<CEquipItem> ItemList;
    public PlayerBattleAttr PlayerAttr;
    public string RoleName;
    public int GroupId;
    public int FashionId;
    public int Occupation;
    public int WeaponId;
    public int BodyId;
    /// <summary>
    /// Facing passed on to the avatar: 1 faces right and -1 faces left.
    /// </summary>
    public int Dir = 1;
    public bool IsShowAddFriendBtn;
    public OtherPlayerInfo( PlayerAttr playerAttr, int dir = 1 ,bool showAddFriendBtn = true )
    {
        ItemList = new List<CEquipItem>();
        foreach (S2CInventoryAddItem item in playerAttr.items)
        {
            CEquipItem eItem = new CEquipItem();
            eItem.Init(item.item_data, item.item_id);
            if (playerAttr.battleAttr.level >= CDataMgr.GetGameConfigByIndex(235))//装备显示等级
            {
                eItem.OtherUserEquipLevel = GetEquipPartStarLevel(playerAttr.equip_star_list, eItem.GetPartId());
            }
            ItemList.Add(eItem);
        }

        PlayerId = playerAttr.role_id;
        WeaponId = playerAttr.weapon;
        BodyId = playerAttr.body;
        PlayerAttr = playerAttr.battleAttr;
        RoleName = playerAttr.name;
        GroupId = playerAttr.equipGroupId;
        FashionId = playerAttr.fashion_id;
        Occupation = playerAttr.occupation;
        Dir = dir;
        IsShowAddFriendBtn = showAddFriendBtn;
    }


    public OtherPlayerInfo(S2CPlayerInfo info, int dir = 1, bool showAddFriendBtn = true)
    {
        PlayerId = info.role_id;
        Dir = dir;
        ItemList = new List<CEquipItem>();
        foreach (S2CInventoryAddItem item in info.items)
        {
            CEquipItem eItem = new CEquipItem();
            eItem.Init(item.item_data, item.item_id);
            if (info.battleAttr.level >= CDataMgr.GetGameConfigByIndex(235))
            {
                if (eItem.GetFunction() == (int)ItemFunctionType.IFT_EQUIP)//屏蔽背部装备显示等级
                {
                    eItem.OtherUserEquipLevel = GetEquipPartStarLevel(info.equip_star_list, eItem.GetPartId());
                }
            }
            ItemList.Add(eItem);
        }

        foreach (CItem item in ItemList)
        {
            int partId = item.Const.GetPartID();
            // If several items share a slot, the last one wins; if none does, the id stays 0.
            if (partId == EquipSlot.WEAPON)
            {
                WeaponId = item.GetID();
            }
            else if (partId == EquipSlot.BODY)
            {
                BodyId = item.GetID();
            }
        }
        PlayerAttr = info.battleAttr;
        RoleName = info.role_name;
        GroupId = info.group_id;
        FashionId = info.fashion_id;
        Occupation = info.occupation;
        IsShowAddFriendBtn = showAddFriendBtn;
    }

    /// <summary>
    /// A linear search that returns the first entry with a matching part; a null list or no match
    /// gives 0. Example: with the list [(part 2, star 5)], partId 2 returns 5 and partId 3 returns
    /// 0.
    /// </summary>
    public int GetEquipPartStarLevel(List<PBEquipStar> mStartList, int partId)
    {
        if (mStartList == null) return 0;
        for (int i = 0; i < mStartList.Count; i++)
        {
            if (mStartList[i].part_id == partId)
            {
                return mStartList[i].part_star;
            }
        }
        return 0;
    }
}
