// Stands in for the Unity engine: TextAsset, Resources (files under assets/Resources) and the blank assets of missing art.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        internal byte[] m_Bytes = new byte[0];

        public byte[] bytes { get { return m_Bytes; } }
        public string text { get { return Assets.Text(m_Bytes); } }
        public override string ToString() { return text; }
    }

    internal static class Assets
    {
        internal static string Text(byte[] bytes)
        {
            int skip = bytes.Length >= 3 && bytes[0] == 0xEF && bytes[1] == 0xBB && bytes[2] == 0xBF ? 3 : 0;
            return Encoding.UTF8.GetString(bytes, skip, bytes.Length - skip);
        }

        static Type ByExtension(string name, string ext)
        {
            switch ((ext ?? string.Empty).ToLowerInvariant())
            {
                case "": case ".prefab": return typeof(GameObject);
                case ".png": case ".jpg": case ".jpeg": case ".tga": case ".psd": return typeof(Texture2D);
                case ".mp3": case ".ogg": case ".wav": return typeof(AudioClip);
                case ".mat": return typeof(Material);
                // The project's .asset art is EasyMotion2D's sprite animation clips, but for the sprites of a model that
                // dresses the body or the arms, named "Equip..." as the project's FashionData reads them: its EquipAsset.
                case ".asset":
                    return (name.Contains("Equip") ? Type.GetType("EquipAsset, Game") : null)
                        ?? Type.GetType("EasyMotion2D.SpriteAnimationClip, EasyMotion2D") ?? typeof(TextAsset);
                default: return typeof(TextAsset);
            }
        }

        // The asset a file (or no file: ext null) stands for: text and bytes as a TextAsset, anything else a blank
        // object of the asked type, named after the file.
        internal static Object Make(string name, string ext, Func<byte[]> read, Type asked)
        {
            Type t = asked == null || asked == typeof(Object) ? ByExtension(name, ext) : asked;
            if (t.IsAssignableFrom(typeof(TextAsset)) && ext != null) return new TextAsset { name = name, m_Bytes = read() };
            if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
            {
                GameObject go = new GameObject(name, false, true);
                return t == typeof(GameObject) ? go : t.IsAbstract ? null : (Object)go.AddComponent(t);
            }
            if (t.IsAssignableFrom(typeof(Texture2D)))
            {
                Texture2D tex = new Texture2D(2, 2) { name = name };
                if (ext != null) tex.LoadImage(read());
                return tex;
            }
            if (t == typeof(Material)) return new Material((Shader)null) { name = name };
            if (typeof(ScriptableObject).IsAssignableFrom(t) && !t.IsAbstract)
            {
                Object so = ScriptableObject.CreateInstance(t);
                so.name = name;
                // As Unity loads an asset, its serialized arrays are empty, never null.
                foreach (System.Reflection.FieldInfo f in Serialization.Fields(t))
                    if (f.FieldType.IsArray && f.GetValue(so) == null) f.SetValue(so, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                return so;
            }
            if (typeof(Object).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null)
            {
                Object o = (Object)Activator.CreateInstance(t);
                o.name = name;
                return o;
            }
            return null;
        }
    }

    public sealed class Resources
    {
        internal static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
        // The host's prefabs, each filled when it is first loaded, as Unity reads an asset when first asked for it.
        public static readonly Dictionary<string, Action> Pending = new Dictionary<string, Action>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        // A file assets/Resources/<path>.* under the host's asset root; with none, a blank placeholder (data stays missing).
        public static Object Load(string path, Type systemTypeInstance)
        {
            Action build;
            if (Pending.TryGetValue(path, out build))
            {
                Pending.Remove(path);
                build();
            }
            string key = path + "|" + systemTypeInstance.FullName;
            if (s_Cache.TryGetValue(key, out Object cached) && cached) return cached;
            string full = Application.dataPath + "/Resources/" + path;
            string dir = Path.GetDirectoryName(full), name = Path.GetFileName(full), file = null;
            if (Directory.Exists(dir))
                foreach (string f in Directory.GetFiles(dir, name + ".*"))
                    if (Path.GetFileNameWithoutExtension(f) == name && !f.EndsWith(".meta")) { file = f; break; }
            if (file == null && systemTypeInstance == typeof(TextAsset)) return null;
            Object asset = Assets.Make(name, file != null ? Path.GetExtension(file) : null, () => File.ReadAllBytes(file), systemTypeInstance);
            if (asset != null) s_Cache[key] = asset;
            return asset;
        }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            List<Object> found = new List<Object>(Object.FindObjectsOfType(type));
            foreach (Object o in s_Cache.Values)
                if (o && type.IsInstanceOfType(o) && !found.Contains(o)) found.Add(o);
            return found.ToArray();
        }

        public static void UnloadAsset(Object assetToUnload) { }
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { m_Done = true }; }
    }
}
