// Stands in for the Unity engine: messages by method name (SendMessage and the script callbacks).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    internal static class Messages
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static readonly Dictionary<(Type, string), MethodInfo[]> s_Methods = new Dictionary<(Type, string), MethodInfo[]>();

        static MethodInfo[] Find(Type type, string name)
        {
            if (s_Methods.TryGetValue((type, name), out MethodInfo[] found)) return found;
            List<MethodInfo> list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(Flags | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) list.Add(m);
            return s_Methods[(type, name)] = list.ToArray();
        }

        internal static bool Has(object target, string name) { return Find(target.GetType(), name).Length > 0; }

        // A script callback of the loop (Awake, Update, ...): only a method without parameters counts.
        internal static object Callback(object target, string name)
        {
            MethodInfo m = Array.Find(Find(target.GetType(), name), x => x.GetParameters().Length == 0);
            if (m == null) return null;
            try { return m.Invoke(target, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            return null;
        }

        // Calls the method of that name on one script, with the value when it takes one; an IEnumerator result
        // starts as a coroutine unless the caller wants it back.
        internal static object Call(object target, string name, object value, bool hasValue)
        {
            MethodInfo[] methods = Find(target.GetType(), name);
            if (methods.Length == 0) return null;
            // As Unity, the most derived class's method of that name answers (a cell's OnClick(object) over its base's OnClick()).
            MethodInfo m = Array.Find(methods, x => x.DeclaringType == methods[0].DeclaringType && x.GetParameters().Length == (hasValue ? 1 : 0)) ?? methods[0];
            object[] args = null;
            ParameterInfo[] ps = m.GetParameters();
            if (ps.Length == 1) args = new[] { Convert(value, ps[0].ParameterType) };
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (ArgumentException e) { Debug.LogException(e); }
            return null;
        }

        static object Convert(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value)) return value == null && type.IsValueType ? Activator.CreateInstance(type) : value;
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type) && !type.IsEnum) return System.Convert.ChangeType(value, type);
            if (type.IsEnum && value is IConvertible) return Enum.ToObject(type, value);
            return value;
        }

        static bool SendTo(GameObject go, string name, object value, bool hasValue)
        {
            bool received = false;
            foreach (Component c in go.m_Components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || c.m_Destroyed || !Has(c, name)) continue;
                received = true;
                if (Call(c, name, value, hasValue) is IEnumerator routine) Coroutines.Start(mb, routine, null);
            }
            return received;
        }

        static void NoReceiver(GameObject go, string name, SendMessageOptions options, bool received)
        {
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver! (" + go.name + ")");
        }

        internal static void Send(GameObject go, string name, object value, SendMessageOptions options)
        {
            NoReceiver(go, name, options, go.activeInHierarchy && SendTo(go, name, value, value != null));
        }

        internal static void Upwards(GameObject go, string name, object value, SendMessageOptions options)
        {
            bool received = false;
            for (Transform t = go.transform; t != null; t = t.m_Parent)
                if (t.m_GameObject.activeInHierarchy) received |= SendTo(t.m_GameObject, name, value, value != null);
            NoReceiver(go, name, options, received);
        }

        internal static void Broadcast(GameObject go, string name, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Transform t in go.transform.GetComponentsInChildren<Transform>())
                received |= SendTo(t.m_GameObject, name, value, value != null);
            NoReceiver(go, name, options, received);
        }
    }
}
