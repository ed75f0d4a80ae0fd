// A plain stand-in for the game's outside web services: the listener each service runs on this machine.
using System;
using System.Collections.Specialized;
using System.Net;
using System.Text;
using System.Threading;

namespace WebServices
{
    /// <summary>
    /// Serves the folder Url on a thread of its own: each request's page and query go to Answer,
    /// whose text is the response (404 when it answers null).
    /// </summary>
    public abstract class WebService
    {
        public string Url;
        private HttpListener m_Listener;

        protected void Listen(string url)
        {
            Url = url;
            m_Listener = new HttpListener();
            m_Listener.Prefixes.Add(Url + "/");
            m_Listener.Start();
            Thread thread = new Thread(Serve);
            thread.IsBackground = true;
            thread.Start();
        }

        public void Stop()
        {
            if (m_Listener != null)
            {
                m_Listener.Close();
            }
        }

        protected abstract string Answer(string page, NameValueCollection query);

        private void Serve()
        {
            while (m_Listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = m_Listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    string answer = Answer(context.Request.Url.AbsolutePath.TrimEnd('/'), context.Request.QueryString);
                    context.Response.StatusCode = answer == null ? 404 : 200;
                    byte[] bytes = Encoding.UTF8.GetBytes(answer ?? string.Empty);
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
                catch (Exception e)
                {
                    Console.WriteLine(GetType().Name + ": " + e.Message);
                }
            }
        }
    }
}
