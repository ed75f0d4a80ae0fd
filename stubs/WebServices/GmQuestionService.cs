// A plain stand-in for the game's outside web services: the GM (customer service) questions.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;

namespace WebServices
{
    /// <summary>
    /// The customer-service web service GmRelationUIController talks to (GmRealationUrl): 
    /// insertQuestionFromClient.php keeps a player's question and answers {"result":"1"} ("0" when
    /// the signature, the MD5 of the player's account, or a field is wrong);
    /// listQueryGameQuestions.php answers the questions of the role asked for (game, server, player
    /// id, role; signed with the MD5 of the player id) as the XML the client reads. No GM answers
    /// here, so each answerText stays empty. Questions live in memory and end with the process.
    /// </summary>
    public class GmQuestionService
    {
        public class Question
        {
            public string GameId;
            public string Server;
            public string PlayerId;
            public string Account;
            public string Role;
            public int TypeId;
            public string Title;
            public string Text;
            public string Answer = string.Empty;
        }

        public readonly List<Question> Questions = new List<Question>();
        public string Url;
        private HttpListener m_Listener;

        public void Start(string url)
        {
            Url = url.TrimEnd('/');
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
                    string page = context.Request.Url.AbsolutePath.TrimEnd('/');
                    NameValueCollection query = context.Request.QueryString;
                    string answer = null;
                    if (page.EndsWith("/insertQuestionFromClient.php"))
                    {
                        answer = Insert(query);
                    }
                    else if (page.EndsWith("/listQueryGameQuestions.php"))
                    {
                        answer = List(query);
                    }
                    context.Response.StatusCode = answer == null ? 404 : 200;
                    byte[] bytes = Encoding.UTF8.GetBytes(answer ?? string.Empty);
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
                catch (Exception e)
                {
                    Console.WriteLine("gm: " + e.Message);
                }
            }
        }

        private string Insert(NameValueCollection query)
        {
            Question question = new Question();
            question.GameId = query["gameId"];
            question.Server = query["gameServer"];
            question.PlayerId = query["playerId"];
            question.Account = query["playerAccount"];
            question.Role = query["gameRole"];
            question.Title = query["questionType"];
            question.Text = query["questionText"];
            if (question.Account == null || HashSecurity.Encrypt(question.Account) != query["MD5String"]
                || !int.TryParse(query["questionTypeId"], out question.TypeId)
                || string.IsNullOrEmpty(question.Title) || string.IsNullOrEmpty(question.Text))
            {
                return "{\"result\":\"0\"}";
            }
            lock (Questions)
            {
                Questions.Add(question);
            }
            return "{\"result\":\"1\"}";
        }

        private string List(NameValueCollection query)
        {
            string player = query["playerId"];
            if (player == null || HashSecurity.Encrypt(player) != query["MD5String"])
            {
                return "signature";
            }
            StringWriter text = new StringWriter();
            using (XmlWriter xml = XmlWriter.Create(text))
            {
                xml.WriteStartElement("questions");
                lock (Questions)
                {
                    foreach (Question q in Questions)
                    {
                        if (q.PlayerId != player || q.GameId != query["gameId"] || q.Server != query["gameServer"] || q.Role != query["gameRole"])
                        {
                            continue;
                        }
                        // Full end tags: the client reads each element's text as the node after it.
                        xml.WriteStartElement("question");
                        foreach (string[] field in new string[][] { new[] { "questionTypeId", q.TypeId.ToString() },
                            new[] { "questionType", q.Title }, new[] { "questionText", q.Text }, new[] { "answerText", q.Answer } })
                        {
                            xml.WriteStartElement(field[0]);
                            xml.WriteString(field[1]);
                            xml.WriteFullEndElement();
                        }
                        xml.WriteEndElement();
                    }
                }
                xml.WriteEndElement();
            }
            return text.ToString();
        }
    }
}
