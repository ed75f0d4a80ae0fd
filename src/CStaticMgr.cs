/*
 * Maps named fields of many game data tables to int values held in static fields, one class per
 * table. Each class's static constructor runs once, before the class is first used, and fetches
 * its table from a CDataMgr property. It then calls GetFieldByName for each name and writes the
 * result straight into the matching static field through an out argument. Numbered groups of
 * fields are filled in loops that build names such as Eff_1_2 or Rise3 and store the results in
 * fixed-size arrays. In the classes that test for a missing table, the ints stay at 0 when it is
 * null, and any arrays are allocated before that test.
 */
using System;

/// <summary>
/// Each static field holds the int that GetFieldByName gives for the field of the same name in
/// CDataMgr.DragonLevel. C# runs the static constructor before the first read of any of them.
/// </summary>
public class WDB_DragonLevel
{
    public static readonly int DragonId;
    public static readonly int DragonName;
    public static readonly int UnlockDragon;
    public static readonly int Next;
    public static readonly int Award;
    public static readonly int CostItem;
    public static readonly int CostItemNum;
    public static readonly int Enabled;
    public static readonly int PictureColour;
    public static readonly int StarColour;

    static WDB_DragonLevel()
    {
        WDBData dragonLevel = CDataMgr.DragonLevel;
        // Returns before any lookup when the table is null, so every field keeps the default 0 and
        // nothing reports the missing table.
        if (dragonLevel == null)
        {
            return;
        }
        // Static readonly fields may be passed as out arguments only inside this static
        // constructor, so moving these calls into another method would not compile.
        dragonLevel.GetFieldByName("DragonId", out DragonId);
        dragonLevel.GetFieldByName("DragonName", out DragonName);
        dragonLevel.GetFieldByName("UnlockDragon", out UnlockDragon);
        dragonLevel.GetFieldByName("Next", out Next);
        dragonLevel.GetFieldByName("Award", out Award);
        dragonLevel.GetFieldByName("CostItem", out CostItem);
        dragonLevel.GetFieldByName("CostItemNum", out CostItemNum);
        dragonLevel.GetFieldByName("Enabled", out Enabled);
        dragonLevel.GetFieldByName("PictureColour", out PictureColour);
        dragonLevel.GetFieldByName("StarColour", out StarColour);
    }
}


/// <summary>
/// Holds the AttrId lookup plus four pairs of Code and Num lookups from CDataMgr.GameBaseAttr.
/// </summary>
public class WDB_GameBaseAttr
{
    public static readonly int MaxCodeNum;

    public static readonly int AttrId;
    public static readonly int[,] AttrCodes;

    static WDB_GameBaseAttr()
    {
        // MaxCodeNum must be set before the array is sized from it. Read any earlier, it would
        // still be 0 and the array would be 0 by 2.
        MaxCodeNum = 4;
        // Allocated before the null test, so AttrCodes is never null even when the table is
        // missing; its entries then stay 0.
        AttrCodes = new int[MaxCodeNum, 2];
        WDBData dataTbl = CDataMgr.GameBaseAttr;
        if (dataTbl == null)
        {
            return;
        }

        dataTbl.GetFieldByName("AttrId", out AttrId);
        // Row i holds the lookup for Code{i} in column 0 and Num{i} in column 1, so with i from 0
        // to 3 the names run from Code0 and Num0 through Code3 and Num3.
        for (int i = 0; i < MaxCodeNum; ++i)
        {
            dataTbl.GetFieldByName("Code" + i, out AttrCodes[i, 0]);
            dataTbl.GetFieldByName("Num" + i, out AttrCodes[i, 1]);
        }
    }
}


//////////////////////////////////////////////////////////////////
public class WDB_Effects
{
    /// <summary>
    /// Id is filled from the field named ID; the string in each lookup, not the static field's
    /// name, is what must match the table.
    /// </summary>
    public static readonly int Id;
    public static readonly int Name;
    public static readonly int Time;
    public static readonly int RenderMode;
    public static readonly int Colligation;
    public static readonly int X_Dis;
    public static readonly int Y_Dis;
    public static readonly int DepthType;
    public static readonly int Zoom;
    public static readonly int ChangeColor;

    static WDB_Effects()
    {
        WDBData effects = CDataMgr.Effects;
        // Wraps the lookups in a non-null test instead of returning early; either way the fields
        // stay 0 when CDataMgr.Effects is null.
        if (effects != null)
        {
            effects.GetFieldByName("ID", out Id);
            effects.GetFieldByName("Name", out Name);
            effects.GetFieldByName("Time", out Time);
            effects.GetFieldByName("RenderMode", out RenderMode);
            effects.GetFieldByName("Colligation", out Colligation);
            effects.GetFieldByName("X_Dis", out X_Dis);
            effects.GetFieldByName("Y_Dis", out Y_Dis);
            effects.GetFieldByName("DepthType", out DepthType);
            effects.GetFieldByName("Zoom", out Zoom);
            // ChangeColor is read from the field named ChangeRGBA, so renaming the static field
            // leaves the lookup unchanged.
            effects.GetFieldByName("ChangeRGBA", out ChangeColor);
        }

    }
}

/// <summary>
/// Three lookups from CDataMgr.ElementEffect, all left at 0 if that table is null.
/// </summary>
public class WDB_ElementEffect
{
    public static readonly int EffectId;
    public static readonly int UnderAttackDamEffectId;
    public static readonly int BuffID;

    static WDB_ElementEffect()
    {
        WDBData elementEffect = CDataMgr.ElementEffect;
        if (elementEffect != null)
        {
            elementEffect.GetFieldByName("EffectId", out EffectId);
            elementEffect.GetFieldByName("UnderAttackDamEffectId", out UnderAttackDamEffectId);
            elementEffect.GetFieldByName("BuffID", out BuffID);
        }
    }
}

public class WDB_Enchant_Exp
{
    /// <summary>
    /// The lowercase id is filled from the field named ID.
    /// </summary>
    public static readonly int id;
    public static readonly int Exp;

    static WDB_Enchant_Exp()
    {
        WDBData dataTbl = CDataMgr.Enchant_Exp;
        if (dataTbl != null)
        {
            dataTbl.GetFieldByName("ID", out id);
            dataTbl.GetFieldByName("Exp", out Exp);
        }
    }
}

/// <summary>
/// Holds lookups for up to three effects per row of CDataMgr.Enchant_Power, each effect with up to
/// three parameters.
/// </summary>
public class WDB_Enchant_Power
{
    public static readonly int MAX_EFFECT;
    public static readonly int MAX_EFFECT_PARAM_COUNT;

    public static readonly int ID;
    public static readonly int Name;
    public static readonly int PartID;
    public static readonly int Quality;
    public static readonly int Lv;
    public static readonly int[] Effect;
    public static readonly int Percent1;
    public static readonly int[,] EffectParam;

    static WDB_Enchant_Power()
    {
        // Both limits are set before the arrays are sized from them, giving Effect 3 slots and
        // EffectParam a 3 by 3 grid.
        MAX_EFFECT = 3;
        MAX_EFFECT_PARAM_COUNT = 3;
        Effect = new int[MAX_EFFECT];
        EffectParam = new int[MAX_EFFECT, MAX_EFFECT_PARAM_COUNT];
        WDBData dataTbl = CDataMgr.Enchant_Power;
        if (dataTbl != null)
        {
            dataTbl.GetFieldByName("ID", out ID);
            dataTbl.GetFieldByName("Name", out Name);
            dataTbl.GetFieldByName("PartID", out PartID);
            dataTbl.GetFieldByName("Quality", out Quality);
            dataTbl.GetFieldByName("Lv", out Lv);

            // Names are one-based while slots are zero-based. For example, i = 0 reads Eff_1 into
            // Effect[0], and with j = 1 it reads Eff_1_2 into EffectParam[0, 1].
            for (int i = 0; i < MAX_EFFECT; ++i)
            {
                // The {0:d} format writes the integer in plain decimal with no padding, so the
                // names are Eff_1 and not Eff_01.
                dataTbl.GetFieldByName(String.Format("Eff_{0:d}", i + 1), out Effect[i]);
                for (int j = 0; j < MAX_EFFECT_PARAM_COUNT; ++j)
                {
                    dataTbl.GetFieldByName(String.Format("Eff_{0:d}_{1:d}", i + 1, j + 1), out EffectParam[i, j]);
                }
            }

            dataTbl.GetFieldByName("Percent1", out Percent1);
        }
    }
}


/// <summary>
/// Although it derives from MonoBehaviour, it declares only static fields and a static constructor,
/// which fills them from CDataMgr.Enchant_Progress.
/// </summary>
public class WDB_Enchant_Progress : UnityEngine.MonoBehaviour
{
    public static readonly int ID;
    public static readonly int Desc;
    public static readonly int Expend;
    public static readonly int Expend_1;
    public static readonly int Expend_2;
    public static readonly int Money;
    static WDB_Enchant_Progress()
    {
        WDBData element = CDataMgr.Enchant_Progress;
        if (element != null)
        {
            element.GetFieldByName("ID", out ID);
            element.GetFieldByName("Desc", out Desc);
            element.GetFieldByName("Expend", out Expend);
            element.GetFieldByName("Expend_1", out Expend_1);
            element.GetFieldByName("Expend_2", out Expend_2);
            element.GetFieldByName("Money", out Money);
        }
    }
}


/// <summary>
/// Slot numbers run from 1 for BODY to 7 for RUNE, and MAX is 8, one more than the highest. These
/// are static readonly rather than const, so callers read the values at run time instead of
/// compiling them in.
/// </summary>
public class EquipSlot
{
    public static readonly int BODY = 1;
    public static readonly int HEAD = 2;
    public static readonly int SHOE = 3;
    public static readonly int NECKLACE = 4;
    public static readonly int RING = 5;
    public static readonly int BELT = 6;
    public static readonly int RUNE = 7;
    public static readonly int MAX = 8;
    public static readonly int WEAPON;
}


public static class WDB_EquipConfig
{
    public static readonly int ID;
    public static readonly int Quality;
    public static readonly int StarMax;
    public static readonly int Property;
    public static readonly int Desc;
    public static readonly int Desc_1;


    static WDB_EquipConfig()
    {
        // GetFieldByName is called on this table with no null test. If CDataMgr.EquipPartConfig is
        // null, the NullReferenceException surfaces as a TypeInitializationException at the first
        // use of WDB_EquipConfig, and every later use of the class throws again.
        WDBData equipPartConfig = CDataMgr.EquipPartConfig;

        equipPartConfig.GetFieldByName("ID", out ID);
        equipPartConfig.GetFieldByName("Quality", out Quality);
        equipPartConfig.GetFieldByName("StarMax", out StarMax);
        equipPartConfig.GetFieldByName("Property", out Property);

        equipPartConfig.GetFieldByName("Desc", out Desc);
        equipPartConfig.GetFieldByName("Desc_1", out Desc_1);
    }
}


public class CEquipCraftTableConst
{
    /// <summary>
    /// Sets both the length of the two material arrays in CEquipCraftTableField and how many
    /// Material and Count names that class reads.
    /// </summary>
    public static readonly int MAX_MATERIAL_COUNT = 4;
}

public class CEquipCraftTableField
{
    public static readonly int ID;
    public static readonly int Name;
    public static readonly int Description;
    public static readonly int EquipItem;
    public static readonly int[] MaterialIndex;
    public static readonly int[] MaterialCount;
    public static readonly int Money;
    public static readonly int Success;

    static CEquipCraftTableField()
    {
        // Reading CEquipCraftTableConst here makes its static field initialise first. Both arrays
        // are allocated even when the table is null.
        MaterialIndex = new int[CEquipCraftTableConst.MAX_MATERIAL_COUNT];
        MaterialCount = new int[CEquipCraftTableConst.MAX_MATERIAL_COUNT];
        WDBData dataTbl = CDataMgr.EquipCraft;
        if (dataTbl != null)
        {
            dataTbl.GetFieldByName("ID", out ID);
            dataTbl.GetFieldByName("Name", out Name);
            dataTbl.GetFieldByName("Description", out Description);
            dataTbl.GetFieldByName("EquipItem", out EquipItem);
            // Runs from 1 to 4 inclusive to match one-based names: i = 1 reads Material1 and
            // Count1 into slot 0, and i = 4 reads Material4 and Count4 into slot 3.
            for (int i = 1; i <= CEquipCraftTableConst.MAX_MATERIAL_COUNT; ++i)
            {
                dataTbl.GetFieldByName(String.Format("Material{0:d}", i), out MaterialIndex[i - 1]);
                dataTbl.GetFieldByName(String.Format("Count{0:d}", i), out MaterialCount[i - 1]);
            }
            dataTbl.GetFieldByName("Money", out Money);
            dataTbl.GetFieldByName("Success", out Success);
        }
    }
}


/// <summary>
/// Five lookups from CDataMgr.EquipExtraEffectsPro; a null table leaves all of them 0.
/// </summary>
public static class WDB_EquipExtraEffectsPro
{
    public static readonly int ID;
    public static readonly int Desc;
    public static readonly int EffectClass;
    public static readonly int PrefixLevel;
    public static readonly int PrefixLevelName;

    static WDB_EquipExtraEffectsPro()
    {
        WDBData dataTbl = CDataMgr.EquipExtraEffectsPro;
        if (dataTbl == null)
        {
            return;
        }

        dataTbl.GetFieldByName("ID", out ID);
        dataTbl.GetFieldByName("Desc", out Desc);
        dataTbl.GetFieldByName("EffectClass", out EffectClass);
        dataTbl.GetFieldByName("PrefixLevel", out PrefixLevel);
        dataTbl.GetFieldByName("PrefixLevelName", out PrefixLevelName);

    }
}


/// <summary>
/// Unlike most classes here, these fields are not readonly, so any code can reassign them after the
/// constructor runs, including MaxEffectCount after EffectIDs has already been sized from it.
/// </summary>
public static class WDB_EquipExtraEffectsClass
{
    public static int MaxEffectCount;
    public static int EffectClass;
    public static int[] EffectIDs;

    static WDB_EquipExtraEffectsClass()
    {
        MaxEffectCount = 4;
        EffectIDs = new int[MaxEffectCount];
        WDBData dataTbl = CDataMgr.EquipExtraEffectsClass;
        if (dataTbl == null)
        {
            return;
        }

        dataTbl.GetFieldByName("EffectClass", out EffectClass);

        // Names run from EffectID1 to EffectID4 while slots run from 0 to 3, hence the i - 1.
        for (int i = 1; i <= MaxEffectCount; i++)
        {
            dataTbl.GetFieldByName("EffectID" + i, out EffectIDs[i - 1]);
        }

    }
}

/// <summary>
/// Lookups for up to six particle entries per row of CDataMgr.EquipGroupParticle, each entry spread
/// over four parallel arrays.
/// </summary>
public static class WDB_EquipGroupParticle
{
    public static readonly int MaxParticleCount;
    public static readonly int ID;
    public static readonly int[] SpecialEffect;
    public static readonly int[] Bone;
    public static readonly int[] Layer;
    public static readonly int[] Colour;
    public static readonly int ChangeColor;
    public static readonly int Light;

    static WDB_EquipGroupParticle()
    {
        // All four arrays get MaxParticleCount slots, so index i in each of them refers to the
        // same particle entry.
        MaxParticleCount = 6;
        SpecialEffect = new int[MaxParticleCount];
        Bone = new int[MaxParticleCount];
        Layer = new int[MaxParticleCount];
        Colour = new int[MaxParticleCount];

        WDBData dataTbl = CDataMgr.EquipGroupParticle;
        if (dataTbl == null)
        {
            return;
        }

        dataTbl.GetFieldByName("ID", out ID);
        dataTbl.GetFieldByName("ChangeColor", out ChangeColor);
        dataTbl.GetFieldByName("Light", out Light);

        // These names are zero-based with an underscore: i = 0 reads SpecialEffect_0, Bone_0,
        // Layer_0 and Colour_0, and i = 5 reads the _5 set.
        for (int i = 0; i < MaxParticleCount; i++)
        {
            dataTbl.GetFieldByName("SpecialEffect_" + i, out SpecialEffect[i]);
            dataTbl.GetFieldByName("Bone_" + i, out Bone[i]);
            dataTbl.GetFieldByName("Layer_" + i, out Layer[i]);
            dataTbl.GetFieldByName("Colour_" + i, out Colour[i]);
        }
    }
}

/// <summary>
/// Eight single lookups from CDataMgr.EquipPartStar.
/// </summary>
public static class WDB_EquipPartStar
{
    public static readonly int ID;
    public static readonly int Star;
    public static readonly int Step;
    public static readonly int Property;
    public static readonly int Money;
    public static readonly int Need;
    public static readonly int Num;
    public static readonly int StarNum;
    static WDB_EquipPartStar()
    {
        // As in WDB_EquipConfig, no null test comes before the lookups, so a null table makes the
        // first use of this class throw a TypeInitializationException.
        WDBData equipPartConfig = CDataMgr.EquipPartStar;

        equipPartConfig.GetFieldByName("ID", out ID);
        equipPartConfig.GetFieldByName("Star", out Star);
        equipPartConfig.GetFieldByName("Step", out Step);
        equipPartConfig.GetFieldByName("Property", out Property);
        equipPartConfig.GetFieldByName("Money", out Money);
        equipPartConfig.GetFieldByName("Need", out Need);
        equipPartConfig.GetFieldByName("Num", out Num);
        equipPartConfig.GetFieldByName("StarNum", out StarNum);

    }
}


//////////////////////////////////////////////////////////
public class CEquipRandomTableField
{
    /// <summary>
    /// The level bounds come from fields named EquiLvMin and EquiLvMax and are stored as LevelMin
    /// and LevelMax.
    /// </summary>
    public static readonly int ID;
    public static readonly int Effect;
    public static readonly int LevelMin;
    public static readonly int LevelMax;
    public static readonly int MAX_PARAM_COUNT;
    public static readonly int[,] PercentParam;
    static CEquipRandomTableField()
    {
        // PercentParam has seven rows of two, with column 0 for Rise{i} and column 1 for
        // Colour{i}.
        MAX_PARAM_COUNT = 7;
        PercentParam = new int[MAX_PARAM_COUNT, 2];
        WDBData dataTbl = CDataMgr.EquipRandomAttr;
        if (dataTbl != null)
        {
            dataTbl.GetFieldByName("ID", out ID);
            dataTbl.GetFieldByName("Effect", out Effect);
            dataTbl.GetFieldByName("EquiLvMin", out LevelMin);
            dataTbl.GetFieldByName("EquiLvMax", out LevelMax);
            // i runs from 0 to 6 with no one-based offset, so the names go from Rise0 and Colour0
            // through Rise6 and Colour6.
            for (int i = 0; i < MAX_PARAM_COUNT; ++i)
            {
                dataTbl.GetFieldByName(String.Format("Rise{0:d}", i), out PercentParam[i, 0]);
                dataTbl.GetFieldByName(String.Format("Colour{0:d}", i), out PercentParam[i, 1]);
            }
        }
        else
        {
            // The only class here that reports a missing table, through Unity's warning log. Its
            // fields still stay 0 and PercentParam stays allocated.
            UnityEngine.Debug.LogWarning("CDataMgr.EquipRandomAttr Is Null");
        }
    }
}


//////////////////////////////////////////////////////////
public static class WDB_EquipRecommend
{
    /// <summary>
    /// Five lookups from CDataMgr.EquipRecommend, none of them an ID field.
    /// </summary>
    public static readonly int Quality;
    public static readonly int PlayLvMin;
    public static readonly int PlayLvMax;
    public static readonly int PartID;
    public static readonly int SceneID;

    static WDB_EquipRecommend()
    {
        WDBData dataTbl = CDataMgr.EquipRecommend;
        if (dataTbl == null)
        {
            return;
        }

        dataTbl.GetFieldByName("Quality", out Quality);
        dataTbl.GetFieldByName("PlayLvMin", out PlayLvMin);
        dataTbl.GetFieldByName("PlayLvMax", out PlayLvMax);
        dataTbl.GetFieldByName("PartID", out PartID);
        dataTbl.GetFieldByName("SceneID", out SceneID);
    }
}

/// <summary>
/// Reads the single money pair MoneyType0 and MoneyCord0 into plain fields, whereas
/// CEquipWashTableField reads the same names into an array.
/// </summary>
public static class WDB_EquipRefactor
{
    public static readonly int ID;
    public static readonly int PrefixLevel;
    public static readonly int Quality;
    public static readonly int EquiLvMin;
    public static readonly int EquiLvMax;
    public static readonly int UseItem;
    public static readonly int UseItems;
    public static readonly int MoneyType0;
    public static readonly int MoneyCord0;

    static WDB_EquipRefactor()
    {
        WDBData dataTbl = CDataMgr.EquipRefactor;
        if (dataTbl == null)
        {
            return;
        }

        dataTbl.GetFieldByName("ID", out ID);
        dataTbl.GetFieldByName("PrefixLevel", out PrefixLevel);
        dataTbl.GetFieldByName("Quality", out Quality);
        dataTbl.GetFieldByName("EquiLvMin", out EquiLvMin);
        dataTbl.GetFieldByName("EquiLvMax", out EquiLvMax);
        dataTbl.GetFieldByName("UseItem", out UseItem);
        dataTbl.GetFieldByName("UseItems", out UseItems);
        dataTbl.GetFieldByName("MoneyType0", out MoneyType0);
        dataTbl.GetFieldByName("MoneyCord0", out MoneyCord0);
    }
}

/// <summary>
/// From CDataMgr.EquipResolve it reads quality and level bounds, one money field from MoneyCord0,
/// and five item and count pairs.
/// </summary>
public class CEquipResolveTableField
{
    public static readonly int MAX_RESOVLE_ITEM;
    public static readonly int Quality;
    public static readonly int LvMin;
    public static readonly int LvMax;
    public static readonly int[,] ResolveItem;
    public static readonly int MoneyCost;
    static CEquipResolveTableField()
    {
        MAX_RESOVLE_ITEM = 5;
        ResolveItem = new int[MAX_RESOVLE_ITEM, 2];
        WDBData dataTbl = CDataMgr.EquipResolve;
        if (dataTbl != null)
        {
            dataTbl.GetFieldByName("Quality", out Quality);
            dataTbl.GetFieldByName("EquiLvMin", out LvMin);
            dataTbl.GetFieldByName("EquiLvMax", out LvMax);
            dataTbl.GetFieldByName("MoneyCord0", out MoneyCost);
            // Row i pairs ResolveItem{i} in column 0 with BaseNum{i} in column 1, for i from 0 to
            // 4.
            for (int i = 0; i < MAX_RESOVLE_ITEM; ++i)
            {
                dataTbl.GetFieldByName(String.Format("ResolveItem{0:d}", i), out ResolveItem[i, 0]);
                dataTbl.GetFieldByName(String.Format("BaseNum{0:d}", i), out ResolveItem[i, 1]);
            }
        }
    }
}

/// <summary>
/// Three single lookups plus three effect and amount pairs per row of CDataMgr.EquipResonate.
/// </summary>
public static class WDB_EquipResonate
{
    public static readonly int MaxEffectNum;
    public static readonly int LvID;
    public static readonly int Profession;
    public static readonly int AllMaterLv;
    public static readonly int[,] Effect;

    static WDB_EquipResonate()
    {
        MaxEffectNum = 3;
        Effect = new int[MaxEffectNum, 2];
        WDBData dataTbl = CDataMgr.EquipResonate;
        if (dataTbl == null)
        {
            return;
        }

        dataTbl.GetFieldByName("LvID", out LvID);
        dataTbl.GetFieldByName("Profession", out Profession);
        dataTbl.GetFieldByName("AllMaterLv", out AllMaterLv);
        // Effect[i, 0] comes from Effect_i and Effect[i, 1] from the lowercase num_i, so i from 0
        // to 2 reads Effect_0 and num_0 through Effect_2 and num_2.
        for (int i = 0; i < MaxEffectNum; ++i)
        {
            dataTbl.GetFieldByName("Effect_" + i, out Effect[i, 0]);
            dataTbl.GetFieldByName("num_" + i, out Effect[i, 1]);
        }
    }
}

public static class WDB_EquipSpecialEffect
{
    /// <summary>
    /// MaxEffectNum is private, unlike the matching field in WDB_EquipResonate, so outside code can
    /// get the row count only from the Effects array itself.
    /// </summary>
    private static readonly int MaxEffectNum;
    public static readonly int ID;
    public static readonly int Type;
    public static readonly int Desc;
    public static readonly int[,] Effects;
    public static readonly int Pro;
    public static readonly int reduce_pro;
    public static readonly int Bullets;
    public static readonly int SpecialEffectId;
    public static readonly int BattleNum;
    static WDB_EquipSpecialEffect()
    {
        MaxEffectNum = 3;
        Effects = new int[MaxEffectNum, 2];

        WDBData dataTbl = CDataMgr.EquipSpecialEffect;
        if (dataTbl == null)
        {
            return;
        }

        dataTbl.GetFieldByName("ID", out ID);
        dataTbl.GetFieldByName("Type", out Type);
        dataTbl.GetFieldByName("Desc", out Desc);

        dataTbl.GetFieldByName("Pro", out Pro);
        dataTbl.GetFieldByName("SpecialEffectId", out SpecialEffectId);
        dataTbl.GetFieldByName("reduce_pro", out reduce_pro);
        dataTbl.GetFieldByName("Bullets", out Bullets);
        dataTbl.GetFieldByName("BattleNum", out BattleNum);

        // Uses the same Effect_ and num_ names as WDB_EquipResonate, filling three rows.
        for (int i = 0; i < MaxEffectNum; ++i)
        {
            dataTbl.GetFieldByName("Effect_" + i, out Effects[i, 0]);
            dataTbl.GetFieldByName("num_" + i, out Effects[i, 1]);
        }
    }
}

//////////////////////////////////////////////////////////
public class CEquipUpStarTableField
{
    /// <summary>
    /// Seven single lookups from CDataMgr.EquipUpStar, with no array fields.
    /// </summary>
    public static readonly int StarLv;
    public static readonly int UpStarPro;
    public static readonly int Money0;
    public static readonly int Money1;
    public static readonly int CostItem;
    public static readonly int CostItemNum;
    public static readonly int ResolveNum0;
    static CEquipUpStarTableField()
    {
        WDBData dataTbl = CDataMgr.EquipUpStar;
        if (dataTbl != null)
        {
            dataTbl.GetFieldByName("StarLv", out StarLv);
            dataTbl.GetFieldByName("UpStarPro", out UpStarPro);
            dataTbl.GetFieldByName("Money0", out Money0);
            dataTbl.GetFieldByName("Money1", out Money1);
            dataTbl.GetFieldByName("CostItem", out CostItem);
            dataTbl.GetFieldByName("CostItemNum", out CostItemNum);
            dataTbl.GetFieldByName("ResolveNum0", out ResolveNum0);
        }
    }
}

public static class WDB_EquipUpStarId
{
    public static readonly int UpStarId;
    public static readonly int MinUpStar;
    public static readonly int MaxUpStar;
    public static readonly int[] Effect;

    static WDB_EquipUpStarId()
    {
        // The array length and the loop bound below both come from CEquipTableField.MAX_EFFECT, so
        // they change together.
        Effect = new int[CEquipTableField.MAX_EFFECT];
        WDBData dataTbl = CDataMgr.EquipUpStarId;
        if (dataTbl == null)
        {
            return;
        }

        dataTbl.GetFieldByName("UpStarId", out UpStarId);
        dataTbl.GetFieldByName("MinUpStar", out MinUpStar);
        dataTbl.GetFieldByName("MaxUpStar", out MaxUpStar);
        // Reads Num0, Num1 and so on, up to Num{MAX_EFFECT - 1}, into the Effect slot with the
        // same index.
        for (int i = 0; i < CEquipTableField.MAX_EFFECT; ++i)
        {
            dataTbl.GetFieldByName("Num" + i, out Effect[i]);
        }
    }
}

//////////////////////////////////////////////////////////
public class EquipUpStarLuckyTableField
{
    public static readonly int LuckyItemID;
    public static readonly int LuckyNum;

    static EquipUpStarLuckyTableField()
    {
        WDBData dataTbl = CDataMgr.EquipUpStarLucky;
        if (dataTbl != null)
        {
            // The lookup names are LucyID and LucyNum as written, which differ from the field
            // names; the table must use these exact names.
            dataTbl.GetFieldByName("LucyID", out LuckyItemID);
            dataTbl.GetFieldByName("LucyNum", out LuckyNum);
        }
    }
}


//////////////////////////////////////////////////////////
public class CEquipWashTableField
{
    public static readonly int MAX_WASH_MONEY;
    public static readonly int Quality;
    public static readonly int LvMin;
    public static readonly int LvMax;
    public static readonly int ItemCost;
    public static readonly int ItemCostCount;
    public static readonly int[,] MoneyCost;
    static CEquipWashTableField()
    {
        // MAX_WASH_MONEY is 1, so MoneyCost is 1 by 2 and the loop reads only MoneyType0 into
        // MoneyCost[0, 0] and MoneyCord0 into MoneyCost[0, 1].
        MAX_WASH_MONEY = 1;
        MoneyCost = new int[MAX_WASH_MONEY, 2];
        WDBData dataTbl = CDataMgr.EquipWash;
        if (dataTbl != null)
        {
            dataTbl.GetFieldByName("Quality", out Quality);
            dataTbl.GetFieldByName("EquiLvMin", out LvMin);
            dataTbl.GetFieldByName("EquiLvMax", out LvMax);
            // ItemCost and ItemCostCount come from fields named UseItem and UseItems.
            dataTbl.GetFieldByName("UseItem", out ItemCost);
            dataTbl.GetFieldByName("UseItems", out ItemCostCount);
            for (int i = 0; i < MAX_WASH_MONEY; ++i)
            {
                dataTbl.GetFieldByName(String.Format("MoneyType{0:d}", i), out MoneyCost[i, 0]);
                dataTbl.GetFieldByName(String.Format("MoneyCord{0:d}", i), out MoneyCost[i, 1]);
            }
        }
    }
}

public class CEquipWashCostTableField
{
    /// <summary>
    /// Five lookups from CDataMgr.EquipWashCost, left at 0 when the table is null.
    /// </summary>
    public static readonly int ID;
    public static readonly int Type;
    public static readonly int Quality;
    public static readonly int Goldmul;
    public static readonly int Itemmul;

    static CEquipWashCostTableField()
    {
        WDBData dataTbl = CDataMgr.EquipWashCost;
        if (dataTbl != null)
        {
            dataTbl.GetFieldByName("ID", out ID);
            dataTbl.GetFieldByName("Type", out Type);
            dataTbl.GetFieldByName("Quality", out Quality);
            dataTbl.GetFieldByName("Goldmul", out Goldmul);
            dataTbl.GetFieldByName("Itemmul", out Itemmul);
        }
    }
}

public static class WDB_Fashion
{
    /// <summary>
    /// A const, so its -1 is compiled into any code that uses it; the static constructor neither
    /// reads nor sets it.
    /// </summary>
    public const int InvalidFashionId = -1;

    public static readonly int Id;
    public static readonly int BodyModel;
    public static readonly int WeaponModel;
    public static readonly int FashionType;
    public static readonly int FashionName;
    public static readonly int Desc;
    public static readonly int Profession;
    public static readonly int FashionIcon;
    public static readonly int Actor;
    public static readonly int BattlePro;
    public static readonly int VipLv;
    public static readonly int CostType;
    public static readonly int Expend;
    public static readonly int MaxEffectNum;
    public static readonly int[,] Effects;

    public static readonly int Image_Scale;
    public static readonly int Dis_Y;
    public static readonly int ParticleName;
    
    static WDB_Fashion()
    {
        // Ten effect rows, with Effects[i, 0] from Effect_i and Effects[i, 1] from num_i for i
        // from 0 to 9. The array is allocated before the null test, so it is never null.
        MaxEffectNum = 10;
        Effects = new int[MaxEffectNum, 2];

        WDBData dataTbl = CDataMgr.Fashion;
        if (dataTbl == null)
        {
            return;
        }

        dataTbl.GetFieldByName("Id", out Id);
        dataTbl.GetFieldByName("BodyModel", out BodyModel);
        dataTbl.GetFieldByName("WeaponModel", out WeaponModel);
        dataTbl.GetFieldByName("FashionType", out FashionType);
        dataTbl.GetFieldByName("FashionName", out FashionName);
        dataTbl.GetFieldByName("Desc", out Desc);
        dataTbl.GetFieldByName("Profession", out Profession);
        dataTbl.GetFieldByName("FashionIcon", out FashionIcon);
        dataTbl.GetFieldByName("Actor", out Actor);
        dataTbl.GetFieldByName("BattlePro", out BattlePro);
        dataTbl.GetFieldByName("VipLv", out VipLv);
        dataTbl.GetFieldByName("CostType", out CostType);
        dataTbl.GetFieldByName("Expend", out Expend);
        dataTbl.GetFieldByName("Image_Scale", out Image_Scale);
        dataTbl.GetFieldByName("Dis_Y", out Dis_Y);
        dataTbl.GetFieldByName("ParticleName", out ParticleName);


        for (int i = 0; i < MaxEffectNum; ++i)
        {
            dataTbl.GetFieldByName("Effect_" + i, out Effects[i, 0]);
            dataTbl.GetFieldByName("num_" + i, out Effects[i, 1]);
        }
    }


}


public class WDB_FiledBossConfig
{
    /// <summary>
    /// Five lookups from CDataMgr.FieldBossConfig, all 0 when that table is null.
    /// </summary>
    public static readonly int ID;
    public static readonly int SceneName;
    public static readonly int RelivePoint;
    public static readonly int BossBornPoint;
    public static readonly int PlayerBornPointGroup;

    static WDB_FiledBossConfig()
    {
        WDBData dataTbl = CDataMgr.FieldBossConfig;
        if (dataTbl != null)
        {
            dataTbl.GetFieldByName("ID", out ID);
            dataTbl.GetFieldByName("SceneName", out SceneName);
            dataTbl.GetFieldByName("RelivePoint", out RelivePoint);
            dataTbl.GetFieldByName("BossBornPoint", out BossBornPoint);
            dataTbl.GetFieldByName("PlayerBornPointGroup", out PlayerBornPointGroup);
        }
    }
}
