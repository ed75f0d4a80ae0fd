/*
 * Equipment slot on a fairy: SetEquipId stores the equip, slot position and fairy, and a click
 * opens a FairyEquipUI popup under the cell's parent filled with those values.
 */
using UnityEngine;

public class FairyEuqipCell : ItemCellData
{
    private int mEquipId;
    private int mPos;
    private int mFairyId;
    public void SetEquipId(int equipId,int pos,int fairyId)
    {
        mEquipId = equipId;
        mPos = pos;
        mFairyId = fairyId;
    }
   
    private void OnClick()
    {
        CFairy fairyItem = Singleton<Client>.Instance.FairyMgr.GetFairy(mFairyId);
        // Clicks do nothing once the fairy is at max level.
        if (fairyItem.IsMaxLevel)
        {
            return;
        }
        GameObject equipGo = NGUITools.AddChildByResourcesPath(UIPrefabDummy.GetNewUIPrefabPath("Fairy/FairyEquipUI"), transform.parent.gameObject);
        equipGo.GetComponent<FairyEquipUI>().SetEuqipInfo(mEquipId,mPos,mFairyId);
        equipGo.transform.localPosition = new Vector3(0, 0, -0.5f);
    }
}
