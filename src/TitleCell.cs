/*
 * Drives one selectable entry in a title list. It shows a title's visuals and dims the entry with
 * a mask when the title isn't owned. It also marks whether the title is equipped or has its effect
 * on. SetTitleCell fills the cell. Clicking selects it, sends OnSelectTitle to Target and clears
 * the selection of the other cells under Target. While enabled, the cell listens to the client's
 * equip-on, equip-off and expiry events for the local role and keeps its equipped sign and state
 * in step.
 */
using System.Collections.Generic;
using UnityEngine;
using net_protocol;

public class TitleCell : MonoBehaviour
{   
    public GameObject SelectBack;
    public GameObject Target;
    public HeadUpTitle Title;
    public UISlicedSprite Mask;
    /// <summary>
    /// Selection state, reapplied through Set in OnEnable.
    /// </summary>
    private bool m_Selected;

    private int m_TitleId;
    private string mTitleOnUsePath = "Title/TitleOnUse";
    private string mTitleOnEffectPath = "Title/TitleOnEffect";
    private GameObject mTitleOnUse;
    private GameObject mTitleOnEffect;

    /// <summary>
    /// True while the equipped sign is shown. EquipOnTitleSign and EquipOffTitleSign keep it in
    /// step, and the equip handlers read it to skip redundant updates.
    /// </summary>
    private bool mIsSet;
    private bool mIsHave;
    private bool mIsUse;

    CTitle mCTitle;


    void OnEnable()
    {
        Singleton<Client>.Instance.TitleEquipOn += OnTitleOn;
        Singleton<Client>.Instance.TitleEquipOff += OnTitleOff;
        Singleton<Client>.Instance.TitleExpire += OnTitleExpire;
        Set(m_Selected);
    }

    void OnDisable()
    {
        Singleton<Client>.Instance.TitleEquipOn -= OnTitleOn;
        Singleton<Client>.Instance.TitleEquipOff -= OnTitleOff;
        Singleton<Client>.Instance.TitleExpire -= OnTitleExpire;
        // Disabling the cell also destroys its GameObject, so each cell lives only while it is
        // shown.
        Destroy(gameObject);
    }

    /// <summary>
    /// Short form: it sets the mask, the visuals and the id, but leaves the equipped sign, the
    /// effect and mIsUse untouched.
    /// </summary>
    public void SetTitleCell(CTitle cTitle, bool isHave)
    {
        mCTitle = cTitle;
        mIsHave = isHave;
        SetTitleCellMask(isHave);
        Title.SetTitle(cTitle.TitleShow, true);
        m_TitleId = cTitle.TitleShow.GetTitleID();
    }

    public void SetTitleCell(CTitle cTitle,bool isHave,bool isUse,bool isEffect)
    {       
        mCTitle = cTitle;
        mIsHave = isHave;
        mIsUse = isUse;
        SetTitleCellMask(isHave);
        Title.SetTitle(cTitle.TitleShow, true);
        m_TitleId = cTitle.TitleShow.GetTitleID();
        if (isUse)
        {
            EquipOnTitleSign();
        }
        else 
        {
            EquipOffTitleSign();
        }

        if (isEffect)
        {
            EquipOnTitleEffect();
        }
        else
        {
            EquipOffTitleEffect();
        }
    }

    /// <summary>
    /// Owned titles hide the mask; unowned ones show it and give it a depth from
    /// DepthOperator.GetRightDepth.
    /// </summary>
    private void SetTitleCellMask(bool isHave)
    {
        if (isHave)
        {
            GameObjectOperator.SetGameObjectUnActive(Mask.gameObject);
        }
        else
        {
            GameObjectOperator.SetGameObjectActive(Mask.gameObject);
            Mask.depth = DepthOperator.GetRightDepth();
        }
    }

    /// <summary>
    /// Clicking an already selected cell does nothing, so Target isn't messaged twice.
    /// </summary>
    void OnClick()
    {
        if (!m_Selected)
        {
            Set(true);
        }
    }
    
    void Set(bool state)
    {
        m_Selected = state;
        if (m_Selected)
        {
            GameObjectOperator.SetGameObjectActive(SelectBack);
        }
        else
        {
            GameObjectOperator.SetGameObjectUnActive(SelectBack);
        }

        // Only a selection is reported; deselecting sends nothing, and Target need not have a
        // receiver.
        if (Target != null && m_Selected == true)
        {
            Target.SendMessage("OnSelectTitle", new TitleCellInfo(mCTitle,mIsHave,mIsUse),SendMessageOptions.DontRequireReceiver);
        }

        // Clears the highlight of every sibling cell. Their Set(false) calls don't recurse,
        // because this branch runs only on true.
        if (m_Selected)
        {
            TitleCell[] cells = Target.GetComponentsInChildren<TitleCell>(true);

            for(int i=0;i<cells.Length;i++)
            {
                if (cells[i] != this)
                {
                    cells[i].Set(false);
                }
            }
        }
    }

    /// <summary>
    /// When this cell's title expires, the cell becomes unowned and unequipped, which reshows the
    /// mask and hides both the sign and the effect.
    /// </summary>
    private void OnTitleExpire(PBTitle title)
    {
        if (title.title_id == mCTitle.TitleSheetLine.GetTitleID())
        {      
            mIsHave = false;
            mIsUse = false;
            SetTitleCell(mCTitle, mIsHave, mIsUse, false);
        }
    }

    private void OnTitleOn(long roleId, List<int> titleList)
    {
        if (roleId == Client.ClientRole.role_id)
        {
            // Only ids sent for the local role count, and nothing happens while the sign is
            // already shown.
            if (!mIsSet)
            {
                for (int i = 0; i < titleList.Count; i++)
                {
                    if (titleList[i] == m_TitleId)
                    {
                        EquipOnTitleSign();
                        mIsUse = true;
                    }
                }
            }
        }
    }

    private void OnTitleOff(long roleId, List<int> titleList)
    {            
        if (roleId == Client.ClientRole.role_id)
        {
            // Nothing happens while no sign is shown.
            if (mIsSet)
            {
                for (int i = 0; i < titleList.Count; i++)
                {
                    if (titleList[i] == m_TitleId)
                    {
                        EquipOffTitleSign();
                        mIsUse = false;
                    }
                }
            }    
        }
    }

    /// <summary>
    /// The sign prefab is loaded and placed once, then only reactivated; both paths set mIsSet.
    /// </summary>
    public void EquipOnTitleSign()
    {
            if (mTitleOnUse == null)
            {
                mTitleOnUse = NGUITools.AddChildByPath(mTitleOnUsePath, gameObject);
                mTitleOnUse.transform.localPosition = new Vector3(65, -5, 0);
            }
            else
            {
                mTitleOnUse.SetActive(true);
            }
            mIsSet = true;            
    }

    public void EquipOffTitleSign()
    {
            if (mTitleOnUse != null)
            {
                mTitleOnUse.SetActive(false);
            }
            mIsSet = false;
    }

    public void EquipOnTitleEffect()
    {
            if (mTitleOnEffect == null)
            {
                mTitleOnEffect = NGUITools.AddChildByPath(mTitleOnEffectPath, gameObject);
                mTitleOnEffect.transform.localPosition = new Vector3(65, -5, 0);
            }
            else
            {
                mTitleOnEffect.SetActive(true);
            }       
    }

    public void EquipOffTitleEffect()
    {
            if (mTitleOnEffect != null)
            {
                mTitleOnEffect.SetActive(false);
            }       
    }
}
