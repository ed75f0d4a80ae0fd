/*
 * Keeps the player's mercenary roster and selection state. MercenaryInit builds Mercenary objects
 * from a server list and settles the current slot. CurBattleMercenary and GetBattleMercenaryNum
 * derive the battle set from each mercenary's Selected value. GetCurMercenaryAddCombat turns the
 * strongest battle mercenary into a role combat bonus, and DoOneKeyEquip picks the best bag
 * equipment per part for the viewed mercenary and asks the server to equip it. The remaining
 * methods resolve config rows for models and animation clips.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using net_protocol;

public class MercenaryManager
{
    /// <summary>
    /// Stays -1 until a selected mercenary sets it, either in Mercenary.SetMercenary or in
    /// MercenaryInit.
    /// </summary>
    private int mCurMercenarySlotId = -1;

    /// <summary>
    /// Slot of the mercenary being viewed; DoOneKeyEquip reads it both to find the mercenary and to
    /// find its bag container.
    /// </summary>
    private int mViewMercenarySlotId = -1;

    private List<Mercenary> m_MercenaryList = new List<Mercenary>();

    private bool bShowMercenaryUI;

    private List<PBMercenaryAttr> m_MerAttrListInBattle = new List<PBMercenaryAttr>();

    private MercenaryTrialInfo m_MercenaryInfo = new MercenaryTrialInfo();

    private bool _hasReliveSkill;

    private int activeMerState = -1;

    public PBMercenaryAttr MyTrialMercenaryAttr
    {
        get;
        set;
    }

    public PBMercenaryAttr EnemyTrialMercenaryAttr
    {
        get;
        set;
    }

    public bool IsInTrialScene
    {
        get;
        set;
    }

    public bool IsQuickVS
    {
        get;
        set;
    }

    public int CurMercenarySlotId
    {
        get
        {
            return this.mCurMercenarySlotId;
        }
        set
        {
            this.mCurMercenarySlotId = value;
        }
    }

    public int ViewMercenarySlotId
    {
        get
        {
            return this.mViewMercenarySlotId;
        }
        set
        {
            this.mViewMercenarySlotId = value;
        }
    }

    public List<Mercenary> MercenaryList
    {
        get
        {
            return this.m_MercenaryList;
        }
        set
        {
            this.m_MercenaryList = value;
        }
    }

    public List<Mercenary> CurBattleMercenary
    {
        get
        {
            return this.GetMercenaryBySlotID();
        }
    }

    public List<PBMercenaryAttr> MerAttrListInBattle
    {
        get
        {
            return this.m_MerAttrListInBattle;
        }
        set
        {
            this.m_MerAttrListInBattle = value;
        }
    }

    public MercenaryTrialInfo MercenaryInfo
    {
        get
        {
            return this.m_MercenaryInfo;
        }
        set
        {
            this.m_MercenaryInfo = value;
        }
    }

    public bool ShowMercenaryUI
    {
        get
        {
            return this.bShowMercenaryUI;
        }
        set
        {
            this.bShowMercenaryUI = value;
        }
    }

    public int GetCurMercenaryAddCombat()
    {
        // The battle list is always a new list, never null, so an empty selection reaches the
        // loops and returns 0.
        var list = this.CurBattleMercenary;
        if (list == null)
        {
            return 0;
        }
        int maxCombat = 0;
        int addToCombat = 0;
        foreach (var item in list)
        {
            if (maxCombat < item.MercenaryAttr.combat_power)
            {
                maxCombat = item.MercenaryAttr.combat_power;
            }
        }
        // On equal combat power the last matching mercenary wins: with powers 800, 1200 and 1200,
        // the bonus comes from the third.
        foreach (var item in list)
        {
            if (item.MercenaryAttr.combat_power == maxCombat)
            {
                addToCombat = item.GetAddToRoleCombat(item.MercenaryID);
            }
        }
        return addToCombat;
    }

    /// <summary>
    /// Returns the first mercenary with that slot, or null when none has it.
    /// </summary>
    public Mercenary GetMercenaryBySlotID(int slotID)
    {
        var count = m_MercenaryList.Count;
        for (int i = 0; i < count; i++)
        {
            if (m_MercenaryList[i].SlotID == slotID)
                return m_MercenaryList[i];
        }
        return null;
    }

    /// <summary>
    /// Takes no slot argument; it returns every mercenary with Selected above 0, in list order, as
    /// a new list.
    /// </summary>
    public List<Mercenary> GetMercenaryBySlotID()
    {
        var count = m_MercenaryList.Count;
        List<Mercenary> list = new List<Mercenary>();
        for (int i = 0; i < count; i++)
        {
            if (m_MercenaryList[i].Selected > 0)
                list.Add(m_MercenaryList[i]);
        }
        return list;
    }

    public bool HasReliveSkill
    {
        get
        {
            return _hasReliveSkill;
        }
        set
        {
            _hasReliveSkill = value;
        }
    }

    public int ActiveMerState
    {
        get;
        set;
    }

    public void DoOneKeyEquip()
    {
        MercenaryBagUIController cMercenaryBagUIController = GameObject.FindObjectOfType<MercenaryBagUIController>();
        if (cMercenaryBagUIController != null)
        {
            // Closes any open mercenary bag window by destroying its parent object before
            // equipping.
            GameObject.Destroy(cMercenaryBagUIController.transform.parent.gameObject);
        }

        // Holds one candidate per equipment part, indexed by the PartID column, so part IDs must
        // fall in 0 to 7.
        CItem[] parts = new CItem[8];

        Mercenary mercenary = Client.MercenaryMgr.GetMercenaryBySlotID(Client.MercenaryMgr.ViewMercenarySlotId);
        if (mercenary != null)
        {
            for (int i = 0; i < 8; i++)
                parts[i] = null;

            int mercenaryLevel = mercenary.Level;
            CContainer cContainer = Client.Inventory.GetContainerEx(0);
            int capacity = cContainer.GetCapability();
            for (int i = 0; i < capacity; i++)
            {
                CItem cItem = cContainer.LookItem(i);
                if (cItem == null) continue;
                // Only bag items with function 20 whose mercenary use level does not exceed the
                // mercenary's level are considered.
                if (cItem.GetFunction() == 20 && cItem.GetMercenaryUseLevel() <= mercenaryLevel)
                {
                    int partID = CDataMgr.Equip.GetData<int>(cItem.GetID(), CEquipTableField.PartID);
                    if (parts[partID] != null)
                    {
                        CEquipItem newEquip = cItem as CEquipItem;
                        CEquipItem oldEquip = parts[partID] as CEquipItem;

                        // A later item replaces the candidate only with strictly higher combat
                        // power, so on a tie the first item found is kept.
                        if (newEquip.CombatPower > oldEquip.CombatPower && cItem.CheckMercenaryLevel())
                        {
                            parts[partID] = cItem;
                        }
                    }
                    else if (cItem.CheckMercenaryLevel())
                    {
                        parts[partID] = cItem;
                    }
                }
            }

            // Uses the same container index as Mercenary.GetBag, 24 plus the viewed slot. Bag
            // position i is compared with part i, so position and part ID line up.
            CContainer cMerBag = Client.Inventory.GetContainerEx(24 + Client.MercenaryMgr.ViewMercenarySlotId);
            for (int i = 0; i < 8; i++)
            {
                if (parts[i] != null)
                {
                    CItem cItem = cMerBag.LookItem(i);
                    if (cItem != null)
                    {
                        CEquipItem curEquip = cItem as CEquipItem;
                        // A candidate is dropped when the equipped item is at least as strong:
                        // equipped 500 against candidate 500 sends nothing for that part.
                        if (curEquip.CombatPower >= (parts[i] as CEquipItem).CombatPower)
                        {
                            parts[i] = null;
                        }
                    }
                }

                if (parts[i] != null && parts[i].CheckMercenaryLevel())
                {
                    CClientSendMessage.SendMercenaryEquipOn(parts[i]);
                }
            }
        }
    }

    public int GetModelPlayerID(int MercenaryID)
    {
        if (MercenaryID > 0)
        {
            return CDataMgr.Mercenary_Rorm.GetData<int>(MercenaryID, WDB_Mercenary_Rorm.QuoteMonsterID);
        }
        return 0;
    }

    public ModelPlayer GetMonsterModel(int id)
    {
        if (id > 0 && CDataMgr.Monsters != null)
        {
            WDBSheetLine lineMonster = CDataMgr.Monsters.GetData(id);
            if (lineMonster != null)
            {
                ModelPlayer mode = new ModelPlayer();
                // The monster row loads first; when its TypeCode is not -1, the MonsterValue row
                // loads over it.
                mode.LoadConfig(CDataMgr.Monsters, lineMonster);

                if (mode.TypeCode != -1)
                {
                    WDBSheetLine lineType = CDataMgr.MonsterValue.GetData(mode.TypeCode);
                    if (lineType != null)
                    {
                        mode.LoadConfig(CDataMgr.MonsterValue, lineType);
                    }
                }
                return mode;
            }
        }
        // Returns null for an ID of 0 or less, a missing monster sheet or a missing row.
        return null;
    }

    public string GetActorClipByID(int actorID)
    {
        if (actorID > 0)
        {
            // Reads the Stand column of the actor row.
            return CDataMgr.Actor.GetData<string>(actorID, "Stand");
        }
        return null;
    }

    public void MercenaryInit(S2CMercenarys req)
    {
        // Appends to the existing list without clearing it, so a second call adds the mercenaries
        // again.
        for (int i = 0, max = req.item.Count; i < max; i++)
        {
            Mercenary am = new Mercenary();
            am.SetMercenary(req.item[i]);
            MercenaryList.Add(am);
        }

        // With a single mercenary, SetMercenary has already set the current slot. With several,
        // the first mercenary with Selected == 1 replaces whatever SetMercenary left, and if none
        // is selected the slot is left unchanged.
        if (MercenaryList != null && MercenaryList.Count > 1)
        {
            var mer = MercenaryList.Find(obj =>
            {
                if (obj.Selected == 1)
                    return true;
                else
                    return false;
            });
            if (mer != null)
                CurMercenarySlotId = mer.SlotID;
        }
    }

    public int GetBattleMercenaryNum()
    {
        if (m_MercenaryList == null)
        {
            return 0;
        }
        var battleCount = 0;
        for (int i = 0; i < m_MercenaryList.Count; i++)
        {
            // Counts only Selected == 1, while CurBattleMercenary accepts any positive value.
            if (m_MercenaryList[i].Selected == 1)
                battleCount++;
        }
        return battleCount;
    }
}
