/*
 * Loads asset bundles together with the bundles they depend on, keeps the loaded objects by name
 * in m_mCacheBundle, and keeps a local cache of bundle files in step with a version map. Requests
 * come in through DownLoad or DownLoadBundlesAndDependency, which wrap the names in an outer
 * DownLoadMission on DManager.AllMissionList. DownLoadSubMission expands each name with its
 * dependency list and hands it to DownLoadManager, which feeds URLs into DownLoadOneBundle under a
 * cap counted by BenginDownOne and FiniShDownOne. When a sub-mission's bundles have all arrived,
 * CollectBundleAsset turns them into cached objects, and the outer mission's success callback runs
 * once its names are cached. ForceDownLoadManager runs a separate retrying coroutine through
 * ForceDownLoadOne; DoInit and SetLocalBundleInfo must run first to wire the schedulers and
 * install the version map and timers.
 */
#pragma warning disable 414
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using System;
using System.Threading;

/*
 * 魔域专用AssetBundle加载系统
 * 加载时总是加载依赖AssetBundle，依赖关系通过资源发布工具生成，格式为XML
 */
public class BundleManager : MonoBehaviour
{
    /// <summary>
    /// The members carry explicit values 0 to 3; m_bIsDone holds one of them and GetIsDone returns
    /// it.
    /// </summary>
    public enum LoadResultEnum
    {
        SUCC = 0,        //成功
        LOADING = 1,     //正在下载
        FAIL = 2,        //下载失败
        Init = 3,
    };

    /// <summary>
    /// The errorType a fail callback gets: WWWDownLoad reports a download that failed with ErrorTryTime.
    /// </summary>
    public enum EFailCallBackError
    {
        /// <summary>
        /// Because the value is tied to ErrorTryTime, changing that constant changes this member
        /// too. The force-download path also reports errorType 5 when MissionRoutine refuses to
        /// start and 0 when a force mission ends in failure; neither has a member here.
        /// </summary>
        E_RESOURCE_NOT_FOUND = ErrorTryTime,
    }

    public delegate void WWWDataCallBack(WWW www, float progress);
    /// <summary>
    /// DownLoadMission.FinishOne calls this when the last URL of a sub-mission has completed,
    /// passing the dependency list (root name first) and the received bundles keyed by URL;
    /// CollectBundleAsset is the handler DownLoadSubMission supplies.
    /// </summary>
    public delegate void MissionFinishedCallBack(List<string> dependyList, Dictionary<string, AssetBundle> dic);
    public delegate void DownLoadCallBack(System.Object userData);
    /// <summary>
    /// Missions pass their URL count and finished count as listCount and index; DownLoadSubMission
    /// replaces them with its own outer counts before forwarding to the caller.
    /// </summary>
    public delegate void DownLoadCallBackPerAsset(System.Object userData, int listCount, int index);
    public delegate void BundleCallBack(string url, WWW www);
    public delegate void LoaderCallback(UnityEngine.Object obj, object userData);
    /// <summary>
    /// errorType is 3 (ErrorTryTime) from WWWDownLoad, 5 when a force mission cannot start because
    /// force requests are still in flight, and 0 when a force mission ends after hitting its
    /// failure limits.
    /// </summary>
    public delegate void FailCallBack(String Url, string error, int errorType);
    public delegate void SucceedCallBack(WWW connect);
    /// <summary>
    /// Receives the WWW right after it is created and before it completes, so the receiver can read
    /// its progress while it runs.
    /// </summary>
    public delegate void BeginCallBack(WWW bconnect);
    public delegate void BeginMissionCallBack();
    /// <summary>
    /// A DownLoadMission calls this after each completed URL while URLs remain; DownLoadManager
    /// supplies ContinueMission so the next URLs are dispatched as slots free up.
    /// </summary>
    public delegate void ContinueMissionCallBack(DownLoadMission mission);
    /// <summary>
    /// Receives the ForceUrl object itself, so ForceDownLoadMission.FaildOne can requeue it
    /// together with its failure count.
    /// </summary>
    public delegate void ForceFailCallBack(ForceUrl url, string error, int errorType);
    public delegate void UpdateOkCallBack();

    /// <summary>
    /// Suffix carried by bundle file names; several constants below already include it, such as the
    /// dependency file read at startup by InitClientDataAfterConnectToServer.
    /// </summary>
    public const string AssetBundleExtension = ".as";
    public const string AssetBundleDependFile = "bundleDepend.xml.as";
    public const string VersionFile = "version.txt.as";
    public const string VersionTxt = "version.txt";
    public const string Version = "version";
    public const string BundleDependXML = "bundleDepend.xml";
    public const string BundleDepend = "bundleDepend";

    public const string DataFile = "data.as";
    public const string RealDataFile = "data.as.as";
    public const string CommonDataFile = "CommonData.as";
    public const string ParticlePathPrefix = "Assets/Particle/container/";
    public const string PrefabPostfix = ".prefab";
    /// <summary>
    /// Not a retry limit in this class: WWWDownLoad passes it as the errorType of every failed
    /// request. Retrying on the force path is governed by ForceDownLoadMission.MaxRetryCount.
    /// </summary>
    private const int ErrorTryTime = 3;

    /// <summary>
    /// Bundle names still to be copied into the local cache, one per tick of HoleVersionCopySingle;
    /// the setter swaps in a whole new queue.
    /// </summary>
    private static Queue<string> m_HoleVersionNeedCopyFileQueue = new Queue<string>();

    public static bool HoleVersion = false;

	/// <summary>
	/// GetDownloadNewPath puts these two strings in front of a bundle's relative path to build its
	/// server URL; they are static so that static method can reach them.
	/// </summary>
	public static string HttpBaseUrl = GameDefine.BUNDLE_SERVER_URL;
    public static string DeciceKind = GameDefine.BUNDLE_DEVECE_KIND;

    public static Queue<string> HoleVersionNeedCopyFileQueue
    {
        set
        {
            m_HoleVersionNeedCopyFileQueue = value;
        }
    }

    /// <summary>
    /// Assigned from PerformanceManager only after the startup dependency file has loaded. Until
    /// then it is 0, so a DestoryAllBundle call trims the recent-use list to nothing, keeps no
    /// names, and destroys every cached object.
    /// </summary>
    private int MaxCacheAssetCount;
    private static MessageBox.OnOK nb;

    [HideInInspector]
    public Dictionary<string, UnityEngine.Object> m_mCacheBundle = new Dictionary<string, UnityEngine.Object>();

    /// <summary>
    /// Asset names in most-recently-used order, newest at index 0, maintained by
    /// ProcessCacheAssetOrder; DestoryAllBundle keeps only the first MaxCacheAssetCount of them
    /// alive.
    /// </summary>
    List<string> mNotDestrpyAssetHashCodes = new List<string>();
    /// <summary>
    /// Version map from bundle name to BundleFileInfo. An entry whose FileFrom is downnew has to be
    /// fetched from the server; any other FileFrom means a usable local copy. Names absent from the
    /// map are fetched from the server.
    /// </summary>
    private Dictionary<string, BundleFileInfo> m_mAllLocalBundleInfoMap = new Dictionary<string, BundleFileInfo>();

    private LoadResultEnum m_bIsDone = LoadResultEnum.Init;
    /// <summary>
    /// DoInit points DManager.AllMissionList at DownMissionList, so afterwards both names refer to
    /// one list and Reset, which empties DownMissionList, also empties the scheduler's queue of
    /// outer requests.
    /// </summary>
    public DownLoadManager DManager = new DownLoadManager();
    public List<DownLoadMission> DownMissionList = new List<DownLoadMission>();
    public ForceDownLoadManager ForceDManager = new ForceDownLoadManager();

    /// <summary>
    /// Names some sub-mission is currently fetching. DownLoadSubMission consults it so a bundle
    /// requested twice is fetched once, and removes a sub-mission's names when it finishes.
    /// </summary>
    private List<string> mMissionUrlList = new List<string>();

    /// <summary>
    /// Dirty flag for the version file: set by UpdateLocalCache when an entry switches to cache,
    /// cleared when WriteToTheVersionTxt's write completes.
    /// </summary>
    private bool mNeedToWriteVersionTxt = true;
    private bool mIsWritingVersionText = false;
    /// <summary>
    /// Lets HoleVersionCopySingle start only one copy at a time; the copy's completion callback
    /// clears it.
    /// </summary>
    private bool mIsCopyingFile = false;

    /// <summary>
    /// Atlas and texture loads registered through AddWidget during a frame; LateUpdate starts them
    /// all and empties the map.
    /// </summary>
    private Dictionary<string, AtlasInfo> mAtlasInfos = new Dictionary<string, AtlasInfo>();

    /// <summary>
    /// Panels waiting for their atlases, each with its PanelInfo records; LateUpdate moves a panel
    /// into place once every atlas record reports loaded.
    /// </summary>
    private Dictionary<UIPanel, ArrayList> mPanelDic = new Dictionary<UIPanel, ArrayList>();
    public List<UnityEngine.Object> ObjectList = new List<UnityEngine.Object>();

    /// <summary>
    /// Completion handler for atlas downloads started in LateUpdate. The this == null test relies
    /// on Unity's equality for destroyed objects, so a callback arriving after this component is
    /// gone returns at once. An AtlasInfo without an atlas goes to the texture handler, and only an
    /// atlas still marked as not loaded gets its material from the cache.
    /// </summary>
    private void LoadAtlasCallback(System.Object userData)
    {
        if (this == null || gameObject == null)
        {
            return;
        }

        AtlasInfo info = userData as AtlasInfo;
        UIAtlas atlas = info.Atlas;
        if (atlas == null)
        {
            LoadUITextureCallback(userData);
            return;
        }

        UnityEngine.Material mat = null;
        if (atlas != null && atlas.IsNoLoaded())
        {
            // LoadBundleResource looks the material up by bundle name in m_mCacheBundle and moves
            // it to the front of the recent-use list; the cast yields null when the entry is
            // missing or holds another type.
            mat = Singleton<Client>.Instance.BundleManager.LoadBundleResource(atlas.MaterialPath, string.Empty, true, typeof(UnityEngine.Material)) as UnityEngine.Material;
            atlas.spriteMaterial = mat;
            atlas.MarkAsDirty();
        }

        Singleton<Client>.Instance.BundleManager.DestroyBundle(atlas.MaterialPath, false, false, false);
    }
    /// <summary>
    /// Texture variant: the cached Texture2D becomes the main texture of the widget's current
    /// material, and nothing changes when either the texture or the material is missing.
    /// </summary>
    private void LoadUITextureCallback(System.Object userData)
    {
        if (this == null || gameObject == null)
        {
            return;
        }

        AtlasInfo info = userData as AtlasInfo;
        UITexture atlas = info.Tex;
        if (atlas != null)
        {
            UnityEngine.Material m = atlas.material;
            atlas.material = null;
            atlas.material = m;
            UnityEngine.Texture2D t = Singleton<Client>.Instance.BundleManager.LoadBundleResource(atlas.MaterialPath, string.Empty, true, typeof(UnityEngine.Texture2D)) as UnityEngine.Texture2D;
            if (t != null && atlas.material != null)
            {
                atlas.material.mainTexture = t;
                atlas.MarkAsChanged();
                if (atlas.panel != null)
                {
                    atlas.panel.ChangeMtl = true;
                }
            }
            Singleton<Client>.Instance.BundleManager.DestroyBundle(atlas.MaterialPath, false, false, false);
        }
    }
    /// <summary>
    /// Dictionary.Add throws ArgumentException when the key is already pending, so callers need
    /// IsContainWidget first; entries only wait until the next LateUpdate.
    /// </summary>
    public void AddWidget(string key, AtlasInfo path)
    {
        mAtlasInfos.Add(key, path);
    }
    /// <summary>
    /// Null when no load is pending for the key, including after LateUpdate has consumed it.
    /// </summary>
    public AtlasInfo GetPathInfo(string key)
    {
        if (mAtlasInfos.ContainsKey(key))
        {
            return mAtlasInfos[key];
        }
        return null;
    }

    public bool IsContainWidget(string path)
    {
        return mAtlasInfos.ContainsKey(path);
    }

    public bool ContainPanel(UIPanel pl)
    {
        return mPanelDic.ContainsKey(pl);
    }

    /// <summary>
    /// Groups PanelInfo records by their panel, creating the list on a panel's first record; the
    /// same record added twice is stored twice.
    /// </summary>
    public void AddPanel(PanelInfo pi)
    {
        if (!mPanelDic.ContainsKey(pi.Panel))
        {
            mPanelDic.Add(pi.Panel, new ArrayList());
            mPanelDic[pi.Panel].Add(pi);
        }
        else
            mPanelDic[pi.Panel].Add(pi);
    }

    /// <summary>
    /// Fetches the given URL directly, bypassing the version map and the cache; on failure LoadFail
    /// gets errorType 3.
    /// </summary>
    public void DownloadTex(string s, SucceedCallBack success, FailCallBack LoadFail)
    {
        StartCoroutine(WWWDownLoad(null, s, success, LoadFail));
    } 
    
    /// <summary>
    /// True when the version map lists the file and its local copy can be used. A cache-sourced
    /// entry whose file is no longer on disk is switched to downnew, so IsLocalNewVersion and
    /// GetWWWLoadPath send later requests to the server. Entries with a source other than downnew
    /// or cache return true without a disk check; unknown names return false.
    /// </summary>
    public bool CheckLoadCache(string file)
    {
        BundleFileInfo bi;
        if (m_mAllLocalBundleInfoMap.TryGetValue(file, out bi))
        {
            if (bi.FileFrom == FileFrom.downnew)
            {
                return false;
            }
            else if(bi.FileFrom == FileFrom.cache)
            {
                string path = BundleLocalIOManager.GetAssetBundlePath(file);
                FileInfo fileInfo = new FileInfo(GameDefine.BUNDLE_LOCAL_CACHE_PATH + path);
                if (!fileInfo.Exists)
                {
                    m_mAllLocalBundleInfoMap[file].FileFrom = FileFrom.downnew;
                    return false;
                }
            }
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// Runs once per frame after all Update calls, so atlases and panels registered during the
    /// frame are handled together.
    /// </summary>
    private void LateUpdate()
    {
        if (mAtlasInfos.Count > 0)
        {
            // The map is cleared after the loop rather than inside it, since a Dictionary cannot
            // be modified while it is enumerated.
            foreach (KeyValuePair<string, AtlasInfo> ata in mAtlasInfos)
            {
                DownLoad(ata.Key, LoadAtlasCallback, ata.Value);
            }
            mAtlasInfos.Clear();
        }

        if (mPanelDic.Count > 0)
        {
            // Panels still waiting are collected into a new map instead of being removed in place,
            // for the same enumeration reason; panels Unity has destroyed compare equal to null
            // and are dropped.
            Dictionary<UIPanel, ArrayList> waitingPanels = new Dictionary<UIPanel, ArrayList>();
            foreach (KeyValuePair<UIPanel, ArrayList> key in mPanelDic)
            {
                // suc ends as the PanelPos of the last atlas record scanned. Example: records at
                // (0,10,0) and (0,20,0), both loaded, move the panel to (0,20,0); if the second
                // were not loaded the scan stops and the panel waits. A panel with no atlas
                // records passes and is moved to Vector3.zero.
                bool allAtlasesLoaded = true;
                Vector3 suc = Vector3.zero;
                for (int i = 0; i < key.Value.Count; ++i)
                {
                    PanelInfo scrp = (key.Value[i] as PanelInfo);
                    if (scrp != null && scrp.IsAtlas)
                    {
                        suc = scrp.PanelPos;
                        if (scrp.Atlas.IsNoLoaded())
                        {
                            allAtlasesLoaded = false;
                            break;
                        }
                    }
                }
                if (allAtlasesLoaded)
                {
                    if (key.Key != null)
                        key.Key.cachedTransform.localPosition = suc;
                }
                else
                {
                    if (key.Key != null && !waitingPanels.ContainsKey(key.Key))
                        waitingPanels.Add(key.Key, key.Value);
                }
            }
            mPanelDic.Clear();
            mPanelDic = waitingPanels;
        }
    }

    /// <summary>
    /// Reset discards leftover requests, then the dependency file is read from the local cache
    /// path. On success ParseBundleDepend runs first so the dependency data reaches
    /// BundleDependencyManager before the other subsystems initialize, MaxCacheAssetCount is set,
    /// and okcall runs last. On failure UpdateError shows the error box and okcall is not called.
    /// </summary>
    public void InitClientDataAfterConnectToServer(BeginCallBack bc, UpdateOkCallBack okcall)
    {
        Reset();
        string dependPath = BundleLocalIOManager.GetAssetLocalPath(AssetBundleDependFile, FileFrom.cache);
        StartCoroutine(WWWDownLoad(bc, dependPath, delegate(WWW connect2)
        {
            ParseBundleDepend(connect2.assetBundle);
            BackMusic.Instance.Init();
            Singleton<Client>.Instance.InitData();
            MaxCacheAssetCount = Client.PerformanceManager.MaxCacheAssetCount;
            Singleton<CDataMgr>.Instance.InitText();
            Singleton<CClientConfig>.Instance.Init();
            okcall();
        }, UpdateError));
    }

    /// <summary>
    /// Wraps one name in a list; LoadBack receives userData once the bundle and its dependencies
    /// are cached, synchronously when all of them are cached already.
    /// </summary>
    public void DownLoad(string s, DownLoadCallBack LoadBack, System.Object userData)
    {
        List<string> lst;
        List<string> li = new List<string>();
        li.Add(s);
        lst = li;
        DownLoadBundlesAndDependency(lst, LoadBack, userData);
    }

    /// <summary>
    /// Returns a new material with a 1x1 placeholder texture in every case; transparent picks
    /// 32-bit RGBA over 16-bit RGBA4444 for it. When the cached file exists its whole content is
    /// read and LoadImage replaces the placeholder's size and pixels; when it does not, the
    /// placeholder stays, so callers never get null.
    /// </summary>
    static public Material SyncLoadTexStatic(string path, bool transparent = false)
    {
        string fileName = UIPathManager.AddBytesEnding(path);
        Shader s = Shader.Find("Unlit/Transparent Colored");
        Material mat = new Material(s);
        Texture2D tex;
        if (transparent == true)
        {
            tex = new Texture2D(1, 1, TextureFormat.RGBA32, false);
        }
        else
        {
            tex = new Texture2D(1, 1, TextureFormat.RGBA4444, false);
        }
        tex.name = fileName;
        tex.wrapMode = TextureWrapMode.Clamp;
        mat.mainTexture = tex;

        string strCachePath = UIPathManager.GetCacheStreamAssetPath(fileName);
        if(!File.Exists(strCachePath))
        {
            return mat;
        }
        System.IO.FileStream fs = File.Open(strCachePath, FileMode.Open);

        int iLength = (int)fs.Length;
        byte[] arrBuffer = new byte[iLength];

        fs.Read(arrBuffer, 0, iLength);
        fs.Close();
        
        tex.LoadImage(arrBuffer);

        return mat;
    }

    public Material SyncLoadTex(string path, bool transparent = false)
    {
        return SyncLoadTexStatic(path, transparent);
    }

    public void DestroyBundle(string bundleName, bool unloadAllLoadObjects = false, bool unloadDependency = false, bool unloadAllLoadDependencyObjects = false)
    {
    }

    /// <summary>
    /// Fail handler for the MP3 downloads: it logs the URL and error only, so the caller's callback
    /// is not run.
    /// </summary>
    private void DownLoadError(String Url, string error, int errorType)
    {
        Debug.LogWarning("down error " + Url);
        Debug.LogWarning(error);
    }

    /// <summary>
    /// Fail handler for the startup dependency download started by
    /// InitClientDataAfterConnectToServer.
    /// </summary>
    private void UpdateError(String Url, string error, int errorType)
    {
        Debug.LogWarning("update error " + Url);
        Debug.LogWarning(error);

        ShowUpdateErrorMessageBox();
    }

    /// <summary>
    /// Hides the shelter before showing a single-button box with localized texts; the button's
    /// delegate body is empty.
    /// </summary>
    private void ShowUpdateErrorMessageBox()
    {
        Client.DoHideShelter();
        MessageBox mbox = new MessageBox();
        mbox.ShowSingleBtn(
            Singleton<InnerLocalization>.Instance.GetLocalizationText("UpdateError", string.Empty),
            GameObject.Find("Main"), delegate(){}, Singleton<InnerLocalization>.Instance.GetLocalizationText("Retry", string.Empty));
    }

    /// <summary>
    /// Keeps the MaxCacheAssetCount most recently used objects plus the clips, particle nodes and
    /// dependencies they reference, and destroys every other cached object; allowDestroyingAssets
    /// is true because these are assets, not scene objects. Example: recent list [C,B,A] with a
    /// limit of 2 becomes [C,B], their references and dependencies are added, and A's object is
    /// destroyed unless one of those lists names it.
    /// </summary>
    public void DestoryAllBundle(bool unloadAllLoadObjects)
    {
        if (mNotDestrpyAssetHashCodes.Count > MaxCacheAssetCount)
        {
            mNotDestrpyAssetHashCodes.RemoveRange(MaxCacheAssetCount, mNotDestrpyAssetHashCodes.Count - MaxCacheAssetCount);
        }


        // Both calls work by side effect: they normalize the names in place and insert referenced
        // clip and particle names at the front of the list, which puts those objects into the kept
        // set.
        List<string> refClipList = CheckAssetRefClips(mNotDestrpyAssetHashCodes);
        List<string> refParticleList = CheckAnimationRefParticle(mNotDestrpyAssetHashCodes);
        List<string> dependlist = GetAssetsDependencyList(mNotDestrpyAssetHashCodes);
        mNotDestrpyAssetHashCodes.AddRange(dependlist);
        
        Dictionary<string, UnityEngine.Object> newBundles = new Dictionary<string, UnityEngine.Object>();
        for (int i = 0; i < mNotDestrpyAssetHashCodes.Count; ++i)
        {
            UnityEngine.Object result;
            string key = mNotDestrpyAssetHashCodes[i];
            // Each found key is removed from the old map before being added to the new one, so a
            // name listed twice (as a recent asset and as a dependency) is moved once and Add
            // never meets a duplicate.
            if(m_mCacheBundle.TryGetValue(key, out result))
            {
                m_mCacheBundle.Remove(key);
                newBundles.Add(key, result);
            }
        }

        foreach (UnityEngine.Object ao in m_mCacheBundle.Values)
        {
            GameObject.DestroyImmediate(ao,true);
        }

        m_mCacheBundle.Clear();
        m_mCacheBundle = newBundles;

        // Pending fetch names and atlas requests are dropped too, so names registered before this
        // call no longer make DownLoadSubMission skip them.
        mMissionUrlList.Clear();

        mAtlasInfos.Clear();

    }

    /// <summary>
    /// Concatenates the dependency lists of the given assets after collapsing "/Resources/"; assets
    /// without dependency data are skipped and duplicates are kept.
    /// </summary>
    List<string> GetAssetsDependencyList(List<string> assets)
    {
        List<string> result = new List<string>();
        for (int i = 0; i < assets.Count; i++)
        {
            List<string> list = Singleton<BundleDependencyManager>.Instance.GetDependencyList(RemoveResources(assets[i]));
            if (list == null)
            {
                continue;
            }
            result.AddRange(list);
        }
        return result;
    }

    private string GetServerListUrl()
    {
        return GameDefine.SERVERLIST_URL_OUT;
    }

    /// <summary>
    /// Client states in which HoleVersionCopySingle may copy a file.
    /// </summary>
    private static EClientState[] CopyFileScenesState = new EClientState[] 
    {
        EClientState.E_CS_Hall,
        EClientState.E_CS_Login,
        EClientState.E_CS_PVPUI,
		EClientState.E_CS_Star,
		EClientState.E_CS_Crystal
    };
    
    private bool IsSceneCanCopy()
    {
        for (int i = 0; i < CopyFileScenesState.Length; ++i)
        {
            if (CopyFileScenesState[i] == Singleton<Client>.Instance.CurrentState)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Driven by InvokeRepeating from SetLocalBundleInfo, first after 5 s and then every 0.5 s. The
    /// empty-queue check comes first, so the repetition is cancelled as soon as the queue runs dry,
    /// even while the last copy is in flight; names queued later wait until SetLocalBundleInfo
    /// schedules it again. Otherwise one file is copied per tick, only when no copy is running and
    /// the client is in an allowed state.
    /// </summary>
    void HoleVersionCopySingle()
    {
        if (m_HoleVersionNeedCopyFileQueue.Count <= 0)
        {
            CancelInvoke("HoleVersionCopySingle");
            return;
        }
        if (mIsCopyingFile)
        {
            return;
        }
        if (!IsSceneCanCopy())
        {
            return;
        }
        mIsCopyingFile = true;
        string bundle = m_HoleVersionNeedCopyFileQueue.Dequeue();
        AndroidCopySingleFile(bundle);
    }

    /// <summary>
    /// Reads the bundle through GetWWWLoadPath, so a file with a usable local copy is read locally
    /// and others come from the server, then hands the bytes to WriteThread. Both the success and
    /// the error branch call UpdateLocalCache and clear the busy flag, which lets the pump move on
    /// to the next name.
    /// </summary>
    private void AndroidCopySingleFile(string bundle)
    {
        string www = GetWWWLoadPath(bundle);
        StartCoroutine(EasyDownload(www, (WWW connect) =>
        {
            if (connect.error == null)
            {
                
                BundleLocalIOManager.WriteThread(connect.bytes, bundle, delegate(string file)
                {
                    UpdateLocalCache(file);
                    mIsCopyingFile = false;
                }, true);
            }
            else
            {
                UpdateLocalCache(bundle);
                mIsCopyingFile = false;
                Debug.Log("This Should Be Merger Befor : " + bundle);
            }

            connect.Dispose();
        }));
    }

    /// <summary>
    /// Copies the packaged file into the cache folder on a thread-pool thread, creating the target
    /// directory first. The directory is everything up to and including the last '/': for a
    /// destination ending "/ui/main.as" it is the path ending "/ui/". CopyTo overwrites an existing
    /// file.
    /// </summary>
    private void WindowsCopySingleFile(string bundle)
    {
        ThreadPool.QueueUserWorkItem(x =>
        {

            string destPath = BundleLocalIOManager.GetAssetBundlePath(bundle);
            string sourceFile = GameDefine.BUN_LOCAL_ASSET_PATH_NO_FILE + destPath;
            string destFile = GameDefine.BUNDLE_LOCAL_CACHE_PATH + destPath;

            string dir = destFile.Substring(0, destFile.LastIndexOf('/') + 1);
            DirectoryInfo directoryInfo = new DirectoryInfo(dir);
            if (!directoryInfo.Exists)
            {
                directoryInfo.Create();
            }
            FileInfo fi = new FileInfo(sourceFile);
            fi.CopyTo(destFile, true);

            UpdateLocalCache(bundle);
            mIsCopyingFile = false;
        });
    }
    
    /// <summary>
    /// Calls cb whether or not the request failed, so cb has to check connect.error; the WWW is
    /// disposed after cb returns, so cb must not keep it.
    /// </summary>
    public static IEnumerator EasyDownload(string url, SucceedCallBack cb)
    {
        WWW www = new WWW(url);
        yield return www;
        if (cb != null)
            cb(www);
        if (www != null)
            www.Dispose();
    }

    

    /// <summary>
    /// Sets the client's version in every case; writeCacheFile decides whether the version string
    /// is also saved to the cache file.
    /// </summary>
    private void WriteNewVersion(bool writeCacheFile, GameVersion version)
    {
        if (writeCacheFile)
        {
            BundleLocalIOManager.WriteCacheVersionFile(version.ToString());
        }
        Singleton<Client>.Instance.gameversion = version;
    }

    // 获得资源是否加载完毕标志
    public LoadResultEnum GetIsDone()
    {
        return m_bIsDone;
    }

    /// <summary>
    /// Only bundleName is used; the lookup goes through GetAsset, so it also counts as a use in the
    /// recent-use order.
    /// </summary>
    public UnityEngine.Object LoadBundleResource(string bundleName, string resName = null, bool isMainAsset = false, Type type = null)
    {
        return GetAsset(bundleName);
    }

    /// <summary>
    /// Example: "Assets/Resources/ui/main.prefab" becomes "Assets/ui/main.prefab". The name moves
    /// to the front of the recent-use list even when nothing is cached under it, and null is
    /// returned then.
    /// </summary>
    public UnityEngine.Object GetAsset(string assetName)
    {
        UnityEngine.Object result = null;
        assetName = RemoveResources(assetName);
        ProcessCacheAssetOrder(assetName);
        m_mCacheBundle.TryGetValue(assetName, out result);
        return result;
    }

    /// <summary>
    /// Moves the name to index 0. Example: [A,B,C] accessing C gives [C,A,B]; a new name D gives
    /// [D,C,A,B]. The list only shrinks in DestoryAllBundle.
    /// </summary>
    private void ProcessCacheAssetOrder(string assetName)
    {
        int index = mNotDestrpyAssetHashCodes.IndexOf(assetName);
        if (index != -1)
        {
            mNotDestrpyAssetHashCodes.RemoveAt(index);
        }
        mNotDestrpyAssetHashCodes.Insert(0, assetName);
    }

    public bool DownLoadBundlesAndDependency(List<string> bundleList,
                                          DownLoadCallBack callback,
                                          System.Object userData = null)
    {
        DownLoadBundlesAndDependencyPerCallback(bundleList, callback, null, userData, null, null);
        return true;
    }

    /// <summary>
    /// Drops the bundle and its dependencies from the cache and from the in-flight list, so the
    /// next request fetches them again; the objects are not destroyed here. Dependencies shared
    /// with other loaded assets are dropped as well.
    /// </summary>
    public void ReleaseBundleAndDependency(string bundleName)
    {
        bundleName = RemoveResources(bundleName);
        List<string> dependencies = Singleton<BundleDependencyManager>.Instance.GetDependencyList(bundleName);
        if (dependencies == null)
        {
            dependencies = new List<string>();
        }
        dependencies.Add(bundleName);
        for (int i = 0; i < dependencies.Count; i++)
        {
            string val = RemoveResources(dependencies[i]);
            //attention:这边的操作如果只有特定的一些AssetBundle从CachedAsset里Remove,会导致有
            //引用和没引用AssetBundle的加载时机不同,需要修改
            if(m_mCacheBundle.ContainsKey(val))
            {
                m_mCacheBundle.Remove(val);
            }
            mMissionUrlList.Remove(val);
        }
    }
    public bool DownLoadBundlesAndDependency(string path,DownLoadCallBack callback,System.Object userData = null)
    {
        List<string> pathList = new List<string>();
        pathList.Add(path);
        DownLoadBundlesAndDependencyPerCallback(pathList, callback, null, userData, null, null);
        return true;
    }

    /// <summary>
    /// An empty list completes immediately. Otherwise the names are copied into a new outer mission
    /// with no dependency list, queued on AllMissionList, and PushSubMission starts it when
    /// DManager has a free slot. begin is forwarded only until the first sub-mission finishes; fail
    /// receives every failed URL.
    /// </summary>
    public void DownLoadBundlesAndDependencyPerCallback(List<string> bundleList, DownLoadCallBack callback,
                                                        DownLoadCallBackPerAsset percallback, object userData, BeginCallBack begin, FailCallBack fail)
    {
        if (bundleList.Count == 0)
        {
            if (callback != null)
            {
                callback(userData);
            }
            return;
        }

        DownLoadMission mission = new DownLoadMission();
        mission.SetMission(bundleList, null, null, callback, percallback, userData, null, false, begin, fail);
        DManager.AllMissionList.Add(mission);

        PushSubMission();
    }

    /// <summary>
    /// Does nothing while DManager is at its cap; skipped missions are picked up by later calls,
    /// which come when a new request arrives or an outer mission has counted all its names.
    /// DownLoadSubMission sets Working and only DisPose clears it, together with setting bDownOver,
    /// so no mission is expanded twice.
    /// </summary>
    void PushSubMission()
    {
        if (DManager.Full)
        {
            return;
        }
        for (int i = 0; i < DManager.AllMissionList.Count; i++)
        {
            if (!DManager.AllMissionList[i].Working && !DManager.AllMissionList[i].bDownOver)
            {
                DownLoadSubMission(DManager.AllMissionList[i]);
                if (DManager.Full)
                {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Expands an outer mission into one sub-mission per name not already cached or in flight; each
    /// downloads the name's uncached dependencies and then the name. When all allMission names are
    /// counted, the mission succeeds if every name is in the cache (a failed load still leaves a
    /// null entry) or an error occurred; otherwise it is marked bDowning and another mission's
    /// sweep completes it once the names fetched elsewhere arrive.
    /// </summary>
    void DownLoadSubMission(DownLoadMission mission)
    {
        mission.Working = true;
        // Called before allMission is read because both insert referenced clip and particle names
        // at the front of mission.Urls; particles end up ahead of clips, and each is handled below
        // as a name of its own.
        CheckAssetRefClips(mission.Urls);
        CheckAnimationRefParticle(mission.Urls);
        int beginIndex = 0;
        int allMission = mission.Urls.Count;
        int DownLoadMissionCount = 0;
        bool requestStarted = false;
        bool bError = false;
        for (int i = 0; i < mission.Urls.Count; i++)
        {
            string RemoveResourcesUrl = RemoveResources(mission.Urls[i]);

            // Empty, cached and already-fetching names count as done now; for the in-flight case
            // the mission relies on the other fetch and on the final cache check.
            if (string.IsNullOrEmpty(RemoveResourcesUrl) || m_mCacheBundle.ContainsKey(RemoveResourcesUrl) || mMissionUrlList.Contains(RemoveResourcesUrl))
            {
                DownLoadMissionCount++;
                continue;
            }

            requestStarted = true;
            // lstUrl2 is the full dependency list for CollectBundleAsset (root first, duplicates
            // removed); lstUrl is what actually gets downloaded. Example: root A with dependencies
            // [B, C] and C cached gives lstUrl2 [A, B, C] and lstUrl [B, A], and
            // CollectBundleAsset finds C in the cache.
            List<string> lstUrl = new List<string>();
            List<string> lstUrl2 = new List<string>();
            List<string> dependylist = new List<string>();
            lstUrl2.Add(RemoveResourcesUrl);
            dependylist = Singleton<BundleDependencyManager>.Instance.GetDependencyList(RemoveResourcesUrl);

            if (dependylist != null)
            {
                for (int j = 0; j < dependylist.Count; j++)
                {
                    string depend = dependylist[j];
                    if (!string.IsNullOrEmpty(depend))
                    {
                        if (!lstUrl2.Contains(depend))
                        {
                            lstUrl2.Add(depend);
                            if (!lstUrl.Contains(depend) && !m_mCacheBundle.ContainsKey(depend) && !mMissionUrlList.Contains(depend))
                            {
                                lstUrl.Add(depend);
                                mMissionUrlList.Add(depend);
                            }
                        }
                    }
                }
            }
            // The root goes last so its dependencies are dispatched first; every name in lstUrl is
            // registered in mMissionUrlList so other missions skip it.
            lstUrl.Add(RemoveResourcesUrl);
            mMissionUrlList.Add(RemoveResourcesUrl);

            DManager.DownLoadBundles(lstUrl, lstUrl2,
                            delegate(List<string> list, Dictionary<string, AssetBundle> dictionary)
                            {
                                if (!CollectBundleAsset(list, dictionary))
                                {
                                    bError = true;
                                }
                            },
                            delegate(System.Object userdata)
                            {
                                // Runs once per sub-mission. Example: Urls [X, Y] with X cached
                                // counts X during the loop; when Y's sub-mission finishes the
                                // count reaches 2 and the completion check below runs.
                                DownLoadMissionCount++;
                                beginIndex++;
                                for (int r = 0; r < lstUrl.Count; r++)
                                {
                                    mMissionUrlList.Remove(lstUrl[r]);
                                }

                                if (DownLoadMissionCount == allMission)
                                {
                                    bool haveAllCache = true;
                                    for (int i2 = 0; i2 < mission.Urls.Count; i2++)
                                    {
                                        string RemoveResourcesUrl2 = RemoveResources(mission.Urls[i2]);
                                        if (!string.IsNullOrEmpty(RemoveResourcesUrl2) && !m_mCacheBundle.ContainsKey(RemoveResourcesUrl2))
                                        {
                                            haveAllCache = false;
                                            break;
                                        }
                                    }

                                    if (haveAllCache || bError)
                                    {
                                        if (mission.success != null)
                                        {
                                            mission.success(userdata);
                                        }

                                        // Walks backwards because finished missions are removed
                                        // during the walk; each waiting (bDowning) mission whose
                                        // names are now all cached is completed and disposed.
                                        for ( int k = DManager.AllMissionList.Count - 1; k >= 0; k--)
                                        {
                                            DownLoadMission m = DManager.AllMissionList[k];
                                            if (m.bDowning)
                                            {
                                                bool haveAllCache2 = true;
                                                for (int m2 = 0; m2 < m.Urls.Count; m2++)
                                                {
                                                    string RemoveResourcesUrl3 = RemoveResources(m.Urls[m2]);
                                                    if (!string.IsNullOrEmpty(RemoveResourcesUrl3) && !m_mCacheBundle.ContainsKey(RemoveResourcesUrl3))
                                                    {
                                                        haveAllCache2 = false;
                                                        break;
                                                    }
                                                }

                                                if (haveAllCache2)
                                                {
                                                    if (m.success != null)
                                                    {
                                                        m.success(m.userdata);
                                                    }
                                                    m.DisPose();
                                                    DManager.AllMissionList.Remove(m);
                                                }
                                            }
                                        }
                                        
                                        mission.DisPose();
                                        DManager.AllMissionList.Remove(mission);
                                    }
                                    else
                                    {
                                        // Some names are still being fetched by another mission,
                                        // whose sweep will complete this one.
                                        mission.bDowning = true;
                                    }

                                    PushSubMission();
                                }
                            },
                            delegate(System.Object userdata, int listCount, int index)
                            {
                                // Reports outer progress: the total is allMission and the index is
                                // how many names are counted so far, not the sub-mission's own
                                // file counts.
                                if (mission.perfile != null)
                                {
                                    mission.perfile(userdata, allMission, DownLoadMissionCount);
                                }

                            }, mission.userdata,
                            delegate(WWW bconnect)
                            {
                                // beginIndex counts finished sub-missions, so begin is forwarded
                                // only until the first one finishes.
                                if (beginIndex == 0 && mission.bc != null)
                                {
                                    mission.bc(bconnect);
                                }
                            },
                            delegate(string url, string error, int errorType)
                            {
                                // Setting bError lets the mission finish with its success callback
                                // even though some names never reached the cache.
                                bError = true;
                                if (mission.failed != null)
                                {
                                    mission.failed(url, error, errorType);
                                }
                            });
        }

        // No fetch was started because every name was cached or already in flight elsewhere, so
        // the mission either finishes now or waits as bDowning for a sweep.
        if (!requestStarted)
        {
            bool haveAllCache = true;
            for (int i = 0; i < mission.Urls.Count; i++)
            {
                string RemoveResourcesUrl = RemoveResources(mission.Urls[i]);
                if (!string.IsNullOrEmpty(RemoveResourcesUrl) &&!m_mCacheBundle.ContainsKey(RemoveResourcesUrl))
                {
                    haveAllCache = false;
                    mission.bDowning = true;
                    break;
                }
            }

            if (haveAllCache)
            {
                if (mission.success != null)
                {
                    mission.success(mission.userdata);
                }

                mission.DisPose();
                DManager.AllMissionList.Remove(mission);
            }
            
            PushSubMission();
        }

    }

    /// <summary>
    /// Normalizes every entry of list in place, so the caller's list changes, then inserts each
    /// referenced clip not yet present at index 0. Example: [A] with clips [c1, c2] becomes [c2,
    /// c1, A]. Inserted clips are not scanned for clips of their own. Returns the unique clip
    /// names.
    /// </summary>
    List<string> CheckAssetRefClips(List<string> list)
    {
        List<string> refclipList = new List<string>();
        for (int count = 0; count < list.Count; count++)
        {
            list[count] = RemoveResources(list[count]);
            List<string> templist = Singleton<BundleDependencyManager>.Instance.GetRefClip(list[count]);
            if (templist != null && templist.Count > 0)
            {
                foreach (string path in templist)
                {
                    if (!string.IsNullOrEmpty(path) && !refclipList.Contains(path))
                    {
                        refclipList.Add(path);
                    }
                }
            }
        }

        for (int i = 0; i < refclipList.Count; i++)
        {
            if (!list.Contains(refclipList[i]))
            {
                list.Insert(0, refclipList[i]);
            }
        }
        return refclipList;
    }

    /// <summary>
    /// Same scheme for the particle nodes GetRefNode lists; its result is used without a null
    /// check, so it has to return a list even when there are none.
    /// </summary>
    List<string> CheckAnimationRefParticle(List<string> list)
    {
        List<string> refParticleList = new List<string>();
        for (int count = 0; count < list.Count; count++)
        {
            list[count] = RemoveResources(list[count]);
            List<string> templist = Singleton<BundleDependencyManager>.Instance.GetRefNode(list[count]);
            if (templist.Count > 0)
            {
                for (int i = 0; i < templist.Count; i++)
                {
                    if (!string.IsNullOrEmpty(templist[i]) && !refParticleList.Contains(templist[i]))
                    {
                        refParticleList.Add(templist[i]);
                    }
                }
            }
        }

        for (int i = 0; i < refParticleList.Count; i++)
        {
            if (!list.Contains(refParticleList[i]))
            {
                list.Insert(0, refParticleList[i]);
            }
        }
        return refParticleList;
    }

    /// <summary>
    /// Turns a finished sub-mission's bundles into cached objects; dependyList is the root name
    /// followed by its dependencies and dic holds the received bundles by name. Dependencies are
    /// loaded first, every non-audio dependency must then be cached or the root is marked failed,
    /// and finally the root asset is loaded, gets textures and referenced clips attached, and is
    /// cached. Returns false when nothing arrived or a dependency is missing.
    /// </summary>
    bool CollectBundleAsset(List<string> dependyList, Dictionary<string, AssetBundle> dic)
    {
        if (dependyList == null || dic == null || dic.Count == 0)
        {
            return false;
        }
        string RootUrl = string.Empty;
        if (dependyList.Count > 1)  //有依赖关系
        {
            RootUrl = dependyList[0];
            foreach (KeyValuePair<string, AssetBundle> k in dic)
            {
                if (!k.Key.Equals(RootUrl) && !m_mCacheBundle.ContainsKey(k.Key))
                {                    
                    // Each asset is loaded by its own key, and Unload(false) frees the bundle data
                    // while the loaded object stays in the cache; the ContainsKey check avoids an
                    // ArgumentException when another sub-mission cached the name first.
                    m_mCacheBundle.Add(k.Key, k.Value.Load(k.Key));
                    k.Value.Unload(false);
                }
            }

            List<Texture2D> texList = new List<Texture2D>();
            for (int i = 1; i < dependyList.Count; i++)
            {
                // Audio is matched anywhere in the name, for example "sfx/hit.ogg.as"; such
                // dependencies need not be cached and are not put into texList.
                if (dependyList[i].Contains(".wav") || dependyList[i].Contains(".ogg") || dependyList[i].Contains(".mp3"))
                {
                    continue;
                }
                UnityEngine.Object o = null;
                m_mCacheBundle.TryGetValue(dependyList[i], out o);
                if (o != null)
                {
                    // The as cast gives null for non-texture objects, which are still added, so
                    // texList keeps one slot per non-audio dependency in dependency order.
                    texList.Add(o as Texture2D);
                }
                else
                {
                    Debug.LogWarning("DependAsset: + " + RootUrl + "    No depend asset: + " + dependyList[i]);
                    AssetBundle ab = null;
                    dic.TryGetValue(RootUrl, out ab);
                    if (ab != null)
                    {
                        // Unload(true) also destroys anything loaded from the root bundle; the
                        // null cache entry keeps the root from being requested again until it is
                        // released.
                        ab.Unload(true);
                    }
                    // dic is the mission's own tmpBundles map, so clearing it keeps
                    // DownLoadMission.DisPose from unloading these bundles a second time.
                    dic.Clear();
                    if (!m_mCacheBundle.ContainsKey(RootUrl))
                    {
                        m_mCacheBundle.Add(RootUrl, null);
                    }
                    return false;
                }
            }

            AssetBundle rootBundle = null;
            dic.TryGetValue(RootUrl, out rootBundle);
            if (rootBundle != null)
            {
                UnityEngine.Object asset = rootBundle.Load(RootUrl);
                rootBundle.Unload(false);
                asset = Singleton<BundleDependencyManager>.Instance.GetAttachAsset(RootUrl, asset, texList);

                // Clips the root must carry are looked up in the cache by name and attached at
                // their recorded positions; a clip not in the cache is logged and skipped, and
                // nothing is attached when the root asset failed to load.
                List<RefClip> refclip = Singleton<BundleDependencyManager>.Instance.AttachRefAnimationClip(RootUrl);
                if (refclip != null && refclip.Count > 0)  //在主Asset中有需要动态挂载的Animation
                {
                    List<UnityEngine.Object> addClips = new List<UnityEngine.Object>();
                    List<int> pos = new List<int>();
                    foreach (RefClip v in refclip)
                    {
                        UnityEngine.Object rcClip = null;
                        m_mCacheBundle.TryGetValue(v.Name, out rcClip);
                        if (rcClip == null)
                        {
                            Debug.LogWarning("Attach Animation: + " + RootUrl + " No Child Animation: +" + v.Name);
                            continue;
                        }
                        addClips.Add(rcClip);
                        pos.Add(v.Pos);
                    }

                    if (asset == null)
                    {
                        Debug.LogWarning("Depend Asset error: + " + RootUrl);
                    }
                    if (addClips.Count > 0 && asset != null)
                    {
                        asset = Singleton<BundleDependencyManager>.Instance.SetRefClips(asset, addClips, pos);
                    }
                }

                if (asset != null)
                {
                    if (!m_mCacheBundle.ContainsKey(RootUrl))
                    {
                        m_mCacheBundle.Add(RootUrl, asset);
                    }
                }
                else
                {
                    if (!m_mCacheBundle.ContainsKey(RootUrl))
                    {
                        m_mCacheBundle.Add(RootUrl, null);
                    }
                    Debug.LogWarning("Attach depend Asset error + " + RootUrl);
                }
            }
            else
            {
                if (!m_mCacheBundle.ContainsKey(RootUrl))
                {
                    m_mCacheBundle.Add(RootUrl, null);
                }
                Debug.LogWarning("DownLoad depend Asset Error + " + RootUrl);
            }
        }
        else                   //没有依赖关系直接进入M_CACHEASSET
        {
            // With only the root in the list, every received bundle is loaded by its own key and
            // cached directly.
            foreach (KeyValuePair<string, AssetBundle> k in dic)
            {
                if (!m_mCacheBundle.ContainsKey(k.Key))
                {
                    m_mCacheBundle.Add(k.Key, k.Value.Load(k.Key));
                    k.Value.Unload(false);
                }
            }
        }
        dic.Clear();
        return true;
    }

    /// <summary>
    /// Takes a DManager slot before starting and gives it back in both callbacks before forwarding,
    /// so scheduling done by the callbacks sees the freed slot. A name with a usable local copy is
    /// read locally and gets no begin callback. A server download is written to the cache only when
    /// the name is in the version map and its byte count equals the recorded size: 1000 bytes
    /// received against 1024 recorded is delivered but not saved.
    /// </summary>
    public bool DownLoadOneBundle(String url, BundleCallBack callback, FailCallBack faild, BeginCallBack begin)
    {
        DManager.BenginDownOne();

        bool LocalHave = IsLocalNewVersion(url);

        string loadPath = GetWWWLoadPath(url);
        StartCoroutine(WWWDownLoad(LocalHave ? null : begin, loadPath, delegate(WWW connect)
        {
            bool bContainsKey = false;

            if (m_mAllLocalBundleInfoMap != null)
            {
                bContainsKey = m_mAllLocalBundleInfoMap.ContainsKey(url);
            }

            if (!bContainsKey)
            {
                Debug.Log("All Count In Local Resouce : " + m_mAllLocalBundleInfoMap.Count);
                Debug.Log("have no this in versionassetbundle:" + url);
            }

            bool writeit = false;
            if (!LocalHave && bContainsKey)
            {
                writeit = connect.size == m_mAllLocalBundleInfoMap[url].Size;
            }
            if(writeit)
            {
                BundleLocalIOManager.Write(connect.bytes, url, UpdateLocalCache, true);
            }

            DManager.FiniShDownOne();
            callback(url, connect);
        }, delegate(String Url, string error, int errorType)
        {
            DManager.FiniShDownOne();
            if (faild != null)
            {
                faild(Url, error, errorType);
            }
        }));
        return true;
    }

    public void DownLoadMp3(string bundleName, SucceedCallBack callback, BeginCallBack bc)
    {
        AudioType audiotype = AudioType.MPEG;
        bundleName = RemoveResources(bundleName);
        string path = string.Empty;
        bool isNewVersion = IsLocalNewVersion(bundleName);

        if (isNewVersion)
        {
            if (callback != null)
            {
                callback(null);
            }
            return;
        }
        else
        {
            path = GetDownloadNewPath(bundleName);
        }

        StartCoroutine(WWWDownLoad(bc, path, delegate(WWW connect)
        {
            if(!isNewVersion)
            {
                BundleLocalIOManager.Write(connect.bytes, bundleName, UpdateLocalCache, true);
            }
            
            if (callback != null)
            {
                callback(null);
            }
        }, DownLoadError));
    }

    /// <summary>
    /// ".ogg" is replaced by ".mp3" anywhere in the name, so "music/town.ogg.as" and
    /// "music/town.mp3.as" load the same file. The source is chosen by the version map, server
    /// downloads are also written to the cache, and the callback gets a streamed MPEG AudioClip
    /// made from the response. On failure the callback is not called.
    /// </summary>
    public void DownLoadMp3(string bundleName, LoaderCallback callback, object userData = null, BeginCallBack bc = null)
    {
        AudioType audiotype = AudioType.MPEG;
        bool stream = true;
        bundleName = bundleName.Replace(".ogg", ".mp3");
        bundleName = RemoveResources(bundleName);
        bool isNewVersion = IsLocalNewVersion(bundleName);
        string path = GetWWWLoadPath(bundleName);

        StartCoroutine(WWWDownLoad(bc, path, delegate(WWW connect)
        {
            if(!isNewVersion)
            {
                BundleLocalIOManager.Write(connect.bytes, bundleName, UpdateLocalCache, true);
            }
            
            if (callback != null)
            {
                AudioClip audio = connect.GetAudioClip(false, stream, audiotype);
                callback(audio, userData);
            }
        }, DownLoadError));
    }



    /// <summary>
    /// Has to run before any download, since both schedulers use this component to start coroutines
    /// and requests. DManager's outer list becomes DownMissionList, and VerSionDiffQuit is
    /// subscribed to version changes.
    /// </summary>
    public void DoInit()
    {
        Singleton<Client>.Instance.VersionChange += new Client.OnVersionChange(VerSionDiffQuit);
        Debug.Log("BudleManager DoInit DownMissionList Count = " + DownMissionList.Count);
        DManager.Init(DownMissionList, this);
        ForceDManager.Init(this);
    }

    /// <summary>
    /// Because DownMissionList is DManager.AllMissionList after DoInit, this discards every pending
    /// outer request; sub-missions in DManager.MissionList and the slot counter are untouched.
    /// </summary>
    public void Reset()
    {
        foreach (BundleManager.DownLoadMission mission in DownMissionList)
        {
            mission.DisPose();
        }
        DownMissionList.Clear();
    }

    /// <summary>
    /// Runs every 10 s once SetLocalBundleInfo schedules it, and cancels its own repetition on an
    /// Android formal version. Otherwise the version map is handed to WriteCacheVersionTxtThread
    /// only when an entry changed since the last write and no write is running; the completion
    /// clears both flags.
    /// </summary>
    public void WriteToTheVersionTxt()
    {
		Debug.Log("ClientInitController.IsAndroidFormalVersion() = " + ClientInitController.IsAndroidFormalVersion());
		Debug.Log("mNeedToWriteVersionTxt = " +  mNeedToWriteVersionTxt +"  mIsWritingVersionText = "+ mIsWritingVersionText);
        if (ClientInitController.IsAndroidFormalVersion())
        {
            CancelInvoke("WriteToTheVersionTxt");
            return;
        }
        if (!mNeedToWriteVersionTxt || mIsWritingVersionText)
        {
            return;
        }
        mIsWritingVersionText = true;

        BundleLocalIOManager.WriteCacheVersionTxtThread(m_mAllLocalBundleInfoMap, delegate(string res)
        {
            mIsWritingVersionText = false;
            mNeedToWriteVersionTxt = false;
        });
    }

    /// <summary>
    /// Clears pending atlas and panel work first so nothing new starts during teardown, then frees
    /// cached objects through DestoryAllBundle, which keeps the recently used ones. Removing with a
    /// new delegate instance works because delegates compare equal when target and method match.
    /// </summary>
    void OnDestroy()
    {
        mAtlasInfos.Clear();
        mPanelDic.Clear();
        DestoryAllBundle(true);
        Singleton<Client>.Instance.SecurityMgr.UnRegisterLogic();
        Singleton<Client>.Instance.VersionChange -= new Client.OnVersionChange(VerSionDiffQuit);

        if (Client.NetWork.IsConnected())
        {
            Client.NetWork.DisConnect();
        }
    }

    //切换场景时panel的buffer数据都会销毁，因此要清空记录的panelBuffer
    public void ClearPanel()
    {
        // Also drops atlas loads registered this frame but not yet started by LateUpdate.
        mAtlasInfos.Clear();
        mPanelDic.Clear();
    }

    /// <summary>
    /// Handler for the client's VersionChange, subscribed in DoInit; it only schedules QuitGame
    /// with a 3-second delay instead of quitting inside the event.
    /// </summary>
    void VerSionDiffQuit()
    {
        Debug.Log("BudleManager --- VerSionDiffQuit  QuitGame after 3f");
        InvokeRepeating("QuitGame", 3f, 0);
    }

    void QuitGame()
    {
        Application.Quit();
    }

    /// <summary>
    /// StopAllCoroutines ends every WWWDownLoad and MissionRoutine running on this component, so
    /// their callbacks never fire and FiniShDownOne is never called for them; ClearThread resets
    /// DManager's slot counter for that reason. All outer missions and sub-missions are disposed
    /// and both lists emptied.
    /// </summary>
    public void StopMission()
    {
        StopAllCoroutines();
        foreach (BundleManager.DownLoadMission mission in DManager.AllMissionList)
        {
            mission.DisPose();
        }
        DManager.AllMissionList.Clear();
        foreach (BundleManager.DownLoadMission mission in DManager.MissionList)
        {
            mission.DisPose();
        }
        DManager.MissionList.Clear();
        DManager.ClearThread();
    }

    /// <summary>
    /// Example: "ui/main" gives "Assets/Resources/ui/main.asset"; null or empty gives an empty
    /// string.
    /// </summary>
    public static string GetDownLoadAssetPath(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return string.Empty;
        }
        return "Assets/Resources/" + name + ".asset";
    }

    /// <summary>
    /// bc gets the request before it completes, so progress can be shown. A request succeeds when
    /// error is null; otherwise failed gets ErrorTryTime (3) as errorType. The WWW is not disposed
    /// here; that is left to the callbacks.
    /// </summary>
    IEnumerator WWWDownLoad(BeginCallBack bc, String Url, SucceedCallBack success, FailCallBack failed)
    {
        WWW u = new WWW(Url);
        if (bc != null)
            bc(u);
        yield return u;
        if (u.error == null)
        {
            if (success != null)
                success(u);
        }
        else
        {
            if (failed != null)
                failed(Url, u.error, ErrorTryTime);
        }
    }

    /// <summary>
    /// The map is stored by reference, so FileFrom changes made here are seen by every holder of
    /// it. Starts the version writer (after 10 s, then every 10 s) and the copy pump (after 5 s,
    /// then every 0.5 s); each call adds another pair of repeating invokes.
    /// </summary>
    public void SetLocalBundleInfo(Dictionary<string, BundleFileInfo> localBundleMap, bool isHoleVersion)
    {
        m_mAllLocalBundleInfoMap = localBundleMap;
        HoleVersion = isHoleVersion;
        InvokeRepeating("WriteToTheVersionTxt", 10, 10);
        InvokeRepeating("HoleVersionCopySingle", 5, 0.5f);
    }

    /// <summary>
    /// The text is read before Unload(true), which also destroys the TextAsset loaded from the
    /// bundle.
    /// </summary>
    private void ParseBundleDepend(AssetBundle ab)
    {
        TextAsset ta = ab.mainAsset as TextAsset;
        Singleton<BundleDependencyManager>.Instance.Start(false, ta.text);

        ab.Unload(true);
    }

    /// <summary>
    /// True when the version map lists the name with any source other than downnew; unknown names
    /// give false, so they are fetched from the server.
    /// </summary>
    private bool IsLocalNewVersion(string bundleName)
    {
        BundleFileInfo info;
        if (m_mAllLocalBundleInfoMap.TryGetValue(bundleName, out info))
        {
            if (info.FileFrom != FileFrom.downnew)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        return false;
    }

	/// <summary>
	/// Example: "Assets/Resources/fx/a.prefab" becomes "Assets/fx/a.prefab". Every "/Resources/"
	/// segment is collapsed, but a name starting "Resources/" has no leading slash and stays as it
	/// is. Cache keys, dependency lookups and in-flight names all use this form.
	/// </summary>
	private string RemoveResources(string asset)
	{
		return asset.Replace("/Resources/", "/");
	}

    /// <summary>
    /// Server paths are already escaped by GetDownloadNewPath; a local path is escaped only on iOS
    /// players.
    /// </summary>
    public string GetWWWLoadPath(string bundleName)
    {
        bool IsCache = IsLocalNewVersion(bundleName);

        string tmpPath;
        if (!IsCache)
        {
            tmpPath = GetDownloadNewPath(bundleName);
            return tmpPath;
        }
        else
        {
            tmpPath = GetLocalPath(bundleName);
        }
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return Uri.EscapeUriString(tmpPath);
        }
        return tmpPath;
    }

    /// <summary>
    /// Joins HttpBaseUrl, DeciceKind and the bundle's relative path, then escapes characters such
    /// as spaces (" " becomes "%20") while leaving '/' and ':' as they are.
    /// </summary>
    public static string GetDownloadNewPath(string bundleName)
    {
        string path = string.Empty;
        string tmpBundlePath = BundleLocalIOManager.GetAssetBundlePath(bundleName);
        path = HttpBaseUrl + DeciceKind + tmpBundlePath;
        return Uri.EscapeUriString(path);
    }

    /// <summary>
    /// Uses the source recorded in the version map; names not in the map fall back to the cache
    /// location.
    /// </summary>
    private string GetLocalPath(string bundleName)
    {
        BundleFileInfo info;
        if (m_mAllLocalBundleInfoMap.TryGetValue(bundleName, out info))
        {
            return BundleLocalIOManager.GetAssetLocalPath(bundleName, info.FileFrom);
        }
        return BundleLocalIOManager.GetAssetLocalPath(bundleName, FileFrom.cache);
    }

    /// <summary>
    /// Called when a file has been written or copied into the cache. Switches the entry to cache
    /// and sets the dirty flag so WriteToTheVersionTxt persists it; entries already marked cache or
    /// absent from the map are only logged.
    /// </summary>
    public void UpdateLocalCache(string file)
    {
        BundleFileInfo bi;


        if (m_mAllLocalBundleInfoMap.TryGetValue(file, out bi))
        {
            if (bi.FileFrom != FileFrom.cache)
            {
                m_mAllLocalBundleInfoMap[file].FileFrom = FileFrom.cache;
                mNeedToWriteVersionTxt = true;
            }
            else
            {
                Debug.Log("Why This In List But Already Cache : : " + file);
            }
        }
        else
        {
            Debug.Log("Why This Not In List : " + file);
        }
    }

    //强制下载下载入口
    public bool ForceDownLoadOne(ForceUrl url, BundleManager.SucceedCallBack callback, ForceFailCallBack faild, BeginCallBack begin)
    {
        ForceDManager.IncThread();
        bool IsCache = IsLocalNewVersion(url.url);
        string loadPath = GetWWWLoadPath(url.url);

        StartCoroutine(WWWDownLoad(null, loadPath, delegate(WWW connect)
        {
            if (!IsCache)
            {
                if (connect != null)
                {
                    if (!m_mAllLocalBundleInfoMap.ContainsKey(url.url))
                    {
                        Debug.Log("(m_mCacheMd5 size" + m_mAllLocalBundleInfoMap.Count + ") no this file in version assetbundle!!!!!!" + url);
                    }
                    else
                    {
                        BundleLocalIOManager.WriteThread(connect.bytes, url.url, delegate(string file)
                        {
                            UpdateLocalCache(file);
                            connect.Dispose();
                        }, true);
                    }
                }
                else
                {
                    Debug.Log("the connet who sucsess but is null");
                }
            }
            ForceDManager.DecThread();
            callback(connect);

        }, delegate(String Url, string error, int errorType)
        {
            ForceDManager.DecThread();
            Debug.Log(Url + "||" + error);
            if (faild != null)
            {
                faild(url, error, errorType);
            }
        }));
        return true;
    }

    //分组
    #region 分组

    public class DownLoadManager
    {
        /// <summary>
        /// Counts requests started through DownLoadOneBundle and not yet finished; Full and Free
        /// compare it with mMaxTread, five by default, to cap concurrent sub-mission downloads.
        /// </summary>
        int TreadCount;
        int mMaxTread = 5;
        BundleManager mBundlemanager;

        public int MaxThread
        {
            get
            {
                return mMaxTread;
            }
            set
            {
                mMaxTread = value;
            }
        }
        /// <summary>
        /// MissionList holds sub-missions built by DownLoadBundles or DownLoadBundlesDontLoad;
        /// AllMissionList holds BundleManager's outer requests and after Init is the list passed
        /// in.
        /// </summary>
        public List<DownLoadMission> MissionList = new List<DownLoadMission>();
        public List<DownLoadMission> AllMissionList = new List<DownLoadMission>();

        public void Init(List<DownLoadMission> missionList, BundleManager bm)
        {
            AllMissionList = missionList;
            mBundlemanager = bm;
        }



        public void ClearFiniShMission(DownLoadMission d)
        {
            AllMissionList.Remove(d);
        }

        /// <summary>
        /// Given to missions as their continue callback; dispatches more of the mission's URLs as
        /// far as free slots allow.
        /// </summary>
        public void ContinueMission(DownLoadMission mission)
        {
            DownLoadOneMission(mission);
        }

        /// <summary>
        /// Removes the mission if every URL has completed, then dispatches the first mission that
        /// still has URLs left. If none has, calling DownLoadOneMission on the first remaining one
        /// dispatches nothing, since its loop only runs while URLs remain.
        /// </summary>
        public void DoNextMission(DownLoadMission okmiss)
        {
            if (okmiss.finishcount == okmiss.Urls.Count)
            {
                okmiss.DisPose();
                MissionList.Remove(okmiss);
            }

            foreach (DownLoadMission m in MissionList)
            {
                if (m == null)
                    continue;
                if (m.haveFileNeedToDown)
                {
                    DownLoadOneMission(m);
                    return;
                }
            }

            //所有的任务都已下载完毕
            if (MissionList.Count != 0)
            {
                DownLoadOneMission(MissionList[0]);
                return;
            }

        }


        /// <summary>
        /// Wraps the lists in a sub-mission whose success handler disposes and removes it, lets
        /// waiting sub-missions start, and then calls the caller's callback; the progress handler
        /// also calls PushMission after each file. FinishOne runs missionFinish before success, so
        /// the bundles are consumed before DisPose. An empty list is only logged and callback never
        /// runs.
        /// </summary>
        public bool DownLoadBundles(List<string> bundleList, List<string> dependcyList,
                                              MissionFinishedCallBack mfCallBack,
                                              DownLoadCallBack callback,
                                              DownLoadCallBackPerAsset percallback, System.Object userData,
                                              BeginCallBack begin, FailCallBack fail)
        {
            if (bundleList.Count > 0)
            {
                DownLoadMission newMission = new DownLoadMission();
                newMission.SetMission(bundleList, dependcyList, mfCallBack,
                    delegate(System.Object userdata)
                    {
                        newMission.DisPose();
                        MissionList.Remove(newMission);

                        PushMission();
                        if (callback != null)
                        {
                            callback(userdata);
                        }
                    },
                    delegate(System.Object userdata, int listCount, int index)
                    {
                        PushMission();
                        if (percallback != null)
                        {
                            percallback(userdata, listCount, index);
                        }
                    }, userData, ContinueMission, false, begin, fail);
                MissionList.Add(newMission);
                PushMission();
            }
            else
            {
                Debug.LogWarning("Down Url Null !!!");
            }
            return true;
        }

        /// <summary>
        /// Builds a sub-mission with no finish handler, so received bundles stay in tmpBundles
        /// until DisPose unloads them while DownLoadOneBundle still writes the files to the cache.
        /// A null or empty list runs callback at once. Its success is not wrapped, so the finished
        /// mission stays in MissionList with bDownOver set, which PushMission skips.
        /// </summary>
        public bool DownLoadBundlesDontLoad(List<string> bundleList,
                                          DownLoadCallBack callback,
                                          DownLoadCallBackPerAsset percallback, System.Object userData, BeginCallBack begin)
        {
            DownLoadMission mission = new DownLoadMission();
            mission.SetMission(bundleList, null, null, callback, percallback, userData, ContinueMission, true, begin, null);

            if (mission.Urls == null || mission.Urls.Count == 0)
            {
                Debug.Log("have no resouse to load");
                if (callback != null)
                    callback(userData);
            }
            else
            {
                MissionList.Add(mission);
                PushMission();
            }

            return true;
        }

        /// <summary>
        /// Starts idle sub-missions in list order while slots are free, under two gates. None of a
        /// mission's dependencies (its dependency list after the root) may be in the URLs of a
        /// Working mission, so a shared bundle is not fetched twice at once; once clear, uncached
        /// dependencies are put at the front of its URLs and cached ones removed. Then the root's
        /// particle nodes, and for each referenced clip its particle nodes and the clip itself,
        /// must be cached.
        /// </summary>
        void PushMission()
        {
            if (Full)
            {
                return;
            }

            for (int i = 0; i < MissionList.Count; i++)
            {
                if (!MissionList[i].Working && !MissionList[i].bDownOver)
                {
                    bool can = true;
                    List<string> s = null;

                    if (MissionList[i].CurdependcyList.Count > 1)
                    {
                        s = new List<string>();
                        // Example: a dependency list [A, B, C] gives s = [B, C]; if a Working
                        // mission is fetching C, this mission waits for a later call.
                        for (int ii = 1; ii < MissionList[i].CurdependcyList.Count; ii++)
                        {
                            s.Add(MissionList[i].CurdependcyList[ii]);
                        }
                    }
                    if (s != null && s.Count > 0)
                    {
                        for (int sindex = 0; sindex < MissionList.Count; sindex++)
                        {
                            if (MissionList[sindex].Working)
                            {
                                for (int s2index = 0; s2index < MissionList[sindex].Urls.Count; s2index++)
                                {
                                    if (s.Contains(MissionList[sindex].Urls[s2index]))
                                    {
                                        can = false;
                                        break;
                                    }
                                }
                            }
                            if (!can)
                            {
                                break;
                            }
                        }

                        if (can)
                        {
                            for (int si = 0; si < s.Count; si++)
                            {
                                if (!string.IsNullOrEmpty(s[si]))
                                {
                                    if (!MissionList[i].Urls.Contains(s[si]))
                                    {
                                        //先检测是否已经加载
                                        if (!mBundlemanager.m_mCacheBundle.ContainsKey(s[si]))
                                        {
                                            MissionList[i].Urls.Insert(0, s[si]);
                                        }
                                    }
                                    else
                                    {
                                        if (mBundlemanager.m_mCacheBundle.ContainsKey(s[si]))
                                        {
                                            MissionList[i].Urls.Remove(s[si]);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    if (can)
                    {

                        if (MissionList[i].CurdependcyList.Count > 0 && CheckIfParticleLoaded(MissionList[i].CurdependcyList[0]))
                        {
                            List<string> refClipList = Singleton<BundleDependencyManager>.Instance.GetRefClip(
                                MissionList[i].CurdependcyList[0]);
                            if (refClipList.Count > 0)
                            {
                                for (int ii = 0; ii < refClipList.Count; ii++)
                                {
                                    if (!string.IsNullOrEmpty(refClipList[ii]))
                                    {
                                        if (!CheckIfParticleLoaded(refClipList[ii]))
                                        {
                                            can = false;
                                            break;
                                        }
                                        if (!mBundlemanager.m_mCacheBundle.ContainsKey(refClipList[ii]))
                                        {
                                            can = false;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        else if (MissionList[i].CurdependcyList.Count > 0)
                        {
                            can = false;
                        }
                    }

                    if (can)
                    {
                        DownLoadOneMission(MissionList[i]);
                    }

                    if (Full)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// True when every non-empty name GetRefNode lists for the asset is cached; an empty list
        /// gives true.
        /// </summary>
        bool CheckIfParticleLoaded(string assetName)
        {
            List<string> templist = Singleton<BundleDependencyManager>.Instance.GetRefNode(assetName);
            for (int i = 0; i < templist.Count; i++)
            {
                if (!string.IsNullOrEmpty(templist[i]) && !mBundlemanager.m_mCacheBundle.ContainsKey(templist[i]))
                {
                    return false;
                }
            }
            return true;
        }


        /// <summary>
        /// Dispatches URLs in order from DownIndex while slots are free; DownIndex moves past each
        /// one, so the rest are dispatched later by ContinueMission or PushMission. Returns
        /// Working, which stays true from the first dispatch until the last URL completes.
        /// </summary>
        public bool DownLoadOneMission(DownLoadMission mission)
        {
            while (mission.haveFileNeedToDown)
            {
                if (Full)
                {
                    break;
                }

                mission.Working = true;
                string url = mission.Urls[mission.DownIndex++];
                mBundlemanager.DownLoadOneBundle(url, mission.FinishOne, mission.FaildOne, mission.bc);
            }
            return mission.Working;
        }

        /// <summary>
        /// Called by DownLoadOneBundle when a request starts; FiniShDownOne is its counterpart in
        /// both completion callbacks.
        /// </summary>
        public void BenginDownOne()
        {
            TreadCount++;
        }

        public void FiniShDownOne()
        {
            TreadCount--;
        }

        public bool Free
        {
            get
            {
                return TreadCount < mMaxTread;
            }
        }
        public bool Full
        {
            get
            {
                return TreadCount == mMaxTread;
            }
        }

        /// <summary>
        /// Needed after StopMission, whose stopped coroutines never call FiniShDownOne.
        /// </summary>
        public void ClearThread()
        {
            TreadCount = 0;
        }

    }

    /// <summary>
    /// One mission type serves two levels. As an outer request in AllMissionList it carries the
    /// names, the callbacks and the bDowning state; as a sub-mission in DownLoadManager.MissionList
    /// it also carries the dispatch position, the completion count, the dependency list and the
    /// received bundles.
    /// </summary>
    public class DownLoadMission
    {
        public List<string> Urls;

        public DownLoadCallBack success;

        public FailCallBack failed;

        public DownLoadCallBackPerAsset perfile;

        public BeginCallBack bc;

        /// <summary>
        /// Counts completed URLs, failures included; the mission is finished when it reaches
        /// Urls.Count.
        /// </summary>
        public int finishcount;

        public System.Object userdata;
        public int DownIndex;

        public MissionFinishedCallBack missionFinish;
        ContinueMissionCallBack continueMission;
        public bool backmission = false;

        /// <summary>
        /// Working: dispatching has begun. bDownOver: finished or disposed, so the schedulers skip
        /// it. bDowning: an outer mission whose own sub-missions are done but whose names are still
        /// being fetched by others.
        /// </summary>
        public bool Working = false;
        public bool bDownOver = false;
        public bool bDowning = false;

        /// <summary>
        /// Bundles received so far keyed by URL; a duplicate URL keeps the first bundle.
        /// missionFinish consumes them, and DisPose unloads whatever is left.
        /// </summary>
        private Dictionary<string, AssetBundle> tmpBundles = new Dictionary<string, AssetBundle>();

        public DownLoadMission()
        {
            Working = false;
            bDownOver = false;
            finishcount = 0;
            DownIndex = 0;
            success = null;
            failed = null;
            perfile = null;
            userdata = null;
            Urls = new List<string>();
        }

        /// <summary>
        /// Root name first, then dependencies; empty unless SetMission is given a list, which is
        /// then stored by reference.
        /// </summary>
        private List<string> mCurdependcyList = new List<string>();
        public List<string> CurdependcyList
        {
            get
            {
                return mCurdependcyList;
            }
        }

        /// <summary>
        /// Marks the mission finished so the schedulers skip it and clears its callbacks, URL list
        /// and dependency list; leftover bundles are unloaded with Unload(false), which keeps
        /// objects already loaded from them.
        /// </summary>
        public void DisPose()
        {
            Working = false;
            bDownOver = true;
            bDowning = false;

            success = null;
            failed = null;
            perfile = null;
            userdata = null;
            missionFinish = null;
            continueMission = null;

            Urls.Clear();
            mCurdependcyList.Clear();
            foreach (AssetBundle bundle in tmpBundles.Values)
            {
                bundle.Unload(false);
            }
            tmpBundles.Clear();
        }

        /// <summary>
        /// Appends the names to the mission's own Urls list, so later changes to the caller's list
        /// do not reach the mission; a null list leaves Urls null, which DownLoadBundlesDontLoad
        /// checks. Entries are appended, not replaced, so call it once per mission.
        /// </summary>
        public void SetMission(List<string> bundleList, List<string> dependcyList,
                              MissionFinishedCallBack mfCallBack, DownLoadCallBack callback,
                              DownLoadCallBackPerAsset percallback, System.Object userData,
                              ContinueMissionCallBack cmCallBack, bool downloadback,
                                BeginCallBack begin, FailCallBack fail)
        {
            if (bundleList == null)
            {
                Debug.Log("bundlelist is null");
                Urls = null;
            }
            else
            {
                foreach (string s in bundleList)
                {
                    Urls.Add(s);
                }
            }

            success = callback;
            perfile = percallback;
            userdata = userData;
            missionFinish = mfCallBack;
            continueMission = cmCallBack;
            backmission = downloadback;
            bc = begin;
            failed = fail;


            if (dependcyList != null)
            {
                mCurdependcyList = dependcyList;
            }
        }

        /// <summary>
        /// False for an empty list and once DownIndex has passed the last URL.
        /// </summary>
        public bool haveFileNeedToDown
        {
            get
            {
                if (Urls.Count == 0)
                    return false;
                return DownIndex < Urls.Count;
            }
        }

        /// <summary>
        /// A failure counts as a completed URL so the mission can still finish. When the last
        /// completion is a failure, missionFinish is not called and nothing from this sub-mission
        /// enters the cache; DownLoadSubMission's fail handler has already set its error flag,
        /// which lets the outer mission finish anyway.
        /// </summary>
        public void FaildOne(String Url, string error, int errorType)
        {
            finishcount++;
            Debug.Log(Url + "||" + error);
            if (failed != null)
            {
                failed(Url, error, errorType);
            }
            if (finishcount < Urls.Count)
            {
                if (continueMission != null)
                {
                    continueMission(this);
                }
            }
            if (perfile != null)
            {
                perfile(userdata, Urls.Count, finishcount);
            }

            if (finishcount == Urls.Count)
            {
                Working = false;
                bDownOver = true;
                if (success != null)
                {
                    success(userdata);
                }
            }
        }

        /// <summary>
        /// Records the received bundle, lets the mission dispatch more, reports progress, and on
        /// the last completion runs missionFinish before success. Example: with 3 URLs, the first
        /// two calls only trigger continueMission and progress; the third triggers missionFinish
        /// and success.
        /// </summary>
        public void FinishOne(string url, WWW w)
        {
            finishcount++;

            if (!string.IsNullOrEmpty(url))
            {
                if (w != null )
                {
                    if (w.assetBundle != null)
                    {
                        if (!tmpBundles.ContainsKey(url))
                        {
                            tmpBundles.Add(url, w.assetBundle);
                        }
                        else
                        {
                            Debug.LogWarning("DownLoadMiss Error1 +  Url = " + url);
                        }
                    }
                    else
                    {
                        Debug.LogWarning("DownLoadMiss Error2 +  Url = " + url);
                    }
                }
                else
                {
                    Debug.LogWarning("DownLoadMiss Error3 +  Url = " + url);
                }
            }
            else
            {
                Debug.LogWarning("DownLoadMission Null Url Error + Url = " + url);
            }
            
            if (finishcount < Urls.Count)
            {
                if (continueMission != null)
                {
                    continueMission(this);
                }
            }
            if (perfile != null)
            {
                perfile(userdata, Urls.Count, finishcount);
            }
            if (finishcount == Urls.Count)
            {
                Working = false;
                bDownOver = true;
                if (missionFinish != null)
                {
                    missionFinish(mCurdependcyList, tmpBundles);
                }

                if (success != null)
                {
                    success(userdata);
                }
            }
        }

    }

    /// <summary>
    /// A force-download URL with its own failure count, compared against MaxRetryCount.
    /// </summary>
    public class ForceUrl
    {
        public int failCount;
        public string url;

        public ForceUrl(string url)
        {
            this.url = url;
            failCount = 0;
        }
    }

    /// <summary>
    /// Runs at most one force mission at a time as a coroutine on BundleManager; RunningTread
    /// counts ForceDownLoadOne requests in flight, and MissionRoutine keeps at most MaxTread, three
    /// by default, running.
    /// </summary>
    public class ForceDownLoadManager
    {
        public int RunningTread = 0;
        public int MaxTread = 3;
        public ForceDownLoadMission runningMission;
        BundleManager mBundlemanager;

        public void Init(BundleManager bm)
        {
            mBundlemanager = bm;
        }

        /// <summary>
        /// A null or empty list runs callback at once. Otherwise the mission goes to AddMission,
        /// which starts nothing while a mission is set and force requests are still in flight.
        /// </summary>
        public bool DownLoadBundlesDontLoad(List<string> bundleList,
                                          DownLoadCallBack callback,
                                          DownLoadCallBackPerAsset percallback, System.Object userData, BeginCallBack begin, FailCallBack fail)
        {
            ForceDownLoadMission mission = new ForceDownLoadMission();
            mission.SetMission(bundleList, callback, percallback, userData, true, begin, fail);

            if (mission.Urls == null || mission.Urls.Count == 0)
            {
                Debug.Log("have no resouse to load");
                if (callback != null)
                    callback(userData);
            }
            else
            {
                AddMission(mission);
            }

            return true;
        }

        /// <summary>
        /// Requeues every URL of the current mission, given-up ones included, with counts reset,
        /// installs a new success callback, and restarts it through AddMission. Nothing happens
        /// when no mission has been set.
        /// </summary>
        public void Retry(DownLoadCallBack callback)
        {
            if (runningMission != null)
            {
                runningMission.Retry(callback);
                ForceDownLoadMission miss = runningMission;
                runningMission = null;
                Debug.Log("Retry mission urls size = " + miss.Urls.Count);
                AddMission(miss);
            }
        }

        /// <summary>
        /// runningMission stays set after a mission ends, so the RunningTread == 0 test is what
        /// lets a finished mission be replaced.
        /// </summary>
        void AddMission(ForceDownLoadMission mission)
        {
            if (mission == null)
            {
                return;
            }

            if (runningMission == null || RunningTread == 0)
            {
                runningMission = mission;
                mBundlemanager.StartCoroutine(MissionRoutine());
            }
        }

        /// <summary>
        /// Dispatches queued URLs while fewer than MaxTread are in flight, polling every 0.5 s at
        /// the cap, and stops early once Failed() is true. Requests start without yielding, so up
        /// to MaxTread begin in one frame; ForceDownLoadOne raises the counter synchronously, so
        /// the cap check sees them. Afterwards it waits in 2 s steps for in-flight requests, then
        /// reports success or the last recorded error with errorType 0.
        /// </summary>
        public IEnumerator MissionRoutine()
        {
            if (runningMission == null)
            {
                Debug.Log("down load mission end");
                yield break;
            }

            // Requests from an earlier run are still in flight, so this run is refused with
            // errorType 5.
            if (RunningTread != 0)
            {
                //强制下载已经在进行则强制停止抛出错误
                if (runningMission.failed != null)
                {
                    runningMission.failed(null, "SystemError", 5);
                }
                Debug.Log("down load mission end");
                yield break;
            }

            RunningTread = 0;
            while (true)
            {
                while (RunningTread >= MaxTread)
                {
                    yield return new WaitForSeconds(0.5f);
                }
                // An empty queue with requests in flight is not the end: a failing request may put
                // its URL back, so the loop keeps polling.
                if (runningMission.Urls.Count == 0)
                {
                    if (RunningTread > 0)
                    {
                        yield return new WaitForSeconds(0.5f);
                        continue;
                    }
                    break;
                }
                if (runningMission.Failed())
                {
                    break;
                }

                ForceUrl url = runningMission.Urls.Dequeue();
                // An entry with an empty URL is dropped without counting toward progress; an
                // already cached one counts as finished without a request.
                if (url.url != string.Empty)
                {
                    if (!mBundlemanager.m_mCacheBundle.ContainsKey(url.url))
                    {
                        mBundlemanager.ForceDownLoadOne(url, runningMission.FinishOne, runningMission.FaildOne, runningMission.bc);
                    }
                    else
                    {
                        runningMission.FinishOne(null);
                    }
                }
            }

            while (RunningTread > 0) //等待所有任务完成
            {
                yield return new WaitForSeconds(2f);
            }

            if (runningMission.Success())
            {
                Debug.Log("runningMission.success(runningMission.userdata);");
                runningMission.success(runningMission.userdata);
            }
            else
            {
                Debug.Log("runningMission.failed(runningMission.lastErrorUrl, runningMission.lastError);");
                runningMission.failed(runningMission.lastErrorUrl, runningMission.lastError, 0);
            }
            Debug.Log("down load mission end");
        }

        /// <summary>
        /// Raised by ForceDownLoadOne before a request starts and lowered by DecThread in both of
        /// its callbacks.
        /// </summary>
        public void IncThread()
        {
            RunningTread++;
        }
        public void DecThread()
        {
            RunningTread--;
        }
    }

    /// <summary>
    /// Queue-based force mission with retry limits: each URL gets MaxRetryCount attempts, and the
    /// mission counts as failed after MaxCoutineFail failures in a row or MaxUnloadUrl given-up
    /// URLs.
    /// </summary>
    public class ForceDownLoadMission
    {
        public int mContineFailCount = 0;
        /// <summary>
        /// Example: a URL failing three times is requeued after its first and second failures and
        /// moved to UrlsFailed after the third.
        /// </summary>
        public int MaxRetryCount = 3;
        /// <summary>
        /// Success() only checks these limits, so a mission with up to 29 given-up URLs and fewer
        /// than 10 failures in a row still reports success.
        /// </summary>
        public int MaxUnloadUrl = 30;
        public int MaxCoutineFail = 10;
        public string lastErrorUrl;
        public string lastError;
        /// <summary>
        /// Fixed at SetMission, so requeued URLs do not change the progress total.
        /// </summary>
        int totalUrlCount;

        public Queue<ForceUrl> Urls = new Queue<ForceUrl>();
        public Queue<ForceUrl> UrlsFailed = new Queue<ForceUrl>();

        public DownLoadCallBack success;

        public FailCallBack failed;

        public DownLoadCallBackPerAsset perfile;

        public BeginCallBack bc;
        public int finishcount;
        public System.Object userdata;

        public ForceDownLoadMission()
        {
        }

        /// <summary>
        /// Resets state for SetMission; UrlsFailed, finishcount and bc keep their values.
        /// </summary>
        void DisPose()
        {
            mContineFailCount = 0;
            success = null;
            failed = null;
            perfile = null;
            userdata = null;
            Urls.Clear();
        }

        /// <summary>
        /// Puts the queued URLs behind the given-up ones and gives every URL a fresh count.
        /// Example: Urls [a, b] and UrlsFailed [x] end as Urls [x, a, b] with UrlsFailed empty.
        /// </summary>
        public void Retry(DownLoadCallBack callback)
        {
            mContineFailCount = 0;
            success = callback;
            while (Urls.Count > 0)
            {
                ForceUrl u = Urls.Dequeue();
                UrlsFailed.Enqueue(u);
            }

            while (UrlsFailed.Count > 0)
            {
                ForceUrl u = UrlsFailed.Dequeue();
                u.failCount = 0;
                Urls.Enqueue(u);
            }
        }

        /// <summary>
        /// Starts from DisPose, so the queue is rebuilt from bundleList and totalUrlCount matches
        /// it.
        /// </summary>
        public void SetMission(List<string> bundleList,
                              DownLoadCallBack callback,
                              DownLoadCallBackPerAsset percallback, System.Object userData, bool downloadback,
                                BeginCallBack begin, FailCallBack fail)
        {
            DisPose();
            if (bundleList == null)
            {
                Debug.Log("bundlelist is null");
            }
            else
            {
                foreach (string s in bundleList)
                {
                    Urls.Enqueue(new ForceUrl(s));
                }
            }
            totalUrlCount = Urls.Count;
            failed = fail;
            success = callback;
            perfile = percallback;
            userdata = userData;
        }

        /// <summary>
        /// Records the failure as the last error and either requeues the URL or gives it up; the
        /// consecutive count only resets on a success or a Retry.
        /// </summary>
        public void FaildOne(ForceUrl Url, string error, int errorType)
        {
            mContineFailCount++;
            Debug.Log(Url.url + "||" + error);

            lastErrorUrl = Url.url;
            lastError = error;

            Url.failCount++;
            if (Url.failCount < MaxRetryCount)
            {
                Urls.Enqueue(Url);
            }
            else
            {
                UrlsFailed.Enqueue(Url);
            }
        }

        /// <summary>
        /// Ignored once the failure limits are reached, so progress stops there; otherwise counts
        /// the success, resets the consecutive failure count and reports progress against
        /// totalUrlCount.
        /// </summary>
        public void FinishOne(WWW w)
        {
            if (Failed())
            {
                return;
            }
            finishcount++;

            mContineFailCount = 0;

            if (perfile != null)
            {
                perfile(userdata, totalUrlCount, finishcount);
            }
        }

        /// <summary>
        /// Failed and Success are exact opposites: Failed is true at 10 failures in a row or 30
        /// given-up URLs.
        /// </summary>
        public bool Failed()
        {
            if (mContineFailCount >= MaxCoutineFail)
            {
                return true;
            }

            if (UrlsFailed.Count >= MaxUnloadUrl)
            {
                return true;
            }

            return false;
        }

        public bool Success()
        {
            if (mContineFailCount < MaxCoutineFail && UrlsFailed.Count < MaxUnloadUrl)
            {
                return true;
            }

            return false;
        }
    }

    #endregion
}
