// Stands in for the Unity engine: Java objects, forwarded by class name to the stand-ins of assembly Sdk.
using System;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        const BindingFlags Flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;
        internal Type m_Type;
        internal object m_Object;

        public AndroidJavaObject(string className, params object[] args) : this(className)
        {
            if (m_Type != null && !m_Type.IsAbstract) m_Object = Activator.CreateInstance(m_Type, args ?? new object[0]);
        }

        internal AndroidJavaObject(string className) { m_Type = Type.GetType(className + ", Sdk"); }
        internal AndroidJavaObject(object value) { m_Object = value; m_Type = value.GetType(); }

        public void Call(string methodName, params object[] args) { Invoke(methodName, args, m_Object); }
        public T Call<T>(string methodName, params object[] args) { return Result<T>(Invoke(methodName, args, m_Object)); }
        public void CallStatic(string methodName, params object[] args) { Invoke(methodName, args, null); }
        public T CallStatic<T>(string methodName, params object[] args) { return Result<T>(Invoke(methodName, args, null)); }
        public T Get<T>(string fieldName) { return Result<T>(Read(fieldName, m_Object)); }
        public T GetStatic<T>(string fieldName) { return Result<T>(Read(fieldName, null)); }
        public void Set<T>(string fieldName, T val) { Write(fieldName, val, m_Object); }
        public void SetStatic<T>(string fieldName, T val) { Write(fieldName, val, null); }
        public void Dispose() { }

        object Invoke(string name, object[] args, object target)
        {
            if (m_Type == null) return null;
            args = args ?? new object[0];
            foreach (MethodInfo m in m_Type.GetMethods(Flags))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (m.Name != name || ps.Length != args.Length || (!m.IsStatic && target == null)) continue;
                object[] real = new object[args.Length];
                bool fits = true;
                for (int i = 0; i < args.Length && fits; i++) fits = Fit(args[i], ps[i].ParameterType, out real[i]);
                if (!fits) continue;
                try { return m.Invoke(m.IsStatic ? null : target, real); }
                catch (TargetInvocationException e) { throw e.InnerException ?? e; }
            }
            return null;
        }

        object Read(string name, object target)
        {
            if (m_Type == null) return null;
            FieldInfo f = m_Type.GetField(name, Flags);
            if (f != null) return f.IsStatic || target != null ? f.GetValue(f.IsStatic ? null : target) : null;
            PropertyInfo p = m_Type.GetProperty(name, Flags);
            return p != null && (p.GetMethod.IsStatic || target != null) ? p.GetValue(p.GetMethod.IsStatic ? null : target) : null;
        }

        void Write(string name, object value, object target)
        {
            if (m_Type == null) return;
            FieldInfo f = m_Type.GetField(name, Flags);
            if (f != null && (f.IsStatic || target != null) && Fit(value, f.FieldType, out object v)) { f.SetValue(f.IsStatic ? null : target, v); return; }
            PropertyInfo p = m_Type.GetProperty(name, Flags);
            if (p != null && p.SetMethod != null && (p.SetMethod.IsStatic || target != null) && Fit(value, p.PropertyType, out v)) p.SetValue(p.SetMethod.IsStatic ? null : target, v);
        }

        static bool Fit(object value, Type type, out object result)
        {
            result = value;
            if (value is AndroidJavaObject j && !typeof(AndroidJavaObject).IsAssignableFrom(type)) result = value = j.m_Object;
            if (value == null) return !type.IsValueType;
            if (type.IsInstanceOfType(value)) return true;
            if (value is IConvertible && type.IsPrimitive)
            {
                try { result = Convert.ChangeType(value, type); return true; }
                catch (Exception) { return false; }
            }
            return false;
        }

        static T Result<T>(object value)
        {
            if (value == null) return default(T);
            if (typeof(T) == typeof(AndroidJavaObject) && !(value is AndroidJavaObject)) return (T)(object)new AndroidJavaObject(value);
            if (value is T t) return t;
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(typeof(T))) return (T)Convert.ChangeType(value, typeof(T));
            return (T)value;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
