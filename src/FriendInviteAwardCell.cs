/*
 * Shows one invite reward tier: the reward item, its description, the required invite count and
 * whether the current count reaches it. SetData must run before RefreshInviteCodeNum, which only
 * recomputes the finished flag.
 */
using UnityEngine;
/// <summary>
/// 领奖单元
/// </summary>
public class FriendInviteAwardCell : MonoBehaviour
{
    public FriendInviteAwardItemCell ItemCell;
    public UILabel RequestInfoLbl;
    /// <summary>
    /// 奖励说明描述
    /// </summary>
    public UILabel GiftDesLbl;
    public UILabel FinishFlag;


    private FriendsInviteData m_Data;
    int inviteCount;
    bool isFinish;
    public void SetData(FriendsInviteData data, int inviteCodeNumber)
    {
        m_Data = data;
        inviteCount = inviteCodeNumber;
        // Finished once invites reach the tier: 5 invites against FriendsNum 5 shows green text
        // 5200, while 3 shows grey text 5201, using NGUI colour tags.
        isFinish = inviteCount >= data.FriendsNum;
        CItem citem = new CItem(data.ItemId, 0);
        CItemData item = new CItemData();
        item.Init(data.ItemId);
        // Items of function 20 are shown as equipment, with quality taken from the item data.
        if (citem.GetFunction() == 20)
        {
            ItemCell.SetItemData(new CEquipItem(data.ItemId));
            ItemCell.SetItemQuality(item);
        }else{
            ItemCell.SetItemData(item);
        }
        GiftDesLbl.text = CDataMgr.Item.GetData<string>(data.ItemId, CItemTableField.ItemDesc);
        RequestInfoLbl.text = string.Format(CDataMgr.GetText(90002), data.FriendsNum);
        FinishFlag.text = isFinish ? "[6fff21]" + CDataMgr.GetText(5200) + "[-]" : "[909090]" + CDataMgr.GetText(5201) + "[-]";
    }

    public void RefreshInviteCodeNum(int inviteCodeNumber)
    {
        inviteCount = inviteCodeNumber;
        isFinish = inviteCount >= m_Data.FriendsNum;
        FinishFlag.text = isFinish ? "[6fff21]" + CDataMgr.GetText(5200) + "[-]" : "[909090]" + CDataMgr.GetText(5201) + "[-]";
    }

}
