// Stands in for the Unity engine: blank objects for the scenes and prefabs that no file holds.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Placeholders
    {
        static readonly List<Type> s_Filling = new List<Type>();
        static readonly Type[] s_Bases = { typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };

        // The component added to a placeholder for a missing one of this type: a concrete script or engine component,
        // a box for a collider and a mesh renderer for a renderer; null for the bare bases.
        internal static Type Concrete(Type t)
        {
            if (t == typeof(Collider)) return typeof(BoxCollider);
            if (t == typeof(Renderer)) return typeof(MeshRenderer);
            return typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && Array.IndexOf(s_Bases, t) < 0 ? t : null;
        }

        internal static GameObject MakeChild(GameObject parent, string name)
        {
            GameObject go = new GameObject(name, parent.m_InScene, true) { layer = parent.layer };
            go.transform.SetParent(parent.transform, false);
            return go;
        }

        // A script added to a placeholder gets each of its empty inspector fields of GameObject or Component type
        // filled with a blank child named after the field, and an empty curve in each curve field, as Unity loads one.
        internal static void FillFields(Component c)
        {
            Type type = c.GetType();
            if (s_Filling.Contains(type) || s_Filling.Count > 4) return;
            s_Filling.Add(type);
            try
            {
                foreach (FieldInfo f in Serialization.Fields(type))
                {
                    Type ft = f.FieldType;
                    if (ft == typeof(AnimationCurve) && f.GetValue(c) == null) f.SetValue(c, new AnimationCurve());
                    bool transform = ft == typeof(Component) || ft == typeof(Transform);
                    bool wanted = ft == typeof(GameObject) || transform || Concrete(ft) != null;
                    if (!wanted || f.GetValue(c) as Object != null || s_Filling.Contains(ft)) continue;
                    Transform t = c.transform.m_Children.Find(x => x.m_GameObject.name == f.Name);
                    GameObject child = t != null ? t.m_GameObject : MakeChild(c.m_GameObject, f.Name);
                    f.SetValue(c, ft == typeof(GameObject) ? child : transform ? child.transform : child.GetComponent(ft));
                }
            }
            finally { s_Filling.Remove(type); }
        }
    }
}
