/*
 * Parses key/value text into a string dictionary and hands back typed values from it. Text arrives
 * through the constructor's DataLoader asset or through Load, and either way only m_Data is set.
 * Analyze must then run before any lookup sees data, because it clears and rebuilds the map.
 * Getters convert the stored string on every call. Setters write straight into the map without
 * touching m_Data, so a later Analyze drops them.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;

public class GemConfig
{
    /// <summary>
    /// Raw text; it stays null until a load succeeds, and Analyze returns false while it is null.
    /// </summary>
    private string m_Data;
    Dictionary<string, string> m_mParamMap = new Dictionary<string, string>();

    public GemConfig(string path)
    {
        TextAsset txtAsset = Singleton<DataLoader>.Instance.LoadData(path) as TextAsset;
        if (txtAsset != null)
        {
            m_Data = txtAsset.text;
        }
    }

    public GemConfig()
    {
    }

    public Dictionary<string, string>.KeyCollection Getkeys()
    {
        return m_mParamMap.Keys;
    }

    public void Load(string texts)
    {
        // A null argument is ignored, keeping any previously loaded text.
        if (texts != null)
        {
            m_Data = texts;
        }
    }

    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("\n");
        foreach (string key in m_mParamMap.Keys)
        {
            sb.AppendFormat("{0} = {1}\n", key, m_mParamMap[key]);
        }
        return sb.ToString();
    }

    public bool Analyze()
    {
        if (m_Data != null)
        {
            m_mParamMap.Clear();
            char[] delfChars = { '\r', '\n' };
            if (m_Data.Length > 0 && m_Data[0] == '\uFEFF')
                m_Data = m_Data.Remove(0, 1);//去除第一行的UTF-8 Bom
            // Splitting on both CR and LF with RemoveEmptyEntries copes with CRLF endings and
            // skips blank lines.
            string[] lines = m_Data.Split(delfChars, StringSplitOptions.RemoveEmptyEntries);
            foreach (string line in lines)
            {
                if (line.StartsWith("#"))
                    continue;//注释行                
                // Spaces and '=' are both separators, so "k = a=b" gives [k, a, b] and stores
                // "a=b", while "k = x y" stores "x=y". A line with a single token matches neither
                // branch and is dropped.
                char[] ch = { ' ', '=' };
                string[] info = line.Split(ch, StringSplitOptions.RemoveEmptyEntries);
                if (info.Length == 2)
                {
                    // Dictionary.Add throws ArgumentException if a key appears twice in the text.
                    m_mParamMap.Add(info[0], info[1]);
                }
                if (info.Length > 2)
                { 
                   string infoStr = string.Empty;
                   for (int i = 1; i < info.Length; i++)
                   {
                       if (i != info.Length - 1)
                       {
                           infoStr = infoStr + info[i] + "=";
                       }
                       else
                       {
                           infoStr += info[i];
                       }
                   }
                   m_mParamMap.Add(info[0], infoStr); 
                }
            }
            return true;
        }
        return false;
    }

    public bool HasName(string name)
    {
        if (m_mParamMap.ContainsKey(name))
        {
            return true;
        }
        return false;
    }

    public int GetInt(string name, int defaultValue)
    {
        string val;
        if (m_mParamMap.TryGetValue(name, out val))
        {
            // Only a missing key yields the default; a non-numeric value throws FormatException
            // instead.
            return Convert.ToInt32(val);
        }
        return defaultValue;
    }

    public int[] GetInts(string name)
    {
        string val;
        // A missing key returns null, not an empty array; "1,2,3" becomes {1,2,3}, and an empty
        // item such as in "1,,3" throws.
        int[] defaultValue = null;
        if (m_mParamMap.TryGetValue(name, out val))
        {
            string[] results = val.Split(',');
            defaultValue = new int[results.Length];
            for (int i = 0; i < results.Length; i++)
            {
                defaultValue[i] = Convert.ToInt32(results[i]);
            }
        }

        return defaultValue;
    }

    public float[] GetFloats(string name)
    {
        string val;
        float[] defaultValue = null;
        if (m_mParamMap.TryGetValue(name, out val))
        {
            string[] results = val.Split(',');
            defaultValue = new float[results.Length];
            for (int i = 0; i < results.Length; i++)
            {
                defaultValue[i] = Convert.ToSingle(results[i]);
            }
        }

        return defaultValue;
    }

    public float GetFloat(string name, float defaultValue)
    {
        string val;
        if (m_mParamMap.TryGetValue(name, out val))
        {
            // Convert.ToSingle and SetFloat's ToString both use the current culture, so the
            // decimal separator follows it.
            return Convert.ToSingle(val);
        }
        return defaultValue;
    }

    public long GetLong(string name, long defaultValue)
    {
        string val;
        if (m_mParamMap.TryGetValue(name, out val))
        {
            return Convert.ToInt64(val);
        }
        return defaultValue;
    }

    public string GetString(string name, string defaultValue)
    {
        string val;
        if (m_mParamMap.TryGetValue(name, out val))
        {
            return val;
        }
        return defaultValue;
    }

    public void SetString(string name, string val)
    {
        // The indexer overwrites an existing key, unlike the Add calls in Analyze.
        m_mParamMap[name] = val;
    }

    public void SetInt(string name, int val)
    {
        SetString(name, val.ToString());
    }

    public void SetFloat(string name, float val)
    {
        SetString(name, val.ToString());
    }
}
