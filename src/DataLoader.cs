/*
 * Holds every asset from one AssetBundle in a dictionary keyed by lowercased asset name, and
 * answers lookups by the last segment of a path.
 */
using UnityEngine;
using System.Collections.Generic;

public class DataLoader :  Singleton<DataLoader>
{
    AssetBundle dataAssetBundle = null;
    public Dictionary<string, System.Object> mAllDatas = new Dictionary<string, object>();

    #region 数据实际加载接口
    public void InitData(AssetBundle ab)
    {
        // Clearing first means each call replaces the data from any earlier bundle.
        mAllDatas.Clear();
        Object[] objs =  ab.LoadAll();

        string key = string.Empty;
        for (int i = 0; i < objs.Length; i++)
        {
            key = objs[i].name.ToLower();
            // On a duplicate name the first asset is kept and later ones are skipped with a
            // warning.
            if (mAllDatas.ContainsKey(key))
            {
                Debug.LogWarning(key + "has exist");
                continue;
            }
            mAllDatas.Add(key, objs[i]);
        }      

        // Unload(false) frees the bundle but leaves the loaded assets alive, since the dictionary
        // still holds them.
        ab.Unload(false);
    }
    public System.Object LoadData(string filename)
    {
        System.Object obj = null;
        // Keeps only what follows the last '/', e.g. "Config/Items" becomes "items"; with no slash
        // LastIndexOf gives -1 and the whole name is used.
        filename = filename.Substring(filename.LastIndexOf('/') + 1).ToLower();
        mAllDatas.TryGetValue(filename,out obj);
        return obj;
    }
    public System.Object LoadCommonData(string filename)
    {
        return LoadData(filename);
    }

    public void UnLoadData()
    {
    }

    public void UnLoadCommonData()
    {
    }
    #endregion

    public void CloseData()
    {
    }
}
