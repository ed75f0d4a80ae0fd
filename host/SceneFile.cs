// The host: reads Scenes.txt, the scenes and prefabs that stand in for Unity's scene and prefab files.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Host
{
    /// <summary>
    /// A block starts with "scene NAME" or "prefab RESOURCE-PATH"; each line after it is
    /// "PATH: ITEM ...". PATH names an object from a scene's roots, or under a prefab's root (".").
    /// An ITEM is a component, named by its type as a scene file names its scripts (a type named again on
    /// the same line adds a second one, as a prefab may hold two of a kind; otherwise one already there is used), or
    /// "field=VALUE" for the component before it: a number or word, a path under the same root
    /// ("." the root, "null" none), "@RESOURCE-PATH" for a prefab, "[N]" for an array of N blank entries, or "[PATH,PATH]" for an
    /// array of those objects, or "[{field=VALUE;field=VALUE},{...}]" for an array of a serializable
    /// class, or "X,Y,Z" for a Vector3 (as a scene file keeps a place: "Transform m_LocalPosition=X,Y,Z");
    /// "inactive" makes the object start inactive; "held" (after the line's components) makes it no
    /// placeholder: held by this file, it makes up no component asked of it. A type that is not
    /// built yet is reported and left out. A scene given in several blocks is built from all of them.
    /// </summary>
    public static class SceneFile
    {
        static readonly string[] Assemblies = { "Game", "NGUI", "EasyMotion2D", "Sdk", "UnityEngine" };
        static readonly HashSet<string> s_Missing = new HashSet<string>();
        static readonly Dictionary<string, List<string>> s_Scenes = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);

        public static void Load(string file)
        {
            string kind = null, name = null;
            List<string> lines = new List<string>();
            foreach (string raw in File.ReadAllLines(file))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                if (line.StartsWith("scene ") || line.StartsWith("prefab "))
                {
                    Add(kind, name, lines);
                    int space = line.IndexOf(' ');
                    kind = line.Substring(0, space);
                    name = line.Substring(space + 1).Trim();
                    lines = new List<string>();
                }
                else lines.Add(line);
            }
            Add(kind, name, lines);
        }

        static void Add(string kind, string name, List<string> lines)
        {
            List<string> scene;
            if (kind == "prefab")
            {
                Action before;
                Resources.Pending.TryGetValue(name, out before);
                Resources.Pending[name] = before + (() => BuildPrefab(name, lines));
            }
            else if (kind == "scene" && s_Scenes.TryGetValue(name, out scene)) scene.AddRange(lines);
            else if (kind == "scene")
            {
                s_Scenes[name] = lines;
                EngineHost.RegisterScene(name, () => BuildScene(lines));
            }
        }

        static void BuildScene(List<string> lines)
        {
            Dictionary<string, GameObject> roots = new Dictionary<string, GameObject>();
            foreach (string line in lines)
            {
                int colon = line.IndexOf(':');
                string path = (colon < 0 ? line : line.Substring(0, colon)).Trim();
                int slash = path.IndexOf('/');
                string rootName = slash < 0 ? path : path.Substring(0, slash);
                GameObject root;
                if (!roots.TryGetValue(rootName, out root)) roots[rootName] = root = new GameObject(rootName);
                Apply(root, slash < 0 ? "." : path.Substring(slash + 1), colon < 0 ? "" : line.Substring(colon + 1));
            }
        }

        // Unity hands out the same prefab asset for each load of a path, so the one filled here is the one the game copies
        // (loaded as the code loads it, with or without the type).
        static void BuildPrefab(string resourcePath, List<string> lines)
        {
            foreach (GameObject root in new[] { Resources.Load(resourcePath) as GameObject, Resources.Load(resourcePath, typeof(GameObject)) as GameObject })
                foreach (string line in lines)
                {
                    int colon = line.IndexOf(':');
                    Apply(root, line.Substring(0, colon).Trim(), line.Substring(colon + 1));
                }
        }

        static void Apply(GameObject root, string path, string items)
        {
            GameObject go = At(root, path);
            Component last = null;
            HashSet<Type> named = new HashSet<Type>();
            foreach (string item in items.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = item.IndexOf('=');
                if (item == "inactive") go.SetActive(false);
                else if (item == "held") EngineHost.Hold(go);
                else if (eq < 0)
                {
                    Type type = FindType(item);
                    if (type == null && s_Missing.Add(item)) Console.Error.WriteLine("host: no component " + item + " (not built yet)");
                    last = type == null ? null : named.Add(type) ? go.GetComponent(type) ?? go.AddComponent(type) : go.AddComponent(type);
                }
                else if (last != null) Set(root, last, item.Substring(0, eq), item.Substring(eq + 1));
            }
        }

        // Under a placeholder root, a path that is not there yet is made of blank objects.
        static GameObject At(GameObject root, string path)
        {
            return path == "." ? root : root.transform.Find(path).gameObject;
        }

        public static Type FindType(string name)
        {
            foreach (string asm in Assemblies)
            {
                Type t = Assembly.Load(asm).GetType(name, false) ?? Assembly.Load(asm).GetType("UnityEngine." + name, false);
                if (t != null && typeof(Component).IsAssignableFrom(t)) return t;
            }
            return null;
        }

        static void Set(GameObject root, Component c, string name, string value)
        {
            FieldInfo f = null;
            for (Type t = c.GetType(); f == null && t != null; t = t.BaseType)
                f = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (f == null) { Console.Error.WriteLine("host: " + c.GetType().Name + " has no field " + name); return; }
            Object blank = f.GetValue(c) as Object;
            f.SetValue(c, Value(root, c.gameObject, f.FieldType, name, value));
            // A placeholder fills an empty object field with a blank child named after it; a value given here replaces it.
            GameObject made = blank is Component bc ? bc.gameObject : blank as GameObject;
            if (made != null && made.name == name && made.transform.parent == c.transform && f.GetValue(c) as Object != blank)
                Object.DestroyImmediate(made);
        }

        static object Value(GameObject root, GameObject owner, Type type, string name, string value)
        {
            bool list = type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
            if ((type.IsArray || list) && value.StartsWith("["))
            {
                Type elementType = list ? type.GetGenericArguments()[0] : type.GetElementType();
                if (value.StartsWith("[{"))
                {
                    // [{field=VALUE;field=VALUE},{...}]: entries of a serializable class, their fields set as a component's
                    string[] entries = value.Substring(2, value.Length - 4).Split(new[] { "},{" }, StringSplitOptions.None);
                    Array made = Array.CreateInstance(elementType, entries.Length);
                    for (int i = 0; i < entries.Length; i++)
                    {
                        object entry = elementType.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(elementType) : RuntimeHelpers.GetUninitializedObject(elementType);
                        foreach (string pair in entries[i].Split(';'))
                        {
                            int eq = pair.IndexOf('=');
                            FieldInfo f = elementType.GetField(pair.Substring(0, eq));
                            f.SetValue(entry, Value(root, owner, f.FieldType, f.Name, pair.Substring(eq + 1)));
                        }
                        made.SetValue(entry, i);
                    }
                    return list ? Activator.CreateInstance(type, made) : made;
                }
                string[] paths = value.Trim('[', ']').Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                int n;
                bool blank = int.TryParse(value.Trim('[', ']'), NumberStyles.None, CultureInfo.InvariantCulture, out n);
                if (!blank) n = paths.Length;
                Array a = Array.CreateInstance(elementType, n);
                for (int i = 0; i < n; i++)
                    a.SetValue(elementType == typeof(string) ? "" : elementType.IsValueType ? Activator.CreateInstance(elementType)
                        : Blank(blank ? owner.transform.Find(name + i).gameObject : At(root, paths[i]), elementType), i);
                return list ? Activator.CreateInstance(type, a) : a;
            }
            if (typeof(Object).IsAssignableFrom(type) && type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type) && value.StartsWith("@"))
                return Resources.Load(value.Substring(1), type);
            if ((type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)) && value.StartsWith("@"))
                return Blank(Resources.Load(value.Substring(1), typeof(GameObject)) as GameObject, type);
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
                return value == "null" ? null : Blank(At(root, value), type);
            if (type == typeof(Vector3))
            {
                float[] v = Array.ConvertAll(value.Split(','), x => float.Parse(x, CultureInfo.InvariantCulture));
                return new Vector3(v[0], v[1], v[2]);
            }
            if (type.IsEnum) return Enum.Parse(type, value);
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        static object Blank(GameObject go, Type type)
        {
            return type == typeof(GameObject) ? go : (object)go.GetComponent(type);
        }
    }
}
