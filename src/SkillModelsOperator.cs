/*
 * Changes a skill model's numeric fields according to a list of special-effect IDs. The first pass
 * reads each effect row whose skill tree matches the model and folds its three type/param slots
 * into mTypeValueDic, one combined value per effect type. The second pass looks up each type's
 * row, picks the model subclass from its label and the field from its parameter name, and writes
 * the combined value into that field by reflection. The dictionary is static state shared by every
 * call, so it is cleared before and after each call.
 */
using System.Collections.Generic;
using System.Reflection;


public static class SkillModelsOperator
{
    #region Private Define

    /// <summary>
    /// The label decides which model subclass a type applies to; a model of any other subclass is
    /// left unchanged for that type.
    /// </summary>
    private enum SpecialEffectLabelType
    {
        InitiativeSkill = 0,
        Bullet = 1,
        Emitter = 2,
        BulletCreate = 3,
    }

    /// <summary>
    /// This code decides both how values are collected and how the collected value is applied to
    /// the field.
    /// </summary>
    private enum SpecialEffectParamCode
    {
        OnlyPlus = 0,
        OnlyMultiply = 1,
        MultiplyWithPlus = 2,
    }

    #endregion

    /// <summary>
    /// Maps an effect type ID to its combined value while OperateSkillModel is running; it is empty
    /// between calls.
    /// </summary>
    private static Dictionary<int, float> mTypeValueDic = new Dictionary<int, float>(); 

    /// <summary>
    /// 根据一组装备的索引号配置，来修改技能表中的技能参数
    /// </summary>
    /// <param name="specialEffectIdList">装备索引号列表</param> 
    public static void OperateSkillModel(List<int> specialEffectIdList, SkillModelBase model)
    {
        if (specialEffectIdList == null || specialEffectIdList.Count <= 0)
        {
            return;
        }

        // Clears values a previous call may have left behind, since the dictionary is static.
        mTypeValueDic.Clear();

        for (int i = 0; i < specialEffectIdList.Count; i++)
        {
            var line = CDataMgr.SkillSpecialEffectID.GetData(specialEffectIdList[i]);
            if (line != null)
            {
                var skillTreeID = line.GetData<int>(WDB_Skill_SpecialEffectID.SkillTreeID);
                // Effects from another skill tree are ignored, so one effect list can be applied
                // to every model.
                if (model.SkillTreeID == skillTreeID)
                {
                    CalcSpecialEffectValueDic(line);
                }
            }
        }

        var iter = mTypeValueDic.GetEnumerator();
        while (iter.MoveNext())
        {
            OperateSpecialEffectType_Impl(iter.Current.Key, iter.Current.Value, model);
        }

        mTypeValueDic.Clear();
    }

    private static void CalcSpecialEffectValueDic(WDBSheetLine line)
    {
        CalcSpecialEffectValue_Impl(line, WDB_Skill_SpecialEffectID.TypeID1, WDB_Skill_SpecialEffectID.Param1);
        CalcSpecialEffectValue_Impl(line, WDB_Skill_SpecialEffectID.TypeID2, WDB_Skill_SpecialEffectID.Param2);
        CalcSpecialEffectValue_Impl(line, WDB_Skill_SpecialEffectID.TypeID3, WDB_Skill_SpecialEffectID.Param3);
    }

    /// <summary>
    /// A type of zero or less marks an empty slot. A type whose row is missing from
    /// SkillSpecialEffectType is skipped.
    /// </summary>
    private static void CalcSpecialEffectValue_Impl(WDBSheetLine line, int typeFieldId, int paramFieldId)
    {
        var type = line.GetData<int>(typeFieldId);
        if (type <= 0)
        {
            return;
        }

        var typeLine = CDataMgr.SkillSpecialEffectType.GetData(type);

        if (typeLine != null)
        {
            var value = line.GetData<float>(paramFieldId);
            var paramCode = typeLine.GetData<SpecialEffectParamCode>(WDB_Skill_SpecialEffectType.ParamCode);

            switch (paramCode)
            { 
                // Values add up from 0, so params 2 and 3 give 5, which is later added to the
                // field.
                case SpecialEffectParamCode.OnlyPlus:
                    if (!mTypeValueDic.ContainsKey(type))
                    {
                        mTypeValueDic.Add(type, 0.0f);
                    }
                    mTypeValueDic[type] += value;
                    break;
                // Values multiply from 1, so 1.2 and 1.5 give 1.8, which later scales the field.
                case SpecialEffectParamCode.OnlyMultiply:
                    if (!mTypeValueDic.ContainsKey(type))
                    {
                        mTypeValueDic.Add(type, 1.0f);
                    }
                    mTypeValueDic[type] *= value;
                    break;
                // Values add up from a start of 1, so 0.2 and 0.3 give 1.5, and SetFieldValue
                // later multiplies the field by that.
                case SpecialEffectParamCode.MultiplyWithPlus:
                    if (!mTypeValueDic.ContainsKey(type))
                    {
                        mTypeValueDic.Add(type, 1.0f);
                    }
                    mTypeValueDic[type] += value;
                    break;
                default:
                    break;
            }
        }
    }

    private static void OperateSpecialEffectType_Impl(int typeId, float typeValue, SkillModelBase model)
    {
        // ParamCode is read again from the same type row, so applying a value matches how it was
        // collected.
        var line = CDataMgr.SkillSpecialEffectType.GetData(typeId);
        if (line != null)
        {
            var paramName = line.GetData<string>(WDB_Skill_SpecialEffectType.ParamName);
            var paramCode = line.GetData<SpecialEffectParamCode>(WDB_Skill_SpecialEffectType.ParamCode);
            var labelType = line.GetData<SpecialEffectLabelType>(WDB_Skill_SpecialEffectType.LabelType);

            switch (labelType)
            { 
                case SpecialEffectLabelType.InitiativeSkill:
                    if (model is ModelSkill)
                    {
                        // GetField(string) finds only public fields, so a misspelled or non-public
                        // name makes this type do nothing.
                        var info = typeof(ModelSkill).GetField(paramName);
                        if (info != null)
                        {
                           SetFieldValue(info, typeValue, model, paramCode);
                        }
                    }
                    break;
                case SpecialEffectLabelType.Bullet:
                    if (model is ModelBullet)
                    {
                        var info = typeof(ModelBullet).GetField(paramName);
                        if (info != null)
                        {
                           SetFieldValue(info, typeValue, model, paramCode);
                        }
                    }
                    break;
                case SpecialEffectLabelType.BulletCreate:
                    if (model is ModelBulletCreate)
                    {
                        var info = typeof(ModelBulletCreate).GetField(paramName);
                        if (info != null)
                        {
                           SetFieldValue(info, typeValue, model, paramCode);
                        }
                    }
                    break;
                case SpecialEffectLabelType.Emitter:
                    if (model is ModelEmitter)
                    {
                        var info = typeof(ModelEmitter).GetField(paramName);
                        if (info != null)
                        {
                           SetFieldValue(info, typeValue, model, paramCode);
                        }
                    }
                    break;
            }
        }
    }

    private static void SetFieldValue(FieldInfo info, float typeValue, SkillModelBase model, SpecialEffectParamCode paramCode)
    {
        // Convert.ToSingle works with both int and float fields.
        var value = info.GetValue(model);
        float result = 0.0f;
        switch (paramCode)
        {
            case SpecialEffectParamCode.OnlyPlus:
                result = System.Convert.ToSingle(value) + typeValue;
                break;
            case SpecialEffectParamCode.OnlyMultiply:
                result = System.Convert.ToSingle(value) * typeValue;
                break;
            case SpecialEffectParamCode.MultiplyWithPlus:
                // For MultiplyWithPlus the collected value already holds the base of 1 plus the
                // summed params, so here it is multiplied.
                result = System.Convert.ToSingle(value) * typeValue;
                break;
            default:
                break;
        }

        if (value is int)
        {
            // The cast drops the fraction, so an int field of 7 with a factor of 1.5 becomes 10,
            // not 10.5.
            info.SetValue(model, (int)result);
        }
        else if (value is float)
        {
            info.SetValue(model, result);
        }
        else
        {
            // A field of any type other than int or float is not written; the call only logs an
            // error.
            UnityEngine.LKDebug.LogError("Can not convert skill model which Id is " + model.Id + " for equip special Id!");
        }
    }
}
