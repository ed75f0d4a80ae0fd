/*
 * A Unity cell that shows one fairy's name, stars, head image, god-power slot, and either its
 * equip slots or its unlock condition. While enabled, it listens to three client events. On each
 * event it ignores the payload, fetches the same fairy again by the stored id, and redraws through
 * SetFairyInfo. SetFairyInfo must run before any event or click, because those handlers all read
 * mFairyInfo.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
public class FairyInfoCell:MonoBehaviour 
{	
	const string InfoCellUIPath = "Fairy/FairyUpdateUI";
    const string PreviewPath = "Fairy/FairyPreviewUI";
	
	public UILineFlowLayout m_EquipList;
    public UILabel m_FairyNameLbl;
    public GhostStar m_Stars;
	public GameObject m_UnlockParent;
	public UILabel m_UnlockLbl;
    CFairy mFairyInfo;
    public FairyHeadImageData m_FairyHead;
	
	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable means the shared client only calls back
	/// while the cell is active.
	/// </summary>
	void OnEnable()
	{
		Client.Instance.GetAllFairyInfo +=GetAllFairyInfo;
		Client.Instance.FairyStarUpEve+=FairyStarUpEve;
		Client.Instance.FairyEquipPutOnEve+=FairyEquipPutOnEve;
	}
	
	void OnDisable()
	{
		Client.Instance.GetAllFairyInfo -=GetAllFairyInfo;
		Client.Instance.FairyStarUpEve-=FairyStarUpEve;
		Client.Instance.FairyEquipPutOnEve-=FairyEquipPutOnEve;
	}

    public GameObject mFariySlot;
    void FairyEquipPutOnEve(net_protocol.PBFairyEquipPutOn equipPutOn)
    {
        CFairy fairy = Client.Instance.FairyMgr.GetFairy(mFairyInfo.FairyId);
        SetFairyInfo(fairy);
    }
	
	void FairyStarUpEve(net_protocol.PBFairy fairy)
	{
        CFairy fairyInfo = Client.Instance.FairyMgr.GetFairy(mFairyInfo.FairyId);
        SetFairyInfo(fairyInfo);
    }


    void GetAllFairyInfo()
    {
        CFairy fairy = Client.Instance.FairyMgr.GetFairy(mFairyInfo.FairyId);
        SetFairyInfo(fairy);
    }

	public void SetFairyInfo(CFairy fairyInfo)
	{
        // Both sections are hidden first, so only the branch chosen below ends up visible.
        GameObjectOperator.SetGameObjectUnActive(m_EquipList);
        GameObjectOperator.SetGameObjectUnActive(m_UnlockParent);
        mFairyInfo = fairyInfo;

        bool hasGodPower = HasGodPower(fairyInfo.FairyId);
        mFariySlot.SetActive(hasGodPower);

        if (fairyInfo.IsUnlock)
        {
            GameObjectOperator.SetGameObjectActive(m_EquipList);
            SetEquipList();
        }
        else
        {
            GameObjectOperator.SetGameObjectActive(m_UnlockParent);
            m_UnlockLbl.text = mFairyInfo.UnlockCondition;
        }	
		
		m_Stars.SetStar(fairyInfo.CurrentStar);
		
		m_FairyNameLbl.text = fairyInfo.ColorNameLevel;

		m_FairyHead.SetFairyId(fairyInfo.FairyId);
	}

    bool HasGodPower(int fairyID)
    {
        // Only a Power value of exactly 1 shows the slot; any other value hides it.
        int hasPower = CDataMgr.Fairy.GetData<int>(fairyID, WDB_Fairy.Power);
        return hasPower == 1;
    }

    void SetEquipList()
    {
        List<int> haveEquipPoss = mFairyInfo.EquipPoss;
        List<int> needList = mFairyInfo.GetNextLevelNeedEquips();
        // Index i is both the child slot in m_EquipList and the position looked up in EquipPoss.
        // For example, if EquipPoss holds 0 and 2, slots 0 and 2 get plain icons. The list needs
        // at least needList.Count children.
        for (int i = 0; i < needList.Count; i++ )
        {
            CItem item = new CItem(needList[i], 0);
            string icon = item.GetIcon();
            if (haveEquipPoss.Contains(i) || mFairyInfo.IsMaxLevel)
            {
                m_EquipList.childrens[i].tran.GetComponent<ItemCellImageData>().SetImageData(icon);
                SetCellState(m_EquipList.childrens[i].tran.gameObject, false);
            }
            else
            {
                // An unowned slot gets a masked icon, and its tween runs only if the fairy bag
                // holds at least one of that item.
                m_EquipList.childrens[i].tran.GetComponent<ItemCellImageData>().SetImageDataWithMask(icon);
                var heldCount = Client.Inventory.GetFairyBag().GetItemCountByItemId(needList[i]);
                if(heldCount > 0)
                    SetCellState(m_EquipList.childrens[i].tran.gameObject, true);
                else
                    SetCellState(m_EquipList.childrens[i].tran.gameObject, false);
            }
        }
    }

    /// <summary>
    /// When disabling, every tween transform under the cell is reset to scale 87 by 87, so it does
    /// not stay at a partly tweened size.
    /// </summary>
    void SetCellState(GameObject cell,bool bEnable)
    {
        UITweener[] tweens = cell.GetComponentsInChildren<UITweener>();
        for (int i = 0; i < tweens.Length; i++)
        {
            tweens[i].enabled = bEnable;
            if(bEnable == false)
                tweens[i].transform.localScale = new Vector3(87, 87, 0);
        }
    }

	void OnClick()
	{
        if (mFairyInfo.IsUnlock)
        {
            // Unlocked fairies open the update panel and locked ones open the preview. Both are
            // parented to the cell's grandparent.
            GameObject go = NGUITools.AddChildByResourcesPath(UIPrefabDummy.GetNewUIPrefabPath(InfoCellUIPath), transform.parent.parent.gameObject);
            go.GetComponent<FairyUpdateUI>().SetFairyInfo(mFairyInfo);
            go.transform.localPosition = new Vector3(0, 0, -3);
        }
        else
        {
            GameObject go = NGUITools.AddChildByResourcesPath(UIPrefabDummy.GetNewUIPrefabPath(PreviewPath), transform.parent.parent.gameObject);
            go.GetComponent<FiaryPreviewUI>().SetFairyInfo(mFairyInfo);
            go.transform.localPosition = new Vector3(0, -33, -3);
        }
	}
}
