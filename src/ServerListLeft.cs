/*
 * Builds a vertical list of draggable radio nodes, one per sub-server, and shows a my-server
 * button only after a web request returns the player's servers. Clicks on nodes and buttons are
 * forwarded to ServerListController events. The JSON reply is matched against the server list, and
 * the matched MyServerNode entries are passed on with the last-login id.
 */
using UnityEngine;
using System.Collections;

public class ServerListLeft : MonoBehaviour
{
	public GameObject m_NodePrefab;
	public UIRadioButton m_RecommendBtn;
	public UIRadioButton m_MyServerBtn;
	public GameObject m_MoveNode;
	public ServerListController m_Ctrl;
	public float height = 68;
	public float space = 10;
	public float startY = 0;
	private int m_Count;
	private ArrayList MyList = new ArrayList ();
	private ServerlistAnalyse mList;

	private void Start ()
	{
		// mList is read first because both the node loop and the reply parsing use it. The
		// my-server button starts hidden.
		mList = Singleton<Client>.Instance.ServerlistResult;
		HiddenMyServerBtn ();
		SendServerListRequest ();
		m_Count = mList.SubServer.Count;
		if (m_Count > 0) {
			AddServerChooseNode ();
		} 
	}

  //初始化服务器列表
   private void AddServerChooseNode()
    {
        for (int i = 0; i < m_Count; i++)
        {
          ServerNode node = mList.SubServer[i] as ServerNode;
          GameObject g = NGUITools.AddChild(m_MoveNode, m_NodePrefab);
          // Each node sits height + space below the previous one. With 68, 10 and startY 0, node 2
          // is at y = -156.
          g.transform.localPosition = new Vector3(0, -(height + space) * i + startY, 0);
          UILabel l = g.GetComponentInChildren<UILabel>();
          if (l != null)
          {
            l.text = node.name;
          }
          UIDragObject drag = g.GetComponent<UIDragObject>();
          drag.target = m_MoveNode.transform;
          UIRadioButton radioBtn = g.GetComponent<UIRadioButton>();
          // Clicking a node sends ChooseServer to this object with the ServerNode as its data.
          radioBtn.user_data_recvs = new GameObject[1];
          radioBtn.user_data_recvs[0] = gameObject;
          radioBtn.user_data = node;
          radioBtn.user_data_send_name = "ChooseServer";
        }
   }

	//推荐服
	private void RecommendServer ()
	{
		m_Ctrl.DoChooseRecommendServer ();
	}

	//我的服
	private void MyServer ()
	{
		m_Ctrl.DoChooseMyServer ();
	}

	//选一个服务器
	private void ChooseServer (object data)
	{
		if (data != null) {
			m_Ctrl.DoChooseSubServer (data as ServerNode);
		}
	}

	//获取推荐服列表和我的服列表
	private void SendServerListRequest ()
	{
		int gameId = PlayerPrefs.GetInt ("GameID");
		string userId = PlayerPrefs.GetString ("arther_userId").ToString ();
		// The sign joins the user id, the game id and a constant string, then is lowercased and
		// passed to HashSecurity.Encrypt.
		string sign = userId + gameId + "SIGN_SALT_PLACEHOLDER";
		// With no stored user id, or a game id of 0 (GetInt's default for a missing key), no
		// request is sent and the recommended servers are chosen at once.
		if (!string.IsNullOrEmpty (userId) && gameId > 0) {
			StartCoroutine (Request (GameDefine.m_GetRoleInfoURL, userId, gameId.ToString (), HashSecurity.Encrypt (sign.ToLower ())));
		} else {
			m_Ctrl.DoChooseRecommendServer ();
		}

	}

	//获取我的服列表
	private IEnumerator Request (string url, string uid, string gameId, string sign)
	{
		url = string.Format ("{0}?passportId={1}&gameId={2}&sign={3}", url, System.Uri.EscapeDataString (uid), System.Uri.EscapeDataString (gameId), System.Uri.EscapeDataString (sign));
		WWW www = new WWW (url);
		LKDebug.Log (www.url);
		// On a download error the button is hidden and the reply is not parsed.
		yield return www;
		if (www.error != null) {
			Debug.Log ("download error : " + www.error.ToString ());
			HiddenMyServerBtn ();
		} else {
			AnalyseResult (www.text);
		}
	}

	//解析我的服务器列表
	private void AnalyseResult (string msg)
	{
		try {
			LKJson json = new LKJson ();
			LKJsonObj obj = json.DeSerializer (msg);
			if (obj != null) {
				// A reply with a missing or empty lastLogin hides the button; a null parse result
				// only logs.
				if (!obj.ContainsKey ("lastLogin")) {
					HiddenMyServerBtn ();
					return;
				}
				LKJsonObj lastLoginObj = obj ["lastLogin"];
				if (!string.IsNullOrEmpty (System.Convert.ToString (lastLoginObj.data))) {
					int lastLogin = int.Parse ((string)lastLoginObj);
					LKJsonObj userInfos = obj ["userInfo"];
					for (int i = 0; i < userInfos.Length; i++) {
						LKJsonObj userInfo = userInfos [i];
						int gatewayId = int.Parse ((string)userInfo ["gatewayId"]);
						string maxRoleLevel = userInfo ["maxRoleLevel"].ToString ();
						string roleCount = userInfo ["roleCount"].ToString ();
						string roleName = userInfo ["roleName"].ToString ();
						// An entry is kept only if its gatewayId equals some server_ID. The first
						// match wins, and unmatched entries are dropped.
						for (int j = 0; j < mList.serverList.Count; j++) {
							SubServerNode subServer = mList.serverList [j] as SubServerNode;
							if (subServer.server_ID == gatewayId) {
								//服务器存在
								MyServerNode myserver = new MyServerNode ();
								myserver.gatewayId = gatewayId;
								myserver.maxRoleLevel = maxRoleLevel;
								myserver.roleCount = roleCount;
								myserver.roleName = roleName;
								myserver.node = subServer;
								MyList.Add (myserver);
								break;

							}

						}
					}
					m_Ctrl.DoRequestFinish (MyList, lastLogin);
					ShowMyServerBtn ();
				} else {
					HiddenMyServerBtn ();
				}
			} else {
				Debug.Log ("jsonObj is null");
			}

		} catch (System.Exception ex) {
			// A failed parse, such as a non-numeric lastLogin, is caught here and leaves the
			// buttons as they were.
			Debug.Log ("request json invaled " + ex.ToString ());
		}
	}

	private void ShowMyServerBtn ()
	{
		m_MyServerBtn.gameObject.SetActive (true);
		m_MyServerBtn.check = true;
		Vector3 v = m_MoveNode.transform.localPosition;
		// Only the y of the moving node changes; x is kept.
		m_MoveNode.transform.localPosition = new Vector3 (v.x, 3);
	}

	private void HiddenMyServerBtn ()
	{
		m_RecommendBtn.check = true;
		m_MyServerBtn.gameObject.SetActive (false);
		Vector3 v = m_MoveNode.transform.localPosition;
		m_MoveNode.transform.localPosition = new Vector3 (v.x, 77);
	}
}
