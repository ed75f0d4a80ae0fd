/*
 * Holds a per-platform table of accepted MD5 hashes and a list of emulator rules, and flags the
 * client when local data, version or plugin DLL hashes are not in the accepted lists. Checks pass
 * when the config is missing, the input is empty or an entry is absent; they fail only when a
 * non-empty list lacks the local hash. RegisterLogic starts a repeating five-second timer whose
 * handler posts CheckNormalSecurity back to the captured synchronization context, but only once
 * bEnterResp is true and a security URL exists. CheckNormalSecurity adds a DLL check while nothing
 * is flagged, then DoCheat attaches a ClientCheatController and raises RecordCheat.
 * EmulatorAnalyse must run before CheckBlueStacks, which raises BlueStackEvent on the first
 * matching rule.
 */
using System;
using System.Collections.Generic;
using net_protocol;
using System.Timers;
using System.IO;
using UnityEngine;

public class ClientSecurityManager
{
    /// <summary>
    /// 检测周期
    /// </summary>
    private static readonly double PROID = 5000.0;

    public delegate void OnRecordCheat();

    

    public event OnRecordCheat RecordCheat;
    /// <summary>
    /// Set by the MD5 checks; nothing in this class sets it back to None, so once flagged each
    /// later CheckNormalSecurity call reaches DoCheat again.
    /// </summary>
    public ClientCheatType cheatType ;
    /// <summary>
    /// Keyed first by platform, where only "android" is looked up, then by a resource key such as
    /// "dataMd5", "versionMd5" or "dllMd5", giving the accepted hash strings.
    /// </summary>
    private Dictionary<string, Dictionary<string, List<string>>> mSecurityConfigration;
    private Timer tm;
    private System.Threading.SynchronizationContext mMainContext;
    //模拟器控制
    private bool isOpenEmulator = false;
    /// <summary>
    /// Emulator rules: type 1 tests the GPU vendor, type 2 the GPU name, and type 3 whether name is
    /// an existing file path.
    /// </summary>
    private List<EmulatorData> m_DataList = new List<EmulatorData>();
    //true进入主界面、或loading屏，false为服务器列表、连接服务器、登录界面等无固定的界面
    public bool bEnterResp = false;

    public delegate void OnBlueStackEvent();

    public event OnBlueStackEvent BlueStackEvent;
    public ClientSecurityManager()
    {

    }

    /// <summary>
    /// The rule list is replaced only when open is true and emulator_config is present; otherwise
    /// the earlier rules stay. Malformed values make bool.Parse or int.Parse throw, and the list
    /// may already have been cleared by then.
    /// </summary>
    public void EmulatorAnalyse(string param)
    {
        if (string.IsNullOrEmpty(param))
            return;
        LKJson json = new LKJson();
        LKJsonObj obj = json.DeSerializer(param);
        if (obj != null)
        { 
            if (obj["open"] != null)
            {
                string open = obj["open"].ToString();
                isOpenEmulator = bool.Parse(open);
            }
            if (isOpenEmulator)
            {
                LKJsonObj emuArray = obj["emulator_config"];
                if(emuArray != null)
                {
                    m_DataList.Clear();
                    for (int i = 0; i < emuArray.Length; ++i)
                    {
                        EmulatorData data = new EmulatorData();
                        data.type = int.Parse((string)emuArray[i]["type"]);
                        data.name = emuArray[i]["name"].ToString();
                        m_DataList.Add(data);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Static entry point that raises RecordCheat on the manager held by the Client singleton; the
    /// null check covers the case of no subscribers.
    /// </summary>
    public static void DoRecordCheat()
    {
        if (Singleton<Client>.Instance.SecurityMgr.RecordCheat != null)
        {
            Singleton<Client>.Instance.SecurityMgr.RecordCheat();
        }
    }

    public static void DoBlueStackEvent()
    {
        if (Singleton<Client>.Instance.SecurityMgr.BlueStackEvent != null)
        {
            Singleton<Client>.Instance.SecurityMgr.BlueStackEvent();
        }
    }

    public Dictionary<string, Dictionary<string, List<string>>> SecurityConfigration
    {
        get { return mSecurityConfigration; }
        set { mSecurityConfigration = value; }
    }

    public bool isEmptySecurityConfig()
    {
        return null == mSecurityConfigration;
    }

    /// <summary>
    /// Null or empty bytes pass. Otherwise the HashSecurity hash string of the bytes is looked up
    /// in the list stored under resType.
    /// </summary>
    private bool CheckSecurityMD5(string resType,byte[] bytes)
    {
        if (null == bytes || bytes.Length == 0 )
        {
            return true;
        }

        return CheckResourceMd5(mSecurityConfigration, resType, HashSecurity.GetHashString(bytes));
    }

    /// <summary>
    /// Returns false only when the android entry has a non-empty list for onlineKey and that list
    /// lacks localMd5, compared exactly and case-sensitively. Example: list ["a1","b2"] and local
    /// "c3" give false; no dataMd5 key gives true.
    /// </summary>
    private bool CheckResourceMd5(Dictionary<string, Dictionary<string, List<string>>> data, string onlineKey, string localMd5)
    {
        if (null == data || data.Count == 0 || string.IsNullOrEmpty(onlineKey) || string.IsNullOrEmpty(localMd5))
        {
            return true;
        }
        string platformKey = string.Empty;

        platformKey = "android";

        Dictionary<string, List<string>> Md5 = null;//目前不区分设备
        List<string> Md5List = null;
        if (data.TryGetValue(platformKey, out Md5) && Md5.TryGetValue(onlineKey, out Md5List) &&  null != Md5List && Md5List.Count > 0)
        {
            return Md5List.Contains(localMd5);
        }

        return true;
    }

    /// <summary>
    /// This can only move cheatType away from None; a passing check leaves an earlier flag in
    /// place.
    /// </summary>
    public void CheckDataMd5(byte[] bytes)
    {
        if (!CheckSecurityMD5("dataMd5", bytes))
        {
            cheatType = ClientCheatType.Data;
        }
    }

    public void CheckVersionMd5(byte[] bytes)
    {
        if (!CheckSecurityMD5("versionMd5", bytes))
        {
            cheatType = ClientCheatType.Version;
        }
    }

    /// <summary>
    /// Uses the same pass-unless-mismatch rule, but the local hash comes from PluginTool and is
    /// fetched only when a non-empty dllMd5 list exists. An empty local hash passes.
    /// </summary>
    public bool CheckDllMd5()
    {
        if (null == mSecurityConfigration)
        {
            return true;
        }
        string platformKey = "android";
        Dictionary<string, List<string>> Md5 = null;//目前不区分设备
        List<string> Md5List = null;
        if (SecurityConfigration.TryGetValue(platformKey, out Md5) && Md5.TryGetValue("dllMd5", out Md5List) && null != Md5List && Md5List.Count > 0)
        {
            string localDllMd5 = Singleton<PluginTool>.Instance.GetDllMd5();
            if (string.IsNullOrEmpty(localDllMd5))
            {
                return true;
            }
            return Md5List.Contains(localDllMd5);
        }
        return true;
    }



    public bool CheckFuckBug()
    {
        if (null == mSecurityConfigration)
        {
            return true;
        }

        return true;
    }

    /// <summary>
    /// The DLL check is skipped once a flag is set, but DoCheat still runs, so RecordCheat is
    /// raised on each timer tick while flagged.
    /// </summary>
    public void CheckNormalSecurity()
    {
        if (cheatType == ClientCheatType.None)
        {
            if (!CheckDllMd5())
            {
                Debug.Log("number 4 success");
                Singleton<Client>.Instance.SecurityMgr.cheatType = ClientCheatType.Binary;
            }
            else if (!CheckFuckBug())
            {

            }
        }
        DoCheat();
    }

    /// <summary>
    /// Checks with GetComponent first so the BundleManager GameObject carries at most one
    /// ClientCheatController added here.
    /// </summary>
    private void DoCheat()
    {
        if (cheatType != ClientCheatType.None)
        {
            ClientCheatController controller = Singleton<Client>.Instance.BundleManager.gameObject.GetComponent<ClientCheatController>();
            if (null == controller)
            {
                Singleton<Client>.Instance.BundleManager.gameObject.AddComponent<ClientCheatController>();
            }
            DoRecordCheat();
        }
    }

    /// <summary>
    /// Only resets an existing controller; cheatType is left unchanged.
    /// </summary>
    public void ResetCheat()
    {
        ClientCheatController controller = Singleton<Client>.Instance.BundleManager.gameObject.GetComponent<ClientCheatController>();
        if (null != controller)
        {
            controller.Reset();
        }
    }

    
    /// <summary>
    /// Type 1 and 2 rules compare case-insensitively as substrings, so the name "abc" matches the
    /// vendor "ABC Corp". The loop stops at the first match, so the event fires at most once per
    /// call.
    /// </summary>
    public void CheckBlueStacks()
    {
        if (isOpenEmulator)
        {
            for (int i = 0; i < m_DataList.Count; ++i)
            {
                bool matched = false;
                switch (m_DataList[i].type)
                {
                    case 1:
                        if (SystemInfo.graphicsDeviceVendor.ToLower().Contains(m_DataList[i].name.ToLower()))
                        {
                            matched = true;
                        }
                        break;
                    case 2:
                        if (SystemInfo.graphicsDeviceName.ToLower().Contains(m_DataList[i].name.ToLower()))
                        {
                            matched = true;
                        }
                        break;
                    case 3:
                        if (System.IO.File.Exists(m_DataList[i].name))
                        {
                            matched = true;
                        }
                        break;
                    default:
                        break;
                }
                if(matched)
                {
                    ClientCheatController controller = Singleton<Client>.Instance.BundleManager.gameObject.GetComponent<ClientCheatController>();
                    if (null == controller)
                    {
                        Singleton<Client>.Instance.BundleManager.gameObject.AddComponent<ClientCheatController>();
                    }
                    DoBlueStackEvent();
                    break;
                }
            }
        }
        
    }

    /// <summary>
    /// Captures SynchronizationContext.Current, so call this from the main thread if checks must
    /// run there. AutoReset keeps the timer firing, and Enabled starts it.
    /// </summary>
    public void RegisterLogic()
    {
        mMainContext = System.Threading.SynchronizationContext.Current;
        tm = new Timer(PROID);
        tm.Elapsed += new ElapsedEventHandler(ExcuteSecurityLogic);
        tm.AutoReset = true;
        tm.Enabled = true;
    }

    /// <summary>
    /// Removing a freshly built delegate works because delegate equality compares target and
    /// method. The timer is not stopped here; it simply has no handler left. Exceptions from Abort
    /// are swallowed before the reference is cleared.
    /// </summary>
    public void UnRegisterLogic()
    {
        if (null != tm)
        {
            tm.Elapsed -= new ElapsedEventHandler(ExcuteSecurityLogic);
        }
        if (null != Singleton<Client>.Instance.SecuTh)
        {
            try
            {
                Singleton<Client>.Instance.SecuTh.Abort();
            }
            catch
            { }
            Singleton<Client>.Instance.SecuTh = null;
        }
    }

    /// <summary>
    /// Runs on a thread-pool thread. Posting to the captured context keeps Unity calls such as
    /// GetComponent on the main thread; without a context the check runs on the timer thread.
    /// </summary>
    public void ExcuteSecurityLogic(System.Object sender, ElapsedEventArgs e)
    {
        if (!bEnterResp)
            return;
        if (!string.IsNullOrEmpty(Singleton<Client>.Instance.ServerlistResult.securityUrl))
        {
            if (null != mMainContext)
                mMainContext.Post(delegate { CheckNormalSecurity(); }, null);
            else
                CheckNormalSecurity();
        }
    }
}
