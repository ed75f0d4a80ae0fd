/*
 * Drives one category button of the title panel. SetTitle stores the category id, the title id and
 * its show data, and draws the title. While the object is enabled, the Client events for equip,
 * unequip and expiry toggle an in-use marker for the local role. mIsSet mirrors whether that
 * marker is on, so equip events act only when it is off and unequip events only when it is on. A
 * click forwards the category id to Target.
 */
using System.Collections.Generic;
using net_protocol;
using UnityEngine;

/// <summary>
///   Button of Title
/// </summary>
public class TitleSortButton : MonoBehaviour
{
    #region UI

    public HeadUpTitle Title;
    public GameObject Target;

    public UILabel SortName;

    #endregion

    #region Property

    private int mTitleSort = 0;
    /// <summary>
    /// -1 means no title is bound. It is also restored on expiry, so later equip events for the old
    /// id no longer match.
    /// </summary>
    private int mTitleId = -1;

    private string mTitleOnUsePath = "Title/TitleOnUse";
    private GameObject mTitleOnUse;

    private TitleManager manager;

    /// <summary> 是否已经装配了本Title </summary>
    private bool mIsSet;

    /// <summary> 该按钮显示的Title的show数据 </summary>
    private TitleShowData mShowData;

    #endregion

    #region Event

    private void OnEnable()
    {
        // Paired with the removals in OnDisable, so a disabled button does not react to Client
        // events.
        Singleton<Client>.Instance.TitleEquipOn += OnTitleOn;
        Singleton<Client>.Instance.TitleEquipOff += OnTitleOff;
        Singleton<Client>.Instance.TitleExpire += OnTitleExpire;
    }

    private void OnDisable()
    {
        Singleton<Client>.Instance.TitleEquipOn -= OnTitleOn;
        Singleton<Client>.Instance.TitleEquipOff -= OnTitleOff;
        Singleton<Client>.Instance.TitleExpire -= OnTitleExpire;
    }

    #endregion

    #region Function

    public void SetTitle(TitleData data,TitleShowData showData, int sortId, string sortName, bool isGet=true)
    {
        mTitleSort = sortId;
        // With null data, mTitleId and the drawn title keep their previous values; only the name
        // and show data change.
        if (data != null)
        {
            mTitleId = data.GetTitleID();
            if (isGet) { Title.SetTitle(showData, true); }
            else { Title.SetTitle(showData,isGet); }
        }
        SortName.text = sortName;
        mShowData = showData;
    }

    private void OnClick()
    {
        // DontRequireReceiver lets the click pass silently when Target has no OpenTitlePage
        // handler.
        Target.SendMessage("OpenTitlePage", mTitleSort, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary> 收到Title到期的消息时 </summary>
    private void OnTitleExpire(PBTitle title)
    {
        if (title.title_id == mTitleId)
        {
            mTitleId = -1;
            Title.SetTitle(mShowData,false);
            EquipOffTitleSign();
        }
    }

    /// <summary> 当自己的Title被装配时 </summary>
    private void OnTitleOn(long roleId, List<int> titleList)
    {
        if (roleId == Client.ClientRole.role_id && !mIsSet)
        {
            foreach (int i in titleList)
            {
                if (i == mTitleId)
                {
                    EquipOnTitleSign();
                }
            }
        }
    }

    /// <summary> 当自己的Title被卸载时 </summary>
    private void OnTitleOff(long roleId, List<int> titleList)
    {
        if (roleId == Client.ClientRole.role_id && mIsSet)
        {
            foreach (int i in titleList)
            {
                if (i == mTitleId)
                {
                    EquipOffTitleSign();
                }
            }
        }
    }

    /// <summary>
    ///   装备着Title时的视觉标记
    /// </summary>
    public void EquipOnTitleSign()
    {
        if (mTitleOnUse == null)
        {
            // Created once on first use and only re-activated after that.
            mTitleOnUse = NGUITools.AddChildByPath(mTitleOnUsePath, gameObject);
            mTitleOnUse.transform.localPosition = new Vector3(74f, 80f, 0);
        }
        else { mTitleOnUse.SetActive(true); }
        mIsSet = true;
    }

    /// <summary>
    /// 未装备该Title时不显示着Title时的视觉标记
    /// </summary>
    public void EquipOffTitleSign()
    {
        if (mTitleOnUse != null)
        {
            mTitleOnUse.SetActive(false);
        }
        mIsSet = false;
    }

    #endregion
}
