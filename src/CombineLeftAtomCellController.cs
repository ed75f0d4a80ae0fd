/*
 * Shows one combine type as a selectable cell, with its name and icon read from the combine-type
 * table for that type id. Clicking an unselected cell selects it, sends its type to the target
 * object, and clears selection on the other cells of this kind under that target, so at most one
 * of them stays selected there.
 */
using UnityEngine;

public class CombineLeftAtomCellController: MonoBehaviour
{
    public ItemCellImageData mIconImage;
    public UILabel mName;
    public GameObject mSelectedBack;
    public GameObject mTarget;

    private bool mSelected = false;
    private int mCombineType;

    void OnEnable()
    {
        // Reapplies the stored state on each enable so the highlight matches mSelected; a cell
        // that was selected sends its type to the target again.
        Set(mSelected);
    }

    public void SetCombineType(int type)
    {
        mIconImage.DestroyWhenDisable = false;
        mCombineType = type;
        WDBData wdb = CDataMgr.ItemCombineType;
        mName.text = wdb.GetData<string>(type, CItemCombineTypeField.Name);
        string iconPath = wdb.GetData<string>(type, CItemCombineTypeField.Icon);
        mIconImage.SetImageData(iconPath);
    }

    void OnClick()
    {
        if (!mSelected)
        {
            Set(true);
        }
    }

    private void Set(bool state)
    {
        mSelected = state;

        if (mSelected)
        {
            GameObjectOperator.SetGameObjectActive(mSelectedBack);
        }
        else
        {
            GameObjectOperator.SetGameObjectUnActive(mSelectedBack);
        }

        if (mTarget != null && mSelected)
        {
            mTarget.SendMessage("OnPutCombineItem", mCombineType, SendMessageOptions.DontRequireReceiver);
        }

        if (mSelected)
        {
            CombineLeftAtomCellController[] items = mTarget.GetComponentsInChildren<CombineLeftAtomCellController>(true);
            for (int i = 0; i < items.Length; ++i)
            {
                if (items[i] != this)
                {
                    items[i].Set(false);
                }
            }
        }
    }
}
