/*
 * Wraps one row of the fashion table and exposes its columns as typed properties. An optional
 * red-equip override answers validity, model, actor and stand-animation lookups ahead of the row.
 * Instances come from a table row, a fashion id or a server role attribute, and only the
 * role-attribute constructor attaches the override, when the chosen id is -1. Effects reads the
 * paired effect columns and FashionCombat scores them. The static helpers add that score over
 * owned fashions, or over every row of the player's occupation, with the second sum cached in
 * TotalCombat.
 */
using System.Collections.Generic;
using UnityEngine;

public class FashionData
{
    /// <summary>
    /// Cache for GetAllCombat: -1 means not yet computed, and any value of zero or more is returned
    /// as is, so it must be set back below zero for the sum to be rebuilt.
    /// </summary>
    public static int TotalCombat = -1;
    /// <summary>
    /// When set, this override is consulted before the row by IsValid, IsChangeEquip, BodyModel,
    /// WeaponModel, Actor and StandAni.
    /// </summary>
    private RedEquipChangeData mRedEquipChangeData;

    /// <summary>
    /// Backing row, which can be null. Getters such as FashionType, VipLv, CostType, Expend and
    /// Effects read it without a null check, so callers need a row before using them.
    /// </summary>
    private WDBSheetLine mLine;

    public FashionData(WDBSheetLine line)
    {
        mLine = line;
    }

    public FashionData(int id)
    {
        if (id == -1)
        {
            mLine = null;
        }
        mLine = CDataMgr.Fashion.GetData(id);
    }
    /// <summary>
    /// Uses fashion_id while the client's fashion flag is active and fashion_battle_id otherwise. A
    /// value of -1 means no fashion is set, and then the red-equip view data is attached as the
    /// override.
    /// </summary>
    public FashionData(net_protocol.RoleAttr attr)
    {
        int fashionId = attr.fashion_id;

        if (!Client.IsFashionActive)
        {
            fashionId = attr.fashion_battle_id;
        }

        if (fashionId == -1)
        {
            mLine = null;

            if (mRedEquipChangeData == null)
            {
                mRedEquipChangeData = new RedEquipChangeData(Singleton<Client>.Instance.RedEquipView);
            }
        }
        mLine = CDataMgr.Fashion.GetData(fashionId);
    }

    #region 基本属性
    /// <summary>
    /// True when the override exists or a row was found, so a role whose chosen fashion is -1 still
    /// counts as valid.
    /// </summary>
    public bool IsValid
    {
        get
        {
            if (mRedEquipChangeData != null)
            {
                return true;
            }
            if (mLine == null)
            {
                return false;
            }
            return true;
        }
    }

    public int Id
    {
        get
        {
            if (mLine == null)
            {
                return -1;
            }
            return mLine.GetData<int>(WDB_Fashion.Id);
        }
    }

    public int FashionType
    {
        get { return mLine.GetData<int>(WDB_Fashion.FashionType); }
    }

    /// <summary>
    /// With the override this is true. Otherwise both model names must be non-empty and contain
    /// "Equip"; for example, an "Equip" body model with an empty weapon model gives false.
    /// </summary>
    public bool IsChangeEquip
    {
        get
        {
            if (mRedEquipChangeData != null)
            {
                return true;
            }
            if (string.IsNullOrEmpty(BodyModel) || !BodyModel.Contains("Equip")
                || string.IsNullOrEmpty(WeaponModel) || !WeaponModel.Contains("Equip"))
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Lookup order is override, then row, then an empty string; WeaponModel below follows the same
    /// order.
    /// </summary>
    public string BodyModel
    {
        get
        {
            if (mRedEquipChangeData != null)
            {
                return mRedEquipChangeData.BodyModel;
            }
            if (mLine != null)
            {
                return mLine.GetData<string>(WDB_Fashion.BodyModel);
            }
            return string.Empty;
        }
    }
    public string WeaponModel
    {
        get
        {
            if (mRedEquipChangeData != null)
            {
                return mRedEquipChangeData.WeaponModel;
            }
            if (mLine != null)
            {
                return mLine.GetData<string>(WDB_Fashion.WeaponModel);
            }
            return string.Empty;
        }
    }

    public int Actor
    {
        get
        {
            if (mRedEquipChangeData != null)
            {
                return mRedEquipChangeData.Actor;
            }
            return mLine.GetData<int>(WDB_Fashion.Actor);
        }
    }

    public int BattlePro
    {
        get { return mLine.GetData<int>(WDB_Fashion.BattlePro); }
    }

    public int VipLv
    {
        get { return mLine.GetData<int>(WDB_Fashion.VipLv); }
    }

    public int CostType
    {
        get { return mLine.GetData<int>(WDB_Fashion.CostType); }
    }

    public int Expend
    {
        get { return mLine.GetData<int>(WDB_Fashion.Expend); }
    }

    /// <summary>
    /// Applies the table's single scale to x and y and keeps z at 1. With no row it gives
    /// Vector3.one, which the UI's scale tip treats as unscaled.
    /// </summary>
    public Vector3 AvatarScale
    {
        get
        {
            if (mLine == null)
            {
                return Vector3.one;
            }
            float scale = mLine.GetData<float>(WDB_Fashion.Image_Scale);
            return new Vector3(scale, scale, 1);
        }
    }

    public float TitleYOffset
    {
        get
        {
            if (mLine == null)
            {
                return 0f;
            }
            return mLine.GetData<float>(WDB_Fashion.Dis_Y);
        }
    }

    public string ParticleName
    {
        get
        {
            if (mLine == null)
            {
                return string.Empty;
            }
            return mLine.GetData<string>(WDB_Fashion.ParticleName);
        }
    }

    /// <summary>
    /// Reads the "Stand" column of the actor table, keyed by the override's actor when present,
    /// otherwise by this row's Actor.
    /// </summary>
    public string StandAni
    {
        get
        {
            if (mRedEquipChangeData != null)
            {
                return CDataMgr.Actor.GetData<string>(mRedEquipChangeData.Actor, "Stand");
            }

            if (mLine == null)
            {
                return string.Empty;
            }
            return CDataMgr.Actor.GetData<string>(Actor, "Stand");
        }
    }
    #endregion

    /// <summary>
    /// Returns Effects as is, so the list holds only the slots that passed its positive id and
    /// value filter.
    /// </summary>
    public static List<EffectAndNum> GetActiveEffectList(FashionData fashionData)
    {
        List<EffectAndNum> effectList = fashionData.Effects;
        return effectList;
    }

    /// <summary>
    /// Builds a fresh FashionData for each owned fashion id and adds up their combat scores. It is
    /// not cached, so each call reflects the current owned list.
    /// </summary>
    public static int GetAllCombatWeHave()
    {
        int combat = 0;
        for (int t = 0; t < Client.ClientRole.fashionInfo_list.Count; t++)
        {
            combat += new FashionData(CDataMgr.Fashion.GetData(Client.ClientRole.fashionInfo_list[t].id)).FashionCombat;
        }
        return combat;
    }

    /// <summary>
    /// Adds FashionCombat over every table row whose Profession equals the role's occupation, but
    /// only on the first call. Later calls return the cached total, even if the occupation changes,
    /// until TotalCombat is reset below zero.
    /// </summary>
    public static int GetAllCombat()
    {
        if (TotalCombat < 0)
        {
            TotalCombat = 0;
            int count = CDataMgr.Fashion.GetRecordCount();
            for (int i = 0; i < count; i++)
            {
                WDBSheetLine line = CDataMgr.Fashion.GetDataByNumber(i);
                if (line.GetData<int>(WDB_Fashion.Profession) == Client.ClientRole.occupation)
                {
                    TotalCombat += new FashionData(CDataMgr.Fashion.GetData(line.GetData<int>(WDB_Fashion.Id))).FashionCombat;
                }
            }
            return TotalCombat;
        }
        return TotalCombat;
    }

    #region 时分段属性

    /// <summary>
    /// Scans MaxEffectNum slots, each a column pair of id and value, skipping a slot when either is
    /// zero or less. For example, slots (3,50), (0,10) and (5,0) yield one entry, id 3 with value
    /// 50. A new list is built on every read.
    /// </summary>
    public List<EffectAndNum> Effects
    {
        get
        {
            List<EffectAndNum> list = new List<EffectAndNum>();
            for (int i = 0; i < WDB_Fashion.MaxEffectNum; i++)
            {
                int effectId = mLine.GetData<int>(WDB_Fashion.Effects[i, 0]);
                if (effectId <= 0)
                {
                    continue;
                }
                int effectValue = mLine.GetData<int>(WDB_Fashion.Effects[i, 1]);
                if (effectValue <= 0)
                {
                    continue;
                }
                list.Add(new EffectAndNum(effectId, effectValue));
            }
            return list;
        }
    }

    /// <summary>
    /// Scored with the same flag the controller uses for its combat label, so both show the same
    /// number for a fashion.
    /// </summary>
    public int FashionCombat
    {
        get { return EffectAndNum.GetEffectsCombat(Effects, true); }
    }

    public int Profession
    {
        get { return mLine.GetData<int>(WDB_Fashion.Profession); }
    }

    #endregion

    public string FashionIcon
    {
        get
        {
            return mLine.GetData<string>(WDB_Fashion.FashionIcon);
        }
    }

    public string FashionName
    {
        get
        {
            return mLine.GetData<string>(WDB_Fashion.FashionName);
        }
    }

    public string Desc
    {
        get
        {
            return mLine.GetData<string>(WDB_Fashion.Desc);
        }
    }
}
