/*
 * Shows a skill as an icon with level text and a lock marker, replacing the sprite with a texture
 * whose material comes from the texture manager. The set methods store the skill data and differ
 * in how they tint and mark locks. A click passes the stored data to the result controller.
 */
using UnityEngine;


public class SkillIconController : MonoBehaviour
{    
    public UISprite icon;
    public UISprite lockIcon;
    public UILabel level;
    public SkillUpResultController result;

    private RoleSkillData skill_data;
    public RoleSkillData SkillData
    {
        get{return skill_data;}
    }

    /// <summary>
    /// White for normal icons, dark grey for locked or unavailable ones.
    /// </summary>
    public static Color ink_default = Color.white;
    public static Color ink_dark = new Color(0.25f, 0.25f, 0.25f, 1f);
    
    #region Core
    /// <summary>
    /// On first use the sprite is destroyed and a UITexture is added one depth above it with the
    /// sprite's scale; later calls reuse the existing child texture, and a destroyed sprite then
    /// compares as null. With no sprite and no texture the new one gets depth 0 and zero scale. The
    /// object's x and y scale is reset to 1 on every call.
    /// </summary>
    private UITexture SetImage(string dataName)
    {
        UISprite sp = icon;
        int d = 0;
        Vector2 scale = Vector2.zero;
        if (null != sp)
        {
            scale = (Vector2)sp.transform.localScale;
            d = sp.depth + 1;
            Destroy(sp);
        }

        Vector3 s = transform.localScale;
        s.x = s.y = 1f;
        transform.localScale = s;

        UITexture t = GetComponentInChildren<UITexture>();
        if (null == t)
        {
            t = NGUITools.AddWidget<UITexture>(this.gameObject);
            t.depth = d;
            t.transform.localScale = scale;
        }
        t.material = Singleton<TextureMgr>.Instance.GetMaterialSkill(dataName, t);

        return t;
    }
    #endregion

    #region Interface

    /// <summary>
    /// Tints dark when isLock is set, and shows the lock marker when CanIconDisplay is false. Null
    /// data stores null and changes nothing visible.
    /// </summary>
    public void SetIcon(RoleSkillData data)
    { 
        skill_data = data;
        if (data != null)
        {
            level.text = data.skill_level.ToString();

            var isNoCondition = data.CanIconDisplay();
            SetImage(data.GetIcon()).color = data.isLock ? ink_dark : ink_default;

            if (isNoCondition)
            {
                if (null != lockIcon)
                {
                    lockIcon.gameObject.SetActive(false);
                }
            }
            else
            {
                if (null != lockIcon)
                {
                	lockIcon.gameObject.SetActive(true);
                }
            }         
        }
    }

    /// <summary>
    /// For active skills the tint follows CanIconDisplay and the marker follows isLock, the reverse
    /// of SetIcon; level text is cleared.
    /// </summary>
    public void SetActiveSkillIcon(RoleSkillData data)
    {
        skill_data = data;
        if (data != null)
        {
            level.text = string.Empty;
            var isNoCondition = data.CanIconDisplay();
            SetImage(data.GetIcon()).color = isNoCondition? ink_default: ink_dark;
            if (data.isLock)
            {
                if(null != lockIcon)
                	lockIcon.gameObject.active = true;
            }
            else
            {
                if(null != lockIcon)
                	lockIcon.gameObject.active = false;
            }
        }
    }

    /// <summary>
    /// Enables the collider and shows level; null data leaves the slot's look unchanged.
    /// </summary>
    public void SetEquipSkillIcon(RoleSkillData data)
    {
        skill_data = data;
        if (data != null)
        {
            this.collider.enabled = true;
            SetImage(data.GetIcon());
            level.text = data.skill_level.ToString();
        }
    }

    /// <summary>
    /// Empties the slot and clears its data, so OnChooseButton on it does nothing.
    /// </summary>
    public void SetDefaultEquipSkillIcon()
    {
        SetImage("empty_back_small");
        level.text = string.Empty;
        this.collider.enabled = false;
        skill_data = null;            
    }

    public void SetClearIcon(string spritename)
    {
        skill_data = null; 
        SetImage(spritename);
		if(null!= lockIcon)
        	lockIcon.gameObject.active = false;       
        level.text = string.Empty;
    }

    //-------------------------------------------
    public void OnClick()
    {
        MonoBehaviour.print("OnClick");
        OnChooseButton();        
    }

    /// <summary>
    /// Forwards only when both the skill data and the result controller are set.
    /// </summary>
    public void OnChooseButton()
    {
        if(null != skill_data && null != result)
        {
            result.SetData(skill_data);
        }
    }
    #endregion
}
