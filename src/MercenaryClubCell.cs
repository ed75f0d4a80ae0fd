/*
 * Shows one mercenary entry from the tavern table: its name, whether it is already recruited, the
 * item needed to recruit it, and an icon for each skill slot. Start subscribes RefreshUI to the
 * client's RefreshMercenary event and then draws once. OnDestroy unsubscribes, destroys the avatar
 * and hides its parent. Recruited state is read from a bitmask in the client's login counters,
 * indexed by MercenaryTypeID. The OnX handlers send a recruit request, open skill tips, or play a
 * skill preview.
 */
using System.Collections.Generic;
using UnityEngine;
using net_protocol;

public class MercenaryClubCell : MonoBehaviour
{
    public UILabel MercenaryName;
    public UILabel Recruit;
    public GameObject RecruitBtn;
    public GameObject AvatarParent;
    public GameObject AvatarPrefab;
    public UITexture texture;
    /// <summary>
    /// Row key into the Mercenary_Tavern table and the 1-based bit position in the recruited mask;
    /// MercenaryID is only used for the recruit request.
    /// </summary>
    public int MercenaryTypeID;
    public int MercenaryID;
    public MercenaryAvatar avatar;
    /// <summary>
    /// Circles and Texes are matched by slot index, and each index also reads Skills[i], so Texes
    /// and Skills must be at least as long as Circles.
    /// </summary>
    public UISprite[] Circles;
    public UITexture[] Texes;
    public ItemCell Item;
    public GameObject RecruitGo;
    public GameObject RecruitCondition;
    private void Start()
    {
        // Subscribing before the first draw means later data updates redraw the cell; the matching
        // unsubscribe in OnDestroy stops the singleton from calling a destroyed cell.
        Singleton<Client>.Instance.RefreshMercenary += RefreshUI;
        RefreshUI();
    }

    private void OnDestroy()
    {
        Singleton<Client>.Instance.RefreshMercenary -= RefreshUI;
        DestroyPrefab(avatar);
        if (AvatarParent != null)
        {
            AvatarParent.SetActive(false);
        }
    }

    private void DestroyPrefab(MercenaryAvatar avatar)
    {
        if (avatar != null)
        {
            Destroy(avatar.gameObject);
            avatar = null;

        }
    }

    private void RefreshUI()
    {
        // Each refresh first resets to the not-recruited look, so if no mercenary counter entry
        // exists the button stays shown and no cost item appears.
        RecruitBtn.SetActive(true);
        Recruit.enabled = false;
        RecruitCondition.SetActive(false);
        List<PBCount> mAllDataCountList = Singleton<Client>.Instance.mDataCountList;
        int mExcuteDataCountListCount = mAllDataCountList.Count;

        MercenaryName.text = CDataMgr.Mercenary_Tavern.GetData<string>(MercenaryTypeID, WDB_Mercenary_Tavern.MercenaryName);

        for (int i = 0; i < mExcuteDataCountListCount; i++)
        {
            if (mAllDataCountList[i].id == (int)PBLoginCountType.PB_LOGIN_MERCENARY_TAVERN_MERCENARYS)
            {
                int recruitedMask = mAllDataCountList[i].count;

                // Example: mask 5 (binary 101) with type 3 gives 5 >> 2 = 1, which is recruited;
                // with type 2 it gives 5 >> 1 = 2, and 2 & 1 = 0, which is not recruited.
                if (((recruitedMask >> (MercenaryTypeID - 1)) & 1) == 1)
                {
                    RecruitBtn.SetActive(false);
                    Recruit.enabled = true;
                }
                else
                {
                    int itemID = CDataMgr.Mercenary_Tavern.GetData<int>(MercenaryTypeID, WDB_Mercenary_Tavern.CostItem);
                    // A cost item of -1 leaves the recruit condition hidden.
                    if (itemID != -1)
                    {
                        RecruitCondition.SetActive(true);
                        CItem item = new CItem();
                        item.Init(itemID);
                        Item.SetItem(item);
                    }
                }
            }
        }
        for (int i = 0; i < Circles.Length; i++)
        {
            int skillID = CDataMgr.Mercenary_Tavern.GetData<int>(MercenaryTypeID, WDB_Mercenary_Tavern.Skills[i]);
            // A skill of -1 empties the slot: the ring is hidden, the texture collider is disabled
            // so no tip can open, and the material is cleared.
            if (skillID != -1)
            {
                Circles[i].enabled = true;
                Texes[i].gameObject.collider.enabled = true;
                string icon = "Textures/UI/SkillIcon/" + CDataMgr.Skills.GetData<string>(skillID, WDB_SkillTableField.Icon);
                Texes[i].material = Singleton<TextureMgr>.Instance.GetMaterialPath(icon, Texes[i], TextureMgr.TextureResizeType.NotResize, false, ".png");
                Texes[i].depth = 13;
            }
            else {
                Texes[i].gameObject.collider.enabled = false;
                Circles[i].enabled = false;
                Texes[i].material = null;
            }
        }
    }

    private void OnRecruit()
    {
        // Sends MercenaryID, not MercenaryTypeID.
        CClientSendMessage.SendMercenaryRecruit(MercenaryID);
    }

    private void OnSkill_1()
    {
        ShowTextTip(0);
    }

    private void OnSkill_2()
    {
        ShowTextTip(1);
    }

    private void OnSkill_3()
    {
        ShowTextTip(2);
    }

    private void OnSkill_4()
    {
        ShowTextTip(3);
    }

    /// <summary>
    /// The id is the slot index 0 to 3. The tip has three lines: the skill name, a colored label
    /// plus the skill description, and a colored label plus the quality description that unlocks
    /// the slot. It is anchored to that slot's texture.
    /// </summary>
    private void ShowTextTip(int id)
    {
        int skillID = CDataMgr.Mercenary_Tavern.GetData<int>(MercenaryTypeID, WDB_Mercenary_Tavern.Skills[id]);
        string skillName = CDataMgr.Skills.GetData<string>(skillID, WDB_SkillTableField.Skill_Name);

        string effectText = string.Format("[0099ff]{0:s}[-]{1:s}", CDataMgr.GetText(EClientText.E_CT_7115), CDataMgr.Skills.GetData<string>(skillID, WDB_SkillTableField.Desc));

        int qualityID = CDataMgr.Mercenary_Tavern.GetData<int>(MercenaryTypeID, WDB_Mercenary_Tavern.OpenQualitys[id]);
        // The quality is looked up by row number in Mercenary_Rorm, not by key.
        string unlockText = string.Format("[0099ff]{0:s}[-]{1:s}", CDataMgr.GetText(EClientText.E_CT_12115), CDataMgr.Mercenary_Rorm.GetDataByNumber<string>(qualityID, WDB_Mercenary_Rorm.QualityDesc));

        List<string> texts = new List<string>() { skillName ,effectText, unlockText};

        Client.DoOpenTextTips(texts, null, Texes[id].gameObject);
    }

    private void OnSkillDisplay()
    {
        // Only types 1 and 2 map to a skill class (100 and 101); any other type does nothing.
        if (MercenaryTypeID == 1)
        {
            PlayMercenarySkill(100);
        }
        else if (MercenaryTypeID == 2)
        {
            PlayMercenarySkill(101);
        }
    }

    void PlayMercenarySkill(int skillClass)
    {
        GameObject displayUI = Client.DoUINodeShow("SkillDisplayUI", true);
        UISkillDisplay skillDisplay = displayUI.GetComponentInChildren<UISkillDisplay>();

        List<int> skills = new List<int>();
        int skillShowCount = CDataMgr.SkillShow.GetRecordCount();
        // Scans every SkillShow row and collects matching skill IDs in table order, keeping only
        // the first of any duplicates.
        for (int i = 0; i < skillShowCount; ++i)
        {
            if (CDataMgr.SkillShow.GetDataByNumber<int>(i,WDB_SkillShow.SkillClass) == skillClass)
            {
                int skillId = CDataMgr.SkillShow.GetDataByNumber<int>(i,WDB_SkillShow.SkillID);
                if (!skills.Contains(skillId))
                {
                    skills.Add(skillId);
                }
            }
        }
        skillDisplay.PlayMultiSkill(skills);
    }
}
