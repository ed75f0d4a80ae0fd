/*
 * Gives static helpers for the local bundle cache. They turn bundle names into file or download
 * paths, read and write the client version file, parse the "name$md5$size" version lists, and
 * write bundle bytes into the cache folder. The static constructor sets the cache root and creates
 * that folder, so it exists before any other member runs. Write and WriteFileWithoutThread run on
 * the caller's thread; WriteThread and WriteCacheVersionTxtThread do their file work on a
 * thread-pool thread and call their callback there.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;             // 提供各种FileStream
using System.Xml;           // 用于解析XML
using System.Security.Cryptography;
using EasyMotion2D;
using System.Threading;
using System.Text;


public static class BundleLocalIOManager
{
    private const string protocol = "file://";
    private const string fileName = "version.txt";
    private static string localDataPath;
    private static string[] FilterExtensions;

    static BundleLocalIOManager()
    {
        // These are compared with the exact text after a name's last dot, so the check is
        // case-sensitive: "mp3" and "MP3" are listed separately, while "Mp3" would not match.
        FilterExtensions = new string[]
        { 
            "mp3", 
            "ogg", 
            "MP3",
            "as",
            "/StreamingAssets/",
        };

        localDataPath = GameDefine.BUNDLE_LOCAL_CACHE_PATH;
        DirectoryInfo Dir = new DirectoryInfo(localDataPath);
        if (!Dir.Exists)
            Dir.Create();
    }
    /// <summary>
    /// 以BundleName方式获取下载地址
    /// </summary>
    public static string GetAssetLocalPath(string bundleName, FileFrom ffrom)
    {
        string abName = GetAssetBundlePath(bundleName);
        switch (ffrom)
        {
            case FileFrom.resourse:
                return GameDefine.BUN_LOCAL_ASSET_PATH + abName;
            case FileFrom.cache:
                string path = protocol + localDataPath + abName;
                return path;
            case FileFrom.downnew:
                Debug.LogWarning("This File Should Be Download Before, While Local Cache Do Not Contain It : " + abName);
                // Builds a server download address from the update path, the device kind and the
                // bundle file name.
                return Client.Instance.ServerlistResult.updatepath + GameDefine.BUNDLE_DEVECE_KIND + abName;
            default:
                return protocol + localDataPath + abName;
        }
    }
    /// <summary>
    /// 获取本地缓存版本号
    /// </summary>
    public static GameVersion GetCacheVersion()
    {
        // Reads the whole file and falls back to "0.0.0" when the file is missing, unreadable or
        // empty. This path is the same cache root that localDataPath holds.
        string versionFilePath = GameDefine.BUNDLE_LOCAL_CACHE_PATH + "ClientVersion.txt";
        string version = string.Empty;
        try
        {
            StreamReader reader = new StreamReader(versionFilePath);
            while (!reader.EndOfStream)
            {
                version = reader.ReadToEnd();
                break;
            }
            reader.Close();
        }
        catch
        {
            //不存在文件或读取异常暂时
        }

        if (string.IsNullOrEmpty(version))
        {
            version = "0.0.0";
        }
        return GameVersion.AnalyseVersion(version);
    }
    /// <summary>
    /// 检查版本信息文件是否被创建过
    /// </summary>
    public static bool CacheVerionIsExist()
    {
        string path = localDataPath + "ClientVersion.txt";
        FileInfo Dir = new FileInfo(path);
        if (Dir.Exists)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// 读取本地缓存版本 ClientVersion.txt
    /// </summary>
    public static string ReadCacheVersionFile()
    {
        // Unlike GetCacheVersion, this reads only the first line and lets a missing file throw.
        string path = localDataPath + "ClientVersion.txt";
        StreamReader reader = new StreamReader(path);
        string version = string.Empty;
        while (!reader.EndOfStream)
        {
            version = reader.ReadLine();
            break;
        }
        reader.Close();
        return version;
    }
    /// <summary>
    /// 写本地缓存版本 ClientVersion.txt
    /// </summary>
    public static void WriteCacheVersionFile(string version)
    {
        string path = localDataPath + "ClientVersion.txt";
        StreamWriter sw = new StreamWriter(path);
        sw.WriteLine(version);
        sw.Close();
    }
    /// <summary>
    /// 解析本地缓存版本文件
    /// </summary>
    /// <returns> Key，FileName </returns>
    public static Dictionary<string, BundleFileInfo> PraseCacheVersionText()
    {
        // Returns an empty map when version.txt is absent. Sizes are not read for this file.
        Dictionary<string, BundleFileInfo> result = new Dictionary<string, BundleFileInfo>();
        string versionFilePath = localDataPath + "version.txt";
        if (File.Exists(versionFilePath))
        {
            FileStream fs = new FileStream(versionFilePath, FileMode.Open);
            StreamReader sr = new StreamReader(fs);
            string str = sr.ReadToEnd();
            result = PraseVersionFileMap(str, FileFrom.cache, false);
            sr.Close();
            fs.Close();
        }
        return result;
    }
    /// <summary>
    /// 解析下载的版本文件
    /// </summary>
    /// <returns> Key，FileName </returns>
    public static Dictionary<string, BundleFileInfo> PraseVersionAsset(TextAsset textAsset, FileFrom fileFrom)
    {
        Dictionary<string, BundleFileInfo> result = new Dictionary<string, BundleFileInfo>();
        // Downloaded version lists carry a size field, so containeSize is true here.
        MemoryStream ms = new MemoryStream(textAsset.bytes);
        StreamReader sr = new StreamReader(ms);
        string str = sr.ReadToEnd();
        result = PraseVersionFileMap(str, fileFrom, true);
        sr.Close();
        ms.Close();
        return result;
    }

    private static Dictionary<string, BundleFileInfo> PraseVersionFileMap(string fileText, FileFrom fileFrom, bool containeSize)
    {
        // Each line is split on '$' into name, MD5 and size. Lines with fewer than three fields,
        // such as the empty text after a final '\n', are skipped. A name that appears twice makes
        // Dictionary.Add throw.
        string[] fileMaps = fileText.Split('\n');
        Dictionary<string, BundleFileInfo> tempResult = new Dictionary<string, BundleFileInfo>(fileMaps.Length);
        char split = '$';
        for (int i = 0; i < fileMaps.Length; i++)
        {
            string fileMap = fileMaps[i];

            //android的正式服不需要分析校验码
            if (ClientInitController.IsAndroidFormalVersion() && fileFrom == FileFrom.cache)
            {
                // In this branch only the name becomes the key, with an empty MD5.
                string[] n = fileMap.Split(split);
                // The line still needs three fields, but its MD5 and size are not used.
                if (n.Length >= 3)
                    tempResult.Add(n[0], new BundleFileInfo(string.Empty, fileFrom));
            }
            else
            {
                string[] t = fileMap.Split(split);
                BundleFileInfo bfi = new BundleFileInfo();
                if (t.Length >= 3)
                {
                    if (!containeSize)
                    {
                        bfi.SetInfo(t[1], fileFrom);
                    }
                    else
                    {
                        // Convert.ToInt32 throws if the third field is not a whole number. For
                        // example, "ui/main$ab12$2048" gives a size of 2048.
                        bfi.SetInfo(t[1], fileFrom, Convert.ToInt32(t[2]));
                    }
                    tempResult.Add(t[0], bfi);
                }
            }
        }
        return tempResult;
    }

    /// <summary>
    /// 写文件
    /// </summary>
    public static void Write(byte[] bytes, string bundleName, okcallback ok, bool checkExtension = true)
    {
        // With checkExtension false, bundleName is used exactly as given, so it must already be
        // the file name within the cache.
        string fullPath = bundleName;
        if (checkExtension)
        {
            fullPath = GetAssetBundlePath(bundleName);
        }

        string localPath = PathUtil.UnifyPathNoLower(localDataPath + fullPath);
        // Cutting at the last '/' leaves the folder part of the path, which is created before the
        // file is written. The path needs at least one '/' for this to work.
        localPath = localPath.Substring(0, localPath.LastIndexOf('/'));

        DirectoryInfo Dir = new DirectoryInfo(localPath);
        if (!Dir.Exists)
            Dir.Create();

        FileStream fs = new FileStream(localDataPath + fullPath, FileMode.Create);
        fs.Write(bytes, 0, bytes.Length);
        fs.Flush();
        fs.Close();

        // The callback receives the original bundleName, not the cache path.
        if (null != ok)
            ok(bundleName);
    }

    /// <summary>
    /// 写入相当量文件可调用异步方法
    /// </summary>

    public static void WriteThread(byte[] bytes, string bundleName, okcallback ok, bool checkExtension = true)
    {
        string fullPath = bundleName;
        if (checkExtension)
        {
            fullPath = GetAssetBundlePath(bundleName);
        }

        string localPath = PathUtil.UnifyPathNoLower(localDataPath + fullPath);
        localPath = localPath.Substring(0, localPath.LastIndexOf('/'));

        // The folder is created on the calling thread. The bytes are written, and ok is called,
        // later on a thread-pool thread, so the caller must not change the bytes array until then.
        DirectoryInfo Dir = new DirectoryInfo(localPath);
        if (!Dir.Exists)
            Dir.Create();

        System.Threading.ThreadPool.QueueUserWorkItem(x =>
        {
            FileStream fs = new FileStream(localDataPath + fullPath, FileMode.Create);
            fs.Write(bytes, 0, bytes.Length);
            fs.Flush();
            fs.Close();
            if (null != ok)
                ok(bundleName);

        });
    }

    /// <summary>
    /// 普通写入
    /// </summary>
    public static void WriteFileWithoutThread(byte[] bytes, string bundleName, okcallback ok)
    {
        // Unlike Write, the cache file name is always worked out, with no option to skip it.
        string fullPath = GetAssetBundlePath(bundleName);

        string localPath = PathUtil.UnifyPathNoLower(localDataPath + fullPath);
        localPath = localPath.Substring(0, localPath.LastIndexOf('/'));

        DirectoryInfo Dir = new DirectoryInfo(localPath);
        if (!Dir.Exists)
            Dir.Create();

        FileStream fs = new FileStream(localDataPath + fullPath, FileMode.Create);
        fs.Write(bytes, 0, bytes.Length);
        fs.Flush();
        fs.Close();

        if (null != ok)
            ok(bundleName);
    }
    /// <summary>
    /// 实时查找,判断是否过滤的后綴名
    /// </summary>
    private static bool IsInFilterExtensions(string extend)
    {
        for (int i = 0; i < FilterExtensions.Length; i++)
        {
            if (FilterExtensions[i].Equals(extend))
                return true;
        }
        return false;
    }

    /// <summary>
    /// Paths containing "StreamingAssets" are returned unchanged. Otherwise ".as" is appended
    /// unless the text after the last dot is a filtered extension. For example, "ui/main" has no
    /// dot, so the whole name is tested and it becomes "ui/main.as"; "music/bgm.mp3" stays as it
    /// is.
    /// </summary>
    public static string GetAssetBundlePath(string bundleName)
    {
        if (bundleName.Contains("StreamingAssets"))
        {
            return bundleName;
        }

        string value;
        //从后面找
        int dotIndex = bundleName.LastIndexOf('.');
        //找.左右边的字符串 例如：a.text 则获得 text.
        string houZuiPiPeiString = bundleName.Substring(dotIndex + 1);

        if (!IsInFilterExtensions(houZuiPiPeiString))
        {
            value = bundleName + ".as";
        }
        else
        {
            value = bundleName;
        }

        return value;
    }

    /// <summary>
    /// 写版本文件
    /// </summary>
    public static void WriteCacheVersionTxtThread(Dictionary<string, BundleFileInfo> cacheFileList, okcallback ok)
    {
        // The dictionary is read on a thread-pool thread, so changing it before ok runs can make
        // the enumeration throw.
        ThreadPool.QueueUserWorkItem(x =>
        {
            StringBuilder fi = new StringBuilder();
            // Each cache entry is written as "name$md5$1", which PraseVersionFileMap reads back as
            // three fields.
            foreach (string key in cacheFileList.Keys)
            {
                //只存在下载好的cache文件
                if (cacheFileList[key].FileFrom != FileFrom.cache)
                    continue;

                fi.Append(key);
                fi.Append("$");
                fi.Append(cacheFileList[key].MD5);
                //LZMA压缩格式
                fi.Append("$1\n");
            }

            // The whole file is overwritten with only the cache entries, and ok is then called
            // with null.
            StreamWriter sw = new StreamWriter(GameDefine.BUNDLE_LOCAL_CACHE_PATH + fileName);
            sw.Write(fi.ToString());
            sw.Flush();
            sw.Close();

            if (ok != null)
                ok(null);
        });
    }

    public delegate void okcallback(string file);
}
