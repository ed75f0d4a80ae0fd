/*
 * Holds one shared key-to-text table of channel settings and reads entries back as text, int,
 * float or bool. When a key is missing, null or cannot be parsed, the caller's default is returned
 * instead. Callers fill the table through AddConfig on SharedInstance and then query it. The lk*
 * statics and customCode are plain fields that keep their initial values until something assigns
 * them.
 */
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// The channel's settings read from platformConfig.xml: every element's text under its name, and
/// the typed switches PlatformAnalyse sets from the lk* elements.
/// </summary>
public class PlatformSDKConfig
{
    // Element names of platformConfig.xml.
    public const string AccountBtnFunction = "AccountBtnFunction";
    public const string AccountBtnVisible = "AccountBtnVisible";
    public const string AccountFunctionParam = "AccountFunctionParam";
    public const string AutoUseSkill = "AutoUseSkill";
    public const string BillingIndex = "BillingIndex";
    public const string BundleId = "BundleId";
    public const string ChargePriceRate = "ChargePriceRate";
    public const string CityEscapeFunc = "CityEscapeFunc";
    public const string CityEscapeFuncParam = "CityEscapeFuncParam";
    public const string CommunityBtnAction = "CommunityBtnAction";
    public const string CommunityBtnActionParam = "CommunityBtnActionParam";
    public const string DiscussBtnAction = "DiscussBtnAction";
    public const string DiscussBtnActionParam = "DiscussBtnActionParam";
    public const string EnterGameTriggerPostion = "EnterGameTriggerPostion";
    public const string EscapeBtnAction = "EscapeBtnAction";
    public const string EscapeBtnEnableOnLogin = "EscapeBtnEnableOnLogin";
    public const string EscapeBtnParam = "EscapeBtnParam";
    public const string FeedbackBtnAction = "FeedbackBtnAction";
    public const string FeedbackBtnActionParam = "FeedbackBtnActionParam";
    public const string IsDefaultAuth = "IsDefaultAuth";
    public const string IsEmailToAccount = "IsEmailToAccount";
    public const string IsHideToolbarInFight = "IsHideToolbarInFight";
    public const string IsLocalAccountFunction = "IsLocalAccountFunction";
    public const string IsMusicPlayDelay = "IsMusicPlayDelay";
    public const string IsNeedInitReceiver = "IsNeedInitReceiver";
    public const string IsShowBindButton = "IsShowBindButton";
    public const string IsShowClause = "IsShowClause";
    public const string IsShowCommunityBtnInOption = "IsShowCommunityBtnInOption";
    public const string IsShowExitBtnInOption = "IsShowExitBtnInOption";
    public const string IsShowLicense = "IsShowLicense";
    public const string IsShowSystemBtnInOption = "IsShowSystemBtnInOption";
    public const string KakaoAccount = "KakaoAccount";
    public const string LevelPlatformType = "LevelPlatformType";
    public const string LoginFunciton = "LoginFunciton";
    public const string LogoutType = "LogoutType";
    public const string Md5KeyForKY = "Md5KeyForKY";
    public const string PlatformLogo = "PlatformLogo";
    public const string ShowGMInfoName = "ShowGMInfoName";
    public const string WaitingSecBeforeLogin = "WaitingSecBeforeLogin";

    /// <summary>
    /// Defaults that hold until they are assigned. They live outside the table, so AddConfig never
    /// changes them.
    /// </summary>
    public static bool lkAccountSystem = true;
    public static bool lkQuickLogin = true;
    public static SDKPayType lkPayType = SDKPayType.ThirdPartyFixed;
    public static bool lkShowAccount = true;
    public static SDKUpdateMode lkUpdateMode = SDKUpdateMode.DownloadFromServer;
    public static bool lkRegisterUser = true;
    public static string lkIosConfig = string.Empty;
    public static bool lkSendPayToServer = true;
    public static string customCode = string.Empty;

    /// <summary>
    /// Created on the first SharedInstance call and kept from then on.
    /// </summary>
    private static PlatformSDKConfig m_Instance;

    /// <summary>
    /// Keys use the dictionary's default ordinal, case-sensitive comparison, so "BundleId" and
    /// "bundleid" are separate entries.
    /// </summary>
    private Dictionary<string, string> m_Configs = new Dictionary<string, string>();

    public static PlatformSDKConfig SharedInstance()
    {
        if (m_Instance == null)
        {
            m_Instance = new PlatformSDKConfig();
        }
        return m_Instance;
    }

    /// <summary>
    /// A later value under the same key replaces the earlier one.
    /// </summary>
    public void AddConfig(string key, string value)
    {
        // A null key is dropped without error. A null value is stored, but GetStringConfig then
        // treats it as missing.
        if (key != null)
        {
            m_Configs[key] = value;
        }
    }

    public string GetStringConfig(string key, string defaultValue)
    {
        string value;
        // A null key, an absent key and a stored null all give defaultValue; any other stored text
        // is returned unchanged.
        if (key != null && m_Configs.TryGetValue(key, out value) && value != null)
        {
            return value;
        }
        return defaultValue;
    }

    public int GetIntConfig(string key, int defaultValue = 0)
    {
        int value;
        // Passing null as the default makes a missing key fail TryParse, which returns
        // defaultValue. Integer style allows surrounding spaces and a sign, so " -7 " gives -7,
        // while "4.5" or a value outside the int range gives the default.
        if (int.TryParse(GetStringConfig(key, null), NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
        {
            return value;
        }
        return defaultValue;
    }

    public float GetFloatConfig(string key, float defaultValue)
    {
        float value;
        // Float style with the invariant culture accepts "1.5" and "2e3" on any device locale, but
        // "1,5" fails and yields the default.
        if (float.TryParse(GetStringConfig(key, null), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
        {
            return value;
        }
        return defaultValue;
    }

    /// <summary>
    /// "true" or "false" in any case, or a whole number (0 is false); any other text gives the
    /// default.
    /// </summary>
    public bool GetBoolConfig(string key, bool defaultValue)
    {
        string text = GetStringConfig(key, null);
        if (text == null)
        {
            return defaultValue;
        }
        // The trimmed text is tried first as a bool and then as an int: "2" and "-1" give true,
        // "0" gives false, and "yes" gives the default.
        text = text.Trim();
        bool value;
        if (bool.TryParse(text, out value))
        {
            return value;
        }
        int number;
        if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
        {
            return number != 0;
        }
        return defaultValue;
    }
}
