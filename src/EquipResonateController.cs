/*
 * Shows the equipment resonance level of the player, or of the mercenary being viewed, in two
 * labels, and opens or closes a tip panel that lists the resonance effects. On enable it sets the
 * shared mercenary flag and subscribes to item and mercenary events. Every event calls RefreshUI,
 * which rebuilds the level-to-effects list from the EquipResonate table for the current
 * profession. It then derives the level from the lowest StrLevel in the matching equipment
 * container. BuildRoleResonateLvlMap must run before GetRoleEquipResonateLvl, because the level is
 * chosen from that list.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipResonateController : MonoBehaviour
{
    public UILabel ResonateLvlLbl;//共鸣等级

    public UILabel ResonateLvlLblClone;//士气动画用

    public GameObject EquipResonateEffectsPrefab;//共鸣属性Tip

    /// <summary>
    /// The open tip instance, or null while the tip is closed.
    /// </summary>
    private GameObject mEquipResonateEffects;

    /// <summary> 共鸣等级与特效 </summary>
    private List<LevelAndEffects> ResonateLvlMap = new List<LevelAndEffects>();

    /// <summary>
    /// Static, so all instances share one value; each RefreshUI overwrites it.
    /// </summary>
    public static int EquipResonateLevel = 0;

    public bool mIsInMercenaryUI = false;
    /// <summary>
    /// Static copy of the inspector flag, set in OnEnable and reset to false in OnDisable. Every
    /// resonance lookup reads this copy and not the instance field, so the instance enabled most
    /// recently decides the mode for all instances.
    /// </summary>
    public static bool IsInMercenaryUI = false;

    void OnEnable()
    {


        //如果打开的是佣兵的界面，则 IsInMercenaryUI = true;
        if (mIsInMercenaryUI)
        {
            IsInMercenaryUI = true;
        }
        else
        {
            IsInMercenaryUI = false;
        }






        // Each handler added here is removed in OnDisable; keep the two lists matched so events
        // never reach a disabled component.
        Singleton<Client>.Instance.ItemSet += this.OnItemSet;
        Singleton<Client>.Instance.ItemDeleted += this.OnItemDeleted;
        Singleton<Client>.Instance.ItemCreated += this.OnItemCreated;

        Singleton<Client>.Instance.RefreshMercenary += this.RefreshUI;

        RefreshUI();
    }

    void OnDisable()
    {
        Singleton<Client>.Instance.ItemSet -= this.OnItemSet;
        Singleton<Client>.Instance.ItemDeleted -= this.OnItemDeleted;
        Singleton<Client>.Instance.ItemCreated -= this.OnItemCreated;

        Singleton<Client>.Instance.RefreshMercenary -= this.RefreshUI;

        IsInMercenaryUI = false;
    }

    private void OnItemSet(CItem item, int src_slot)
    {
        RefreshUI();
    }

    private void OnItemDeleted(CItem item, int slot)
    {
        RefreshUI();
    }

    private void OnItemCreated(CItem item)
    {
        RefreshUI();
    }

    private void RefreshUI()
    {
        // In mercenary mode with no mercenary chosen (slot -1), it returns before touching the
        // labels, which keep their previous text.
        if (IsInMercenaryUI)
        {
            if(Client.MercenaryMgr.ViewMercenarySlotId == -1)
            {
                return;
            }
        }

        BuildRoleResonateLvlMap();
        EquipResonateLevel = GetRoleEquipResonateLvl();
        ResonateLvlLbl.text = "+" + EquipResonateLevel;
        ResonateLvlLblClone.text = "" + EquipResonateLevel;

    }

    private void OnClick()
    {
        if (IsInMercenaryUI)
        {
            if (Client.MercenaryMgr.ViewMercenarySlotId == -1)
            {
                return;
            }
        }


        // Each click toggles the tip. After Destroy, Unity's overloaded null check makes the field
        // compare equal to null, so the next click creates the tip again.
        if (mEquipResonateEffects == null)
        {
            mEquipResonateEffects = NGUITools.AddChildNotLoseScale(transform.parent.gameObject, EquipResonateEffectsPrefab);


            if (IsInMercenaryUI)
            {
                mEquipResonateEffects.transform.localPosition = new Vector3(-102.91f, 40.6f, 0.0f);
            }
            else
            {
                mEquipResonateEffects.transform.localPosition = new Vector3(-13.70f, 13.7f, 0.0f);
            }

            EquipResonateEffectsController effectController = mEquipResonateEffects.GetComponent<EquipResonateEffectsController>();
            // Hands the tip the list as it stands now, built by the latest RefreshUI.
            effectController.SetResonateEffects(ResonateLvlMap);
        }
        else
        {
            Destroy(mEquipResonateEffects);
        }
    }

    #region 共鸣等级相关

    /// <summary>
    /// 获取当前装备共鸣等级
    /// </summary>
    /// <returns></returns>
    public int GetRoleEquipResonateLvl()
    {
        // Keeps the last entry, in list order, whose Level is at most the lowest StrLevel.
        // Example: with entries 10, 20 and 30 and a lowest StrLevel of 25, the result is 20. If no
        // entry qualifies, the result is 0.
        int minStrLvl = GetRoleEquipMinStrLvl();
        int level = 0;
        for (int i = 0; i < ResonateLvlMap.Count; i++)
        {
            if (ResonateLvlMap[i].Level <= minStrLvl)
            {
                level = ResonateLvlMap[i].Level;
            }
        }
        return level;
    }

    public int GetRoleEquipMinStrLvl()
    {
        // Starting value for the minimum; if every item's StrLevel is 500 or more, the result is
        // 500.
        int minStrLvl = 500;
        CContainer container = null;

        //装备栏
        container = Client.Inventory.GetEquipBag();

        //佣兵装备栏
        if (IsInMercenaryUI)
        {
            // Each mercenary slot id is an offset from Equip_MercenaryBegin, so the container of
            // the viewed mercenary replaces the player's equipment bag.
            container = Client.Inventory.GetContainerEx((int)EquipBag.Equip_MercenaryBegin + Client.MercenaryMgr.ViewMercenarySlotId);
        }

        // An empty container gives 0, and so does any empty slot below. This means resonance stays
        // at 0 unless every slot is filled.
        if (container == null || container.Items.Count == 0)
        {
            return 0;
        }

        for (int i = 0; i < container.Items.Count; i++)
        {
            if (container.Items[i] == null)
            {
                return 0;
            }
            int strLvl = (container.Items[i] as CEquipItem).Mutable.StrLevel;
            if (strLvl < minStrLvl)
            {
                minStrLvl = strLvl;
            }
        }
        return minStrLvl;
    }

    /// <summary>
    /// 构建当前角色的共鸣等级和属性加成map
    /// </summary>
    public void BuildRoleResonateLvlMap()
    {
        ResonateLvlMap.Clear();
        // The profession is compared as text against the table's Profession column.
        string occ = Client.ClientRole.occupation.ToString();
        if (IsInMercenaryUI)
        {
            int mercenaryId = Client.MercenaryMgr.GetMercenaryBySlotID(Client.MercenaryMgr.ViewMercenarySlotId).MercenaryID;
            occ = CDataMgr.Mercenary_Rorm.GetData<int>(mercenaryId, WDB_Mercenary_Rorm.Profession).ToString();
        }

        int lineCount = CDataMgr.EquipResonate.GetRecordCount();
        for (int i = 0; i < lineCount; i++)
        {
            string prof = (string)CDataMgr.EquipResonate.GetDataByNumber(i, WDB_EquipResonate.Profession);
            // A cell such as "1,3" matches both profession 1 and profession 3. If a cell names the
            // same profession twice, that row is added once for each match.
            string[] occAry = prof.Split(','); //处理职业多个的情况
            for (int j = 0; j < occAry.Length; j++)
            {
                if (occ.Equals(occAry[j]))
                {
                    int lvl = (int)CDataMgr.EquipResonate.GetDataByNumber(i, WDB_EquipResonate.AllMaterLv);
                    ResonateLvlMap.Add(new LevelAndEffects(lvl, GetEffects(CDataMgr.EquipResonate.GetDataByNumber(i))));
                }
            }
        }
    }

    private List<EffectAndNum> GetEffects(WDBSheetLine line)
    {
        List<EffectAndNum> effects = new List<EffectAndNum>();
        // Effect holds id and amount column pairs; a pair is dropped when either of its values is
        // -1.
        for (int i = 0; i < WDB_EquipResonate.MaxEffectNum; i++)
        {
            int effectId = (int)line.GetData(WDB_EquipResonate.Effect[i, 0]);
            int effectNum = (int)line.GetData(WDB_EquipResonate.Effect[i, 1]);
            if (effectId == -1 || effectNum == -1)
            {
                continue;
            }
            effects.Add(new EffectAndNum(effectId, effectNum));
        }
        return effects;
    }
    #endregion
}
