using System.Collections.Generic;
using System.Text;

/// <summary>
/// One node of a parsed JSON text: an object (data is a Dictionary of string to LKJsonObj), an
/// array (data is a List of LKJsonObj), a value (data is its text) or null (data is null).
/// </summary>
public class LKJsonObj
{
    private object m_Data;
    private bool m_IsString;

    public LKJsonObj(object data, bool isString)
    {
        m_Data = data;
        m_IsString = isString;
    }

    public object data
    {
        get { return m_Data; }
    }

    /// <summary>
    /// The count of entries of an object or array, 0 for a value.
    /// </summary>
    public int Length
    {
        get
        {
            List<LKJsonObj> list = m_Data as List<LKJsonObj>;
            if (list != null)
            {
                return list.Count;
            }
            Dictionary<string, object> dict = m_Data as Dictionary<string, object>;
            if (dict != null)
            {
                return dict.Count;
            }
            return 0;
        }
    }

    /// <summary>
    /// The member of an object by key, or null when there is none.
    /// </summary>
    public LKJsonObj this[string key]
    {
        get
        {
            Dictionary<string, object> dict = m_Data as Dictionary<string, object>;
            object value;
            if (dict != null && key != null && dict.TryGetValue(key, out value))
            {
                return value as LKJsonObj;
            }
            return null;
        }
    }

    /// <summary>
    /// The entry of an array by index, or null when there is none.
    /// </summary>
    public LKJsonObj this[int index]
    {
        get
        {
            List<LKJsonObj> list = m_Data as List<LKJsonObj>;
            if (list != null && index >= 0 && index < list.Count)
            {
                return list[index];
            }
            return null;
        }
    }

    public bool ContainsKey(string key)
    {
        Dictionary<string, object> dict = m_Data as Dictionary<string, object>;
        return dict != null && key != null && dict.ContainsKey(key);
    }

    /// <summary>
    /// The members of an object (each value an LKJsonObj), or null for any other node.
    /// </summary>
    public Dictionary<string, object> GetDictionaryData()
    {
        return m_Data as Dictionary<string, object>;
    }

    public static explicit operator string(LKJsonObj obj)
    {
        return obj == null ? null : obj.ToString();
    }

    /// <summary>
    /// The text of a value, or the JSON text of an object or array.
    /// </summary>
    public override string ToString()
    {
        if (m_Data == null)
        {
            return string.Empty;
        }
        string text = m_Data as string;
        if (text != null)
        {
            return text;
        }
        StringBuilder sb = new StringBuilder();
        Write(sb);
        return sb.ToString();
    }

    private void Write(StringBuilder sb)
    {
        if (m_Data == null)
        {
            sb.Append("null");
            return;
        }
        string text = m_Data as string;
        if (text != null)
        {
            if (m_IsString)
            {
                WriteString(sb, text);
            }
            else
            {
                sb.Append(text);
            }
            return;
        }
        List<LKJsonObj> list = m_Data as List<LKJsonObj>;
        if (list != null)
        {
            sb.Append('[');
            for (int i = 0; i < list.Count; i++)
            {
                if (i > 0)
                {
                    sb.Append(',');
                }
                list[i].Write(sb);
            }
            sb.Append(']');
            return;
        }
        Dictionary<string, object> dict = (Dictionary<string, object>)m_Data;
        sb.Append('{');
        bool first = true;
        foreach (KeyValuePair<string, object> pair in dict)
        {
            if (!first)
            {
                sb.Append(',');
            }
            first = false;
            WriteString(sb, pair.Key);
            sb.Append(':');
            ((LKJsonObj)pair.Value).Write(sb);
        }
        sb.Append('}');
    }

    private static void WriteString(StringBuilder sb, string text)
    {
        sb.Append('"');
        foreach (char c in text)
        {
            switch (c)
            {
                case '"': sb.Append("\\\""); break;
                case '\\': sb.Append("\\\\"); break;
                case '\n': sb.Append("\\n"); break;
                case '\r': sb.Append("\\r"); break;
                case '\t': sb.Append("\\t"); break;
                case '\b': sb.Append("\\b"); break;
                case '\f': sb.Append("\\f"); break;
                default:
                    if (c < ' ')
                    {
                        sb.AppendFormat("\\u{0:x4}", (int)c);
                    }
                    else
                    {
                        sb.Append(c);
                    }
                    break;
            }
        }
        sb.Append('"');
    }
}
