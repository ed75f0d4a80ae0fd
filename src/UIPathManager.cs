/// <summary>
/// Paths of the files kept in the local bundle cache.
/// </summary>
public static class UIPathManager
{
    /// <summary>
    /// The name a file is cached under, as BundleLocalIOManager writes it: "login/a.jpg" is
    /// cached as "login/a.jpg.as".
    /// </summary>
    public static string AddBytesEnding(string path)
    {
        return BundleLocalIOManager.GetAssetBundlePath(path);
    }

    public static string GetCacheStreamAssetPath(string fileName)
    {
        return GameDefine.BUNDLE_LOCAL_CACHE_PATH + fileName;
    }
}
