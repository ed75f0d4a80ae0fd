/*
 * Implements a selectable ghost entry in a soul list. SetItem shows the ghost's quality-coloured
 * name and head texture, drawn grey when not owned. SetHasNum and SetFragmentId record the
 * fragment requirement and which fragment to track. A SoulFragmentUpdate for that fragment
 * refreshes the have/need text, and if this cell is selected, also refreshes the page's button
 * state. Clicking broadcasts UnChoose to the parent's children, marks this cell with an outline
 * and loads it into SoulShowPage.
 */
using UnityEngine;
using net_protocol;

public class SoulItemCell : MonoBehaviour 
{
    public UILabel m_NameLabel;
    public UITexture HeadIcon;
    public GhostStar stars;
    public SoulShowPage SoulShowPage;
    public UILabel mHasNum;
    GameObject mSelectSigh;
    string mSelectPrefabPath = "Ghost/OutLight";
    CItem mItem;

    bool mShowBtn;
    bool mIsEnough;
    int mNeedTotalNum;
    int fragmentId;
    bool curHasChoose;

    void Awake()
    {
        mShowBtn = false;
        mIsEnough = false;
        Client.Instance.SoulFragmentUpdate += RefreshFragmentNum;
    }

    void OnDestroy()
    {
        Client.Instance.SoulFragmentUpdate -= RefreshFragmentNum;
    }

    void RefreshFragmentNum(PBSoulFagment req)
    {
        if(fragmentId == req.item_id)
        {
            mHasNum.text = GetHasNumStr(req.item_count);
            // Any update for the tracked fragment sets the icon to white, even if SetItem had
            // greyed it.
            HeadIcon.color = Color.white;
            if(SoulShowPage != null && curHasChoose)
                SoulShowPage.SetActiveBtnState(mShowBtn, mIsEnough);
        }
    }

    public void SetItem(CItem item, bool isGet)
    {
        if (item != null)
        {
            mItem = item;

            //设置怪物名字
            Color curColor = ColorOperation.GetNameColorByQuality(item.ConstGhost.GetQualityLevel());

            m_NameLabel.text = item.ConstGhost.GetName();
            m_NameLabel.color = curColor;

            bool isScale = false;
            // The image scale is applied in the load callback, which sets isScale. If isScale is
            // still false when GetMonsterMaterial returns, the scale is also applied directly.
            HeadIcon.material = Singleton<TextureMgr>.Instance.GetMonsterMaterial(item.ConstGhost.GetImageString(), HeadIcon,TextureMgr.TextureResizeType.ResizeBasedOnOrigin,
                () =>
            {
                //加载完才有贴图
                if (item != null && this != null && gameObject != null)
                {
                    HeadIcon.transform.localScale *= item.ConstGhost.GetImageScale();
                    isScale = true;
                }
            });
            if (!isScale)
            {
                HeadIcon.transform.localScale *= item.ConstGhost.GetImageScale();
            }

            if (isGet)
            {
                HeadIcon.color = Color.white;
            }
            else
            {
                HeadIcon.color = Color.gray;
            }
        }
    }

    /// <summary>
    /// 设置碎片框
    /// </summary>
    public void SetHasNum(int curHasNum, int needTotalNum, bool showBtn, bool needNum)
    {
        string str = string.Empty;
        mNeedTotalNum = needTotalNum;
        // GetHasNumStr sets mIsEnough from the counts, but the needNum assignment below overrides
        // it here. On a fragment update, the computed value is kept instead.
        str = GetHasNumStr(curHasNum);
        mShowBtn = showBtn;
        mIsEnough = needNum;

        mHasNum.text = str;
    }

    string GetHasNumStr(int curHasNum)
    {
        string str = string.Empty;
        // A requirement of −1 means no text at all. Otherwise, 3 of 5 shows "3/5" in red with
        // mIsEnough false, and 5 of 5 shows in green.
        if (mNeedTotalNum != -1)
        {
            str = curHasNum + "/" + mNeedTotalNum;
            str = curHasNum >= mNeedTotalNum ? ColorOperation.MakeGreenColor(str) : ColorOperation.MakeRedColor(str);
            mIsEnough = curHasNum >= mNeedTotalNum ? true : false;
        }
        else
        {
            str = string.Empty;
        }

        return str;
    }

    public void SetFragmentId(int fragId)
    {
        fragmentId = fragId;
    }

    void OnClick()
    {
        // The broadcast clears every cell under the parent, this one included, before OnChoose
        // marks only this cell. mItem must already have been set by SetItem.
        transform.parent.BroadcastMessage("UnChoose");
        OnChoose();
        SoulShowPage.SetPage(mItem.ConstGhost.GetID());
        SoulShowPage.SetActiveBtnState(mShowBtn, mIsEnough);
    }

    void OnChoose()
    {
        if (mSelectSigh == null)
        {
            // The outline object is created on the first selection and only reactivated after
            // that.
            mSelectSigh = NGUITools.AddChildByPath(mSelectPrefabPath, gameObject);
        }
        else
        {
            GameObjectOperator.SetGameObjectActive(mSelectSigh);
        }
        curHasChoose = true;
    }

    void UnChoose()
    {
        if (mSelectSigh != null)
        {
            GameObjectOperator.SetGameObjectUnActive(mSelectSigh);
        }
        curHasChoose = false;
    }
}
