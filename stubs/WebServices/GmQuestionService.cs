// A plain stand-in for the game's outside web services: the GM (customer service) questions.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Text;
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
    public class GmQuestionService : WebService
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
        public void Start(string url)
        {
            Listen(url.TrimEnd('/'));
        }

        protected override string Answer(string page, NameValueCollection query)
        {
            if (page.EndsWith("/insertQuestionFromClient.php"))
            {
                return Insert(query);
            }
            if (page.EndsWith("/listQueryGameQuestions.php"))
            {
                return List(query);
            }
            return null;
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
