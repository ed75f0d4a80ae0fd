/*
 * Wraps a Java plugin object on Android and exposes its calls, such as vibration, file checks, APK
 * install and running-app queries, plus a few Unity-side helpers. Init must run first, because
 * every method that calls the Java object uses the field it creates. The alert title, button label
 * and error strings are copied to the Java side only when that object is created, so they must be
 * set beforehand.
 */
using UnityEngine;
using System;

public class PluginTool : Singleton<PluginTool>
{
    /// <summary>
    /// Stays null until InitAndroidPlugin creates it.
    /// </summary>
    UnityEngine.AndroidJavaObject m_Obj_Activity;

    public string[] errorInfos = null;
    public string errorTitle = string.Empty;
    public string okLabel = string.Empty;
    public static string persistentDataPath;

    public PluginTool()
        : base()
    {
    }

    public bool Init()
    {
        return InitAndroidPlugin();
    }

    /// <summary>
    /// Creation and setup happen only on the first call. If the Java Init returns false, the object
    /// is kept anyway, so a later call skips setup and goes straight to setting the path.
    /// </summary>
    private bool InitAndroidPlugin()
    {
        if (null == m_Obj_Activity)
        {
            m_Obj_Activity = new AndroidJavaObject("com.lk.arthur.PluginTool");

            m_Obj_Activity.Set("alertTitle", errorTitle);
            m_Obj_Activity.Set("okBtnLabel", okLabel);

            if (errorInfos != null)
            {
                for (int i = 0, icount = errorInfos.Length; i < icount; ++i )
                {
                    // Each error string is sent together with its array index.
                    m_Obj_Activity.Call("SetInfoString", new object[] { i, errorInfos[i] });
                }
            }

            if (!m_Obj_Activity.Call<bool>("Init"))
                return false;
        }

        persistentDataPath = GetAndroidPersistentDataPath();
        return true;
    }

    private string GetAndroidPersistentDataPath()
    {
        return Application.persistentDataPath;
    }

    public void HitHard()
    {
        if (Singleton<Client>.Instance.systemConfig != null)
        {
            // Vibrates only when a system config exists and its Shake setting is on.
            if (Singleton<Client>.Instance.systemConfig.Shake) m_Obj_Activity.Call("HitHard");
        }
    }

    public bool HasDataFile(string path)
    {
        return m_Obj_Activity.Call<bool>("DataExist", path);
    }

    public string GetAndroidFormalVersionDataPath()
    {
        string androidFormalVersionDataPath = GetAndroidFormalDataPath() + "!/assets/assetbundles/";
        return androidFormalVersionDataPath;
    }

    public string GetAndroidFormalDataPath()
    {
        // Asks Unity's current activity for the package code path on every call, without using
        // m_Obj_Activity.
        AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
        string path = activity.Call<string>("getPackageCodePath");
        path = "jar:file://" + path;
        return path;
    }

    public bool HasFile(string path)
    {
        return m_Obj_Activity.Call<bool>("FileExist", path);
    }
    private void DisableLockScreen()
    {
    }

    private void EnableLockScreen()
    {       
    }
    private static int TraceMemory()
    {
        return 0;
    }
    public void LockScreen(bool bEnable)
    {
        if (bEnable)
            EnableLockScreen();
        else
            DisableLockScreen();
    }

    public void TraceMemoryInfo(string info)
    {
        if (info != null)
            MonoBehaviour.print(info);

        // Passing true makes the GC collect before it measures. The integer division floors to
        // whole megabytes, so 5,500,000 bytes prints "gc use: 5M".
        MonoBehaviour.print("gc use: " + System.GC.GetTotalMemory(true)/1024/1024 + "M");
        TraceMemory();
    }


    public int GetMemory()
    {
        return TraceMemory();
    }

    public void Install(string file)
    {
        m_Obj_Activity.Call("InstallApk", file);
    }

    public string GetMacAddress()
    {
        string MacAddress = string.Empty;

        {
            MacAddress = string.Empty;
        }

        return MacAddress;
    }

    public bool IsRunning(string apk)
    {
        return m_Obj_Activity.Call<bool>("IsRunning", apk);
    }

    private string GetAndroidDLLMd5()
    {
        // Path of the managed game assembly under the application data path.
        string dllPath = UnityEngine.Application.dataPath + "/assets/bin/Data/Managed/Assembly-CSharp.dll";
        if (!System.IO.File.Exists(dllPath))
        {
            Debug.LogWarning("DLL Not Exist :" + dllPath);
            return string.Empty;
        }

        System.IO.FileStream fs = System.IO.File.Open(dllPath, System.IO.FileMode.Open);
        int count = (int)(fs.Length);
        byte[] bytes = new byte[count];
        fs.Read(bytes, 0, count);
        fs.Close();

        // Hashes the whole file content through HashSecurity.
        return HashSecurity.GetHashString(bytes);
    }

    public string GetDllMd5()
    {
        // Other builds get an empty string without touching the file.
        if (ClientInitController.IsAndroidFormalVersion())
        {
            return GetAndroidDLLMd5();
        }
        return string.Empty;
    }
}
