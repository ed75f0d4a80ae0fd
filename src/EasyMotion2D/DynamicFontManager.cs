using System.Collections.Generic;
using UnityEngine;

namespace EasyMotion2D
{
    /// <summary>
    /// Hands out one DynamicFontWrapper per Font, keyed by instance ID. A null font maps to key 0.
    /// </summary>
    class DynamicFontManager
    {
        /// <summary>
        /// Held weakly, so a wrapper that nothing else references can be collected.
        /// </summary>
        Dictionary<int, System.WeakReference> allFonts = new Dictionary<int, System.WeakReference>();

        public DynamicFontManager() { }

        static DynamicFontManager _instance = null;
        public static DynamicFontManager instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new DynamicFontManager();
                }
                return _instance;
            }
        }

        public static int CalcKey(Font font)
        {
            if (font == null) return 0;

            int key = font.GetInstanceID();
            return key;
        }

        public DynamicFontWrapper GetFont(Font font)
        {
            System.WeakReference weakReference = null;
            int key = CalcKey(font);
            if (allFonts.TryGetValue(key, out weakReference) == false)
            {
                DynamicFontWrapper wrapper = new DynamicFontWrapper(font);
                allFonts.Add(key, new System.WeakReference(wrapper));
                return wrapper;
            }
            else if (weakReference != null && weakReference.Target == null) //被GC了
            {
                allFonts.Remove(key);
                DynamicFontWrapper wrapper = new DynamicFontWrapper(font);
                allFonts.Add(key, new System.WeakReference(wrapper));
                return wrapper;
            }
            else
            {
                // The stored wrapper is still alive and is reused.
                return weakReference.Target as DynamicFontWrapper;
            }
        }
    }
}
