/*
 * One red rune attribute cell with two modes. SetRuneCellAttr shows a held attribute pair with a
 * lock button and lock tags. SetRedRuneSlot shows a "not chosen" label; clicking it fills
 * mChooseAttrLayout with a RedRuneAttrLine for each offered attribute whose group is not yet held
 * under mCondId. Opening that list raises the background and label depth by 30 and stretches the
 * background. OnClosePop restores both, whether called directly or by RedRuneChooseDeactive when
 * the list is disabled.
 */
using UnityEngine;
using net_protocol;

public class RedRuneAttrCell : MonoBehaviour
{
    public UILabel mFirstAttrLbl;
    public UILabel mSecondAttrLbl;
    public UILabel mNotChooseLbl;

    public UILineFlowLayout mChooseAttrLayout;
    public GameObject mChooseAttrCellPrefab;

    public UISprite mSelectBack;
    /// <summary>
    /// The scale is captured in OnEnable and restored by OnClosePop after OnClick sets its y to
    /// 235.
    /// </summary>
    private Vector3 mSlectOrgScale;

    public GameObject mLockBtn;
    public GameObject mLockTag;
    public GameObject mUnlockTag;

    private PBRedRuneSlot mRedRuneSlot;
    private PBRedRuneAttr mRedRuneAttr;
    private int mCondId;
    /// <summary>
    /// This flag pairs the depth shifts: repeated GoFront calls add 30 only once, and OnClosePop
    /// subtracts 30 only if it was added.
    /// </summary>
    private bool isAdd = false;

    private bool isShowLock = true;

    void OnEnable()
    {
        mSlectOrgScale = mSelectBack.transform.localScale;
    }

    public void SetRuneCellAttr(PBRedRuneAttr attr , int conId , bool showLock)
    {
        mRedRuneAttr = attr;
        mCondId = conId;
        // Each setter clears the other mode's field, so RefreshCell takes exactly one branch.
        mRedRuneSlot = null;
        isShowLock = showLock;
        RefreshCell();
    }

    public void SetRedRuneSlot(PBRedRuneSlot slot , int conId)
    {
        mRedRuneSlot = slot;
        mCondId = conId;
        mRedRuneAttr = null;
        RefreshCell();
    }

    void RefreshCell()
    {
        PopOff();
        if(mRedRuneSlot != null)
        {
            GameObjectOperator.SetGameObjectUnActive(mSecondAttrLbl);
            GameObjectOperator.SetGameObjectUnActive(mFirstAttrLbl);
            mNotChooseLbl.text = CDataMgr.GetText(47271);
            GameObjectOperator.SetGameObjectActive(mNotChooseLbl);
            GameObjectOperator.SetGameObjectUnActive(mLockBtn);
        }
        else if(mRedRuneAttr != null)
        {
            GameObjectOperator.SetGameObjectUnActive(mNotChooseLbl);
            // Exactly two rune_attrs are required. Otherwise the method returns after hiding
            // mNotChooseLbl, leaving the attribute labels and lock controls as they were.
            if (mRedRuneAttr.rune_attrs.Count != 2) return;
            mFirstAttrLbl.text = Client.RuneMgr.GetEffectStringByLevel(mRedRuneAttr.level, mRedRuneAttr.rune_attrs[0]);
            mSecondAttrLbl.text = Client.RuneMgr.GetEffectStringByLevel(mRedRuneAttr.level, mRedRuneAttr.rune_attrs[1]);
            GameObjectOperator.SetGameObjectActive(mFirstAttrLbl);
            GameObjectOperator.SetGameObjectActive(mSecondAttrLbl);
            if(isShowLock)
            {
                GameObjectOperator.SetGameObjectActive(mLockBtn);
            }
            else
            {
                GameObjectOperator.SetGameObjectUnActive(mLockBtn);
            }
           
            GameObjectOperator.SetGameObjectUnActive(mLockTag);
            GameObjectOperator.SetGameObjectUnActive(mUnlockTag);
            // Both tags are hidden first; a locked attribute then shows mUnlockTag and an unlocked
            // one shows mLockTag.
            if(mRedRuneAttr.isLocked)
            {
                GameObjectOperator.SetGameObjectActive(mUnlockTag);
            }
            else
            {
                GameObjectOperator.SetGameObjectActive(mLockTag);
            }
        }
    }

    void ClearChooseAttrLine()
    {
        for (int i = 0; i < mChooseAttrLayout.childrens.Count; i++)
        {
            // Each listed child is destroyed and the list is cleared, so reopening the list does
            // not stack duplicate lines.
            Destroy(mChooseAttrLayout.childrens[i].tran.gameObject);
        }
        mChooseAttrLayout.childrens.Clear();
    }

    void OnClosePop()
    {
        mSelectBack.transform.localScale = mSlectOrgScale;
        if (isAdd)
        {
            mSelectBack.depth -= 30;
            mNotChooseLbl.depth -= 30;
            isAdd = false;
        }
    }

    void GoFront()
    {
        if (isAdd) return;
        mSelectBack.depth += 30;
        mNotChooseLbl.depth += 30;
        isAdd = true;
    }
    
    void PopOff()
    {
        ClearChooseAttrLine();
        OnClosePop();
    }

    void OnClick()
    {
        if (mRedRuneSlot == null) return;
        ClearChooseAttrLine();
        GameObjectOperator.SetGameObjectActive(mChooseAttrLayout);
        for (int i = 0; i < mRedRuneSlot.red_rune_attrs.Count; i++)
        {
            // An offered attribute is skipped when its group already appears in
            // RedRuneDataMap[mCondId], so only groups not yet held are listed.
            if (IsConContainGroup(mRedRuneSlot.red_rune_attrs[i].group))
            {
                continue;
            }
            GameObject obj = NGUITools.AddChild(mChooseAttrLayout.gameObject , mChooseAttrCellPrefab);
            GameObjectOperator.SetGameObjectActive(obj);
            obj.GetComponent<RedRuneAttrLine>().SetAttr(mRedRuneSlot.red_rune_attrs[i],mCondId);
            mChooseAttrLayout.AddChild(obj,false);
        }

        mChooseAttrLayout.mRefreshCount++;
        mChooseAttrLayout.transform.localPosition -= new Vector3(0, 0, 1);
        GoFront();
        Vector3 size = mSelectBack.transform.localScale;
        size.y = 235;
        mSelectBack.transform.localScale = size;

    }

    private bool IsConContainGroup(int group)
    {
        // With no map entry or an empty list for mCondId, no group counts as held and every
        // offered attribute is listed.
        if (!Client.RuneMgr.RedRuneDataMap.ContainsKey(mCondId)) return false;
        PBRedRuneSlot data = Client.RuneMgr.RedRuneDataMap[mCondId];
        if (data.red_rune_attrs == null || data.red_rune_attrs.Count == 0) return false;
        foreach(PBRedRuneAttr attr in data.red_rune_attrs)
        {
            if (attr.group == group) return true;
        }
        return false;
    }

    void OnLockBtn()
    {
		if(mRedRuneAttr != null)
		{
			// A locked attribute sends flag 1 and an unlocked one sends 0, together with mCondId
			// and the attribute's group.
			if(mRedRuneAttr.isLocked == true)
			{
				CClientSendMessage.SendRedRuneLockAttr(mCondId,mRedRuneAttr.group,1);
			}else{
				CClientSendMessage.SendRedRuneLockAttr(mCondId,mRedRuneAttr.group,0);
			}
		}  
    }
}
