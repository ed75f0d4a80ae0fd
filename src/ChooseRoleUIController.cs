/*
 * Drives the role selection screen: it fills a fixed set of radio buttons from Client.RoleList,
 * preselects the last played role or else the highest level one, and animates a role portrait per
 * occupation. OnEnable builds the list and subscribes to Client events, and OnDisable unsubscribes
 * and releases every cached portrait material. Picking a button calls OnChooseRole, which starts a
 * chain: DoChooseRoleAction, then Delay, then PlayEffect and Before0_5, then MoveFinish. The chain
 * blocks input while the portrait moves. StartGame and the two step delete flow act on the role
 * stored by the last pick.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ChooseRoleUIController : MonoBehaviour
{
    /// <summary>
    /// Portrait paths indexed by occupation, like m_RoleScale, m_RoleStartPos, m_RolePos, m_Lizis
    /// and m_FinalLizis, so every occupation value needs an entry in each array.
    /// </summary>
    public string[] roleName = new string[] { "login/role/nvjian.png", "login/role/nanquan.png", "login/role/luoli.png", "login/role/qiangshou.png" };

    public GameObject RoleNode;
    //老角色
    private net_protocol.PBRoleSummary oldRole;
    //当前选择的角色ID
    private long mCurrentRoleId = 0;
    //队列中最后选择的项
    private RoleListNode mLastChooseItem;
    //子节点
    public RoleListNode[] RoleList;
	public UIRadioComplexButton[] mRoleList;

    //最大级别
    private int big_level = 0;
    //which level is the largest,this chooseIndex is the display role
    private int chooseIndex = 0;

    public Vector3[] m_RoleScale;
    public Vector3[] m_RoleStartPos;
    public Vector3[] m_RolePos;
    public GameObject m_BlockCollider;
    public GameObject[] m_Lizis;
    public GameObject m_MoveNode;
    public GameObject m_RoleListParent;
    public GameObject[] m_FinalLizis;

    public UITexture role;

    private Material m_RoleMtl;

    /// <summary>
    /// -1 means no occupation's particles are showing, so DoChooseRoleAction has nothing to hide.
    /// </summary>
    private int m_lastOccupation = -1;//上一次的职业

    /// <summary>
    /// Cache of loaded portrait materials keyed by path; this component releases them all in
    /// OnDisable.
    /// </summary>
    public Dictionary<string, Material> mRoleMap = new Dictionary<string, Material>();

    private Vector3 m_InitPos = Vector3.zero;

	public UILabel AccountLbl;

    void Awake()
    {
        // Captured once so every OnEnable and scroll offset starts from the designer's list
        // position.
        m_InitPos = m_RoleListParent.transform.localPosition;
    }

    void OnEnable()
    {
        m_RoleListParent.transform.localPosition = m_InitPos;
        m_BlockCollider.SetActive(false);

        // The placeholder material is built once and kept across enable cycles, unlike the cached
        // portraits.
        if (m_RoleMtl == null)
        {
            Shader shader = Shader.Find("Unlit/Transparent Colored");
            m_RoleMtl = new Material(shader);
        }

        ResetAllLizi();
        OnRoleListUpdate(true);

        Client.Instance.RoleListUpdate += OnRoleListUpdate;
        Client.Instance.RoleSummary += RoleSummary;

		AddAccountAndPassword();


    }

	private void AddAccountAndPassword(){
		if (PlatformSDKConfig.lkAccountSystem) {
			AccountLbl.text = CDataMgr.GetText(7256) + "  " + PlayerPrefs.GetString("arther_user");
		} else {
			AccountLbl.text = string.Empty;
		}
	}



    private void ResetAllLizi()
    {
        for (int i = 0; i < m_Lizis.Length; i++)
        {
            if (m_Lizis[i] != null)
                m_Lizis[i].SetActive(false);
        }
        for (int i = 0; i < m_FinalLizis.Length; i++)
        {
            if (m_FinalLizis[i] != null)
                m_FinalLizis[i].SetActive(false);
        }

        m_lastOccupation = -1;  
    }

    void OnDisable()
    {
        Client.Instance.RoleListUpdate -= OnRoleListUpdate;
        Client.Instance.RoleSummary -= RoleSummary;


		// Releases the portraits loaded since the last enable; clearing the map afterwards forces
		// a reload next time.
		foreach (KeyValuePair<string, Material> kv in mRoleMap) {
			UITexture.ReleaseMaterialAndTexture(kv.Value);
		}

        mRoleMap.Clear();
    }


    void RoleSummary()
    {
        OnRoleListUpdate(true);
    }

    /// <summary>
    /// init is true from OnEnable and RoleSummary; only a false call unchecks every button and
    /// jumps to role creation when the list is empty.
    /// </summary>
    void OnRoleListUpdate(bool init)
    {

        if (Client.RoleList == null)
            return;

        if (!init)
        {
            for (int i = 0; i < mRoleList.Length; i++)
            {
                mRoleList[i].check = false;
            }

            if (Client.RoleList != null && Client.RoleList.Count <= 0)
            {
                MainController.mSelf.GoCreateRole();
                return;
            }
        }

        // 最后登录的角色
        string roleId = PlayerPrefs.GetString("lastRoleId");
        bool find = false;
        // find max level
        big_level = 0;
        chooseIndex = 0;
        List<net_protocol.PBRoleSummary> lst = Client.RoleList;
        if (Client.RoleList.Count > 0 && lst != null)
        {
            int index = 0;
            foreach (net_protocol.PBRoleSummary sm in lst)
            {
                // Roles beyond the number of buttons get no slot, but the loop still visits them.
                if (index >= mRoleList.Length)
                    continue;

                RoleListNode script = mRoleList[index].gameObject.GetComponent<RoleListNode>();
				script.SetData(sm.role_id, sm.role_name, sm.occupation, sm.level, sm.bind_name_flag);

                // Each button sends its PBRoleSummary to OnChooseRole on this object when picked.
                mRoleList[index].user_data_recvs = new GameObject[1];
                mRoleList[index].user_data_recvs[0] = this.gameObject;
                mRoleList[index].user_data = sm;
                mRoleList[index].user_data_send_name = "OnChooseRole";

                if (sm.level > big_level)
                {
                    big_level = sm.level;
                    chooseIndex = index;
                }

                if (!string.IsNullOrEmpty(roleId))
                {
                    if (roleId.Equals(sm.role_id.ToString()))
                    {
                        find = true;
                        mRoleList[index].check = true;
                        // Scrolls so a slot past the third stays visible; for slot 4 the list
                        // moves up by (4-2)*125 = 250 units.
                        if (index > 2)
                        {
                            Vector3 localPos = m_InitPos;
                            localPos.y += (index - 2) * 125;
                            m_RoleListParent.transform.localPosition = localPos;
                        }
                        else
                        {
                            m_RoleListParent.transform.localPosition = m_InitPos;
                        }
                    }
                }

                index++;
            }

            //将剩余的几个置空
            //清除掉原来的，重新初始化
            int roleCount = Client.RoleList.Count;
            // Slots without a role get zeroed display data and null user_data, so picking them
            // does nothing in OnChooseRole.
            if (roleCount < mRoleList.Length)
            {
                index = roleCount;
                for (; index < mRoleList.Length; index++)
                {
                    mRoleList[index].user_data = null;
                    RoleListNode script = mRoleList[index].gameObject.GetComponent<RoleListNode>();
					script.SetData(0, string.Empty, 0, 0, 0);
                }
            }

            // Falls back to the highest level role when no last role id is stored or it is no
            // longer in the list.
            if (string.IsNullOrEmpty(roleId) || !find)
            {
                mRoleList[chooseIndex].check = true;
                if (chooseIndex > 2)
                {
                    Vector3 localPos = m_InitPos;
                    localPos.y += (chooseIndex - 2) * 125;
                    m_RoleListParent.transform.localPosition = localPos;
                }
                else
                {
                    m_RoleListParent.transform.localPosition = m_InitPos;
                }
            }
        }
        else 
        {
            // 无角色 刷新界面，显示为初始可创建角色状态
            for (int i = 0; i < RoleList.Length; i++)
            {
				RoleListNode script = mRoleList [i].gameObject.GetComponent<RoleListNode> ();
				script.SetData(0, string.Empty, 0, 0, 0);

                mRoleList[i].user_data_recvs = new GameObject[1];
                mRoleList[i].user_data_recvs[0] = this.gameObject;
                mRoleList[i].user_data = null;
            }
            mRoleList[0].check = false;
        }
    }

    //队列中最后选择的项
    void OnChooseRole(object user_data)
    {
        // Empty slots carry null user_data and are ignored here.
        if (user_data != null)
        {
            oldRole = user_data as net_protocol.PBRoleSummary;
            mCurrentRoleId = oldRole.role_id;

            DoChooseRoleAction(oldRole.occupation);
        }
    }

    void DoChooseRoleAction(int occupation)
    {
        // The collider blocks further input until MoveFinish hides it after the move tween.
        m_BlockCollider.SetActive(true);
        m_MoveNode.transform.localPosition = m_RoleStartPos[occupation];

        // Hides the previous occupation's particles before the new ones are recorded and shown.
        if (m_lastOccupation != -1)
        {
            m_FinalLizis[m_lastOccupation].SetActive(false);
            m_Lizis[m_lastOccupation].SetActive(false);
        }
        m_lastOccupation = occupation;

        // Shows the placeholder until the cached or newly loaded portrait is assigned.
        role.material = m_RoleMtl;

        string url = roleName[occupation];
        // A cached portrait is applied and animated at once; otherwise the loader's callback
        // starts the animation once the texture is ready.
        if (mRoleMap.ContainsKey(url))
        {
            role.material = mRoleMap[url];
            Delay(role ,occupation);
        }
        else
        {
            role.material = TextureMgr.Instance.GetOtherMaterial(url, role, TextureMgr.TextureResizeType.NotResize,
                delegate()
                {
                     Delay(role, occupation);
                });

            // Caches what GetOtherMaterial returned, so later picks of this occupation skip
            // loading.
            mRoleMap.Add(url, role.material);
        }

    }

	private void Delay(UITexture role,int occupation)
    {  
		role.transform.localScale = m_RoleScale [occupation];

		m_Lizis [occupation].SetActive (true);
        // Waits 0.1 seconds, then starts the move tween and the final particle timer together.
        TweenWait.Begin(m_MoveNode, delegate
        {
			PlayEffect (role,occupation);
			Before0_5(occupation);
		},0.1f);
	}

	private void Before0_5(int occupation)
	{
		// Times the final particles to appear just before the move ends. If CreatPlayerSpeed were
		// 0.5 they would show at 0.3 seconds, or 0.4 for occupation 1.
		float delayTime = 0.2f;
		if(occupation == 1)
		{
			delayTime = 0.1f;
		}

		TweenWait.Begin (gameObject, delegate {
			m_FinalLizis [occupation].SetActive (true);
		}, CPlayerConfig.CreatPlayerSpeed - delayTime);
	} 


	private void PlayEffect(UITexture role,int occupation)
    { 
        // Eases the portrait node from its start position to the occupation's target over
        // CreatPlayerSpeed. MoveFinish is invoked by name on this object when it ends.
        TweenPosition pos = TweenPosition.Begin(m_MoveNode, CPlayerConfig.CreatPlayerSpeed, m_RolePos[occupation]);
        pos.method = UITweener.Method.Decelerate;
        pos.eventReceiver = this.gameObject;
        pos.callWhenFinished = "MoveFinish";
    }

    void MoveFinish()
    {
        m_BlockCollider.SetActive(false);
    }


    void StartGame()
    {
        // Zero means no role has been picked since this component was created, so nothing is sent.
        if (mCurrentRoleId != 0)
        {
            CClientSendMessage.SendEnter(mCurrentRoleId);
        }
    }

    #region---删除角色

    void OnDelRole()
    {
        // oldRole is set only by OnChooseRole, so deletion needs a role picked first.
        if (Client.RoleList == null || Client.RoleList.Count <= 0 || oldRole == null)
            return;

        string roleName = oldRole.role_name;
		// Unless the flag is 1, the prompt shows the occupation's default name from the player
		// table, read at row roleID - 1.
		if (oldRole.bind_name_flag != 1)//是否已绑定角色名
		{
			int roleID = Client.GetPlayerByProfession(oldRole.occupation);
			roleName = CDataMgr.Players.GetDataByNumber<string>(roleID - 1, PlayerTableFiled.Name);
		}
			
        MessageBox mb = new MessageBox();
        mb.Show(string.Format(CDataMgr.GetText(EClientText.E_CT_314), roleName), this.gameObject, delegate()
        {
            // The first confirmation only opens the second one; the delete request is sent only
            // from the second dialog.
            OnReComfirmDelRole(oldRole.role_id);
        },null);
    }

    private void OnReComfirmDelRole(long roleId)
    {
        MessageBox mb = new MessageBox();
        // SendDeleteRole is the second callback passed to Show, so it runs only from that second
        // action of the dialog.
        mb.Show(CDataMgr.GetText(30147), this.gameObject, null, delegate()
        {
            CClientSendMessage.SendDeleteRole(roleId);
        }, CDataMgr.GetText(5), CDataMgr.GetText(4), UIWidget.Pivot.Center, ToolTipButton.BackStyle.CommonBlack, ToolTipButton.BackStyle.CommonBlack);
    }

    #endregion


    void GoLoginUI()
    {
        MainController.mSelf.GoLoginUI();
    }

    void GoCreateRole()
    {
        MainController.mSelf.GoCreateRole();
    }
}
