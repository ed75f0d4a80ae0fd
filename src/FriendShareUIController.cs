/*
 * Runs the friend-invite screen. On start it asks a web endpoint for this player's invite code,
 * shows the code and its expiry, and builds one reward row per invitation table record. Button
 * handlers redeem a typed code, request a new code, show tooltips, or share the code through a
 * platform call. Every request goes through the SendRequest coroutine, which hands the response
 * text to a success lambda or a failure lambda. AnalysisInviteCodeResult fills inviteCodeNumber,
 * and each reward row receives it, so rows built after a failed first request are given 0.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FriendShareUIController : MonoBehaviour
{
    public UILabel InviteCodeInputLbl;
    public UILabel MyCodeLbl;
    public UILabel ExpireTimeLbl;

    public UILineFlowLayout AwardCellParent;
    /// <summary>
    /// The first reward row, loaded from mAwardCellPath. Later rows are cloned from it, and the
    /// code treats null here as meaning no rows exist yet.
    /// </summary>
    private GameObject mAwardCell;
    private string mAwardCellPath = "HeroFriends/FriendInviteAwardCell";
    private int inviteCodeNumber;
    private int inviteTotalNumber;

    private FriendInviteAwardCell[] m_InviteCells;
    public GameObject m_giftBtn;
    public GameObject m_DetailGo;

    public delegate void OnFailed(string msg);
    public delegate void OnSuccess(string msg);

    /// <summary>
    /// Set only when a code response parses with code 0. OnFacebookShare will not share while this
    /// is empty.
    /// </summary>
    private string facebookInviteCode;

    void Awake()
    {

        // mAwardCell is never assigned before this point, so the branch runs on every Awake. It
        // blanks the labels, removes the children under AwardCellParent and gives the layout a
        // fresh vertical child list for InitFriendInviteAwardCells to append to.
        if (mAwardCell == null)
        {
            ClearUI();
            AwardCellParent.childrens = new System.Collections.Generic.List<UILineFlowLayoutChild>();
            AwardCellParent.Style = LineFlowLayoutStyle.Vertical;
        }
    }

    void ClearUI()
    {
        InviteCodeInputLbl.text = string.Empty;
        MyCodeLbl.text = string.Empty;
        ExpireTimeLbl.text = string.Empty;
        NGUITools.RemoveChild(AwardCellParent.transform);
    }

    void Start()
    {
        // The signed string joins the user name, game ID and last server ID (PlayerPrefs.GetInt
        // gives 0 for a missing key) with a fixed suffix. Every '-' in the URL template becomes
        // '=' before those values and the hash fill its placeholders in that order.
        string encodeStr = HashSecurity.Encrypt(string.Format("{0}{1}{2}SIGN_SALT_PLACEHOLDER", CClientConfig.Instance.UserName, PlayerPrefs.GetInt("GameID"),PlayerPrefs.GetInt("lastServerID")));
        string url = string.Format(GameDefine.QueryCodeURL.Replace('-', '='), CClientConfig.Instance.UserName, PlayerPrefs.GetInt("GameID"), PlayerPrefs.GetInt("lastServerID"),encodeStr);
        // Rows are built in both outcomes; after a failure inviteCodeNumber is still 0. Passing
        // false keeps a nonzero response code from showing an error prompt on entry.
        StartCoroutine(SendRequest(url, 
            (string success)=>{
                AnalysisInviteCodeResult(success, false);
                InitFriendInviteAwardCells();
            }, 
            (string failed) => {
                InitFriendInviteAwardCells();
            }));

    }

    void InitFriendInviteAwardCells()
    {
        // Records map to rows by position 0..count-1. A record that comes back null still gets a
        // row, with ID, FriendsNum and ItemId left at 0. A count of 0 builds nothing and leaves
        // mAwardCell null.
        int count = CDataMgr.FriendInvitation.GetRecordCount();
        m_InviteCells = new FriendInviteAwardCell[count];
        for (int i = 0; i < count; i++)
        {
            GameObject tempCell;
            if(mAwardCell == null)
            {
                mAwardCell = NGUITools.AddChildByPath(mAwardCellPath, AwardCellParent.gameObject);
                tempCell = mAwardCell;
            }
            else
            {
                tempCell = NGUITools.AddChildNotLoseScale(AwardCellParent.gameObject, mAwardCell);
            }
               
            FriendsInviteData cellData = new FriendsInviteData();

            WDBSheetLine sheetLine = CDataMgr.FriendInvitation.GetDataByNumber(i);
            if (sheetLine != null)
            {
                cellData.ID = sheetLine.GetData<int>(WDB_FriendInvitation.ID);
                cellData.FriendsNum = sheetLine.GetData<int>(WDB_FriendInvitation.FfiendNum);
                cellData.ItemId = sheetLine.GetData<int>(WDB_FriendInvitation.ItemId);
            }

            m_InviteCells[i] = tempCell.GetComponent<FriendInviteAwardCell>();
            m_InviteCells[i].SetData(cellData, this.inviteCodeNumber);

            UIDragObject tempUIDragObject = GameObjectOperator.GetOrAddComponent<UIDragObject>(tempCell);
            tempUIDragObject.target = AwardCellParent.transform;
            // UIDragObject scales drag movement by this vector, so only the y axis moves. Because
            // the target is AwardCellParent, dragging any row moves the whole list.
            tempUIDragObject.scale = new Vector3(0, 1, 0);
            tempUIDragObject.restrictWithinPanel = true;
            tempUIDragObject.backTop = true;
            AwardCellParent.childrens.Add(new UILineFlowLayoutChild(tempCell.transform, false));
        }
        AwardCellParent.mRefreshCount=AwardCellParent.mRefreshCount+2;
    }

    void OnAwardBtn()
    {
        string code = InviteCodeInputLbl.text;
        if (string.IsNullOrEmpty(code))
            return;

        // The typed code sits second both in the signed string and in the URL arguments, after the
        // user name.
        string encodeStr = HashSecurity.Encrypt(string.Format("{0}{1}{2}{3}SIGN_SALT_PLACEHOLDER", CClientConfig.Instance.UserName,code, PlayerPrefs.GetInt("GameID"), PlayerPrefs.GetInt("lastServerID")));
        string url = string.Format(GameDefine.InviteCodeURL.Replace('-', '='), CClientConfig.Instance.UserName, code, PlayerPrefs.GetInt("GameID"), PlayerPrefs.GetInt("lastServerID"),encodeStr);
        StartCoroutine(SendRequest(url,
               (string success) =>
               {
                   try
                   {
                       LKJson json = new LKJson();
                       LKJsonObj jsonObj = json.DeSerializer(success);
                       if (jsonObj != null)
                       {
                           int resultCode = 0;
                           // int.TryParse writes 0 when the value does not parse, so a non-numeric
                           // code takes the code-0 branch. Exceptions raised while reading the
                           // JSON are caught and only logged.
                           int.TryParse((string)jsonObj["code"], out resultCode);
                           if (resultCode == 0)
                           {
                               Client.DoTishiCentreWithContent(CDataMgr.GetText(-203015), 1);                                
                           }                                
                           else
                           {
                               Client.DoTishiCentreWithContent(GetErrorCodeInfo(resultCode), 1);
                           }
                       }
                   }
                   catch (Exception e)
                   {
                       Debug.LogException(e);
                   }
               },
               (string failed) =>
               {
                   Debug.Log(failed);
               }));
    }

    void OnGiftBtn()
    {
        string awardStr = XMLContent.MakeXMLLable(Color.white, 20, CDataMgr.GetText(90000), 0, 0);
        Client.DoLoginAwardToolTips(XMLContent.MakeXMLLast(awardStr), m_giftBtn.transform.position, 0);

    }

    void OnGenerateBtn()
    {
        // The signed string includes a literal 1 after the user name, but the URL arguments are
        // only the user name, game ID, server ID and hash.
        string encodeStr = HashSecurity.Encrypt(string.Format("{0}{1}{2}{3}SIGN_SALT_PLACEHOLDER", CClientConfig.Instance.UserName, 1, PlayerPrefs.GetInt("GameID"), PlayerPrefs.GetInt("lastServerID")));
        string url = string.Format(GameDefine.GenerateCodeURL.Replace('-', '='), CClientConfig.Instance.UserName, PlayerPrefs.GetInt("GameID"), PlayerPrefs.GetInt("lastServerID"),encodeStr);

        StartCoroutine(SendRequest(url,
               (string success) =>
               {
                   AnalysisInviteCodeResult(success, true);

                   // If rows exist, only their progress count is refreshed. If none were built,
                   // for example because the table had no records, building is attempted again.
                   if (mAwardCell != null)
                   {
                       for (int i = 0; i < m_InviteCells.Length; i++)
                       {
                           m_InviteCells[i].RefreshInviteCodeNum(this.inviteCodeNumber);
                       }
                   }
                   else
                   {
                       InitFriendInviteAwardCells();
                   }
               },
               (string failed) =>
               {
                   Debug.Log(failed);
               }));
    }

    int AnalysisInviteCodeResult(string result,bool showTishi = true)
    {
        // The method returns -1 only when deserializing yields null or an exception is thrown
        // before the code is parsed. Once TryParse runs, an unparsable code becomes 0.
        int resultCode = -1;
        try
        {
            LKJson json = new LKJson();
            LKJsonObj jsonObj = json.DeSerializer(result);
            if (jsonObj != null)
            {
                int.TryParse((string)jsonObj["code"], out resultCode);
                
                if (resultCode == 0)
                {
                    string inviteCode = jsonObj["inviteCode"].ToString();
                    string expireTime = jsonObj["expireTime"].ToString();
                    int.TryParse((string)jsonObj["inviteCodeNumber"], out this.inviteCodeNumber);
                    int.TryParse((string)jsonObj["inviteTotalNumber"], out this.inviteTotalNumber);

                    facebookInviteCode = inviteCode;
                    MyCodeLbl.text = inviteCode;
                    ExpireTimeLbl.text = expireTime;
                    PlayerPrefs.SetString("inviteCode", inviteCode);
                }
                else if (showTishi)
                {
                    Client.DoTishiCentreWithContent(GetErrorCodeInfo(resultCode), 1);
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }

        return resultCode;
    }
    void OnShareBtn()
    {
    }

    void OnDetailBtn()
    {
        int mainText=30197;
        List<int> cellTexts = new List<int>();
        cellTexts.Add(90001);
        Client.DoOpenQuestionTips(mainText, cellTexts);
    }

    /// <summary>
    /// Yielding suspends until the WWW download ends. Then exactly one callback runs: success with
    /// the body text when error is null, otherwise failure with the error text.
    /// </summary>
    IEnumerator SendRequest(string url,OnSuccess success,OnFailed failed)
    {
        WWW www=new WWW(url);
        yield return www;

        if(www.error==null)
        {
            success(www.text);
        }
        else
        {
            failed(www.error);
        }

    }

    string GetErrorCodeInfo(int code)
    {
        string errorInfo = string.Empty;
        // Codes 101, 201 and 301 share text 3088. Any code not listed, for example 205, falls back
        // to text -203014.
        switch (code)
        {
            case 101:
            case 201:
            case 301:
                errorInfo = CDataMgr.GetText(3088);
                break;
            case 202:
                errorInfo = CDataMgr.GetText(-203010);
                break;
            case 203:
                errorInfo = CDataMgr.GetText(-203011);
                break;            
            case 208:
                errorInfo = CDataMgr.GetText(-203012);
                break;
            case 209:
                errorInfo = CDataMgr.GetText(-203013);
                break;
            default:
                errorInfo = CDataMgr.GetText(-203014);
                break;
        }
        return errorInfo;
    }

    public void OnFacebookShare()
    {
        if(!string.IsNullOrEmpty(facebookInviteCode))
        {
            string shareUrl = GameDefine.shareUrl;
            string shareAppName = CDataMgr.GetText(GameDefine.shareAppName);
            string sharePicture = GameDefine.sharePicture;
            string content = string.Format(CDataMgr.GetText(GameDefine.shareContent), facebookInviteCode);
            string name = CDataMgr.GetText(GameDefine.shareName);
            string caption = string.Empty;
            {
                // The arguments are passed by position: URL, app name, picture, content with the
                // code inserted, name, and an empty caption.
                Singleton<PlatformCall>.Instance.Call("U3dFacebookShare", new object[] { shareUrl, shareAppName, sharePicture, content, name, caption });
            }
        }
        else
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(200060), 0);
        }
    }
}
