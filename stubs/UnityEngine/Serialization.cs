// Stands in for the Unity engine: which fields Unity saves, and Instantiate, which copies them into a clone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Serialization
    {
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();
        static readonly Dictionary<Type, FieldInfo[]> s_EngineFields = new Dictionary<Type, FieldInfo[]>();
        static readonly HashSet<string> s_Identity = new HashSet<string> { "m_InstanceID", "m_Destroyed", "m_Dying", "m_GameObject", "m_Awoken", "m_Running", "m_Started", "m_Parent" };
        static readonly object Skip = new object();

        // The public and [SerializeField] fields of the project's own classes, base classes included.
        internal static FieldInfo[] Fields(Type type)
        {
            if (s_Fields.TryGetValue(type, out FieldInfo[] found)) return found;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t.Assembly != typeof(Object).Assembly && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Declared))
                    if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))) list.Add(f);
            return s_Fields[type] = list.ToArray();
        }

        // The state the engine's own classes keep, less what makes an object itself.
        static FieldInfo[] EngineFields(Type type)
        {
            if (s_EngineFields.TryGetValue(type, out FieldInfo[] found)) return found;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                if (t.Assembly == typeof(Object).Assembly)
                    foreach (FieldInfo f in t.GetFields(Declared))
                        if (!f.IsInitOnly && !s_Identity.Contains(f.Name)) list.Add(f);
            return s_EngineFields[type] = list.ToArray();
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            return !t.IsAbstract && !t.IsGenericType && !typeof(Delegate).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false);
        }

        static object Copy(object value, Dictionary<Object, Object> map, int depth, bool engine)
        {
            // Nulls stay null in the clone, even in fields of [Serializable] class types, which
            // Unity fills with a new instance when it serializes them.
            if (value == null) return null;
            Type t = value.GetType();
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (t.IsPrimitive || t.IsEnum || value is string) return value;
            if (!engine && !Serializable(t)) return Skip;
            if (value is Array a)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) { object v = Copy(a.GetValue(i), map, depth + 1, engine); copy.SetValue(v == Skip ? null : v, i); }
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value) { object v = Copy(item, map, depth + 1, engine); copy.Add(v == Skip ? null : v); }
                return copy;
            }
            // A struct is copied whole here, private unmarked fields included, while Unity's
            // serialization carries only its public and [SerializeField] fields and leaves the
            // rest at their defaults.
            if (engine || t.IsValueType) return value;
            if (depth > 7) return Skip;
            object clone = RuntimeHelpers.GetUninitializedObject(t);
            ConstructorInfo ctor = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            ctor?.Invoke(clone, null);
            CopyFields(value, clone, map, depth + 1);
            return clone;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in Fields(from.GetType()))
            {
                object v = Copy(f.GetValue(from), map, depth, false);
                if (v != Skip) f.SetValue(to, v);
            }
        }

        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.m_GameObject;
            if (source == null) return original.CloneAsset();
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(source, null, map);
            clone.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (!(pair.Key is Component from)) continue;
                foreach (FieldInfo f in EngineFields(from.GetType()))
                {
                    object v = Copy(f.GetValue(from), map, 0, true);
                    if (v != Skip) f.SetValue(pair.Value, v);
                }
                CopyFields(from, pair.Value, map, 0);
            }
            clone.transform.localPosition = position ?? source.transform.position;
            clone.transform.localRotation = rotation ?? source.transform.rotation;
            foreach (Object o in map.Values)
                if (o is Component c) Engine.Register(c);
            Engine.Refresh(clone);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name, true, source.m_Placeholder) { layer = source.layer, tag = source.tag };
            go.m_ActiveSelf = source.m_ActiveSelf;
            map[source] = go;
            map[source.transform] = go.transform;
            if (parent != null)
            {
                go.transform.m_Parent = parent;
                parent.m_Children.Add(go.transform);
            }
            foreach (Component c in source.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.m_GameObject = go;
                go.m_Components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.m_Children) CloneTree(child.m_GameObject, go.transform, map);
            return go;
        }
    }
}
