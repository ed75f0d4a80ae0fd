/*
 * Fills the right-hand server list pane in response to ServerListController events. Choosing
 * recommended servers or a server group clears and refills a two-column grid of radio buttons from
 * the client's server list. Choosing my servers hands the list cached by RequestFinish to the
 * my-server node and hides this pane. A button press sends OnChooseServer back to this object with
 * its server node. Handlers are attached in Awake and removed in OnDestroy, so events still arrive
 * while the pane is inactive, which lets them reactivate it.
 */
using System.Collections;
using ProtoBuf;
using UnityEngine;

public class ServerlistRight : MonoBehaviour
{
    public float height = 54f;

    public float width = 260f;

    public float hSpace = 10f;

    public float vSpace = 8f;

    public float startY = -36f;

    public ServerListMe m_MyServerNode;

    public ServerListController m_Ctrl;

    public GameObject m_NodePrefab;

    public GameObject m_RecommendNode;

    public GameObject m_NormalNode;

    private LoginUIController loginUI;

    /// <summary>
    /// Captured once in Awake from the client's server list result.
    /// </summary>
    private ServerlistAnalyse mList;

    private ArrayList MyList = new ArrayList();

    private int m_LastLogin;

    private void Awake()
    {
        this.m_Ctrl.ChooseMyServer += new ServerListController.OnChooseMyServer(this.ChooseMyServer);
        this.m_Ctrl.ChooseRecommendServer += new ServerListController.OnChooseRecommondServer(this.ChooseRecommendServer);
        this.m_Ctrl.ChooseSubServer += new ServerListController.OnChooseSubServer(this.ChooseSubServer);
        this.m_Ctrl.RequestFinish += new ServerListController.OnRequestFinish(this.RequestFinish);
        this.loginUI = MainController.mSelf.m_Login;
        this.mList = Singleton<Client>.Instance.ServerlistResult;
    }

    private void OnDestroy()
    {
        this.m_Ctrl.ChooseMyServer -= new ServerListController.OnChooseMyServer(this.ChooseMyServer);
        this.m_Ctrl.ChooseRecommendServer -= new ServerListController.OnChooseRecommondServer(this.ChooseRecommendServer);
        this.m_Ctrl.ChooseSubServer -= new ServerListController.OnChooseSubServer(this.ChooseSubServer);
        this.m_Ctrl.RequestFinish -= new ServerListController.OnRequestFinish(this.RequestFinish);
    }

    private void RequestFinish(ArrayList list, int lastLogin)
    {
        // Kept until the next ChooseMyServer, which passes them to the my-server node.
        this.MyList = list;
        this.m_LastLogin = lastLogin;
    }

    private void ChooseMyServer()
    {
        this.m_RecommendNode.SetActive(false);
        this.m_NormalNode.SetActive(false);
        this.SetMyServerData();
    }

    private void ChooseRecommendServer()
    {
        if (!base.gameObject.activeSelf)
        {
            base.gameObject.SetActive(true);
        }
        this.m_RecommendNode.SetActive(true);
        this.m_NormalNode.SetActive(false);
        this.m_MyServerNode.Show(false);
        this.m_RecommendNode.SendMessage("RemoveChildren", SendMessageOptions.DontRequireReceiver);
        int slot = 0;
        for (int i = 0; i < this.mList.serverList.Count; i++)
        {
            SubServerNode node = this.mList.serverList[i] as SubServerNode;
            // Candidates are filtered on is_recom equal to 0, and slot counts only the buttons
            // actually placed, so a failed add leaves no gap.
            if (node.is_recom == 0)
            {
                // Slots fill left to right in rows of two, so slot 3 is row 1, column 1.
                int row = slot / 2;
                int col = slot % 2;
                if (this.AddNode(row, col, node, this.m_RecommendNode))
                {
                    slot++;
                }
            }
        }
    }

    private bool AddNode(int row, int col, SubServerNode node, GameObject parentNode)
    {
        bool result;
        if (parentNode != null && this.m_NodePrefab != null)
        {
            GameObject button = NGUITools.AddChild(parentNode, this.m_NodePrefab);
            // With the default sizes, row 1 column 1 lands at x = 1 × 270 = 270 and y = -1 × 62 -
            // 36 = -98.
            button.transform.localPosition = new Vector3((float)col * (this.width + this.hSpace), -(float)row * (this.height + this.vSpace) + this.startY);
            UIDragObject drag = button.GetComponent<UIDragObject>();
            drag.target = parentNode.transform;
            UILabel label = button.GetComponentInChildren<UILabel>();
            if (label != null)
            {
                label.text = this.loginUI.serverText(node);
            }
            UIRadioButton radio = button.GetComponent<UIRadioButton>();
            radio.user_data_recvs = new GameObject[]
            {
                base.gameObject
            };
            // The radio button sends OnChooseServer to this object with the server node as its
            // data.
            radio.user_data_send_name = "OnChooseServer";
            radio.user_data = node;
            result = true;
        }
        else
        {
            result = false;
        }
        return result;
    }

    private void ChooseSubServer(ServerNode node)
    {
        if (node != null)
        {
            if (!base.gameObject.activeSelf)
            {
                base.gameObject.SetActive(true);
            }
            this.m_RecommendNode.SetActive(false);
            this.m_MyServerNode.Show(false);
            // A grid that was inactive is only shown; a grid already shown is cleared first.
            if (!this.m_NormalNode.activeSelf)
            {
                this.m_NormalNode.SetActive(true);
            }
            else
            {
                this.m_NormalNode.SendMessage("RemoveChildren");
            }
            int slot = 0;
            // Covers list indices from start up to, but not including, end.
            for (int i = node.start; i < node.end; i++)
            {
                SubServerNode subNode = this.mList.serverList[i] as SubServerNode;
                int row = slot / 2;
                int col = slot % 2;
                if (this.AddNode(row, col, subNode, this.m_NormalNode))
                {
                    slot++;
                }
            }
        }
    }

    private void OnChooseServer(object data)
    {
        this.loginUI.currentServer((SubServerNode)data);
    }

    private void SetMyServerData()
    {
        this.m_MyServerNode.Show(true);
        this.m_MyServerNode.SetData(this.MyList, this.loginUI, this.height, this.width, this.hSpace, this.vSpace);
        this.m_MyServerNode.SetLastLogin(this.m_LastLogin);
        // The pane stays hidden until a recommended or sub-server choice reactivates it.
        base.gameObject.SetActive(false);
    }
}
