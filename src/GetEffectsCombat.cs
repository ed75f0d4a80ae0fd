/*
 * Stores effect id and amount pairs, formats them as display text, sums their combat value and
 * merges lists by id. GetEffectsCombat adds each entry's float value from CEquipItem.GetEffectRate
 * and rounds the total up; CombineEffects folds source amounts into matching destination entries
 * or appends new ones.
 */
using System;
using System.Collections.Generic;

public class EffectNumsAndTitle
{
    public List<EffectAndNum> effects;
    public string title;

    public EffectNumsAndTitle(List<EffectAndNum> effects, string title)
    {
        this.effects = effects;
        this.title = title;
    }
}

public struct EffectAndNum
{
    public int EffectId;
    public int EffectNum;

    public EffectAndNum(int effectId, int effectNum)
    {
        EffectId = effectId;
        EffectNum = effectNum;
    }

    public string PackEffectString()
    {
        return string.Format("{0} +{1:d}", CDataMgr.GetPublicEffectString(EffectId), EffectNum);
    }

    public string PackEffectColorString()
    {
        return string.Format("{0} [6fff21]+{1:d}[-]", CDataMgr.GetPublicEffectString(EffectId), EffectNum);
    }

    public string PackEffectColorEasyString()
    {
        return string.Format("{0} [6fff21]+{1:d}[-]", CDataMgr.GetPublicEffectEasyString(EffectId), EffectNum);
    }

    public string PackEffectColorEasyStringWithRate(int rate)
    {
        // Rate is in units of one ten-thousandth: EffectNum 200 with rate 500 gives 200 + (int)10f
        // = 210; the cast drops any fraction.
        return string.Format("{0} [6fff21]+{1:d}[-]", CDataMgr.GetPublicEffectEasyString(EffectId), EffectNum + (int)(EffectNum * rate/10000f));
    }

    public string PackEffectGrennColorEasyString()
    {
        return string.Format("[6fff21]{0} +{1:d}[-]", CDataMgr.GetPublicEffectEasyString(EffectId), EffectNum);
    }

    /// <summary>
    /// 计算单个效果区的战力
    /// </summary>
    public float GetCombat(bool checkPro)
    {
        float effectCombat = CEquipItem.GetEffectRate(EffectId, EffectNum, checkPro);
        return effectCombat;
    }

    /// <summary>
    /// 计算效果区总的战力
    /// </summary>
    public static int GetEffectsCombat(List<EffectAndNum> effects,bool checkPro = true)
    {
        float combat = 0;
        for (int i = 0; i < effects.Count; i++)
        {
            combat += effects[i].GetCombat(checkPro);
        }

        // Rounds up once over the summed floats, so 12.1 becomes 13; an empty list gives 0.
        return (int) Math.Ceiling(combat);
    }

    /// <summary>
    /// 合并多个区域
    /// </summary>
    public static void CombineEffects(ref List<EffectAndNum> dest, List<EffectAndNum> srcs)
    {
        for (int i = 0; i < srcs.Count; i++)
        {
            EffectAndNum effect = srcs[i];
            bool isFind = false;
            for (int j = 0; j < dest.Count; j++)
            {
                if (dest[j].EffectId == effect.EffectId)
                {
                    // The list indexer returns a copy of the struct, so a new value must be
                    // written back to change dest.
                    dest[j] = new EffectAndNum(effect.EffectId,dest[j].EffectNum + effect.EffectNum);
                    isFind = true;
                    break;
                }
            }
            if (!isFind)
            {
                // Later sources with the same id then find this entry and add to it.
                dest.Add(effect);
            }
        }
    }
}
