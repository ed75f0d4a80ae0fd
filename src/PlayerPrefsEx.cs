/*
 * Wraps PlayerPrefs string storage, percent-escaping values on save and unescaping them on load.
 */
using System;
using System.Text;
using UnityEngine;

public class PlayerPrefsEx
{
    public static void SetString(string key, string str)
    {
        PlayerPrefs.SetString(key, Uri.EscapeUriString(str));
    }


    public static string GetString(string key)
    {
        return Uri.UnescapeDataString(PlayerPrefs.GetString(key));
    }
}
