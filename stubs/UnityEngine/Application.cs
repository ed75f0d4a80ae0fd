// Stands in for the Unity engine: Application, with its paths set by the host.
using System;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, WP8Player = 20 }
    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

    public static class Application
    {
        internal static string s_DataPath = ".", s_PersistentDataPath = "./PersistentData", s_TemporaryCachePath = "./Cache";
        internal static string s_LoadedLevelName = string.Empty;
        internal static int s_LoadedLevel = -1;

        public static string dataPath { get { return s_DataPath; } }
        public static string streamingAssetsPath { get { return s_DataPath + "/StreamingAssets"; } }
        public static string persistentDataPath { get { return s_PersistentDataPath; } }
        public static string temporaryCachePath { get { return s_TemporaryCachePath; } }
        public static string loadedLevelName { get { return s_LoadedLevelName; } }
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static int targetFrameRate { get; set; } = -1;

        public static void LoadLevel(string name) { Engine.RequestLevel(name); }
        public static void LoadLevel(int index) { Engine.RequestLevel(index >= 0 && index < Engine.s_SceneOrder.Count ? Engine.s_SceneOrder[index] : "#" + index); }
        public static AsyncOperation LoadLevelAsync(string levelName) { return Engine.RequestLevel(levelName); }
        public static void Quit() { Engine.s_QuitRequested = true; }
        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
    }

    public static class Screen
    {
        public static int width { get { return 960; } }
        public static int height { get { return 640; } }
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public sealed class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public sealed class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return "stand-in-" + Environment.MachineName.ToLowerInvariant(); } }
        public static string graphicsDeviceName { get { return "none"; } }
        public static string graphicsDeviceVendor { get { return "none"; } }
    }

    public static class Debug
    {

        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + exception); }
        public static void LogException(Exception exception, Object context) { LogException(exception); }
    }

    public class UnityException : Exception
    {
        public UnityException() { }
        public UnityException(string message) : base(message) { }
        public UnityException(string message, Exception innerException) : base(message, innerException) { }
    }
}
