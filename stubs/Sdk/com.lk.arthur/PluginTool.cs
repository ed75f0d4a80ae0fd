// Stand-in for the Java class com.lk.arthur.PluginTool: the device helper, answered from this host.
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using UnityEngine;

namespace com.lk.arthur
{
    public class PluginTool
    {
        public string alertTitle = string.Empty;
        public string okBtnLabel = string.Empty;
        Dictionary<int, string> mInfoStrings = new Dictionary<int, string>();

        public void SetInfoString(int index, string info)
        {
            mInfoStrings[index] = info;
        }

        public bool Init()
        {
            return true;
        }

        public bool DataExist(string path)
        {
            string full = Path.Combine(Application.persistentDataPath, path);
            return File.Exists(full) || Directory.Exists(full);
        }

        public bool FileExist(string path)
        {
            return File.Exists(path);
        }

        public bool IsRunning(string apk)
        {
            return Process.GetProcessesByName(apk).Length > 0;
        }

        public void HitHard()
        {
        }

        public void InstallApk(string file)
        {
            UnityEngine.Debug.Log("PluginTool: no package installer on this host for " + file);
        }
    }
}
