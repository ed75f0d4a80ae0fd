/*
 * Shows one Kakao invite reward: a description holding the required friend count, the reward item,
 * and a finished or unfinished label.
 */
using UnityEngine;

public class KakaoFriendInviteAwardCell : MonoBehaviour
{
    public KakaoFriendsInviteData mData;
    public ItemCellData mItemCell;
    public UILabel mDesc;
    public UILabel mFinishState;
    
    public void SetData(KakaoFriendsInviteData data,int inviteNum)
    {
        this.mData = data;
        mDesc.text = string.Format(mData.Desc, mData.FriendsNum);

        InitItemCell();
        RefreshInviteFriendNum(inviteNum);

    }

    public void RefreshInviteFriendNum(int inviteNum)
    {
        // The reward counts as finished once inviteNum reaches FriendsNum, for example 3 of 3. The
        // label text is wrapped in NGUI color tags closed by [-].
        bool finish=inviteNum >= mData.FriendsNum;
        mFinishState.text = finish ? "[6fff21]"+ CDataMgr.GetText(5200)+"[-]" : "[909090]"+ CDataMgr.GetText(5201) +"[-]";
    }

    void InitItemCell()
    {
        CItem item = new CItem(mData.ItemId, 0);
        CItemData itemData=new CItemData();
        itemData.Init(mData.ItemId);
        itemData.m_nQuantity = mData.ItemNum;
        // When GetFunction returns 20, the cell gets a CEquipItem plus the quality from itemData.
        // Any other item goes in as itemData, with ItemNum as its quantity.
        if (item.GetFunction() == 20)
        {
            mItemCell.SetItemData(new CEquipItem(mData.ItemId));
            mItemCell.SetItemQuality(itemData);
        }
        else
        {
            mItemCell.SetItemData(itemData);
        }        
    }
}

public class KakaoFriendsInviteData
{
    public int ID;
    public int FriendsNum;
    public int ItemId;
    public int ItemNum;

    public string Desc;
}
