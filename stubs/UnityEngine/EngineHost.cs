// Stands in for the Unity engine: what the host drives it with (paths, scenes, frames).
using System;
using System.IO;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static void SetPaths(string assetsRoot, string writableRoot)
        {
            Application.s_DataPath = Path.GetFullPath(assetsRoot).Replace('\\', '/').TrimEnd('/');
            string writable = Path.GetFullPath(writableRoot).Replace('\\', '/').TrimEnd('/');
            Application.s_PersistentDataPath = writable + "/PersistentData";
            Application.s_TemporaryCachePath = writable + "/Cache";
            Directory.CreateDirectory(Application.s_PersistentDataPath);
            Directory.CreateDirectory(Application.s_TemporaryCachePath);
            PlayerPrefs.s_File = writable + "/PlayerPrefs.json";
            PlayerPrefs.Reload();
        }

        public static void RegisterScene(string name, Action build)
        {
            if (!Engine.s_SceneOrder.Contains(name)) Engine.s_SceneOrder.Add(name);
            Engine.s_Scenes[name] = build;
        }

        public static void LoadFirstScene(string name) { Engine.LoadScene(name); }

        public static void Step(float deltaSeconds) { Engine.Step(deltaSeconds); }

        // A tap comes in the frame's Update loop; what it destroys is gone when that frame ends.
        public static void EndOfFrame() { Engine.RunDestroys(); }

        public static void RunFor(float seconds, float dt = 1f / 30f)
        {
            for (float t = 0f; t < seconds && !QuitRequested; t += dt) Engine.Step(dt);
        }

        public static void Reset() { Engine.Reset(); }

        // An object a scene file declares is held by that file: no longer a placeholder.
        public static void Hold(GameObject go) { go.m_Placeholder = false; }

        public static bool QuitRequested { get { return Engine.s_QuitRequested; } }
    }
}
