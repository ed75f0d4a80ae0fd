// Stands in for the Unity engine: an asset bundle is a zip file of named assets.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public sealed class AssetBundle : Object
    {
        ZipArchive m_Zip;
        readonly Dictionary<string, Object> m_Loaded = new Dictionary<string, Object>();

        static AssetBundle Open(byte[] bytes, string name)
        {
            try { return new AssetBundle { m_Zip = new ZipArchive(new MemoryStream(bytes), ZipArchiveMode.Read), name = name }; }
            catch (Exception) { Debug.LogError("The asset bundle '" + name + "' can't be loaded because it is not a valid bundle."); return null; }
        }

        public static AssetBundle CreateFromFile(string path)
        {
            if (!File.Exists(path)) { Debug.LogError("Unable to open archive file: " + path); return null; }
            return Open(File.ReadAllBytes(path), Path.GetFileNameWithoutExtension(path));
        }

        public static AssetBundleCreateRequest CreateFromMemory(byte[] binary) { return new AssetBundleCreateRequest { m_Bundle = CreateFromMemoryImmediate(binary), m_Done = true }; }
        public static AssetBundle CreateFromMemoryImmediate(byte[] binary) { return binary == null ? null : Open(binary, string.Empty); }

        static string Strip(string path)
        {
            int dot = path.LastIndexOf('.');
            return dot > path.LastIndexOf('/') ? path.Substring(0, dot) : path;
        }

        Object Make(ZipArchiveEntry entry, Type type)
        {
            if (type == typeof(Object)) type = null;
            string key = entry.FullName + "|" + type?.FullName;
            if (m_Loaded.TryGetValue(key, out Object o)) return o;
            string ext = Path.GetExtension(entry.FullName);
            o = Assets.Make(Path.GetFileName(Strip(entry.FullName)), ext.Length > 0 ? ext : ".bytes", () =>
            {
                using (Stream s = entry.Open())
                using (MemoryStream m = new MemoryStream()) { s.CopyTo(m); return m.ToArray(); }
            }, type);
            if (o != null) m_Loaded[key] = o;
            return o;
        }

        IEnumerable<ZipArchiveEntry> Entries
        {
            get
            {
                if (m_Zip == null) yield break;
                foreach (ZipArchiveEntry e in m_Zip.Entries)
                    if (e.Name.Length > 0) yield return e;
            }
        }

        public Object mainAsset
        {
            get { foreach (ZipArchiveEntry e in Entries) return Make(e, null); return null; }
        }

        public bool Contains(string name) { return Load(name) != null; }
        public Object Load(string name) { return Load(name, typeof(Object)); }

        public Object Load(string name, Type type)
        {
            foreach (ZipArchiveEntry e in Entries)
                if (Strip(e.FullName) == name) return Make(e, type);
            return null;
        }

        public Object[] LoadAll() { return LoadAll(typeof(Object)); }

        public Object[] LoadAll(Type type)
        {
            List<Object> all = new List<Object>();
            foreach (ZipArchiveEntry e in Entries)
            {
                Object o = Make(e, type);
                if (o != null && type.IsInstanceOfType(o)) all.Add(o);
            }
            return all.ToArray();
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
                foreach (Object o in m_Loaded.Values) o.m_Destroyed = true;
            m_Loaded.Clear();
            m_Zip?.Dispose();
            m_Zip = null;
        }
    }

    public sealed class AssetBundleCreateRequest : AsyncOperation
    {
        internal AssetBundle m_Bundle;
        public AssetBundle assetBundle { get { return m_Bundle; } }
    }
}
