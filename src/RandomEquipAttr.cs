/*
 * Turns the random attributes sent for an equipment item into display-ready entries ordered by
 * position. For each incoming attribute the constructor looks up the random-attribute table row
 * matching its effect and the equipment level, takes the value and colour index for its rise
 * level, then sorts by EffectPos with a shared comparer. GetRadomEffectRate sums the rate
 * contributions of those entries.
 */
using System;
using System.Collections.Generic;
using net_protocol;
using UnityEngine;

public class RandomAttrSortCompare : IComparer<RandomEquipAttrOne>
{
    int System.Collections.Generic.IComparer<RandomEquipAttrOne>.Compare(RandomEquipAttrOne attr1, RandomEquipAttrOne attr2)
    {
        // Orders ascending by EffectPos; equal positions compare as 0 and List.Sort is not stable,
        // so their relative order may change.
        if (attr1.EffectPos > attr2.EffectPos)
            return 1;
        else if (attr1.EffectPos < attr2.EffectPos)
            return -1;

        return 0;
    }
}



/// <summary>
/// the random attribute or equip item
/// </summary>
public class RandomEquipAttrOne
{
    private int m_nEffectId;        // id of effect
    private int m_nEffectValue;     // value of effect
    private int m_nEffectPos;
    private int m_ncolorIndex;

    public RandomEquipAttrOne(int effectId, int effectVal, int effectPos, int colorIndex)
    {
        m_nEffectId = effectId;
        m_nEffectValue = effectVal;
        m_nEffectPos = effectPos;
        m_ncolorIndex = colorIndex;
    }

    public int EffectId { get { return m_nEffectId; } }
    public int EffectValue { get { return m_nEffectValue; } }
    public int EffectPos { get { return m_nEffectPos; } }

    public string PackDisplayString()
    {
        return string.Format("{0} +{1:d}", CDataMgr.GetPublicEffectString(EffectId), EffectValue);
    }

    public Color GetColor(int level)
    {
        return ColorOperation.GetRandomEffectColorByQuality(m_ncolorIndex);
    }
}

/// <summary>
/// random effect value and order
/// </summary>
public class RandomEquipAttr
{
    //random effect value and order
    private List<RandomEquipAttrOne> m_RandomAttrs = new List<RandomEquipAttrOne>();

    public RandomEquipAttr(List<PBEquipAttr> pbRandomAttr, int equipLevel)
    {
        // Null or empty input keeps the empty list from the field initializer, so RandomAttrs is
        // never null.
        if (pbRandomAttr == null || pbRandomAttr.Count == 0)
        {
            return;
        }
        m_RandomAttrs = new List<RandomEquipAttrOne>(pbRandomAttr.Count);

        for (int i = 0; i < pbRandomAttr.Count; ++i)
        {
            m_RandomAttrs.Add(GetRandomEquipAttrOne(pbRandomAttr[i].id, equipLevel, pbRandomAttr[i].pos, pbRandomAttr[i].rise));
        }

        m_RandomAttrs.Sort(randomAttrSortCompare);
    }

    /// <summary>
    /// One comparer instance is shared by every RandomEquipAttr since it holds no state.
    /// </summary>
    private static RandomAttrSortCompare randomAttrSortCompare = new RandomAttrSortCompare();

    public List<RandomEquipAttrOne> RandomAttrs { get { return m_RandomAttrs; } }
	
	public int GetRadomEffectRate(bool isCheckPro = false)
    {
        float toatlRate = 0f;
		
	    if(RandomAttrs.Count == 0)
	    {		
	        return 0;
        }	
		
        for (int i = 0; i <  RandomAttrs.Count; ++i)
        {
            RandomEquipAttrOne attr = RandomAttrs[i];
			// Effects that CEquipItem does not count toward the rate are skipped.
			if(!CEquipItem.IsAddRate(attr.EffectId))
			{
			    continue;
			}
            float effectRate = CEquipItem.GetEffectRate(attr.EffectId, attr.EffectValue, isCheckPro);
            toatlRate = toatlRate + effectRate;
        }
	
	    // Floors the summed float: rates 2.4 and 1.9 give 4.3, returned as 4.
	    return (int)Math.Floor((double)toatlRate);
    }

    private RandomEquipAttrOne GetRandomEquipAttrOne(int effectId, int equipLevel, int pos, int riseLevel)
    {
        int colorIndex = 1;

        // Matches the effect id first, then picks the row whose LevelMin to LevelMax range
        // contains equipLevel.
        WDBSheetLine eqline = CDataMgr.FirstMatchThenGetMinMaxBetweenMatchLine(CDataMgr.EquipRandomAttr, CEquipRandomTableField.Effect, effectId, CEquipRandomTableField.LevelMin, CEquipRandomTableField.LevelMax, equipLevel);
        if (eqline == null)
        {
            Debug.LogWarning("Equip: GetRandomEquipAttrOne Error : "+effectId+" : "+equipLevel);
            // A missing row still yields an entry, with value 0 and colour index 1, so the
            // attribute keeps its place in the list.
            return new RandomEquipAttrOne(effectId, 0, pos, colorIndex);
        }

        // riseLevel selects the parameter row: column 0 is the effect value, column 1 the colour
        // index.
        int effectValue = eqline.GetData<int>(CEquipRandomTableField.PercentParam[riseLevel, 0]);
        colorIndex = eqline.GetData<int>(CEquipRandomTableField.PercentParam[riseLevel, 1]);
        return new RandomEquipAttrOne(effectId, effectValue, pos, colorIndex);
    }

}
