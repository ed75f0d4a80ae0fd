using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using UnityEngine;

/// <summary>
/// Reads the server list, and the notice document given to Analyse after it. Both are XML:
/// <code>
/// &lt;serverlist&gt;
///   &lt;gameversion&gt;0.26.0&lt;/gameversion&gt; &lt;updatepath&gt;url/&lt;/updatepath&gt; &lt;updateinfo&gt;url&lt;/updateinfo&gt;
///   &lt;noticeurl/&gt; &lt;logsystemurl/&gt; &lt;securityurl/&gt; &lt;emulatorurl/&gt; &lt;linkurl/&gt;
///   &lt;forceupdatepkg&gt;0&lt;/forceupdatepkg&gt; &lt;activecodeopen&gt;0&lt;/activecodeopen&gt; &lt;commentlevel&gt;0&lt;/commentlevel&gt;
///   &lt;custom&gt;ids of hidden buttons, comma separated&lt;/custom&gt;
///   &lt;server num="1" id="1" name="S1" ip="host:port" new="0" recom="0"/&gt;
///   &lt;subserver name="1-10" start="0" end="10"/&gt;
///   &lt;preserve begin="date" end="date" flag="all" content="text"/&gt;
///   &lt;notice begin="date" end="date" content="text"/&gt;
/// &lt;/serverlist&gt;
/// </code>
/// Each call adds the entries it reads and sets the values it finds, so the notice document
/// (with only preserve and notice entries) adds to the list read before.
/// </summary>
public class ServerlistAnalyse
{
    public ArrayList serverList = new ArrayList();
    public ArrayList RecommondServer = new ArrayList();
    public ArrayList SubServer = new ArrayList();
    public ArrayList m_ServerPreserve = new ArrayList();
    public ArrayList m_ServerNotice = new ArrayList();
    public GameVersion gameversion = null;
    public string updatepath = string.Empty;
    public string mUpdateinfoURL = string.Empty;
    public string NoticeUrl = string.Empty;
    public string LogSystemUrl = string.Empty;
    public string securityUrl = string.Empty;
    public string EmulatorUrl = string.Empty;
    public string LinkURL = string.Empty;
    public bool ForceUpdatePkg = false;
    public bool ActiveCodeOpen = false;
    public int CommentLevel = 0;
    private List<int> m_CustomList = new List<int>();

    /// <summary>
    /// False for data that is not XML or does not parse; entries read before the fault stay.
    /// </summary>
    public bool Analyse(byte[] data)
    {
        if (data == null || data.Length == 0)
            return false;

        string xml = Encoding.UTF8.GetString(data, 0, data.Length).TrimStart('\uFEFF');
        if (xml.IndexOf("?xml") == -1)
            return false;

        try
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            foreach (XmlNode child in doc.DocumentElement.ChildNodes)
            {
                XmlElement e = child as XmlElement;
                if (e == null)
                    continue;

                switch (e.Name)
                {
                    case "server":
                        SubServerNode node = new SubServerNode();
                        node.server_Num = ToInt(e.GetAttribute("num"));
                        node.server_ID = ToInt(e.GetAttribute("id"));
                        node.server_name = e.GetAttribute("name");
                        node.serverIp = e.GetAttribute("ip");
                        node.is_new = ToInt(e.GetAttribute("new"));
                        node.is_recom = ToInt(e.GetAttribute("recom"));
                        serverList.Add(node);
                        // 0 marks a recommended server, as the server picker reads it.
                        if (node.is_recom == 0)
                        {
                            RecommondServer.Add(node);
                        }
                        break;
                    case "subserver":
                        ServerNode sub = new ServerNode();
                        sub.name = e.GetAttribute("name");
                        sub.start = ToInt(e.GetAttribute("start"));
                        sub.end = ToInt(e.GetAttribute("end"));
                        SubServer.Add(sub);
                        break;
                    case "preserve":
                        ServerPreserve preserve = new ServerPreserve();
                        preserve.begin_date = e.GetAttribute("begin");
                        preserve.end_date = e.GetAttribute("end");
                        preserve.flag = e.GetAttribute("flag");
                        preserve.content = e.GetAttribute("content");
                        m_ServerPreserve.Add(preserve);
                        break;
                    case "notice":
                        ServerNotice notice = new ServerNotice();
                        notice.begin_date = e.GetAttribute("begin");
                        notice.end_date = e.GetAttribute("end");
                        notice.content = e.GetAttribute("content");
                        m_ServerNotice.Add(notice);
                        break;
                    case "gameversion":
                        gameversion = GameVersion.AnalyseVersion(e.InnerText);
                        break;
                    case "updatepath":
                        updatepath = e.InnerText.Trim();
                        break;
                    case "updateinfo":
                        mUpdateinfoURL = e.InnerText.Trim();
                        break;
                    case "noticeurl":
                        NoticeUrl = e.InnerText.Trim();
                        break;
                    case "logsystemurl":
                        LogSystemUrl = e.InnerText.Trim();
                        break;
                    case "securityurl":
                        securityUrl = e.InnerText.Trim();
                        break;
                    case "emulatorurl":
                        EmulatorUrl = e.InnerText.Trim();
                        break;
                    case "linkurl":
                        LinkURL = e.InnerText.Trim();
                        break;
                    case "forceupdatepkg":
                        ForceUpdatePkg = e.InnerText.Trim() == "1";
                        break;
                    case "activecodeopen":
                        ActiveCodeOpen = e.InnerText.Trim() == "1";
                        break;
                    case "commentlevel":
                        CommentLevel = ToInt(e.InnerText);
                        break;
                    case "custom":
                        string[] ids = e.InnerText.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                        for (int i = 0; i < ids.Length; i++)
                        {
                            m_CustomList.Add(ToInt(ids[i]));
                        }
                        break;
                }
            }
        }
        catch (Exception ex)
        {
            Debug.LogException(ex);
            return false;
        }
        return true;
    }

    /// <summary>
    /// An empty text reads as 0; any other text that is not a number throws.
    /// </summary>
    private static int ToInt(string text)
    {
        text = text.Trim();
        return text.Length == 0 ? 0 : Convert.ToInt32(text);
    }

    /// <summary>
    /// True when the server list hides the button with this ID.
    /// </summary>
    public bool GetCustom(int id)
    {
        return m_CustomList.Contains(id);
    }
}
