/*
 * Loads localized strings from raw text bytes, one "key=value" pair per line, into a dictionary,
 * then notifies subscribers so they can refresh. Lookups go through GetLocalizationText, which
 * falls back to a caller-supplied default for missing keys.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class InnerLocalization : Singleton<InnerLocalization>
{
    public delegate void OnInnerLocalization();

    /// <summary>
    /// Starts with an empty handler, so invoking it with no subscribers does not throw.
    /// </summary>
    public event OnInnerLocalization innerLocalizionListenner = () => {};

    private Dictionary<string, string> mLocalizationTextsDic = new Dictionary<string, string>();


    public void ChangedLanguage(byte[] txtBytes)
    {
        // Replaces the previous language entirely instead of merging.
        mLocalizationTextsDic.Clear();

        Stream stream = new MemoryStream(txtBytes); 
        StreamReader reader = new StreamReader(stream);
        while (!reader.EndOfStream)
        {
            string str = reader.ReadLine();
            if (string.IsNullOrEmpty(str))
                continue;
            // Lines without '=' are skipped.
            int index = str.IndexOf('=');
            if (index < 0)
                continue;
            // Splitting is at the first '=' and only spaces are trimmed, so " a = b=c" gives key
            // "a" and value "b=c".
            string key = str.Substring(0, index).Trim(' ');
            // If a key repeats, the first occurrence wins.
            if (!mLocalizationTextsDic.ContainsKey(key))
            {
                string value = str.Substring(index + 1, str.Length - index - 1).Trim(' ');
                mLocalizationTextsDic.Add(key, value);
            }
        }

        if (mLocalizationTextsDic != null)
        {
            innerLocalizionListenner();
        }
    }

    public string GetLocalizationText(string textKey, string defaultValue = null)
    {
        string text = null;
        if (mLocalizationTextsDic != null)
        {
            if (mLocalizationTextsDic.TryGetValue(textKey, out text))
                return text;
        }

        return defaultValue;
    }
}
