/*
 * Drives client startup. On first run it copies packaged files into persistent storage. It then
 * loads the game define, platform config and localized text, downloads and analyses the server
 * list, notice and security config, compares server, packaged and cached resource versions, and
 * rebuilds the map that says whether each bundle comes from cache, package or download. Start
 * chains these steps through callbacks, so each begins only when the previous one calls back, and
 * most of them run as WWW-driven coroutines. The steps share m_LocalBundleMap, bHoleVersion,
 * msrcPath and the download list. The later ConnectServerOk event hands the map to BundleManager,
 * which calls back into DownMusic to download the missing bundles and then authenticate, while
 * Update polls progress and a server-list timeout.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Object = UnityEngine.Object;

public class ClientInitController : MonoBehaviour
{
    /// <summary>
    /// Chooses where UpdateTheThreeSpecialFileAndCacheVersion fetches its files; the integer value
    /// of FromServer (1) is also passed to the SDK by UpdateSoftwareClient.
    /// </summary>
    enum UpdateType
    {
        None = 0,
        FromServer = 1,
        FromResources = 2,
    }

    public delegate void OnCommonOkCallBack();
    /// <summary>
    /// Receives the finished WWW; EasyDownload passes the same object to success and failure
    /// callbacks, so a callback may get a request that failed.
    /// </summary>
    public delegate void OnDownLoadOkCallBack(WWW www);

    /// <summary>
    /// Set to true only at the very end of the Start chain; from then on Update ticks the client
    /// every frame.
    /// </summary>
    public bool initBundleManager;
    public bool initData;

    public GameObject m_LoginUI;
    /// <summary>
    /// Static so other code can reach it; InitBundleManager assigns it and ForceBeginDownBundles
    /// reads it.
    /// </summary>
    public static BundleManager bundleManager;
    /// <summary>
    /// Assigned by BundleManager through SetWWW; Update shows its progress every frame until
    /// ForceBeginDownBundles sets it back to null.
    /// </summary>
    public WWW progresswww;
    public GameObject OldLogin;
    public GameObject ServerList;

    /// <summary>
    /// Filled by BuildCopyQueueAndDownloadList with the keys marked downnew and emptied by
    /// GetCloneDownloadList, so each listed bundle is handed out for download once.
    /// </summary>
    private List<string> m_NeedDownloadBundleList = new List<string>();
    /// <summary>
    /// Bundle name to file info; FileFrom tells whether the file is taken from cache, from the
    /// package or downloaded. BuildClientRightFileMap rebuilds it, the copy step switches entries
    /// to cache, and ConnectServerOk passes it on.
    /// </summary>
    private Dictionary<string, BundleFileInfo> m_LocalBundleMap = new Dictionary<string, BundleFileInfo>();
    /// <summary>
    /// mFileCount and mCurrentCopyCount feed the copy progress ratio that Update shows while mState
    /// is start.
    /// </summary>
    private int mFileCount = 0;
    private int mCurrentCopyCount = 0;

    public GameObject backwall;

    public UILabel versiontxt;
    public UILabel BtnLoginLabel;
    public delegate void downTxtCallback(string text);
    Dictionary<string, string> dic = new Dictionary<string, string>();
    Dictionary<string, string> dic1 = new Dictionary<string, string>();

    #region parameter

    /// <summary>
    /// -1 means the server-list timer is not running; GetAndAnalyseServerList sets it to Time.time
    /// and DownloadServerListTimeCounter resets it after a timeout.
    /// </summary>
    private float mBeginTime = -1;

    private GameObject PlatformSDKObj;
    private GameObject mBundleManagerObj;
    /// <summary>
    /// Sum of Size over the bundles marked downnew; DownLoadAllBundles compares it with its
    /// mobile-data threshold and passes it on as the download size.
    /// </summary>
    private int mBundlelistDownloadSize;
    /// <summary>
    /// Number of entries LoadFileList copies; LoadCopyFile compares copyIndex with it to find the
    /// last copy.
    /// </summary>
    private int fileNum;
    private int copyIndex = 0;

    /// <summary>
    /// True when the plugin reports an "assetbundles" data file. It enables packaged files as an
    /// update source and the copying of packaged bundles into the cache.
    /// </summary>
    private bool bHoleVersion = false;

    /// <summary>
    /// Is start while CopyStreamingAssetTextureToCache is running; InitGameDefineAndInnerText holds
    /// back its callback in that state.
    /// </summary>
    private copyState mState = copyState.donot;

    #endregion parameter

    private enum copyState
    {
        donot = 0,
        start = 1,
        end = 2,
    }

    /// <summary>
    /// Subscribing in OnEnable and unsubscribing in OnDisable means a disabled controller never
    /// receives the connect event.
    /// </summary>
    private void OnEnable()
    {
        Singleton<Client>.Instance.ConnectServerOk += this.ConnectServerOk;
    }

    private void OnDisable()
    {
        Singleton<Client>.Instance.ConnectServerOk -= this.ConnectServerOk;
    }

    /// <summary>
    /// Acts only after InitBundleManager has created mBundleManagerObj. It hands BundleManager the
    /// bundle map and the hole flag, then lets it report progress through SetWWW and continue
    /// through DownMusic.
    /// </summary>
    private void ConnectServerOk()
    {
        if (mBundleManagerObj != null)
        {
            Client.DoResourcesUpdateBegin();
            SwithUIForUpdate(true);
            BundleManager bundleManagerObj = mBundleManagerObj.GetComponent<BundleManager>();
            bundleManagerObj.SetLocalBundleInfo(m_LocalBundleMap, bHoleVersion);
            bundleManagerObj.InitClientDataAfterConnectToServer(this.SetWWW, DownMusic);
        }
    }

    private string msrcPath;
    private bool mIsCopying;
    private bool mDownLoadServerListSuccess;

    /// <summary>
    /// Also hooked to RequestServerlistAgain and called by the retry button, so the whole chain can
    /// run again from the file-list step.
    /// </summary>
    void Start()
    {
        Debug.Log("ClientController------Start");

        MainController.mSelf.Init();
        GetComponent<ChatWindow>().enabled = false;

        // When the plugin fails to initialize, the method returns before any step is chained, so
        // startup stops here.
        if (!Singleton<PluginTool>.Instance.Init())
        {
            Debug.Log("PluginTool Init Fail!");
            return;
        }

        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        Client.DoResourcesUpdateBegin();
        // Each nested step runs only when the previous one invokes its callback. A step that never
        // calls back, such as a failed server-list analysis, halts the chain, and only a retry
        // through Start resumes it.
        StartCoroutine(LoadFileList(delegate
        {
            InitGameDefineAndInnerText(delegate
            {
                InitBundleManager();

                CheckIfHoleVersion();
                SetGRBIcon();

                GetAndAnalyseServerList(delegate
                {
                    PrepareForSecurityCheck(delegate
                    {
                        VersionCheckAndUpdate(delegate
                        {
                            BuildClientRightFileMap(delegate
                            {
                                BuildCopyQueueAndDownloadList(delegate
                                {
                                    Debug.Log("jieshu -----x-x-x-x--");
                                    InitCustomPayLoad();
                                    Client.DoResourcesUpdateFinish();
                                    // Data is closed first so that AndroidInitData can reopen it
                                    // from the freshly decompressed file; Client.Init runs only
                                    // after that data is loaded.
                                    Singleton<DataLoader>.Instance.CloseData();
                                    AndroidInitData();
                                    Singleton<CDataMgr>.Instance.InitText();
                                    Singleton<Client>.Instance.Init();
                                    initData = true;
                                });
                            });
                        });
                    });
                });
            });
        }));
    }

    /// <summary>
    /// On first run it reads FileList.txt from streaming assets, one relative path per line, and
    /// starts one LoadCopyFile per line; the copy that finishes last fires the callback. When
    /// gameDefine.txt already exists in persistentDataPath, it calls back at once.
    /// </summary>
    private IEnumerator LoadFileList(OnCommonOkCallBack callback)
    {
        Debug.Log("LoadFileList----xxxxxxx----------");
            bool isTo = true;
            if (isTo)
            {
                string path = Application.streamingAssetsPath + "/FileList.txt";

                string toPath = Application.persistentDataPath + "/gameDefine.txt";
                Debug.Log("判断是否复制 toPath = " + toPath);
                // The presence of gameDefine.txt in persistent storage marks the copy as already
                // done, so later launches skip it.
                if (File.Exists(toPath))
                {
                    Debug.Log("存在文件跳过");
                    if (callback != null)
                    {
                        callback();
                    }
                    yield return 0;
                }
                else
                {
                    WWW www = new WWW(path);
                    string lineStr = string.Empty;
                    while (!www.isDone)
                    {
                        yield return www;

                        // Everything after the final newline is not copied: "a\nb\n" splits into
                        // three parts, fileNum becomes 2, and a and b are copied.
                        string[] strs = www.text.Split('\n');

                        fileNum = strs.Length - 1;
                        for (int i = 0; i < fileNum; i++)
                        {
                            // Converts Windows separators to slashes and strips the trailing
                            // carriage return of CRLF lines.
                            lineStr = strs[i].Replace('\\', '/').Trim('\r');

                            StartCoroutine(LoadCopyFile(lineStr, callback));
                        }
                    }
                }
            }
            else
            {
                Debug.Log("xxx---不拷贝文件啥也不干");
                yield return null;
                callback();
            }
    }

    /// <summary>
    /// Reads one packaged file through WWW and writes its bytes under persistentDataPath, creating
    /// parent folders as needed. It counts finished copies in copyIndex, and after the last one it
    /// unzips an archive and runs the callback.
    /// </summary>
    private IEnumerator LoadCopyFile(string url, OnCommonOkCallBack callback)
    {
            string tempUrl = Application.streamingAssetsPath + "/" + url;

            Debug.Log("LoadCopyFile  tempUrl = " + tempUrl);

            string tempCopyPath = Application.persistentDataPath + "/";

            string tempPath = tempCopyPath + url;
            // Drops the "CopyFile/" segment from the target, so "CopyFile/x/y.txt" is written to
            // persistentDataPath + "/x/y.txt".
            tempPath = tempPath.Replace("CopyFile" + "/", string.Empty);

            Debug.Log("LoadCopyFile  tempPath = " + tempPath);

            WWW www = new WWW(tempUrl);
            while (!www.isDone)
            {
                yield return www;
                // Creates the parent folder first, because FileStream cannot create missing
                // directories.
                if (tempPath.Contains("/"))
                {
                    string tempInfoPath = tempPath.Substring(0, tempPath.LastIndexOf('/'));
                    Debug.Log("LoadCopyFile  WWW tempInfoPath = " + tempInfoPath);
                    DirectoryInfo info = new DirectoryInfo(tempInfoPath);
                    if (!info.Exists)
                    {
                        info.Create();
                    }
                }
                FileStream fs = new FileStream(tempPath, FileMode.OpenOrCreate, FileAccess.ReadWrite);
                fs.Write(www.bytes, 0, www.bytes.Length);
                fs.Flush();
                fs.Close();
                fs.Dispose();

                // copyIndex is shared by all the copy coroutines running side by side, so only the
                // one that brings it to fileNum fires the callback.
                this.copyIndex++;
                if (copyIndex >= fileNum)
                {
                    Debug.Log("复制文件完毕");
                    if (callback != null)
                    {
                        Debug.Log("开始解压文件");
                        // Calls a Java plugin class through AndroidJavaObject to unzip an archive
                        // from persistentDataPath into the same folder; AndroidJavaObject exists
                        // only in an Android player.
                        AndroidJavaObject mAndroidObj = new AndroidJavaObject("com.oksdk.helper.UnityPluginInterface");
                        Debug.Log("mAndroidObj = " + mAndroidObj);
                        mAndroidObj.Call("OKSDKUnZipFile", Application.persistentDataPath + "/0.26.0.zip", Application.persistentDataPath);

                        Debug.Log("继续执行回调函数下一步操作");
                        callback();
                    }                    
                }

            }
    }

    /// <summary>
    /// Decompresses the LZMA file data.as in the bundle cache into data.as.as, then opens it as an
    /// AssetBundle and hands it to DataLoader. On later runs InitGameDefine loads the same
    /// data.as.as early.
    /// </summary>
    private void AndroidInitData()
    {
        Debug.Log("xxxx-------------AndroidInitData");
        Singleton<DataLoader>.Instance.CloseData();

        // Get current data url
        string dataUrl = GameDefine.BUNDLE_LOCAL_CACHE_PATH + "data.as";
        string newDataUrl = dataUrl + ".as";
        Seven7z.DeCompressLzmaFile(dataUrl, newDataUrl, false);
        
        AssetBundle ab = AssetBundle.CreateFromFile(newDataUrl);

        // Begin data parse
        Singleton<DataLoader>.Instance.InitData(ab);
    }

    /// <summary>
    /// Runs before Start. Hooking Start to RequestServerlistAgain lets the client restart the whole
    /// startup chain.
    /// </summary>
    private void Awake()
    {
        Singleton<PluginTool>.Instance.Init();
        Application.targetFrameRate = 30;
        Singleton<Client>.Instance.RequestServerlistAgain += Start;
    }

    /// <summary>
    /// Removes the handlers added in InitSdkController and Awake, so no event calls back into a
    /// destroyed object.
    /// </summary>
    private void OnDestroy()
    {
        if (PlatformSDKController.mSelf != null)
        {
            PlatformSDKController.mSelf.LoginFailed -= onCancelLogin;
        }
        Singleton<Client>.Instance.RequestServerlistAgain -= Start;
    }

    /// <summary>
    /// True only in an Android player with the test flag off; in that mode several steps skip
    /// version comparison, cache rewriting and copying.
    /// </summary>
    public static bool IsAndroidFormalVersion()
    {
        if (Application.platform == RuntimePlatform.Android && !GameDefine.IsAndroidForTest)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Builds GameDefine from the loaded text and reads its paths right away. It then loads the
    /// decompressed data bundle early when an earlier run left one.
    /// </summary>
    void InitGameDefine(string t)
    {
        new GameDefine(t);

        msrcPath = GameDefine.BUN_LOCAL_ASSET_PATH_NO_FILE;

        // Get current data url
        string dataUrl = GameDefine.BUNDLE_LOCAL_CACHE_PATH + "data.as.as";

        // On first run the decompressed file is missing; AndroidInitData creates it at the end of
        // startup.
        if (!File.Exists(dataUrl))
        {
            return;
        }

        Debug.Log("InitGameDefine + File.Exists(dataUrl)");
        Singleton<DataLoader>.Instance.CloseData();
        // Errors from loading the bundle are only logged, so startup goes on without the early
        // data.
        try
        {
            AssetBundle ab = AssetBundle.CreateFromFile(dataUrl);
            // Begin data parse
            Singleton<DataLoader>.Instance.InitData(ab);
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
    }

    /// <summary>
    /// A security check is needed exactly when the server list supplied a non-empty securityUrl.
    /// </summary>
    public bool IsNeedCheckSecurity()
    {
        string configUrl = Singleton<Client>.Instance.ServerlistResult.securityUrl;

        if (string.IsNullOrEmpty(configUrl))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Downloads the emulator config only when the server list names its URL, and passes the text
    /// to EmulatorAnalyse.
    /// </summary>
    private void InitEmulatorConfig()
    {
        if (!string.IsNullOrEmpty(Singleton<Client>.Instance.ServerlistResult.EmulatorUrl))
        {
            StartCoroutine(EasyDownload(Singleton<Client>.Instance.ServerlistResult.EmulatorUrl,
                w => Singleton<Client>.Instance.SecurityMgr.EmulatorAnalyse(w.text)));
        }
    }

    /// <summary>
    /// Downloads the security config only when it is needed and none is loaded yet, so a rerun of
    /// Start does not fetch it again.
    /// </summary>
    private void PrepareForSecurityCheck(OnCommonOkCallBack okCallBack)
    {
        if (IsNeedCheckSecurity() && Singleton<Client>.Instance.SecurityMgr.isEmptySecurityConfig())
        {
            StartCoroutine(StartDownloadSecurityTxt(okCallBack));
        }
        else
        {
            okCallBack();
        }
    }

    private IEnumerator StartDownloadSecurityTxt(OnCommonOkCallBack okCallBack)
    {
        // Appending the current tick count makes each request URL unique, so a cached response is
        // not reused; the same pattern recurs for the other server downloads.
        string securityUrl = Singleton<Client>.Instance.ServerlistResult.securityUrl + "?id=" + DateTime.Now.Ticks;

        WWW downloadWWW = new WWW(securityUrl);

        yield return downloadWWW;

        // On error the existing security config is kept, and the chain continues either way.
        if (downloadWWW.error == null && downloadWWW.text != null)
        {
            Singleton<Client>.Instance.SecurityMgr.SecurityConfigration = ParseSecurityConfigText(downloadWWW.text);
        }

        okCallBack();
    }

    /// <summary>
    /// Each non-empty line not starting with # has the form key$name=v1,v2$name2=v3. For example,
    /// "speed$max=10,20$min=1" yields speed → {max: [10, 20], min: [1]}. It returns null for empty
    /// input or when no key was parsed.
    /// </summary>
    private Dictionary<string, Dictionary<string, List<string>>> ParseSecurityConfigText(string text)
    {
        if (text == null || text.Length == 0)
        {
            return null;
        }
        // Splitting on both '\r' and '\n' with empty entries removed handles LF and CRLF text
        // alike and skips blank lines.
        string[] lines = text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        if (lines == null || lines.Length == 0)
        {
            return null;
        }
        Dictionary<string, Dictionary<string, List<string>>> dic = new Dictionary<string, Dictionary<string, List<string>>>();
        for (int lineId = 0, lineCount = lines.Length; lineId < lineCount; lineId++)
        {
            string line = lines[lineId].Trim();
            if (line != null && line.Length > 0
                && !line.StartsWith("#"))
            {
                string[] splitWithSeparator = line.Split(new char[] { '$' }, StringSplitOptions.RemoveEmptyEntries);
                if (splitWithSeparator != null && splitWithSeparator.Length > 0)
                {
                    string opKey = splitWithSeparator[0].Trim();
                    if (opKey != null && opKey.Length > 0 && !string.IsNullOrEmpty(opKey))
                    {
                        Dictionary<string, List<string>> attrList = null;
                        // A repeated key skips its whole line, so the first line with that key
                        // wins.
                        if (!dic.TryGetValue(opKey, out attrList))
                        {
                            attrList = new Dictionary<string, List<string>>();
                            dic.Add(opKey, attrList);
                        }
                        else
                        {
                            Debug.Log("Same key in the list");
                            continue;
                        }
                        for (int attrId = 1; attrId < splitWithSeparator.Length; attrId++)
                        {
                            string attrItem = splitWithSeparator[attrId];
                            if (attrItem != null && attrItem.Length > 0)
                            {
                                string[] attrSplit = attrItem.Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                                // Attributes that do not split into exactly two parts are dropped:
                                // "a=b=c" gives three parts and "a=" gives one.
                                if (attrSplit != null && attrSplit.Length == 2)
                                {
                                    string attrName = attrSplit[0].Trim();
                                    string attrValue = attrSplit[1].Trim();
                                    List<string> attrValueList = null;
                                    // Repeated attribute names under one key merge, so "k$x=1$x=2"
                                    // gives x → [1, 2].
                                    if (!attrList.TryGetValue(attrName, out attrValueList))
                                    {
                                        attrValueList = new List<string>();
                                        attrList.Add(attrName, attrValueList);
                                    }
                                    string[] splitValue = attrValue.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
                                    if (splitValue != null && splitValue.Length > 0)
                                    {
                                        attrValueList.AddRange(splitValue);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        if (dic.Count == 0)
        {
            return null;
        }
        return dic;
    }

    /// <summary>
    /// Sets bHoleVersion from the plugin's check for an "assetbundles" data file;
    /// VersionCheckAndUpdate, BuildClientRightFileMap and BuildCopyQueueAndDownloadList all read
    /// it.
    /// </summary>
    private void CheckIfHoleVersion()
    {
        DirectoryInfo direction = new DirectoryInfo(msrcPath);

        bHoleVersion = Singleton<PluginTool>.Instance.HasDataFile("assetbundles");
        Debug.Log("CheckIfHoleVersion------bHoleVersion = " + bHoleVersion);
    }

    /// <summary>
    /// Loads gameDefine.txt, platformConfig.xml and InnerText.txt strictly in that order.
    /// gameDefine must come first, because LoadDefineText and later steps read paths from
    /// GameDefine. The callback is held back while a bundle copy is in the start state.
    /// </summary>
    private void InitGameDefineAndInnerText(OnCommonOkCallBack callback)
    {
        Debug.Log("InitGameDefineAndInnerText-----------------");
        StartCoroutine(LoadDefineText("gameDefine", (text) =>
        {
            this.InitGameDefine(text);

            string str = "platformConfig";

            Debug.Log("InitGameDefineAndInnerText-----------------platformConfig");
            StartCoroutine(LoadDefineText(str, (cwprInfo) =>
            {
                PlatformAnalyse platformAnalyse = new PlatformAnalyse();
                platformAnalyse.Analyse(Encoding.UTF8.GetBytes(cwprInfo));

                // Creates the SDK controller only when the platform config enables
                // IsNeedInitReceiver; the setting defaults to false.
                bool isNeedSDKController = PlatformSDKConfig.SharedInstance().GetBoolConfig(PlatformSDKConfig.IsNeedInitReceiver, false);
                Debug.Log("InitGameDefineAndInnerText ---- isNeedSDKController= " + true);
                if (isNeedSDKController)
                {
                    InitSdkController();
                }

                // When IsMusicPlayDelay is set, mute is stored in the client config and in
                // PlayerPrefs and applied to the background music listener.
                bool isMute = PlatformSDKConfig.SharedInstance().GetBoolConfig(PlatformSDKConfig.IsMusicPlayDelay, false);
                if (isMute)
                {
                    Singleton<Client>.Instance.systemConfig.Mute = isMute;
                    PlayerPrefs.SetInt("Mute", isMute ? 1 : 0);
                    PlayerPrefs.Save();
                    BackMusic.Instance.SetLisetnerMute(isMute);
                }

                MainController.mSelf.OnConfigLoadSuccess();
                StartCoroutine(LoadDefineText("InnerText", (gamiInfo) =>
                {
                    Singleton<InnerLocalization>.Instance.ChangedLanguage(
                    Encoding.UTF8.GetBytes(gamiInfo)
                    );
                    MainController.mSelf.UpdateProgress(0, 2, -1);
                    if (mState != copyState.start)
                    {
                        if (callback != null) callback();
                    }
                }, ".txt"));
            }, ".xml"));
        }, ".txt"));
    }

    /// <summary>
    /// Runs its setup once per controller, because PlatformSDKObj is kept after the first call. It
    /// finds or creates the SDK object, keeps it across scene loads, adds the controller if
    /// missing, calls InitSDK and subscribes onCancelLogin to LoginFailed.
    /// </summary>
    private void InitSdkController()
    {
        Debug.Log("InitSdkController --- PlatformSDKObj = " + PlatformSDKObj);
        if (PlatformSDKObj != null)
        {
            return;
        }

        // 1. Get or create the SDK object
        PlatformSDKObj = GameObject.Find("PlatformSDKObj");
        if (PlatformSDKObj == null)
        {
            PlatformSDKObj = new GameObject("PlatformSDKObj");
            PlatformSDKObj.AddComponent<PlatformSDKController>();
            DontDestroyOnLoad(PlatformSDKObj);
        }
        else if (PlatformSDKObj.GetComponent<PlatformSDKController>() == null)
        {
            PlatformSDKObj.AddComponent<PlatformSDKController>();
        }

        // 2. Initializes SDKController
        PlatformSDKObj.layer = UIRoot.mSelf.gameObject.layer;
        PlatformSDKController controller = PlatformSDKObj.GetComponent<PlatformSDKController>();
        Debug.Log("InitSdkController------- controller = " + controller);
        if (controller != null)
        {
            controller.InitSDK();
        }
        // 3. Add event monitor
        controller.LoginFailed += onCancelLogin;
    }

    /// <summary>
    /// Downloads and analyses the server list and starts the 10 second timer. On success it may
    /// enable the log system, saves the time, optionally fetches the notice and then goes on
    /// through GetUpdateInfo. A failed analysis shows the retry box. No failure callback is given,
    /// so a failed request also reaches the success delegate and is analysed.
    /// </summary>
    private void GetAndAnalyseServerList(OnCommonOkCallBack finishCb)
    {
        string serverListURL = GetServerListUrl() + "?id=" + DateTime.Now.Ticks;

        if (!string.IsNullOrEmpty(serverListURL))
        {
            Singleton<DataLoader>.Instance.CloseData();

            mBeginTime = Time.time;
            StartCoroutine(EasyDownload(serverListURL, delegate (WWW connect)
            {
                // Marks a response as received before analysing it, which stops the timeout in
                // DownloadServerListTimeCounter.
                mDownLoadServerListSuccess = true;
                Singleton<Client>.Instance.ServerlistResult = new ServerlistAnalyse();
                if (Singleton<Client>.Instance.ServerlistResult.Analyse(connect.bytes))
                {
                    if (!string.IsNullOrEmpty(Singleton<Client>.Instance.ServerlistResult.LogSystemUrl))
                    {
                        LogSystem.AddLogSystem();
                    }

                    SaveCurrentTime();

                    if (!string.IsNullOrEmpty(Singleton<Client>.Instance.ServerlistResult.NoticeUrl))
                    {
                        // The notice is analysed into the same ServerlistResult. Success and
                        // failure both go on to GetUpdateInfo, so a missing notice never blocks
                        // startup.
                        StartCoroutine(EasyDownload(Singleton<Client>.Instance.ServerlistResult.NoticeUrl + "?id=" + DateTime.Now.Ticks, delegate (WWW con)
                        {
                            if (!Singleton<Client>.Instance.ServerlistResult.Analyse(con.bytes))
                            {
                                LKDebug.Log("Analyse game notice error !!!!");
                            }
                            GetUpdateInfo(finishCb, Singleton<Client>.Instance.ServerlistResult);
                        }, delegate (WWW failed)
                        {
                            GetUpdateInfo(finishCb, Singleton<Client>.Instance.ServerlistResult);
                        }, isDownloadNotice: true));
                    }
                    else
                    {
                        GetUpdateInfo(finishCb, Singleton<Client>.Instance.ServerlistResult);
                    }
                }
                else
                {
                    ShowUpdateErrorMessageBox();
                    Debug.Log("serverlist Analyse error !!!!");
                }
            }));
        }
        else
        {
            Debug.Log("serverlist url is NULL");
        }
    }

    /// <summary>
    /// Stores the current local time in PlayerPrefs under serverlist_time as a culture-formatted
    /// string.
    /// </summary>
    private void SaveCurrentTime()
    {
        System.DateTime current = System.DateTime.Now;
        PlayerPrefs.SetString("serverlist_time", current.ToString());
    }


    /// <summary>
    /// Starts two background downloads, the update info text and the apk list, that the chain does
    /// not wait for. It sets BundleManager.HttpBaseUrl, loads the server list into the main UI,
    /// stores the game version and calls finishCb right away.
    /// </summary>
    private void GetUpdateInfo(OnCommonOkCallBack finishCb, ServerlistAnalyse listResult)
    {
        StartCoroutine(EasyDownload(listResult.mUpdateinfoURL + "?id=" + DateTime.Now.Ticks, delegate (WWW connect2)
        {
            if (connect2.error == null)
            {
                byte[] info = connect2.bytes;
                if (info != null && info.Length > 0)
                {
                    Singleton<Client>.Instance.updateInfo = Encoding.UTF8.GetString(info, 0, info.Length);
                }
            }
        }));
        StartCoroutine(EasyDownload(Singleton<Client>.Instance.ServerlistResult.updatepath + "apklist.txt?id=" + DateTime.Now.Ticks, delegate (WWW connect2)
        {
            // Splits on each character of Environment.NewLine; where that is "\r\n" the empty
            // pieces between them are skipped by the check below.
            string[] s = connect2.text.Split(Environment.NewLine.ToCharArray());
            for (int i = 0; i < s.Length; i++)
            {
                if (!string.IsNullOrEmpty(s[i]))
                {
                    Singleton<ApkChecker>.Instance.mApkList.Add(s[i]);
                }
            }
        }
            , delegate (WWW connect3)
            {
            }
            , isDownloadNotice: false));

        BundleManager.HttpBaseUrl = listResult.updatepath;
        MainController.mSelf.LoadServer(listResult);
        if (finishCb != null)
        {
            Singleton<Client>.Instance.gameversion = listResult.gameversion;
            finishCb();
        }
    }

    /// <summary>
    /// Shows the localized ServerVersionError text with one button, which leads to ExitGame.
    /// </summary>
    private void AndroidVersionCheckError()
    {
        MessageBox box = new MessageBox();
        box.ShowSingleBtn(Singleton<InnerLocalization>.Instance.GetLocalizationText("ServerVersionError", string.Empty), null, delegate
        {
            StartCoroutine(ExitGame());
        });
    }

    /// <summary>
    /// Waits 0.1 seconds, then disconnects the network and quits the application.
    /// </summary>
    private IEnumerator ExitGame()
    {
        yield return new WaitForSeconds(0.1f);
        Client.NetWork.DisConnect();
        Application.Quit();
    }

    /// <summary>
    /// Compares three versions: server from the server list, resource packaged with the client, and
    /// local from the cache. The label shows the larger of local and resource. A formal Android
    /// build continues directly. A server that requires a newer client than the package stops the
    /// chain and starts a package update. Otherwise it picks an update source or goes straight on.
    /// </summary>
    private void VersionCheckAndUpdate(OnCommonOkCallBack finishCb)
    {
        GameVersion server = Singleton<Client>.Instance.ServerlistResult.gameversion;
        GameVersion resource = GameVersion.AnalyseVersion(GameDefine.RESOURSE_VERSION);
        GameVersion local = BundleLocalIOManager.GetCacheVersion();

        LogSystem.ReInit(server.Sub);
        versiontxt.text = resource.ToString();
        if (local > resource)
        {
            versiontxt.text = local.ToString();
        }
        if (IsAndroidFormalVersion())
        {
            if (server > local)
            {
                finishCb();
            }
            else
            {
                finishCb();
            }

            return;
        }

        // When the server requires a newer client, the package update starts and finishCb is never
        // called, so the rest of startup does not run.
        if (server.IsClientVersionLarger(resource))
        {
            UpdateSoftwareClient(Singleton<Client>.Instance.ServerlistResult.LinkURL);
            return;
        }

        GameVersion latestVersion = local;
        UpdateType updateType = UpdateType.None;
        // Example: local 1.0.0, server 1.2.0 and resource 1.2.0 picks FromServer at 1.2.0. A hole
        // build then switches to FromResources, because the package has the same version and need
        // not be downloaded.
        if (server > local)
        {
            latestVersion = server;
            updateType = UpdateType.FromServer;
        }
        if (bHoleVersion)
        {
            if (resource > latestVersion || (updateType == UpdateType.FromServer && resource == latestVersion))
            {
                latestVersion = resource;
                updateType = UpdateType.FromResources;
            }
        }

        //No update files , continue to enter the game
        if (updateType == UpdateType.None)
        {
            finishCb();
            return;
        }

        // Only an actual update reaches this point; the label then shows the version being
        // installed.
        versiontxt.text = latestVersion.ToString();
        UpdateTheThreeSpecialFileAndCacheVersion(updateType, latestVersion, finishCb);
    }

    /// <summary>
    /// Sorts m_LocalBundleMap: downnew entries go to the download list and add to its size.
    /// resourse entries outside StreamingAssets go to BundleManager's copy queue, and those inside
    /// are copied into the cache now. cache entries need nothing.
    /// </summary>
    private void BuildCopyQueueAndDownloadList(OnCommonOkCallBack finishCb)
    {
        if (IsAndroidFormalVersion())
        {
            finishCb();
            return;
        }
        // Copy queue: which files need to copy(When this is a hole project)
        // Download list: which files need to download from http server(Update list)
        List<string> needdownload = new List<string>();
        Queue<string> needcopy = new Queue<string>();
        List<string> streamingTexture = new List<string>();

        foreach (string key in m_LocalBundleMap.Keys)
        {
            if (m_LocalBundleMap[key].FileFrom == FileFrom.downnew)
            {
                needdownload.Add(key);
                mBundlelistDownloadSize += m_LocalBundleMap[key].Size;
            }
            else if (m_LocalBundleMap[key].FileFrom == FileFrom.resourse)
            {
                if (!key.Contains("StreamingAssets"))
                {
                    needcopy.Enqueue(key);
                }
                else
                {
                    streamingTexture.Add(key);
                }
                // The copy queue is set even for non-hole builds, but only a hole build copies the
                // StreamingAssets files here before continuing.
                continue;
            }
        }

        BundleManager.HoleVersionNeedCopyFileQueue = needcopy;
        m_NeedDownloadBundleList = needdownload;
        if (!bHoleVersion)
        {
            finishCb();
            return;
        }

        this.CopyStreamingAssetTextureToCache(streamingTexture, finishCb);
    }

    /// <summary>
    /// Starts one CopyOneFile coroutine per file, all running side by side. Each completion marks
    /// the bundle as cache and counts up. The last one writes the cache version file, calls
    /// finishCb and sets mState to end. With 4 files, Update shows 0.25, 0.5, 0.75 and 1.
    /// </summary>
    private void CopyStreamingAssetTextureToCache(List<string> assetList, OnCommonOkCallBack finishCb)
    {
        if (assetList != null && assetList.Count != 0)
        {
            this.mState = copyState.start;
            this.mCurrentCopyCount = 0;
            this.mFileCount = assetList.Count;
            for (int i = 0; i < assetList.Count; i++)
            {
                StartCoroutine(CopyOneFile(assetList[i], delegate (string bundleName)
                {
                    // A failed copy reports an empty name, which is not in the map; it still
                    // counts, so the last completion fires anyway.
                    if (m_LocalBundleMap.ContainsKey(bundleName) )
                    {
                        m_LocalBundleMap[bundleName].FileFrom = FileFrom.cache;
                    }

                    this.mCurrentCopyCount++;
                    if (this.mCurrentCopyCount == assetList.Count)
                    {
                        BundleLocalIOManager.WriteCacheVersionTxtThread(this.m_LocalBundleMap, null); 
                        if (finishCb != null)
                        {
                            finishCb();
                        }
                        this.mState = copyState.end;
                    }
                }));
            }
        }
        else
        {
            if (finishCb != null)
            {
                finishCb();
            }
        }
    }

    delegate void OnCopyOneEnd(string bundleName);

    /// <summary>
    /// Waits one frame, reads the bundle from its package path and writes it into the cache through
    /// BundleLocalIOManager.Write, whose callback reports the file name. On a read error it reports
    /// string.Empty.
    /// </summary>
    private IEnumerator CopyOneFile(string bundle, OnCopyOneEnd finishCb)
    {
        yield return 0;

        string url = BundleLocalIOManager.GetAssetLocalPath(bundle, FileFrom.resourse);

        /////////////Start Copy file ///////////////////////
        StartCoroutine(EasyDownload(url,
            delegate (WWW connect)
            {
                if (connect.error == null)
                {
                    BundleLocalIOManager.Write(connect.bytes, bundle, delegate (string file)
                    {
                        if (finishCb != null)
                        {
                            finishCb(file);
                        }
                    }, true);
                }
                else
                {
                    Debug.Log("Error Happend Whild Copy : " + url);
                    if (finishCb != null)
                    {
                        finishCb(string.Empty);
                    }
                }
                connect.Dispose();
            }
            , null, isDownloadNotice: false));
    }

    /// <summary>
    /// Loads version.txt.as from the cache, checks its MD5 when no cheat has been flagged, and
    /// parses it with a default source of resourse on formal Android and downnew elsewhere. Entries
    /// whose MD5 matches the cached version text become cache. A hole build also rechecks against
    /// the packaged version file. A failed load shows the retry box.
    /// </summary>
    private void BuildClientRightFileMap(OnCommonOkCallBack finishCb)
    {
        string versionFileWWW = BundleLocalIOManager.GetAssetLocalPath("version.txt.as", FileFrom.cache);

        StartCoroutine(EasyDownload(versionFileWWW, delegate (WWW www)
        {
            if (Singleton<Client>.Instance.SecurityMgr.cheatType == ClientCheatType.None)
            {
                Singleton<Client>.Instance.SecurityMgr.CheckVersionMd5(www.bytes);
            }
            m_LocalBundleMap = new Dictionary<string, BundleFileInfo>();
            if (IsAndroidFormalVersion())
            {
                Debug.Log("Android For Hot Update");
                m_LocalBundleMap = BundleLocalIOManager.PraseVersionAsset(www.assetBundle.mainAsset as TextAsset, FileFrom.resourse);
            }
            else
            {
                m_LocalBundleMap = BundleLocalIOManager.PraseVersionAsset(www.assetBundle.mainAsset as TextAsset, FileFrom.downnew);
            }
            // Unload(false) frees the bundle while keeping the TextAsset already parsed from it.
            www.assetBundle.Unload(false);

            Dictionary<string, BundleFileInfo> localBundleMap = BundleLocalIOManager.PraseCacheVersionText();

            foreach (string key in localBundleMap.Keys)
            {
                if (!m_LocalBundleMap.ContainsKey(key))
                {
                    continue;
                }
                if (IsAndroidFormalVersion())
                {
                    m_LocalBundleMap[key].FileFrom = FileFrom.cache;
                }
                else if (m_LocalBundleMap[key].MD5 == localBundleMap[key].MD5)
                {
                    m_LocalBundleMap[key].FileFrom = FileFrom.cache;
                }
            }

            if (!IsAndroidFormalVersion())
            {
                // Rewrites the cache version text so that it records which entries are now
                // current.
                BundleLocalIOManager.WriteCacheVersionTxtThread(m_LocalBundleMap, null);
            }

            if (!bHoleVersion || IsAndroidFormalVersion())
            {
                finishCb();
            }
            else
            {
                string versionFileLocal = BundleLocalIOManager.GetAssetLocalPath("version.txt.as", FileFrom.resourse);

                StartCoroutine(EasyDownload(versionFileLocal, delegate (WWW www1)
                {
                    Dictionary<string, BundleFileInfo> VersionRes = BundleLocalIOManager.PraseVersionAsset(www1.assetBundle.mainAsset as TextAsset, FileFrom.resourse);
                    www1.assetBundle.Unload(false);
                    foreach (var item in VersionRes.Keys)
                    {
                        if (!m_LocalBundleMap.ContainsKey(item))
                        {
                            continue;
                        }
                        // Bundles still marked downnew whose MD5 equals the packaged copy become
                        // resourse, so they are copied from the package instead of downloaded.
                        if (m_LocalBundleMap[item].FileFrom == FileFrom.downnew && m_LocalBundleMap[item].MD5 == VersionRes[item].MD5)
                        {
                            m_LocalBundleMap[item].FileFrom = FileFrom.resourse;
                        }
                    }
                    if (finishCb != null)
                    {
                        finishCb();
                    }
                }, isDownloadNotice: false));
            }
        }, delegate (WWW failed)
        {
            ShowUpdateErrorMessageBox();
        }, isDownloadNotice: false));
    }

    /// <summary>
    /// In SDK_Update_Lk mode, or in SDK_Update_Self mode when the server forces a package update, a
    /// box opens linkUrl and quits; otherwise the SDK is initialized with updateType 1.
    /// </summary>
    private void UpdateSoftwareClient(string linkUrl)
    {
        bool lIsUpdateByLKSdk = PlatformSDKConfig.lkUpdateMode == SDKUpdateMode.SDK_Update_Lk ||
          (PlatformSDKConfig.lkUpdateMode == SDKUpdateMode.SDK_Update_Self && Singleton<Client>.Instance.ServerlistResult.ForceUpdatePkg);
        if (lIsUpdateByLKSdk)
        {
            MessageBox box = new MessageBox();
            box.ShowSingleBtn(Singleton<InnerLocalization>.Instance.GetLocalizationText("UpdateImport", string.Empty), GameObject.Find("Main"), delegate
            {
                Application.OpenURL(linkUrl);
                Application.Quit();
            }, Singleton<InnerLocalization>.Instance.GetLocalizationText("UpdateDown", string.Empty));
        }
        else
        {
            LKDebug.Log("Unity::UpdateSoftwareClient->update by sdk");
            CallSdkToInit((int)UpdateType.FromServer);
        }
    }

    /// <summary>
    /// The retry button reruns Start from the top, including the file-list and config loads.
    /// </summary>
    private void ShowUpdateErrorMessageBox()
    {
        MessageBox box = new MessageBox();
        box.ShowSingleBtn(Singleton<InnerLocalization>.Instance.GetLocalizationText("UpdateError", string.Empty), null, delegate
        {
            Start();
        }, Singleton<InnerLocalization>.Instance.GetLocalizationText("Retry", string.Empty));
    }

    /// <summary>
    /// Fetches version.txt.as, bundleDepend.xml.as and data.as one after another, from the server
    /// or the package, and writes each into the cache. A failed or empty download shows the retry
    /// box and stops. The cache version is written only after all three succeed, so an interrupted
    /// update keeps the old cache version.
    /// </summary>
    private void UpdateTheThreeSpecialFileAndCacheVersion(UpdateType updateType, GameVersion latestVersion, OnCommonOkCallBack finishCb)
    {
        Debug.Log("UpdateTheThreeSpecialFileAndCacheVersion");
        // 3 things need to do compare logic: version/bundledepend/data
        string versionFileWWW, bundleDependWWW, dataWWW;
        if (updateType == UpdateType.FromServer)
        {
            versionFileWWW = BundleManager.GetDownloadNewPath("version.txt.as");
            bundleDependWWW = BundleManager.GetDownloadNewPath("bundleDepend.xml.as");
            dataWWW = BundleManager.GetDownloadNewPath("data.as");
        }
        else
        {
            versionFileWWW = BundleLocalIOManager.GetAssetLocalPath("version.txt.as", FileFrom.resourse);
            bundleDependWWW = BundleLocalIOManager.GetAssetLocalPath("bundleDepend.xml.as", FileFrom.resourse);
            dataWWW = BundleLocalIOManager.GetAssetLocalPath("data.as", FileFrom.resourse);
        }
        Debug.Log("versionFileWWW = " + versionFileWWW);
        StartCoroutine(EasyDownload(versionFileWWW, delegate (WWW vWWW)
        {
            if (vWWW.error != null || vWWW.bytes.Length == 0)
            {
                Debug.LogWarning("Copy Version File Error :" + versionFileWWW + vWWW.error);
                ShowUpdateErrorMessageBox();
            }
            else
            {
                BundleLocalIOManager.Write(vWWW.bytes, "version.txt.as", null, true);
                StartCoroutine(EasyDownload(bundleDependWWW, delegate (WWW bWWW)
                {
                    if (bWWW.error != null || bWWW.bytes.Length == 0)
                    {
                        Debug.LogWarning("Copy BundleDepend File Error :" + bundleDependWWW);
                        ShowUpdateErrorMessageBox();
                    }
                    else
                    {
                        BundleLocalIOManager.Write(bWWW.bytes, "bundleDepend.xml.as", null, true);
                        StartCoroutine(EasyDownload(dataWWW, delegate (WWW dWWW)
                        {
                            if (dWWW.error != null || dWWW.bytes.Length == 0)
                            {
                                Debug.LogWarning("Copy Data File Error :" + dataWWW);
                                ShowUpdateErrorMessageBox();
                            }
                            else
                            {
                                BundleLocalIOManager.Write(dWWW.bytes, "data.as", null, true);
                                BundleLocalIOManager.WriteCacheVersionFile(latestVersion.ToString());

                                Debug.LogWarning("Update End");
                                if (finishCb != null) finishCb();
                            }
                        }));
                    }
                }));
            }
        }));
    }

    private string GetServerListUrl()
    {
        return GameDefine.SERVERLIST_URL_OUT;
    }

    /// <summary>
    /// Waits for the request. On error it logs, then calls failCb if given, or else the success
    /// callback with the errored WWW, so those callers must check error themselves. After a
    /// successful callback it disposes the WWW when isDispose is true, so callbacks must finish
    /// with it before returning.
    /// </summary>
    private IEnumerator EasyDownload(string url, OnDownLoadOkCallBack succseeCb, OnDownLoadOkCallBack failCb = null, bool isDownloadNotice = false, bool isDispose = true)
    {
        WWW www = new WWW(url);
        yield return www;
        if (www.error != null)
        {
            Debug.LogWarning("Download error : " + url);
            Debug.LogWarning(((www == null) ? string.Empty : www.error));

            if (failCb != null)
            {
                failCb(www);
                yield break;
            }

            if (succseeCb != null)
            {
                succseeCb(www);
                yield break;
            }
        }
        else
        {
            if (succseeCb != null)
            {
                succseeCb(www);
            }
        }
        if (www != null && isDispose)
        {
            www.Dispose();
        }
    }

    /// <summary>
    /// Returns the larger of the cached and packaged versions as a string.
    /// </summary>
    private string GetLocalVersionStr()
    {
        GameVersion local = BundleLocalIOManager.GetCacheVersion();
        GameVersion resource = GameVersion.AnalyseVersion(GameDefine.RESOURSE_VERSION);
        return local > resource ? local.ToString() : GameDefine.RESOURSE_VERSION;
    }

    /// <summary>
    /// Picks where a text file is read from. On formal Android, or for gameDefine, it first tries
    /// persistentDataPath, with InnerText under an assets folder, and reads the file directly when
    /// it exists. Otherwise it falls back to the folder before "assetbundles" in
    /// BUN_LOCAL_ASSET_PATH or to the APK's assets. A WWW error is only logged and con is never
    /// called, which halts any chain waiting on it.
    /// </summary>
    public static IEnumerator LoadDefineText(string fileName, downTxtCallback con, string extension = ".txt")
    {
        string filePath = string.Empty;
        if (IsAndroidFormalVersion() || fileName.Equals("gameDefine"))
        {
            if (fileName.Equals("InnerText"))
            {
                filePath = PluginTool.persistentDataPath + @"/" + @"assets" + @"/" + fileName + extension;
            }
            else
            {
                filePath = PluginTool.persistentDataPath + @"/" + fileName + extension;
            }
            if (File.Exists(filePath) || fileName.Equals("gameDefine"))
            {
                if (File.Exists(filePath))
                {
                    StreamReader sr = new StreamReader(filePath);
                    string gameDefine = sr.ReadToEnd();
                    sr.Close();
                    if (con != null)
                    {
                        con(gameDefine);
                    }
                    yield break;
                }
                else
                {
                    if (fileName.Equals("InnerText"))
                    {
                        string localPath = GameDefine.BUN_LOCAL_ASSET_PATH;
                        filePath = localPath.Substring(0, localPath.IndexOf("assetbundles"));
                    }
                    else
                    {
                        filePath = "jar:file://" + Application.dataPath + "!/assets" + @"/";
                    }

                }
            }
            else
            {
                string localPath = GameDefine.BUN_LOCAL_ASSET_PATH;
                filePath = localPath.Substring(0, localPath.IndexOf("assetbundles"));
                Debug.Log(fileName + "LoadDefineText333  Path :" + filePath);
            }
        }
        else
        {
            filePath = "jar:file://" + Application.dataPath + "!/assets" + @"/";
        }
        filePath = filePath + fileName + extension;
        WWW w = new WWW(filePath);
        yield return w;
        if (w.error == null)
        {
            if (con != null)
            {
                con(w.text);
            }
        }
        else
        {
            Debug.Log("load gaemdifine error : " + w.url + "err:" + w.error.ToString());
        }
    }

    private void SwithUIForUpdate(bool bUpdate)
    {
        MainController.mSelf.SwithUIForUpdate(bUpdate);
    }

    /// <summary>
    /// Makes sure the bundle manager object carries a CustomPayDownload component;
    /// InitBundleManager must already have run.
    /// </summary>
    private void InitCustomPayLoad()
    {
        CustomPayDownload cpd = mBundleManagerObj.GetComponent<CustomPayDownload>();
        if (cpd == null)
        {
            cpd = mBundleManagerObj.AddComponent<CustomPayDownload>();
        }
    }

    /// <summary>
    /// Finds or creates BundleManagerObj, gets or adds its BundleManager, registers it with the
    /// client and initializes it. The object is kept across scene loads, so a rerun of Start finds
    /// it again.
    /// </summary>
    private void InitBundleManager()
    {
        Debug.Log("InitBundleManager------");
        mBundleManagerObj = GameObject.Find("BundleManagerObj");
        if (mBundleManagerObj == null)
            mBundleManagerObj = new UnityEngine.GameObject("BundleManagerObj");
        bundleManager = GameObjectOperator.GetOrAddComponent<BundleManager>(mBundleManagerObj);
        Singleton<Client>.Instance.BundleManager = bundleManager;
        bundleManager.DoInit();
        UnityEngine.Object.DontDestroyOnLoad(mBundleManagerObj);

    }
    private void SetWWW(WWW w)
    {
        progresswww = w;
    }

    /// <summary>
    /// Runs every frame. When 10 seconds have passed since the server-list request and no response
    /// has arrived, it stops every coroutine on this behaviour, including any download in flight,
    /// and shows the retry box. Resetting mBeginTime makes it fire only once per request.
    /// </summary>
    void DownloadServerListTimeCounter()
    {
        if (mBeginTime != -1)
        {
            if (!mDownLoadServerListSuccess)
            {
                var passtime = Time.time - mBeginTime;
                if (passtime > 10)
                {
                    StopAllCoroutines();
                    mBeginTime = -1;
                    mDownLoadServerListSuccess = false;
                    ShowUpdateErrorMessageBox();
                }
            }
        }
    }

    void Update()
    {
        DownloadServerListTimeCounter();
        if (progresswww != null)
        {
            MainController.mSelf.UpdateProgress(progresswww.progress, -1, -1);
        }
        if (mState == copyState.start && mFileCount != 0)
        {
            // Example: 3 of 4 files copied shows 0.75.
            MainController.mSelf.UpdateProgress(((float)mCurrentCopyCount) / ((float)mFileCount), -1, -1);
        }
        if (initData)
        {
            Singleton<Client>.Instance.Update();
        }
    }

    /// <summary>
    /// Passed to BundleManager as the step to run after the connection is set up.
    /// </summary>
    private void DownMusic()
    {
        DownLoadAllBundles();
    }

    /// <summary>
    /// Copies the download list and then clears it, so a second call returns an empty list.
    /// </summary>
    System.Collections.Generic.List<string> GetCloneDownloadList()
    {
        List<string> clone = new List<string>();
        for (int i = 0; i < m_NeedDownloadBundleList.Count; i++)
        {
            clone.Add(m_NeedDownloadBundleList[i]);
        }
        m_NeedDownloadBundleList.Clear();
        return clone;
    }

    /// <summary>
    /// With nothing to download it restores the UI, finishes the update and authenticates. On
    /// mobile data with more than 3145728 bytes (3 MiB) pending it asks first, showing the size in
    /// whole MiB: 5,500,000 bytes shows 5. OK downloads and Cancel quits.
    /// </summary>
    void DownLoadAllBundles()
    {
        List<string> blist = GetCloneDownloadList();
        if (blist != null && blist.Count > 0)
        {
            Debug.LogWarning(blist[0]);
            Debug.Log("all need to down is " + mBundlelistDownloadSize);
            if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork && mBundlelistDownloadSize > 3145728)
            {
                MessageBox box = new MessageBox();
                string tips = string.Format(Singleton<InnerLocalization>.Instance.GetLocalizationText("NetTypePromptInfo", string.Empty), mBundlelistDownloadSize / 1048576);
                box.Show(tips, GameObject.Find("Main"), delegate
                {
                    ForceBeginDownBundles(blist, mBundlelistDownloadSize);
                }, delegate
                {
                    Application.Quit();
                }, Singleton<InnerLocalization>.Instance.GetLocalizationText("OK", string.Empty), Singleton<InnerLocalization>.Instance.GetLocalizationText("Cancel", string.Empty),
                UIWidget.Pivot.Center, ToolTipButton.BackStyle.CommonBlack, ToolTipButton.BackStyle.CommonBlack);
            }
            else
            {
                ForceBeginDownBundles(blist, mBundlelistDownloadSize);
            }
        }
        else
        {
            SwithUIForUpdate(false);
            Client.DoResourcesUpdateFinish();

            SendAuth();
        }
    }

    /// <summary>
    /// Clears progresswww so Update stops showing the earlier request, then downloads the bundles
    /// through ForceDManager. Completion restores the UI and authenticates, progress reports
    /// curIndex / listCount, and an error offers Retry or quit.
    /// </summary>
    void ForceBeginDownBundles(List<string> blist, int size)
    {
        progresswww = null;
        MainController.mSelf.UpdateProgress(0, 1, size);
        BundleManager bm = bundleManager.GetComponent<BundleManager>();

        bm.ForceDManager.DownLoadBundlesDontLoad(blist, (useData) =>
        {
            Debug.Log("ForceBeginDownBundles SwithUIForUpdate ing");
            SwithUIForUpdate(false);
            Client.DoResourcesUpdateFinish();
            SendAuth();
        }, (userData, listCount, curIndex) =>
        {

            MainController.mSelf.UpdateProgress(((float)curIndex) / ((float)listCount), 3, size);
        }, null, null, (url, error, errorType) =>
        {
            MessageBox box = new MessageBox();
            box.Show(Singleton<InnerLocalization>.Instance.GetLocalizationText("DownLoadRsourceError", string.Empty), GameObject.Find("Main"), delegate
            {
                bm.ForceDManager.Retry((useData) =>
                {
                    Debug.Log("loginCtr.DoAutoConnect()");
                });
            }, delegate
            {
                Application.Quit();
            }, Singleton<InnerLocalization>.Instance.GetLocalizationText("Retry", string.Empty), Singleton<InnerLocalization>.Instance.GetLocalizationText("Cancel", string.Empty),
            UIWidget.Pivot.Center, ToolTipButton.BackStyle.CommonBlack, ToolTipButton.BackStyle.CommonBlack);
        });
    }

    /// <summary>
    /// Marks authentication as started and enables the server-list button. With default auth, which
    /// the config leaves on unless disabled, it sends the stored credentials when
    /// CreatePassport.Create returns false; otherwise it initializes the SDK with updateType 0.
    /// Both paths then start the security thread.
    /// </summary>
    private void SendAuth()
    {
        Debug.LogWarning("SendAuth");
        Client.DoStartSendAuth();
        Client.DoEnableServerlistBtn();

        // Use default authentication
        bool isDefaultAuth = PlatformSDKConfig.SharedInstance().GetBoolConfig(
            PlatformSDKConfig.IsDefaultAuth, true);

        if (isDefaultAuth)
        {
            if (!Singleton<CreatePassport>.Instance.Create())
            {
                // Commit default auth result to server
                CClientSendMessage.SendAuth(Singleton<CClientConfig>.Instance.UserName,
                    Singleton<CClientConfig>.Instance.PassWord,
                    Singleton<CClientConfig>.Instance.UserType,
                    string.Empty);
            }

        }
        else
        {
            CallSdkToInit(0);
        }

        SecurityLogic();
    }

    /// <summary>
    /// Starts RegisterLogic on a background thread once; the thread is kept on Client, so later
    /// calls do not start another.
    /// </summary>
    private void SecurityLogic()
    {
        if (Singleton<Client>.Instance.SecuTh == null)
        {
            Singleton<Client>.Instance.SecuTh = new System.Threading.Thread(Singleton<Client>.Instance.SecurityMgr.RegisterLogic);
            Singleton<Client>.Instance.SecuTh.Start();
        }
    }

    /// <summary>
    /// Inserts extra fields just before the last character of the lkIosConfig JSON, which is the
    /// closing brace of an object. It adds orientation 0 only when "orientation" does not appear
    /// after the first character. Example: {"a":"1"} becomes
    /// {"a":"1","orientation":"0","serverId":"5","gameId":…,"updateType":"1"}.
    /// </summary>
    private void CallSdkToInit(int updateType)
    {

        string json = PlatformSDKConfig.lkIosConfig;
        string defaultReportserverDataParam = string.Empty;
        if (json.IndexOf("orientation") > 0)
        {
            defaultReportserverDataParam = ",\"serverId\":\"{0}\",\"gameId\":\"{1}\",\"updateType\":\"{2}\"";
        }
        else
        {
            defaultReportserverDataParam = ",\"orientation\":\"0\",\"serverId\":\"{0}\",\"gameId\":\"{1}\",\"updateType\":\"{2}\"";
        }
        string param = string.Format(
            defaultReportserverDataParam,
            PlayerPrefs.GetInt("lastServerID").ToString(),
            GameDefine.GameID,
            updateType.ToString()
        );

        string result = json.Insert(json.Length - 1, param);
        LKDebug.Log(string.Format("Unity::CallSdkToInit->ParamValue = {0}", result));

        // Hands the finished JSON string to the platform under the name U3dInit.
        Singleton<PlatformCall>.Instance.Call("U3dInit", result);
    }

    /// <summary>
    /// Disconnects the network before quitting.
    /// </summary>
    private void onSdkExit()
    {
        Client.NetWork.DisConnect();
        Application.Quit();
    }

    private void onDownloadNewVersion(string msg)
    {
        Application.Quit();
    }

    /// <summary>
    /// Sends the message to the object named LoginUI when it exists; Unity's SendMessage logs an
    /// error if no component there handles the function.
    /// </summary>
    private void CallLoginUIFunc(string func)
    {
        GameObject gameObj = GameObject.Find("LoginUI");
        if (gameObj != null)
        {
            gameObj.SendMessage(func);
        }
    }

    /// <summary>
    /// Runs on the SDK's LoginFailed event and tells the login UI to clear its server selection.
    /// </summary>
    private void onCancelLogin(string msg)
    {
        CallLoginUIFunc("UnSelectSevers");
    }

    /// <summary>
    /// Reads the whole file. Any exception is swallowed, and an empty or unreadable file yields
    /// "0.0.0".
    /// </summary>
    public string readCacheVerSionText(string path)
    {
        string ver = string.Empty;
        try
        {
            StreamReader sr = new StreamReader(path);
            while (!sr.EndOfStream)
            {
                ver = sr.ReadToEnd();
                break;
            }
            sr.Close();
        }
        catch
        {
        }
        if (string.IsNullOrEmpty(ver))
        {
            ver = "0.0.0";
        }
        return ver;
    }

    /// <summary>
    /// Passes GameDefine.GRBIcon to the cloned login UI; DontRequireReceiver keeps Unity from
    /// logging an error when nothing handles it.
    /// </summary>
    private void SetGRBIcon()
    {
        GameObject loginUIObj = GameObject.Find("LoginUI(Clone)");
        if (loginUIObj != null)
        {
            loginUIObj.SendMessage("OnGRBIconVisible", GameDefine.GRBIcon, SendMessageOptions.DontRequireReceiver);
        }
    }
}
