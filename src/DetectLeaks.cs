/*
 * Debug panel that shows live counts of loaded Unity objects by type, with buttons to write
 * texture, bundle and per-object memory reports to text files or to release all bundles. OnGUI
 * rebuilds the counts on every GUI pass, and DumpObjects can also be called on its own as a static
 * method. Each report overwrites its file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class DetectLeaks : MonoBehaviour
{
    void OnGUI()
    {
        GUILayout.BeginArea(new Rect(50, 50, 300, 350), GUI.skin.box);

        // FindObjectsOfType counts only active scene objects, while Resources.FindObjectsOfTypeAll
        // also includes inactive and asset objects, so the "Resource" lines can be larger.
        GUILayout.Label("All " + UnityEngine.Object.FindObjectsOfType(typeof(UnityEngine.Object)).Length);
        GUILayout.Label("Textures " + UnityEngine.Object.FindObjectsOfType(typeof(Texture)).Length);
        GUILayout.Label("Resource Textures " + Resources.FindObjectsOfTypeAll(typeof(Texture)).Length);
        GUILayout.Label("AudioClips " + UnityEngine.Object.FindObjectsOfType(typeof(AudioClip)).Length);
        GUILayout.Label("Meshs " + UnityEngine.Object.FindObjectsOfType(typeof(Mesh)).Length);
        GUILayout.Label("Materials " + UnityEngine.Object.FindObjectsOfType(typeof(Material)).Length);
        GUILayout.Label("GameObjects " + UnityEngine.Object.FindObjectsOfType(typeof(GameObject)).Length);
        GUILayout.Label("Resource GameObejcts " + Resources.FindObjectsOfTypeAll(typeof(GameObject)).Length);
        GUILayout.Label("Components " + UnityEngine.Object.FindObjectsOfType(typeof(Component)).Length);
        GUILayout.Label("Renderer " + UnityEngine.Object.FindObjectsOfType(typeof(Renderer)).Length);

        if (GUILayout.Button("Dump Texture"))
	    {
	        var objarr = Resources.FindObjectsOfTypeAll(typeof(Texture)) as Texture[];
	        // FileMode.Create truncates any existing file.
	        FileStream fs = new FileStream("d:/txtout.txt", FileMode.Create);
	        var sw = new StreamWriter(fs);
            
	        foreach (var o in objarr)
	        {
	            Debug.Log("Texture info:" + o.name + "|\t" + o.width + "|\t" + o.height);
	            sw.WriteLine("Texture info:" + o.name + "|\t" + o.width + "|\t" + o.height);
	        }
	        // Closing the writer flushes its buffered lines before the stream is closed.
	        sw.Close();
	        fs.Close();
	    }

        if (GUILayout.Button("Dump Bundle"))
        {
            var objarr = Resources.FindObjectsOfTypeAll(typeof(AssetBundle)) as AssetBundle[];
            FileStream fs = new FileStream("d:/bundle.txt", FileMode.Create);
            var sw = new StreamWriter(fs);

            foreach (var o in objarr)
            {
                // Uses the main asset's name when present, otherwise the bundle's own name,
                // followed directly by its asset count.
                if (o.mainAsset != null)
                    sw.WriteLine("bundle:" + o.mainAsset.name + o.LoadAll().Length);
                else
                    sw.WriteLine("bundle:" + o.name + o.LoadAll().Length);
            }
            sw.Close();
            fs.Close();
        }
        if (GUILayout.Button("Release Bundle"))
        {
            Client.Instance.BundleManager.DestoryAllBundle(false);
        }

        if (GUILayout.Button("Dump Object"))
        {
            DumpObjects();
        }
        GUILayout.EndArea();
    }

    /// <summary>
    /// Walks every loaded object, counting instances per type and summing runtime memory, and
    /// writes a line for each object over 1 KB.
    /// </summary>
    public static void DumpObjects()
    {
        UnityEngine.Object[] objs = Resources.FindObjectsOfTypeAll(typeof(UnityEngine.Object));
        Dictionary<Type, int> dic = new Dictionary<Type, int>();
        FileStream fs = new FileStream("d:/profile.txt", FileMode.Create);
        var sw = new StreamWriter(fs);
        int memory = 0;
        foreach (var obj in objs)
        {
            if (dic.ContainsKey(obj.GetType()))
                dic[obj.GetType()]++;
            else
                dic.Add(obj.GetType(), 1);
            int size = Profiler.GetRuntimeMemorySize(obj);
            // Only objects above 1024 bytes get their own line, but every object's size is added
            // to the total.
            if (size > 1024)
            {
                // Compares the exact runtime type, so subclasses of Texture2D or AudioClip get the
                // generic line without a name.
                if (obj.GetType() == typeof(UnityEngine.Texture2D))
                {
                    var texture = obj as Texture2D;
                    sw.WriteLine(obj.GetType() + " name:" + texture.name + ":" + size);
                }
                else if (obj.GetType() == typeof(UnityEngine.AudioClip))
                {
                    var audio = obj as AudioClip;
                    sw.WriteLine(obj.GetType() + " name:" + audio.name + ":" + size);
                }
                else
                {
                    sw.WriteLine(obj.GetType() + ":" + size);
                }
            }
            memory += size;
        }
        // GetTotalMemory(true) forces a collection first; dividing by 1024 twice truncates to
        // whole megabytes, e.g. 5,000,000 bytes gives 4.
        sw.WriteLine("GC(M):" + GC.GetTotalMemory(true) / 1024 / 1024);
        sw.WriteLine("Count(M):" + memory / 1024 / 1024);
        sw.WriteLine("Object:" + objs.Length);
        sw.WriteLine("Platform(M)" + Singleton<PluginTool>.Instance.GetMemory());
        // Per-type counts come last, one line per type.
        foreach (var kv in dic)
        {
            sw.WriteLine(kv.Key + ":" + kv.Value);
        }
        sw.Close();
        fs.Close();
    }
}
