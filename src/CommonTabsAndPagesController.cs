/*
 * Pairs tab radio buttons with pages by their order in the hierarchy and tags each tab with its
 * index and this object as its receiver. A click activates the chosen page and deactivates the
 * previous one, and the first page is opened on each enable.
 */
using UnityEngine;

public class CommonTabsAndPagesController : MonoBehaviour {
	
    UIPrefabDummy[] mPages;
    UIRadioButton[] mTabs;

    int mCurOpenPage = -1;

	void OnEnable () 
    {
        mPages = gameObject.GetComponentsInChildren<UIPrefabDummy>(true);
        mTabs = gameObject.GetComponentsInChildren<UIRadioButton>(true);

        for (int i = 0; i < mTabs.Length; i++)
        {
            mTabs[i].user_data = i;
            mTabs[i].user_data_recvs = new GameObject[] { this.gameObject };
        }

        OnRadioBtnClick(0);
	}
	
    /// <summary>
    /// 当被选中的时候 需要 将原来的关掉 然后将选择的打开
    /// </summary>
    public virtual void OnRadioBtnClick(object obj)
    {
        // obj must be a boxed int index; mCurOpenPage starts at -1, so the first call deactivates
        // nothing.
        int idx = (int)obj;

        if (mCurOpenPage != idx)
        {
            if (mCurOpenPage < mPages.Length && mCurOpenPage >= 0)
            {
                mPages[mCurOpenPage].gameObject.SetActive(false);
            }
            mCurOpenPage = idx;
            mPages[idx].gameObject.SetActive(true);
        }
    }
}
