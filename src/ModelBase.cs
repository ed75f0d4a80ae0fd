using System;
using System.Globalization;
using System.Reflection;

/// <summary>
/// Base of the table records: every public field takes the cell of the table column, or the member
/// of the scene config object, that has its name. Fields with no such column keep their value.
/// </summary>
public class ModelBase
{
    public int Id;
    public string Name;

    public void LoadConfig(WDBData data, WDBSheetLine line)
    {
        if (data != null && line != null)
        {
            int field = 0;
            foreach (FieldInfo info in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (data.GetFieldByName(info.Name, out field))
                {
                    SetValue(info, line.GetData(field));
                }
            }
            // The first column is the record key, whatever the table calls it (ID, SceneID, ...).
            if (!data.GetFieldByName("Id", out field))
            {
                SetValue(GetType().GetField("Id"), line.GetData(0));
            }
        }
    }

    public void ParseJSON(LKJsonObj obj)
    {
        if (obj != null)
        {
            foreach (FieldInfo info in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (obj.ContainsKey(info.Name))
                {
                    SetValue(info, (string)obj[info.Name]);
                }
            }
        }
    }

    public T ShallowClone<T>() where T : ModelBase
    {
        return (T)MemberwiseClone();
    }

    private void SetValue(FieldInfo info, object value)
    {
        Type type = info.FieldType;
        if (value == null || (type != typeof(string) && value is string && ((string)value).Length == 0))
        {
            return;
        }
        if (type == typeof(SafeInteger))
        {
            info.SetValue(this, (SafeInteger)Convert.ToInt32(value, CultureInfo.InvariantCulture));
        }
        else if (type == typeof(string) || type.IsPrimitive)
        {
            info.SetValue(this, Convert.ChangeType(value, type, CultureInfo.InvariantCulture));
        }
    }
}
