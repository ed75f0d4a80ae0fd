/*
 * Holds process-wide settings as static fields, filled in two separate passes. The constructor
 * parses config text with GemConfig and splits "pingtaicode" into GameID, PingTaiType and
 * PingTaiEncryption. That split must run first, because many later keys are built by appending
 * PingTaiType. Bundle paths and the device kind are set to their Android forms on every platform.
 * InitTheUrls separately parses a line-based list into URL_Vip, URL_ChargeActivity and an activity
 * date range, which AtTime tests against server time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Instances hold no state of their own, so constructing one serves only to overwrite the static
/// fields.
/// </summary>
public class GameDefine
{
    public const string SCENES_RESOURCES_PATH = "Assets/Resources/BundleTest/Scene/";
    public const string SYSTEM_COMPART_CHAR = "/";

    public static int PingTaiType = 0;
    public static int PingTaiEncryption = 0;

    public static string BUNDLE_LOCAL_CACHE_PATH = string.Empty;
    public static string BUNDLE_SERVER_URL = string.Empty;
    public static string BUNDLE_DEVECE_KIND = string.Empty;
    public static string PingTaiCode = string.Empty;

    public static bool SystemButtonShow = false;
    public static string PlatformInit = string.Empty;
    public static string GameID = string.Empty;
    
    public static string m_AdvCode = string.Empty;
    /// <summary>
    /// 取现地址
    /// </summary>
    public static string m_CashURL = string.Empty;
    public static string m_SafeAccountURL = string.Empty;
    /// <summary>
    /// 完整版
    /// </summary>
    public static string m_FullVersionURL = string.Empty;
    public static string m_ActiveCodeURL = string.Empty;
    public static string m_PidURL = string.Empty;

    public static string m_GetRoleInfoURL = string.Empty;

    public static string m_ActiveUnionCode = string.Empty;

    public static string m_ActiveKey = string.Empty;
    

    public static string BUN_LOCAL_ASSET_PATH = string.Empty;
    public static string BUN_LOCAL_ASSET_PATH_NO_FILE = string.Empty;


    public static string SERVERLIST_URL_IN = string.Empty;
    public static string SERVERLIST_URL_OUT = string.Empty;
    public static string RESOURSE_VERSION = string.Empty;

    public static string CLIENTTYPE = "0";

    public static string URL_Vip = string.Empty;
    public static string URL_ChargeActivity = string.Empty;
    public static string GuideURL = string.Empty;
    public static string GmRelateURL = string.Empty;

    /// <summary>
    /// true 旧方式 先进入游戏
    /// </summary>
    public static bool bIsDirectCreateAndPlay = true;

    public static DateTime ActivityBeginTime;
    public static DateTime ActivityEndTime;

    public static bool IsAndroidForTest = false;

    public static string GenerateCodeURL = string.Empty;
    public static string InviteCodeURL = string.Empty;
    public static string QueryCodeURL = string.Empty;

    public static string GoogleEvaluteLevel = String.Empty;
    public static string GoogleEvaluteUrl = string.Empty;

    public static string ViewType = string.Empty;
    public static string GRBIcon = string.Empty;

    //分享
    public static string shareUrl = string.Empty;
    public static int shareAppName = 0;
    public static string sharePicture = string.Empty;
    public static int shareContent = 0;
    public static int shareName = 0;
    public static int shareExtension = 0;

    public static bool IsLimitNetwork = false;

    private static Dictionary<string, int> ne;

    /// <summary>
    /// Builds the key from the current PingTaiType, so PingTaiType 2 looks up "StrLabelBtnLogin_2";
    /// before the constructor runs it uses 0.
    /// </summary>
    public static string LoinInBtnLabel
    {
        get
        {
            string strLabel = string.Format("StrLabelBtnLogin_{0}", PingTaiType);
            return Singleton<InnerLocalization>.Instance.GetLocalizationText(strLabel, string.Empty);
        }
    }

    public static string GoodsName
    {
        get
        {
            return Singleton<InnerLocalization>.Instance.GetLocalizationText("GoodsName", "Unkown");
        }
    }

    /// <summary>
    /// Expects at least three colon-separated fields, with the second and third parsed as integers.
    /// For "abc:2:1" this gives GameID "abc", PingTaiType 2 and PingTaiEncryption 1. Fewer fields,
    /// including an empty code, throw IndexOutOfRangeException, and non-numeric fields throw
    /// FormatException.
    /// </summary>
    private void SplitPingTaiCode(string pingtaicode)
    {
        string[] array_ptc = pingtaicode.Split(':');
        GameID = array_ptc[0];
        PingTaiType = int.Parse(array_ptc[1]);
        PingTaiEncryption = int.Parse(array_ptc[2]);
    }

    /// <summary>
    /// When Analyze returns false, every static field keeps its previous value.
    /// </summary>
    public GameDefine(string txt)
    {
        GemConfig config = new GemConfig();
        config.Load(txt);
        if (config.Analyze())
        {
            // Only the exact value "1" turns test mode on; any other value leaves IsAndroidForTest
            // unchanged.
            string strAndroidForTest = config.GetString("AndroidForTest", string.Empty);
            if (!string.IsNullOrEmpty(strAndroidForTest) && strAndroidForTest.Equals("1"))
                IsAndroidForTest = true;

            PingTaiCode = config.GetString("pingtaicode", string.Empty);
            SplitPingTaiCode(PingTaiCode);

            // Any non-empty value turns the flag on, including "0".
            string strSystemButtonShow = config.GetString("SystemButtonShow_" + PingTaiType.ToString(), string.Empty);
            if (!string.IsNullOrEmpty(strSystemButtonShow))
                SystemButtonShow = true;

            GuideURL = config.GetString("GuideURL_" + PingTaiType.ToString(), string.Empty);
            // On platforms other than the three listed, devicekind stays empty, so with
            // PingTaiType 2 the key read below is "platform__2".
            var devicekind = string.Empty;
            if (Application.platform == RuntimePlatform.Android)
                devicekind = "android";
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
                devicekind = "ios";
            else if (Application.platform == RuntimePlatform.WP8Player)
                devicekind = "wp";

            PlatformInit = config.GetString("platform_" + devicekind + "_" + PingTaiType, string.Empty);
            // The jar path inside the package is the default; outside test mode it is replaced by
            // the plugin's path.
            BUN_LOCAL_ASSET_PATH = "jar:file://" + Application.dataPath + "!/assets/assetbundles/";

            if (!IsAndroidForTest)
            {
                BUN_LOCAL_ASSET_PATH = Singleton<PluginTool>.Instance.GetAndroidFormalVersionDataPath();
            }

            // Unlike BUN_LOCAL_ASSET_PATH, this one keeps the jar path in both modes.
            BUN_LOCAL_ASSET_PATH_NO_FILE = "jar:file://" + Application.dataPath + "!/assets/assetbundles/";


            if (IsAndroidForTest)
            {
                BUNDLE_LOCAL_CACHE_PATH = config.GetString("android_cache_path", string.Empty);
            }
            else
            {
                BUNDLE_LOCAL_CACHE_PATH = PluginTool.persistentDataPath + "/";
            }

            // Appended after either branch, so a persistent path "/data/x" becomes
            // "/data/x/assetbundles/". In test mode the configured path must already end with a
            // separator.
            BUNDLE_LOCAL_CACHE_PATH += "assetbundles/";

            BUNDLE_SERVER_URL = config.GetString("android_bundle_url", string.Empty);
            // Fixed to the Android value and copied into BundleManager.DeciceKind so that the
            // bundle loader uses the same value.
            BUNDLE_DEVECE_KIND = "android/assetbundles/";
            BundleManager.DeciceKind = BUNDLE_DEVECE_KIND;

            SERVERLIST_URL_IN = config.GetString("inside_serverlist_url", string.Empty);
            SERVERLIST_URL_OUT = config.GetString("outside_serverlist_url_" + PingTaiType.ToString(), string.Empty);
            RESOURSE_VERSION = config.GetString("version", "0.0.0");


            m_AdvCode = config.GetString("AdvCode", string.Empty);
            m_CashURL = config.GetString("CashURL_" + PingTaiType, string.Empty);

            m_SafeAccountURL = config.GetString("SafeAccountURL", string.Empty);
            m_FullVersionURL = config.GetString("FullVersionURL", string.Empty);
            GenerateCodeURL = config.GetString("GenerateCodeURL", string.Empty);
            InviteCodeURL = config.GetString("InviteCodeURL", string.Empty);
            QueryCodeURL = config.GetString("QueryCodeURL", string.Empty);

            m_PidURL = config.GetString("PidURL_" + PingTaiType, string.Empty);

            m_ActiveKey = config.GetString("ActiveKey", string.Empty);
            m_ActiveUnionCode = config.GetString("ActiveUnionCode", string.Empty);
            // Uses the fixed suffix 0 rather than PingTaiType, and turns every '-' in the value
            // into '='.
            m_ActiveCodeURL = config.GetString("ActiveCodeURL_0", string.Empty).Replace('-', '=');

            m_GetRoleInfoURL = config.GetString("GetRoleInfoURL", string.Empty);

            GmRelateURL = config.GetString("GmRealationUrl", string.Empty);

            CLIENTTYPE = config.GetString("ClientType", "0");
            GoogleEvaluteLevel = config.GetString("GoogleEvaluteLevel", "0");

            GoogleEvaluteUrl = config.GetString("GoogleEvaluteUrl", string.Empty).Replace("-", "=");

            ViewType = config.GetString("ViewType", "1");
            GRBIcon = config.GetString("GRB_Icon", "GRB_All");

            //分享
            shareUrl = config.GetString("shareUrl", string.Empty);
            // The GetInt defaults apply only when the key is missing.
            shareAppName = config.GetInt("shareAppName",700071);
            sharePicture = config.GetString("sharePicture", string.Empty);
            shareContent = config.GetInt("shareContent", 700077);
            shareName = config.GetInt("shareName", 700076);
            shareExtension = config.GetInt("shareExtension",000000);

            // A missing key gives the default 1, so IsLimitNetwork ends up true unless the config
            // sets exactly 0.
            IsLimitNetwork = config.GetInt("IsLimitNetwork",1) == 0?false:true;
        }
    }

    /// <summary>
    /// Expects the name in urls[0] and the value in urls[1]. An optional urls[2] holds "begin##end"
    /// dates, and names not handled here are ignored.
    /// </summary>
    private static void SetUrlStrs(string[] urls)
    {
        if (urls.Length == 3)
        {
            string[] toSplit = new string[] { "##" };
            // Needs both a begin and an end part; a single date throws IndexOutOfRangeException at
            // times[1].
            string[] times = urls[2].Split(toSplit, StringSplitOptions.RemoveEmptyEntries);
            ActivityBeginTime = getTimeFromString(times[0]);
            // Moves the end date to the last tick of its day, so AtTime's inclusive check covers
            // the whole end day.
            ActivityEndTime = getTimeFromString(times[1]).AddDays(1).AddTicks(-1);
        }
        switch (urls[0])
        {
            case "VipUrl":
                URL_Vip = urls[1];
                break;

            case "ChargeActivity":
                URL_ChargeActivity = urls[1];
                break;
        }
    }

    /// <summary>
    /// Must run after text is loaded; the activity dates are only set by lines that have three
    /// parts.
    /// </summary>
    public static void InitTheUrls(string urllist)
    {
        char[] toSplit = new char[] { '\r', '\n' };
        // Drops the first character unconditionally. An empty string throws
        // ArgumentOutOfRangeException, and the first line loses its first character.
        urllist = urllist.Remove(0, 1);
        // Splitting on CR and LF with empty entries removed makes CRLF pairs and blank lines
        // disappear.
        string[] allurls = urllist.Split(toSplit, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < allurls.Length; i++)
        {
            if (allurls[i].StartsWith("#"))
            {
                continue;
            }
            // Splits on spaces and '=', so "VipUrl = x" gives ["VipUrl","x"]. Any space or '='
            // inside the value also splits it, which changes the part count.
            char[] toSplit2 = new char[] { ' ', '=' };
            string[] urls = allurls[i].Split(toSplit2, StringSplitOptions.RemoveEmptyEntries);
            SetUrlStrs(urls);
        }
    }

    /// <summary>
    /// Takes year, month and day in that order, separated by '-'. Fewer than three parts, or values
    /// Convert.ToInt32 cannot parse, throw.
    /// </summary>
    private static DateTime getTimeFromString(string timeStr)
    {
        char[] toSplit = new char[] { '-' };
        string[] allTime = timeStr.Split(toSplit, StringSplitOptions.RemoveEmptyEntries);

        // Each date becomes midnight of that day. The caller moves an end date to the last tick
        // of its own day.
        DateTime _dtime = new DateTime(Convert.ToInt32(allTime[0]), Convert.ToInt32(allTime[1]), Convert.ToInt32(allTime[2]), 0, 0, 0);
        return _dtime;
    }

    /// <summary>
    /// Both bounds are inclusive, and the check runs against the server time supplied by Client
    /// rather than the device clock.
    /// </summary>
    public static bool AtTime(DateTime start, DateTime End)
    {
        DateTime dateTime = Singleton<Client>.Instance.Info.ServerTime.GetServerTimeChina();
        Debug.Log(dateTime);
        // Compares raw ticks, so the DateTimeKind of each value is ignored.
        if ((start.Ticks <= dateTime.Ticks) && (End.Ticks >= dateTime.Ticks))
        {
            Debug.Log("true: " + start.ToString() + "||" + dateTime.ToString() + "||" + End.ToString());
            return true;
        }
        Debug.Log("false: " + start.ToString() + "||" + dateTime.ToString() + "||" + End.ToString());
        return false;
    }
}
