/*
 * Fills three labels with a ring's name, grade and summed effect bonuses. SetEffectInfo adds up a
 * per-level bonus for two effect slots over every element in the list. Each lookup in
 * GetEffectAddNum also stores the matched row's effect ids in eff1 and eff2 as a side effect.
 * GetEffectAddLbl then reads those fields, so the label can only be built after the summing loop
 * has run. If no element matches any row, eff1 and eff2 keep whatever values an earlier call left.
 */
using net_protocol;
using System.Collections.Generic;
using UnityEngine;

public class AttriEffectInfoController : MonoBehaviour
{
    public UILabel mNameInfo;
    public UILabel mGradeInfo;
    public UILabel mEffectInfo;
    private int eff1;
    private int eff2;

    public void SetNameInfo(string str)
    {
        mNameInfo.text = str;
    }

    public void SetGradeInfo(int level)
    {
        // Grade 0 shows text 8013 followed by "  ????". Any other grade formats text 47556 with
        // the level.
        string str = level == 0 ? CDataMgr.GetText(8013) + "  ????" : string.Format(CDataMgr.GetText(47556), level);
        mGradeInfo.text = str;
    }

    public void SetEffectInfo(int type, int level, List<PBRingElem> elem_list)
    {
        // At level 0 the effect label is blanked without scanning the table, so eff1 and eff2 are
        // left unchanged.
        string lbl = level == 0 ? string.Empty : GetSumAddLbl(type, elem_list);
        mEffectInfo.text = lbl;
    }

    string GetSumAddLbl(int type, List<PBRingElem> elem_list)
    {
        // Slot 0 accumulates the Eff_1_1 column and slot 1 accumulates Eff_2_1. For example,
        // elements at levels 2 and 3 whose rows hold Eff_1_1 values 5 and 8 give effectAdd[0] =
        // 13.
        int[] effectAdd = new int[2] { 0, 0 };
        for (int i = 0; i < 2; i++)
        {
            for (int j = 0; j <elem_list.Count; j++)
            {
                int add = GetEffectAddNum(type, elem_list[j].level, i);
                effectAdd[i] = effectAdd[i] + add; 
            }
        }
        return GetEffectAddLbl(type, effectAdd);
    }

    /// <summary>
    /// 属性：效果1 = 效果1=mBuffer卡表.name+': '+ mBuffer卡表.TitleInfo+'+'+钻石属性转换表.Eff_1_1;
    /// </summary>
    int GetEffectAddNum(int type, int level, int effectType)
    {
        // Scans the table linearly and returns the bonus from the first row whose Type and Level
        // both match. It returns 0 when no row matches.
        int cnt = CDataMgr.Ring_Element.GetRecordCount();
        for (int i = 0; i < cnt; i++)
        {
            WDBSheetLine data = CDataMgr.Ring_Element.GetDataByNumber(i);
            if (data != null)
            {
                int temType = data.GetData<int>(WDB_Ring_Element.Type);
                int temLevel = data.GetData<int>(WDB_Ring_Element.Level);
                if (temType == type && temLevel == level)
                {
                    eff1 = data.GetData<int>(WDB_Ring_Element.Effect_1);
                    eff2 = 0;
                    // type is used one-based here, as index type-1 into SelectRingList. The second
                    // effect id is kept only while that ring is open.
                    if (Client.MagicRingMgr.SelectRingList()[type -1].open)
                        eff2 = data.GetData<int>(WDB_Ring_Element.Effect_2);
                   
                    // The returned bonus is read whether or not the ring is open. Only eff2, and
                    // with it the second label line, depends on the open flag.
                    int eff = effectType == 0 ? WDB_Ring_Element.Eff_1_1 : WDB_Ring_Element.Eff_2_1;
                    return data.GetData<int>(eff);
                }
            }
        }
        return 0;
    }

    string GetEffectAddLbl(int type, int[] effectAdd)
    {
        string lbl = string.Empty;
        // An id of 0 or less hides its line. The newline is added only when both lines are shown.
        if (eff1 > 0)
        {
            lbl = GetFinalContent(type, eff1, effectAdd[0]);
            if (eff2 > 0)
                lbl += "\n";
        }
        if (eff2 > 0)
        {
            lbl += GetFinalContent(type, eff2, effectAdd[1]);
        }
        return lbl;
    }

    string GetFinalContent(int type, int eff, int effectAdd)
    {
        // Takes the MBuffer row's Name for the effect id and passes it through GetCorrespondByType
        // for this type. It then appends the bonus in green, e.g. "+13".
        return Client.MagicRingMgr.GetCorrespondByType(type, CDataMgr.MBuffers.GetData<string>(eff, WDB_MBuffer.Name)) + ColorOperation.MakeGreenColor("+" + effectAdd);
    }
}
