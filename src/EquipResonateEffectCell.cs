/*
 * Fills one resonance-tier panel. It masks the panel when the current resonance level is below the
 * tier, shows the tier level, counts equipped items strengthened to at least that level, and lists
 * up to three effects. SetResonateInfo sets mIsAble before calling SetEffectStr, because GetStr
 * reads it to pick the text colour.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipResonateEffectCell : MonoBehaviour {
    public GameObject[] Effects;
    public UILabel LevelInfoLbl;
    public UILabel ActiveInfoLbl;
    public UILabel m_ActiveTip;
    public GameObject CellParent;
    public GameObject MaskSprite;


    /// <summary>
    /// True when the current resonance level has reached this cell's tier; GetStr then uses white
    /// text instead of gray.
    /// </summary>
    bool mIsAble;

    public void SetResonateInfo(int level, List<EffectAndNum> effects) {
        if (EquipResonateController.EquipResonateLevel >= level) {
            mIsAble = true;
            GameObjectOperator.SetGameObjectUnActive(MaskSprite);
        } else {
            mIsAble = false;
            GameObjectOperator.SetGameObjectActive(MaskSprite);
        }
        // The two labels are only rewritten when exactly two are found under CellParent; any other
        // count leaves them unchanged.
        UILabel[] stars = CellParent.GetComponentsInChildren<UILabel>();
        if (stars.Length == 2) {
            stars[0].text = "+" + level;
            stars[1].text = "+" + level;
        }

		this.LevelInfoLbl.text = string.Format(CDataMgr.GetText(47006), level);
        // The active count is shown against a fixed total of 8.
        this.ActiveInfoLbl.text = CDataMgr.GetText(47007) + ColorOperation.MakeGreenColor("(" + GetCountThisLevelActive(level) + "/8)");
        SetEffectStr(effects);
    }

    public int GetCountThisLevelActive(int level) {
        int count = 0;
        CContainer bag = Client.Inventory.GetEquipBag();
        // In the mercenary view, the bag is container 24 plus the viewed mercenary's slot id
        // instead of the player's equip bag.
        if (EquipResonateController.IsInMercenaryUI) {
            bag = Client.Inventory.GetContainerEx(24 + Client.MercenaryMgr.ViewMercenarySlotId);
        }
        if (bag == null)
            return 0;
        // Empty slots are skipped. For tier 5 with StrLevels 3, 5 and 7, the count is 2.
        for (int i = 0; i < bag.Items.Count; i++) {
            if (bag.Items[i] == null)
                continue;
            int strLevel = (bag.Items[i] as CEquipItem).Mutable.StrLevel;
            if (strLevel >= level) {
                count++;
            }
        }
        return count;
    }

    private void SetEffectStr(List<EffectAndNum> effects) {
        // Effects needs at least three entries. Slots beyond the list's count are hidden, and
        // effects past the third are never shown.
        for (int i = 0; i < 3; i++) {
            if (i >= effects.Count)
                GameObjectOperator.SetGameObjectUnActive(Effects[i]);
            else {
                GameObjectOperator.SetGameObjectActive(Effects[i]);
                // The first label, inactive ones included, gets the effect name, then " +" and its
                // amount, coloured by GetStr.
                Effects[i].GetComponentsInChildren<UILabel>(true)[0].text =
                    GetStr(CDataMgr.GetPublicEffectString(effects[i].EffectId) + " +" + effects[i].EffectNum);
            }
        }
		m_ActiveTip.text = GetStr (CDataMgr.GetText (47008));
    }

    public string GetStr(string orgStr) {
        if (mIsAble)
            return ColorOperation.MakeWhiteColor(orgStr);
        return ColorOperation.MakeGrayColor(orgStr);
    }
}
