// The host: starts the engine stand-in on the game's scenes, runs its frames and plays the touch screen.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Host
{
    public static class GameHost
    {
        public const float FrameTime = 1f / 30f;
        // A drag's finger goes from the first object to the second in this many frames.
        public const int DragFrames = 10;
        static readonly Stopwatch s_Clock = Stopwatch.StartNew();
        static double s_NextFrame;
        static bool s_Registered;

        /// <summary>
        /// The checkout: the folder holding assets/StreamingAssets, from the working folder or the
        /// program's own folder upwards.
        /// </summary>
        public static string FindRoot()
        {
            foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
                for (string dir = Path.GetFullPath(start); dir != null; dir = Path.GetDirectoryName(dir))
                    if (Directory.Exists(Path.Combine(dir, "assets", "StreamingAssets"))) return dir;
            throw new DirectoryNotFoundException("no assets/StreamingAssets above " + Directory.GetCurrentDirectory());
        }

        /// <summary>
        /// Packs the data, points the engine at assets/ and the writable folder (the device's
        /// storage), puts the scenes and prefabs in place and loads the first scene, LoginUI.
        /// </summary>
        public static void Start(string root, string writable)
        {
            string assets = Path.Combine(root, "assets");
            AssetPacker.Pack(assets);
            EngineHost.SetPaths(assets, writable);
            if (!s_Registered) SceneFile.Load(Path.Combine(root, "host", "Scenes.txt"));
            s_Registered = true;
            EngineHost.LoadFirstScene("LoginUI");
        }

        /// <summary>
        /// One frame, at most 30 a second of real time, so the network and the server keep pace.
        /// </summary>
        public static void Frame()
        {
            double wait = s_NextFrame - s_Clock.Elapsed.TotalSeconds;
            if (wait > 0) System.Threading.Thread.Sleep(TimeSpan.FromSeconds(wait));
            s_NextFrame = Math.Max(s_NextFrame, s_Clock.Elapsed.TotalSeconds - FrameTime) + FrameTime;
            EngineHost.Step(FrameTime);
        }

        public static void Wait(float seconds)
        {
            for (float t = 0f; t < seconds - FrameTime / 2 && !EngineHost.QuitRequested; t += FrameTime) Frame();
        }

        /// <summary>
        /// Runs one typed command and returns what it prints: click PATH, press PATH SECONDS,
        /// drag PATH PATH, type PATH TEXT, dump, wait SECONDS, quit.
        /// </summary>
        public static string Execute(string line)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) return "";
            string arg = words.Length > 1 ? words[1].Trim() : "";
            // a finger lands in a frame of its own, after what the last command showed has started
            if (words[0] == "click" || words[0] == "press" || words[0] == "drag" || words[0] == "type") Frame();
            switch (words[0])
            {
                case "dump":
                    return Dump();
                case "wait":
                    Wait(float.Parse(arg, CultureInfo.InvariantCulture));
                    return "";
                case "quit":
                    Application.Quit();
                    Frame();
                    return "";
                case "click":
                {
                    GameObject go = Find(arg);
                    if (go == null) return "no active object " + arg + "\n";
                    UICamera.SimulateClick(go);
                    EngineHost.EndOfFrame();
                    return "";
                }
                case "press":
                {
                    int space = arg.LastIndexOf(' ');
                    GameObject go = space < 0 ? null : Find(arg.Substring(0, space));
                    if (go == null || !UICamera.SimulatePress(go)) return "no active object " + (space < 0 ? arg : arg.Substring(0, space)) + "\n";
                    EngineHost.EndOfFrame();
                    Wait(float.Parse(arg.Substring(space + 1), CultureInfo.InvariantCulture));
                    UICamera.SimulateRelease(go);
                    EngineHost.EndOfFrame();
                    return "";
                }
                case "drag":
                {
                    string[] paths = arg.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
                    if (paths.Length < 2) return "drag PATH PATH: from one object to another\n";
                    GameObject from = Find(paths[0]), to = Find(paths[1].Trim());
                    if (to == null) return "no active object " + paths[1].Trim() + "\n";
                    if (from == null || !UICamera.SimulatePress(from)) return "no active object " + paths[0] + "\n";
                    EngineHost.EndOfFrame();
                    Vector3 start = from.transform.position, end = to.transform.position;
                    for (int i = 1; i <= DragFrames; i++)
                    {
                        Frame();
                        UICamera.SimulateDrag(Vector3.Lerp(start, end, (float)i / DragFrames));
                        EngineHost.EndOfFrame();
                    }
                    UICamera.SimulateRelease(to);
                    EngineHost.EndOfFrame();
                    return "";
                }
                case "type":
                {
                    string[] parts = arg.Split(new[] { ' ' }, 2);
                    GameObject go = Find(parts[0]);
                    UIInput[] inputs = go != null ? go.GetComponentsInChildren<UIInput>() : new UIInput[0];
                    if (inputs.Length == 0) return "no active input " + parts[0] + "\n";
                    inputs[0].SimulateSubmit(parts.Length > 1 ? parts[1] : "");
                    EngineHost.EndOfFrame();
                    return "";
                }
                default:
                    return "commands: click PATH, press PATH SECONDS, drag PATH PATH, type PATH TEXT, dump, wait SECONDS, quit\n";
            }
        }

        /// <summary>
        /// The active object whose path ends with the given one (names compared without
        /// "(Clone)"); the one made last when several do, as it is drawn on top. "PATH#N" picks the
        /// Nth of them (from 0) in the order they were made, as the rows of a list.
        /// </summary>
        public static GameObject Find(string path)
        {
            int hash = path.LastIndexOf('#');
            int nth = hash < 0 ? -1 : int.Parse(path.Substring(hash + 1), CultureInfo.InvariantCulture);
            string wanted = "/" + Plain((hash < 0 ? path : path.Substring(0, hash)).Trim('/'));
            GameObject found = null;
            foreach (Object o in Object.FindObjectsOfType(typeof(GameObject)))
            {
                if (!("/" + PathOf(((GameObject)o).transform)).EndsWith(wanted, StringComparison.Ordinal)) continue;
                found = (GameObject)o;
                if (nth-- == 0) return found;
            }
            return hash < 0 ? found : null;
        }

        static string PathOf(Transform t)
        {
            return t.parent == null ? Plain(t.name) : PathOf(t.parent) + "/" + Plain(t.name);
        }

        static string Plain(string name)
        {
            return name.Replace("(Clone)", "");
        }

        /// <summary>
        /// The screen: each active object, indented under its parent, with its label's text.
        /// </summary>
        public static string Dump()
        {
            StringBuilder sb = new StringBuilder();
            foreach (Object o in Object.FindObjectsOfType(typeof(GameObject)))
                if (((GameObject)o).transform.parent == null) Dump(((GameObject)o).transform, 0, sb);
            return sb.ToString();
        }

        static void Dump(Transform t, int depth, StringBuilder sb)
        {
            if (!t.gameObject.activeSelf) return;
            sb.Append(' ', depth * 2).Append(t.name);
            foreach (UILabel label in t.GetComponents<UILabel>()) sb.Append(" \"").Append(label.text).Append('"');
            sb.Append('\n');
            foreach (Transform child in t) Dump(child, depth + 1, sb);
        }
    }
}
