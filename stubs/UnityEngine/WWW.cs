// Stands in for the Unity engine: WWW over file://, jar:file://...!/assets/ (the streaming assets) and http:// to loopback.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWW : IDisposable
    {
        // No time limit, as the engine's WWW has none: a slow answer on a busy machine is waited for.
        static readonly HttpClient s_Http = new HttpClient { Timeout = System.Threading.Timeout.InfiniteTimeSpan };
        internal static readonly List<WWW> s_Pending = new List<WWW>();
        readonly Task<byte[]> m_Task;
        bool m_Done;
        byte[] m_Bytes = new byte[0];
        string m_Error;
        AssetBundle m_Bundle;
        bool m_BundleMade;

        public WWW(string url)
        {
            this.url = url;
            // A thread of its own and a blocking request: many downloads at once must not wait for the pool's threads.
            m_Task = Task.Factory.StartNew(() => Fetch(url), TaskCreationOptions.LongRunning);
            lock (s_Pending) s_Pending.Add(this);
        }

        public string url { get; private set; }
        public bool isDone { get { return m_Done; } }
        public float progress { get { return m_Done ? 1f : 0f; } }
        public string error { get { return m_Error; } }
        public byte[] bytes { get { return m_Bytes; } }
        public int size { get { return m_Bytes.Length; } }
        public string text { get { return Assets.Text(m_Bytes); } }

        public AssetBundle assetBundle
        {
            get
            {
                if (!m_BundleMade && m_Done && m_Error == null) { m_BundleMade = true; m_Bundle = AssetBundle.CreateFromMemoryImmediate(m_Bytes); }
                return m_Bundle;
            }
        }

        public Texture2D texture
        {
            get
            {
                Texture2D tex = new Texture2D(2, 2);
                tex.LoadImage(m_Bytes);
                return tex;
            }
        }

        public AudioClip GetAudioClip(bool threeD) { return new AudioClip { name = url }; }
        public AudioClip GetAudioClip(bool threeD, bool stream) { return new AudioClip { name = url }; }
        public AudioClip GetAudioClip(bool threeD, bool stream, AudioType audioType) { return new AudioClip { name = url }; }

        public void Dispose() { lock (s_Pending) s_Pending.Remove(this); }


        static byte[] Fetch(string url)
        {
            if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                Uri uri = new Uri(url);
                if (!uri.IsLoopback) throw new IOException("Could not resolve host: " + uri.Host);
                using (HttpResponseMessage r = s_Http.Send(new HttpRequestMessage(HttpMethod.Get, uri)))
                using (MemoryStream body = new MemoryStream())
                {
                    if (!r.IsSuccessStatusCode) throw new IOException((int)r.StatusCode + " " + r.ReasonPhrase);
                    r.Content.ReadAsStream().CopyTo(body);
                    return body.ToArray();
                }
            }
            string path = url;
            int jar = url.IndexOf("!/assets/", StringComparison.Ordinal);
            if (url.StartsWith("jar:", StringComparison.Ordinal) && jar >= 0)
                path = Application.streamingAssetsPath + "/" + url.Substring(jar + "!/assets/".Length);
            else if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                path = url.Substring("file://".Length);
            path = Uri.UnescapeDataString(path);
            if (!File.Exists(path)) throw new IOException("Couldn't open file " + path);
            return File.ReadAllBytes(path);
        }

        // Called by the loop at the start of a frame: finished downloads become done. A download still under way gets up to
        // two seconds to finish, so that a loop that runs faster than real time does not see loopback requests time out.
        internal static void CommitAll()
        {
            if (s_Pending.Count == 0) return;
            WWW[] pending;
            lock (s_Pending) pending = s_Pending.ToArray();
            try { Task.WaitAll(Array.ConvertAll(pending, w => (Task)w.m_Task), TimeSpan.FromSeconds(2)); }
            catch (AggregateException) { }
            foreach (WWW w in pending)
            {
                if (!w.m_Task.IsCompleted) continue;
                lock (s_Pending) s_Pending.Remove(w);
                if (w.m_Task.IsFaulted)
                {
                    Exception e = w.m_Task.Exception.GetBaseException();
                    w.m_Error = e is HttpRequestException || e is TaskCanceledException ? "Failed to connect: " + e.Message : e.Message;
                }
                else w.m_Bytes = w.m_Task.Result;
                w.m_Done = true;
            }
        }
    }
}
