/*
 * Runs a two-page help panel. Page 0 takes a typed question and sends it to the server, and page 1
 * lists earlier questions and answers fetched as XML. Both requests are coroutines that build a
 * query URL from player prefs, client config and a hashed value, and OnDisable stops both. The
 * shared msgData list holds the parsed server entries and, at index 0, the question just typed;
 * SendPlayerQuest reads that entry, so SetMsgData must run first. Each switch to page 1, whether
 * from a button handler or noticed by Update, starts a fetch and rebuilds the cells from msgData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using UnityEngine;

public class GmRelationUIController : MonoBehaviour
{
    /// <summary>
    /// Parsing stops once the list holds more than this count, so at most 11 server entries are
    /// kept; SetMsgData trims with its own literal 10 instead.
    /// </summary>
    private static int MAX_SHOW_QUEST_NUM = 10;
    public UIPageController PageContro;
    public UILabel Lbl_InputTitle;
    public UILabel Lbl_InputContent;
    public UILabel Lbl_Tishi;

    public GameObject QuestList;
    public GameObject QuestCellPrefab;
    public UILineFlowLayout mQuestLayout;
    /// <summary>
    /// Stays QuestDefault until one of the OnBtn handlers runs, and OnSendBtn refuses to send while
    /// it is QuestDefault.
    /// </summary>
    private EGM_QuestType mCurQuestType = EGM_QuestType.QuestDefault;
    private int mCurPage = 0;
    /// <summary>
    /// Value type, so adding one to msgData stores a copy; Resoult is filled only from a server
    /// answer and stays null for a question typed locally.
    /// </summary>
    private struct St_GmMsg
    {
        public EGM_QuestType QuestTP;
        public string Title;
        public string Quest;
        public string Resoult;
    }

    private List<St_GmMsg> msgData = new List<St_GmMsg>();

    public GameObject Tip;
    public UILabel Lbl_TipText;

    void OnDestroy()
    {
        if (msgData != null)
        {
            msgData.Clear();
            msgData = null;
        }
    }

    void OnEnable()
    {
        // Each enable refetches the list and reopens the last page shown, with the tip popup
        // hidden.
        StartCoroutine(GetPlayerQuestList());
        PageContro.SimulatorOnClickTurnPageWithoutButton(mCurPage);
        Tip.SetActive(false);
    }

    void OnDisable()
    {
        // Stops any fetch or send still waiting on its request, so that result is never handled.
        StopAllCoroutines();
    }

    private IEnumerator GetPlayerQuestList()
    {
        //等待数据

        Lbl_Tishi.gameObject.SetActive(true);
        string Url = GameDefine.GmRelateURL + "/listQueryGameQuestions.php/?gameId-{0}&playerId-{1}&gameRole-{2}&gameServer-{3}&MD5String-{4}";
        int gameId = PlayerPrefs.GetInt("GameID"); //从配置文件获取
        long playerId = CClientConfig.Instance.UserId; //获取当前角色ＩＤ
        string gameRole = Client.ClientRole.name; //获取当前角色名
        string gameServer = PlayerPrefs.GetInt("lastServerID").ToString(); //获取当前角色服务器id
        string MD5String = GetMd5byPlayerIdAndKey();
        // The template writes '-' where '=' belongs; the swap runs before string.Format, so
        // hyphens inside the substituted values are kept.
        Url = Url.Replace('-', '=');
        Url = string.Format(Url, gameId, playerId, gameRole, gameServer, MD5String);

        LKDebug.Log(Url);

        // The whole URL is escaped in one call here, whereas SendPlayerQuest escapes each value
        // separately.
        WWW www = new WWW(Uri.EscapeUriString(Url));
        yield return www;
        if (www.error == null)
        {
            // A failed parse leaves the waiting hint showing and the cells unchanged.
            if (AnalyseQuestData(www.bytes))
            {
                Lbl_Tishi.gameObject.SetActive(false);
                CreateQuestList();
            }
        }
        else
        {
            Debug.Log("GetPlayerQuestList Error = " + www.error);
        }
    }

    private bool AnalyseQuestData(byte[] data)
    {
        string strXml = Encoding.UTF8.GetString(data, 0, data.Length);
        // A reply without an XML declaration returns false before msgData is cleared, so the
        // earlier entries survive.
        if (strXml.IndexOf("?xml") == -1)
        {
            return false;
        }
        msgData.Clear();
        using (StringReader stringReader = new StringReader(strXml))
        {
            using (XmlReader xmlReader_ = XmlReader.Create(stringReader))
            {
                while (xmlReader_.Read())
                {
                    if (xmlReader_.NodeType == XmlNodeType.Element)
                    {
                        string strTemp = xmlReader_.Name;
                        if (strTemp == "questions")
                        {
                            // Each field is copied from the text node that follows its named
                            // element, and the entry is added at the closing question tag; a
                            // question holding questionTypeId 2 and answerText ok yields QuestTP
                            // 2, Resoult ok, and null Title and Quest.
                            St_GmMsg tmpMsg = new St_GmMsg();
                            XmlReader xmlReaderQuestion_ = xmlReader_.ReadSubtree();
                            while (xmlReaderQuestion_.Read())
                            {
                                if (xmlReaderQuestion_.NodeType == XmlNodeType.Element)
                                {
                                    strTemp = xmlReaderQuestion_.Name;
                                    if (strTemp == "question")
                                    {
                                        tmpMsg = new St_GmMsg();
                                    }
                                    else if (strTemp == "questionTypeId")
                                    {
                                        // Read moves to the node after the start tag, normally its
                                        // text; int.Parse throws on a non-numeric value, and
                                        // nothing here catches it.
                                        if (xmlReaderQuestion_.Read())
                                        {
                                            tmpMsg.QuestTP = (EGM_QuestType) (int.Parse(xmlReaderQuestion_.Value));
                                            Debug.Log("msg.QuestTP: " + tmpMsg.QuestTP);
                                        }
                                    }
                                    else if (strTemp == "questionType")
                                    {
                                        if (xmlReaderQuestion_.Read())
                                        {
                                            tmpMsg.Title = xmlReaderQuestion_.Value;
                                            Debug.Log("msg.Title: " + tmpMsg.Title);
                                        }
                                    }
                                    else if (strTemp == "questionText")
                                    {
                                        if (xmlReaderQuestion_.Read())
                                        {
                                            tmpMsg.Quest = xmlReaderQuestion_.Value;
                                            Debug.Log("msg.Quest: " + tmpMsg.Quest);
                                        }
                                    }
                                    else if (strTemp == "answerText")
                                    {
                                        if (xmlReaderQuestion_.Read())
                                        {
                                            tmpMsg.Resoult = xmlReaderQuestion_.Value;
                                            Debug.Log("msg.Resoult: " + tmpMsg.Resoult);
                                        }
                                    }
                                }
                                else if (xmlReaderQuestion_.NodeType == XmlNodeType.EndElement)
                                {
                                    strTemp = xmlReaderQuestion_.Name;
                                    if (strTemp == "question")
                                    {
                                        // The struct is copied on Add, so resetting tmpMsg at the
                                        // next opening tag does not change stored entries.
                                        msgData.Add(tmpMsg);
                                        // break ends only the inner loop; after Close, the outer
                                        // reader carries on after this questions element, so a
                                        // later questions element would add further entries.
                                        if (msgData.Count > MAX_SHOW_QUEST_NUM)
                                            break;
                                    }
                                }
                            }
                            xmlReaderQuestion_.Close();
                        }
                    }
                }
            }
        }
        return true;
    }

    string GetJsonStr(string text, string type)
    {
        // Returns empty for null text, for any exception while parsing, or when the key is absent;
        // otherwise it returns the value's ToString.
        string result = string.Empty;
        if (text != null)
        {
            Byte[] tmp = Encoding.UTF8.GetBytes(text);
            text = Encoding.UTF8.GetString(tmp, 0, tmp.Length);
            LKJson json = new LKJson();
            try
            {
                LKJsonObj o = json.DeSerializer(text);
                if (o != null && o[type] != null)
                {
                    result = o[type].ToString();
                }
            }
            catch (Exception)
            {
                return String.Empty;
            }
        }
        return result;
    }

    private string GetMd5byPlayerIdAndKey()
    {
        // The list query hashes the numeric user id, while SendPlayerQuest hashes the account name
        // through GetMd5byAccountAndKey.
        string addStr = CClientConfig.Instance.UserId.ToString();
        return HashSecurity.Encrypt(addStr);
    }

    private string GetMd5byAccountAndKey()
    {
        string addStr = CClientConfig.Instance.UserName;
        return HashSecurity.Encrypt(addStr);
    }

    IEnumerator SendPlayerQuest()
    {
        string Url =
            GameDefine.GmRelateURL +
            "/insertQuestionFromClient.php?questionTypeId-{0}&questionType-{1}&typeOptionId-{2}&typeOption-{3}&playerId-{4}&playerAccount-{5}&gameRole-{6}&gameId-{7}&gameServer-{8}&questionText-{9}&MD5String-{10}";

        // Reads index 0, which OnSendBtn fills through SetMsgData just before starting this
        // coroutine.
        St_GmMsg msg = GetMsgData();

        int questionTypeId = (int) msg.QuestTP;
        string questionType = msg.Title;
        // The option id and option name are always sent as 0 and "0".
        int typeOptionId = 0;
        string typeOption = "0";
        Int64 playerId = CClientConfig.Instance.UserId;
        string playerAccount = CClientConfig.Instance.UserName;
        string gameRole = Client.ClientRole.name;
        int gameId = PlayerPrefs.GetInt("GameID");
        string gameServer = PlayerPrefs.GetInt("lastServerID").ToString();
        string questionText = msg.Quest;
        string MD5String = GetMd5byAccountAndKey();

        Url = Url.Replace('-', '=');
        // Each string value is escaped on its own with EscapeDataString, so spaces, '&' or '=' in
        // the typed text cannot split the query.
        Url = string.Format(Url, questionTypeId, Uri.EscapeDataString(questionType), typeOptionId,
            Uri.EscapeDataString(typeOption),
            playerId, Uri.EscapeDataString(playerAccount), Uri.EscapeDataString(gameRole), gameId,
            Uri.EscapeDataString(gameServer), Uri.EscapeDataString(questionText), Uri.EscapeDataString(MD5String));

        LKDebug.Log("gm: " + Url);
        WWW www = new WWW(Url);
        yield return www;
        if (www.error == null)
        {
            Byte[] bytes = www.bytes;
            string xmlStr = Encoding.UTF8.GetString(bytes, 0, bytes.Length);
            // The reply body is read as JSON and only its result key is used; results 1 and 2 each
            // show their own centred text, and any other value or an unparsable body shows
            // nothing.
            string result = GetJsonStr(xmlStr, "result");
            if (!string.IsNullOrEmpty(result))
            {
                if (result.Equals("1"))
                {
                    Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_7243));
                }
                else if (result.Equals("2"))
                {
                    Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_7257));
                }
            }
        }
        else
        {
            Debug.Log("SendMsgError  = " + www.error);
        }
    }

    void OnSendBtn()
    {
        // The checks run in order (type, title, content), and each one shows its own message and
        // stops at the first failure.
        if (mCurQuestType == EGM_QuestType.QuestDefault)
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_7253));
            return;
        }
        // The trimmed text is written back to the label, so the length test ignores edge spaces; "
        // abcde  " trims to 5 characters and is rejected.
        Lbl_InputTitle.text = Lbl_InputTitle.text.TrimStart();
        Lbl_InputTitle.text = Lbl_InputTitle.text.TrimEnd();
        if (String.IsNullOrEmpty(Lbl_InputTitle.text) || Lbl_InputTitle.text.Length < 6)
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_7254));
            return;
        }
        Lbl_InputContent.text = Lbl_InputContent.text.TrimStart();
        Lbl_InputContent.text = Lbl_InputContent.text.TrimEnd();
        if (String.IsNullOrEmpty(Lbl_InputContent.text) || Lbl_InputContent.text.Length < 6)
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_7255));
            return;
        }
        // SetMsgData copies the label texts, so it must run before they are cleared.
        SetMsgData();
        Lbl_InputTitle.text = String.Empty;
        Lbl_InputContent.text = String.Empty;
        StartCoroutine(SendPlayerQuest());
    }

    void SetMsgData()
    {
        St_GmMsg msg = new St_GmMsg();
        msg.QuestTP = mCurQuestType;
        msg.Title = Lbl_InputTitle.text;
        msg.Quest = Lbl_InputContent.text;
        // New questions go to the front, where GetMsgData reads them. For example, 9 entries
        // become 10 on insert and the last is dropped, leaving 9, while 11 parsed entries become
        // 12 and leave 11.
        msgData.Insert(0, msg);
        if (msgData.Count >= 10)
        {
            msgData.RemoveAt(msgData.Count - 1);
        }
    }

    St_GmMsg GetMsgData()
    {
        return msgData[0];
    }

    void CreateQuestList()
    {
        // Old cells are removed from both the parent and the layout before rebuilding, and the
        // hint shows only when the list is empty.
        NGUITools.RemoveChildImmediate(QuestList.transform);
        Helper.SetGameObjVisible(Lbl_Tishi.gameObject, msgData.Count <= 0);
        mQuestLayout.RemoveAll();
        for (int i = 0; i < msgData.Count; ++i)
        {
            GameObject go = NGUITools.AddChild(QuestList, QuestCellPrefab);
            go.transform.parent = QuestList.transform;
            go.transform.localScale = new Vector3(1, 1, 1);
            GmQuestCell Quest = go.GetComponent<GmQuestCell>();
            string resoult = msgData[i].Resoult;
            if (string.IsNullOrEmpty(resoult))
            {
                // An entry with a null or empty answer shows the client text E_CT_7252 instead,
                // and the tip popup also receives that text.
                resoult = CDataMgr.GetText(EClientText.E_CT_7252);
            }
            Quest.SetData(GetQuestTpStr(msgData[i].QuestTP),
                msgData[i].Title, msgData[i].Quest,
                resoult,
                delegate(string text)
                {
                    Tip.SetActive(true);
                    Lbl_TipText.text = text;
                });
            // Each cell is inserted at layout index 0, so the layout holds the cells in reverse of
            // msgData order.
            mQuestLayout.InsertChild(0, Quest.transform);
        }

        mQuestLayout.mRefreshCount += 2;
    }

    string GetQuestTpStr(EGM_QuestType tp)
    {
        // QuestDefault, and any value without a case, returns an empty string.
        string str = string.Empty;
        switch (tp)
        {
            case EGM_QuestType.QuestOne:
                {
                    str = CDataMgr.GetText(EClientText.E_CT_7232);
                }
                break;
            case EGM_QuestType.QuestTwo:
                {
                    str = CDataMgr.GetText(EClientText.E_CT_7234);
                }
                break;
            case EGM_QuestType.QuestThree:
                {
                    str = CDataMgr.GetText(EClientText.E_CT_7236);
                }
                break;
            case EGM_QuestType.QuestFour:
                {
                    str = CDataMgr.GetText(EClientText.E_CT_7238);
                }
                break;
            case EGM_QuestType.QuestFive:
                {
                    str = CDataMgr.GetText(EClientText.E_CT_7240);
                }
                break;
        }
        return str;
    }

    void OnFirstBtnActive()
    {
        mCurPage = 0;
        PageContro.SimulatorOnClickTurnPageWithoutButton(mCurPage);
        Tip.SetActive(false);
    }

    void OnSecondBtnActive()
    {
        mCurPage = 1;
        PageContro.SimulatorOnClickTurnPageWithoutButton(mCurPage);
        Tip.SetActive(false);
        StartCoroutine(GetPlayerQuestList());
        // The cells are rebuilt at once from the current msgData and again when the fetch
        // finishes.
        CreateQuestList();
    }

    void Update()
    {
        // Polls the page controller each frame, so a page turn made through its own buttons
        // triggers the same tip hide and refetch as the handlers.
        if (PageContro.GetLastPage() != mCurPage)
        {
            mCurPage = PageContro.GetLastPage();
            Tip.SetActive(false);
            if (mCurPage == 1)
            {
                StartCoroutine(GetPlayerQuestList());
                CreateQuestList();
            }
        }
    }

    void OnBtnOne()
    {
        // The OnBtn handlers only record the chosen type, which OnSendBtn checks and SetMsgData
        // stores with the question.
        mCurQuestType = EGM_QuestType.QuestOne;
    }

    void OnBtnTwo()
    {
        mCurQuestType = EGM_QuestType.QuestTwo;
    }

    void OnBtnThree()
    {
        mCurQuestType = EGM_QuestType.QuestThree;
    }

    void OnBtnFour()
    {
        mCurQuestType = EGM_QuestType.QuestFour;
    }

    void OnBtnFive()
    {
        mCurQuestType = EGM_QuestType.QuestFive;
    }

    void OnCloseTip()
    {
        Tip.SetActive(false);
    }
}
