/*
 * Plain data holders with no loading logic: BundleDepend records a named dependency with its type,
 * referenced clips and nested dependencies keyed by string, PanelInfo and AtlasInfo pair UI panels
 * with an atlas or texture, and BundleFileInfo keeps a bundle's size, hash text and source.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;

public class RefClip
{
    public int Pos;
    public string Name;
}

public class BundleDepend
{
    public BundleDepend(string name)
    {
        this.Name = name;
    }

    public AssetBundleDependDataType bundleDependType;

    public string Name;

    public E_DependAssetType AssetType;

    public List<RefClip> refClipList = new List<RefClip>();

    public string AssetBundleDependDataTypeStr
    {
        get
        {
            // Enum.GetName returns null when bundleDependType holds a value the enum does not
            // define.
            return Enum.GetName(typeof(AssetBundleDependDataType), bundleDependType);
        }
    }

    /// <summary>
    /// Each entry is another BundleDepend, so dependencies can nest to any depth.
    /// </summary>
    public Dictionary<string, BundleDepend> bdList = new Dictionary<string, BundleDepend>();
}

public class PanelInfo
{
    public UIPanel Panel;
    public Vector3 PanelPos;
    public UIAtlas Atlas;
    public UITexture Tex;
    public bool IsAtlas = true;
}

public class AtlasInfo
{
    public UITexture Tex;
    public UIAtlas Atlas;
}

public class BundleFileInfo
{
    public int Size;
    /// <summary>
    /// Starts empty rather than null.
    /// </summary>
    public string MD5 = string.Empty;
    public FileFrom FileFrom = FileFrom.cache;

    public BundleFileInfo()
    {
    }

    public BundleFileInfo(string md5, FileFrom fileFrom)
    {
        MD5 = md5;
        FileFrom = fileFrom;
    }

    public BundleFileInfo(string md5, FileFrom fileFrom,int size)
    {
        MD5 = md5;
        FileFrom = fileFrom;
        Size = size;
    }

    public void SetInfo(string md5 , FileFrom ffrom)
    {
        MD5 = md5;
        FileFrom = ffrom;
    }

    public void SetInfo(string md5, FileFrom ffrom , int size)
    {
        // Reuses the two-argument overload, so only Size needs setting here.
        SetInfo(md5, ffrom);
        Size = size;
    }
}
