/*
 * Shows the player's servers as a two-column grid of draggable radio nodes with role counts, plus
 * one last-login node. Picking any node sends OnChooseServer here, which passes the SubServerNode
 * to the LoginUIController given to SetData. SetData must therefore run before any pick. Disabling
 * the object asks m_MoveNode to run RemoveChildren.
 */
using UnityEngine;
using System.Collections;

public class ServerListMe : MonoBehaviour
{
	public GameObject m_MoveNode;
	public GameObject m_LastNode;
	public GameObject m_PlayerPrefab;
	public GameObject m_NodePrefab;
	public GameObject m_RightNode;
	
	private LoginUIController loginUI;
	
	private float height = 68;
	private float width = 260;
	private float hSpace = 10;
	private float vSpace = 8;

	public void SetLastLogin (int lastLogin)
	{
		bool ifHaveThisServer = false;
		ServerlistAnalyse mList = Singleton<Client>.Instance.ServerlistResult;
		// If no server ID equals lastLogin, the last-login node is hidden.
		for (int i = 0; i < mList.serverList.Count; i++) {
			SubServerNode subServer = mList.serverList [i] as SubServerNode;
			if (subServer.server_ID == lastLogin) {
				UILabel l = m_LastNode.GetComponentInChildren<UILabel> ();
				if (l != null) {
					l.text = subServer.server_name;
				}
				UIRadioButton radioBtn = m_LastNode.GetComponent<UIRadioButton> ();
				radioBtn.user_data_recvs = new GameObject[1];
				radioBtn.user_data_recvs [0] = gameObject;
				radioBtn.user_data_send_name = "OnChooseServer";
				radioBtn.user_data = subServer;
				ifHaveThisServer = true;
				break;
			}
		}
		if (!ifHaveThisServer) {
			m_LastNode.SetActive (false);
		}
	}

	public void SetData (ArrayList list, LoginUIController loginUI, float h, float w, float hs, float vs)
	{
		this.loginUI = loginUI;

		height = h;
		width = w;
		hSpace = hs;
		vSpace = vs;
		for (int i = 0; i < list.Count; i++) {
			// Nodes fill two per row, so index 3 goes to row 1, column 1.
			int row = i / 2;
			int col = i % 2;
			MyServerNode myServer = list [i] as MyServerNode;
			AddNode (row, col, myServer.node, m_MoveNode, myServer.roleCount);
		}
	}
	
	public void Show (bool bShow)
	{
		gameObject.SetActive (bShow);
	}

	private void AddNode (int row, int col, SubServerNode node, GameObject parentNode, string roleCount)
	{
		GameObject g = NGUITools.AddChild (parentNode, m_NodePrefab);
		// With w 260, hs 10, h 68 and vs 8, row 1, column 1 lands at (270, -76).
		g.transform.localPosition = new Vector3 (col * (width + hSpace), -row * (height + vSpace));
		UIDragObject drag = g.GetComponent<UIDragObject> ();
		drag.target = parentNode.transform;
		UILabel l = g.GetComponentInChildren<UILabel> ();
		if (l != null) {
			l.text = node.server_name;
		}
		UIRadioButton radioBtn = g.GetComponent<UIRadioButton> ();
		radioBtn.user_data_recvs = new GameObject[1];
		radioBtn.user_data_recvs [0] = gameObject;
		radioBtn.user_data_send_name = "OnChooseServer";
		radioBtn.user_data = node;

		GameObject playerGm = NGUITools.AddChild (g, m_PlayerPrefab);
		playerGm.transform.localPosition = new Vector3 (82, 0);
		UILabel roleCountLbl = playerGm.GetComponentInChildren<UILabel> ();
		if (roleCountLbl != null) {
			// A role count of 3 is shown as x3.
			roleCountLbl.text = "x" + roleCount;
		}
	}
	
	private void OnChooseServer (object data)
	{
		// The cast throws if data is not a SubServerNode; both senders in this class pass one.
		loginUI.currentServer ((SubServerNode)data);
	}
	
	void OnDisable ()
	{
		// DontRequireReceiver avoids an error when nothing on m_MoveNode handles RemoveChildren.
		m_MoveNode.SendMessage ("RemoveChildren", SendMessageOptions.DontRequireReceiver);
	}
}
