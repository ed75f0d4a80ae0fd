/*
 * Runs a role-creation screen. On enable it reads the player table rows and sorts them with
 * RoleSortComparer. Each row is bound to a radio button that sends it to OnChooseProfession.
 * Choosing a profession plays its voice clip, loads or reuses its portrait material, slides
 * m_MoveNode from a start position to a target position with particle effects, and rebuilds the
 * attribute rows as five green or gray pips. Client events are subscribed in OnEnable and removed
 * in OnDisable, which also frees the portrait materials. m_BlockCollider stays active from a
 * selection until the slide finishes.
 */
using UnityEngine;
using System.Collections.Generic;

public class CreateRoleUIController : MonoBehaviour {
	/// <summary>
	/// Indexed by profession id in DoChooseRoleAction, so ids must fall inside this array, as they
	/// must for m_RoleStartPos, m_RolePos, m_RoleScale, m_Lizis and m_FinalLizis.
	/// </summary>
	public string[] roleName = new string[]{
		"login/role/nvjian.png",
		"login/role/nanquan.png",
		"login/role/luoli.png",
		"login/role/qiangshou.png",
	};
	public Color[] professionColor;
	/// <summary>
	/// professionName is indexed by profession id to pick the input sprite name.
	/// </summary>
	public string[] professionFlag, professionName, avatar_resource;
    /// <summary>
    /// Attribute entry i of the parsed text fills attr_label[i - 1].
    /// </summary>
    public UILabel[] attr_label;
	/// <summary>
	/// Only the first three containers are cleared before new pips are added to them.
	/// </summary>
	public GameObject[] nodeList;
    /// <summary>
    /// Needs at least as many entries as the player table has records, since OnEnable indexes it up
    /// to that count.
    /// </summary>
    public UIRadioComplexButton[] mRoleList;
    Material mflagM;
    public UISprite input;
    public UILabel input_data;
    public UILabel profession_name_label;
    public UILabel profession_desc_lable;
    /// <summary>
    /// The profession id chosen last; it is sent with create-role requests and used in the fallback
    /// random name.
    /// </summary>
    int oldProfession;
    public AudioSource speak;
	string promptStr;

	public GameObject back;
    public GameObject RandomName;

    public GameObject m_BlockCollider;
    public GameObject m_MoveNode;
    public UITexture role;
    /// <summary>
    /// Created once per enable cycle and destroyed in OnDisable.
    /// </summary>
    private Material m_RoleMtl;

    //角色出现缩放比
    public Vector3[] m_RoleScale;
    //角色的出现起始位置
    public Vector3[] m_RoleStartPos;
    //角色的移动目标位置
	public Vector3[] m_RolePos;
    //所有的角色的出现粒子
    public GameObject[] m_Lizis;
    //所有的角色的移动完毕就会取消的粒子
    public GameObject[] m_FinalLizis;
    //缓存上一个角色的粒子
    private int m_lastOccupation = -1;

    void Awake() {
		// A missing text leaves the name input empty instead of null.
		promptStr = CDataMgr.GetText(8359);
		input_data.text = promptStr == null? string.Empty: promptStr;
	}

	void Start () {
        Button.SetDelegateToButton(RandomName, SendGetRandomName);
    }

    //发送随机名称请求消息
    void SendGetRandomName()
    {
        CClientSendMessage.SendGetRandomName();
        // Hidden until OnRandomName answers, so only one request is outstanding at a time.
        RandomName.SetActive(false);
    }

    //关闭换形象的粒子
    private void ResetAllLizi()
    {
        for (int i = 0; i < m_Lizis.Length; i++)
        {
            if (m_Lizis[i] != null)
            {
                m_Lizis[i].SetActive(false);
            }
        }
        for (int i = 0; i < m_FinalLizis.Length; i++)
        {
            if (m_FinalLizis[i] != null)
            {
                m_FinalLizis[i].SetActive(false);
            }
        }
        // With -1, the next DoChooseRoleAction skips turning off the particles of a previous role.
        m_lastOccupation = -1;
    }

    //角色材质缓存池
    public Dictionary<string, Material> mRoleMap = new Dictionary<string, Material>();

    void OnEnable () {
        List<RoleNodeData> rndlist = new List<RoleNodeData>();
        int paircount = CDataMgr.Players.GetRecordCount();
        for (int index = 0; index < paircount; index++)
        {
            RoleNodeData roleNodedata = new RoleNodeData();
            roleNodedata.order = CDataMgr.Players.GetDataByNumber<int>(index, PlayerTableFiled.Order);
            roleNodedata.ProfessionId = Client.GetProfessionByPlayerID(CDataMgr.Players.GetDataByNumber<int>(index, PlayerTableFiled.ID));
            roleNodedata.musicStr = CDataMgr.Players.GetDataByNumber<string>(index, PlayerTableFiled.SoundStr);
            rndlist.Add(roleNodedata);
        }
        // Button order follows the comparer's sort rather than the table's record order.
        rndlist.Sort(new RoleSortComparer());


        speak = MainController.mSelf.speak;
        

        // OnDisable destroys and nulls this material, so each new enable builds a fresh one.
        if (m_RoleMtl == null)
        {
            Shader shader1 = Shader.Find("Unlit/Transparent Colored");
            m_RoleMtl = new Material(shader1);
            role.material = m_RoleMtl;
        }

        ResetAllLizi();
        m_BlockCollider.SetActive(false);
        for (int index = 0; index < paircount; index++)
        {
            mRoleList[index].user_data = rndlist[index];
            mRoleList[index].user_data_recvs = new GameObject[1];
            mRoleList[index].user_data_recvs[0] = this.gameObject;
            mRoleList[index].user_data_send_name = "OnChooseProfession";
			RoleListNode rln = mRoleList[index].GetComponent<RoleListNode>();
			rln.SetCreateRoleData(rndlist[index].ProfessionId, true);
        }
		// Set only after every button has its row, and requires at least one record.
		mRoleList[0].check = true;
		// Each subscription here is removed in OnDisable, so re-enabling never attaches a handler
		// twice.
		Singleton<Client>.Instance.RoleListUpdate += OnRoleListUpdate;
        Singleton<Client>.Instance.RoleNameExist += RoleNameExist;
        Singleton<Client>.Instance.GetRandomName += OnRandomName;
	}
    void InitAudioClip(string str)
    {
        // The clip name is passed as user data; InitCallback plays the result.
        Singleton<Client>.Instance.BundleManager.DownLoadMp3(str, InitCallback, str, null);
    }

    void InitCallback(UnityEngine.Object obj, object userData)
    {
        // A result that is not an AudioClip is ignored and the current clip keeps playing.
        AudioClip tempClip = obj as AudioClip;
        if (tempClip != null)
        {
            speak.clip = tempClip;
            speak.Play();
        }
    }

	void OnDisable () {
        Singleton<Client>.Instance.RoleListUpdate -= OnRoleListUpdate;
        Singleton<Client>.Instance.RoleNameExist -= RoleNameExist;
        Singleton<Client>.Instance.GetRandomName -= OnRandomName;

        if (speak != null)
        {
            speak.Stop();
            speak.clip = null;
        }
        // The material is detached from the texture before it is destroyed.
        role.material = null;
        GameObject.Destroy(m_RoleMtl);
        m_RoleMtl = null;
        foreach (KeyValuePair<string, Material> pair in mRoleMap)
        {
            // Cached portrait materials are released and the cache is cleared, so the next enable
            // loads them again.
            UITexture.ReleaseMaterialAndTexture(pair.Value);
        }
        mRoleMap.Clear();
 	}

	void OnChooseProfession(object data) {
        RoleNodeData d = data as RoleNodeData;
        oldProfession = d.ProfessionId;
        InitAudioClip(d.musicStr);
        DoChooseRoleAction(oldProfession);
        input.spriteName = professionName[oldProfession];
        // Texts are found by offset from the profession id: for id 2, the name is 1032, the
        // description 1051 and the attributes 1018.
        profession_name_label.text = CDataMgr.GetText(oldProfession + 1030);
        profession_desc_lable.text = CDataMgr.GetText(oldProfession + 1049);
        string str = CDataMgr.GetText(oldProfession + 1016);
        // The first entry is skipped, and each later entry reads "label,value"; for example
        // "x;Power,3" gives Power with three green pips and two gray ones.
        string[] attr = str.Split(';');
        for (int i = 0; i < 3; i++) {
            nodeList[i].SendMessage("RemoveChildren", SendMessageOptions.DontRequireReceiver);
        }
        for (int i = 1; i < attr.Length; i++) {
            string[] t = attr[i].Split(',');
            attr_label[i - 1].GetComponent<UILabel>().text = t[0];
            int attr_value;
            // A value that fails to parse becomes 0 and shows all gray, while a value above 5
            // still shows only five green pips.
            int.TryParse(t[1], out attr_value);
            for (int x = 0; x < 5; x++) {
                string level_path = string.Empty;
                if (x < attr_value) {
                    level_path = UIPrefabDummy.GetUIPrefabPath("HeroLogin/level_green");
                } else {
                    level_path = UIPrefabDummy.GetUIPrefabPath("HeroLogin/level_gray");
                }
                GameObject go = NGUITools.AddChild(nodeList[i - 1], Resources.Load(level_path) as GameObject);
                // Pips are spaced 21.5 units apart, so the fifth one sits at x = 86.
                go.transform.localPosition = new Vector3(x * 21.5f, 0, 0);
            }
        }
	}

    //执行切换角色的动作
    void DoChooseRoleAction(int occupation)
    {
        // Blocks input until MoveFinish runs after the slide.
        m_BlockCollider.SetActive(true);
        string roleStr = roleName[occupation];
        m_MoveNode.transform.localPosition = m_RoleStartPos[occupation];
        // Only the previous role's particles need turning off, since only they were turned on.
        if (m_lastOccupation != -1)
        {
            m_FinalLizis[m_lastOccupation].SetActive(false);
            m_Lizis[m_lastOccupation].SetActive(false);           
        }
        m_lastOccupation = occupation;

        //把材质缓存起来
        if (mRoleMap.ContainsKey(roleStr)) {
            role.material = mRoleMap[roleStr];
            Delay(role, occupation);
        } else {
            role.material = Singleton<TextureMgr>.Instance.GetOtherMaterial(roleStr, role, TextureMgr.TextureResizeType.NotResize, delegate {
                Delay(role, occupation);
            });
            mRoleMap.Add(roleStr, role.material);
        }
    }

    //延迟一下再做出现效果
    void Delay(UITexture role, int occupation)
    {
        role.transform.localScale = m_RoleScale[occupation];
        m_Lizis[occupation].SetActive(true);
        // Waits 0.1 seconds, then starts the slide and schedules the final particles.
        TweenWait.Begin(m_MoveNode, delegate
        {
            PlayEffect(role, occupation);
            Before0_5(occupation);
        }, 0.1f);
    }

    void Before0_5(int occupation)
    {
        // The final particles start AheadTime before the slide ends: with a speed of 1.0 they
        // start at 0.8 seconds, or at 0.9 for occupation 1.
        float AheadTime = 0.2f;

        if (occupation == 1)
        {
            AheadTime = 0.1f;
        }

        TweenWait.Begin(this.gameObject, delegate
        {
            m_FinalLizis[occupation].SetActive(true);

        }, CPlayerConfig.CreatPlayerSpeed - AheadTime);
    }

    //执行出现效果
    void PlayEffect(UITexture role, int occupation)
    {
        // The decelerating slide lasts CreatPlayerSpeed and calls MoveFinish on this object when
        // it finishes.
        TweenPosition pos = TweenPosition.Begin(m_MoveNode, CPlayerConfig.CreatPlayerSpeed, m_RolePos[occupation]);
        pos.method = UITweener.Method.Decelerate;
        pos.eventReceiver = this.gameObject;
        pos.callWhenFinished = "MoveFinish";
    }

    //移动完成后的回调
    void MoveFinish()
    {
        m_BlockCollider.SetActive(false);
    }

	void OnCreateRole() {
		Debug.Log("OnCreateRole");
		// PlayerPrefs.GetInt returns 0 when "lastServerNum" was never stored.
		CClientSendMessage.SendCreateRole(oldProfession, PlayerPrefs.GetInt("lastServerNum"));
	}

	void OnRoleListUpdate(bool init) {
		// In direct-create mode the last role in the list is entered; otherwise the back button's
		// OnClick is sent.
		if (GameDefine.bIsDirectCreateAndPlay) {
			if (Client.RoleList.Count > 0) {
				CClientSendMessage.SendEnter(Client.RoleList[Client.RoleList.Count - 1].role_id);
			}
		} else {
			back.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		}
	}
    //服务器返回的随机名称
	void OnRandomName(string name) {
        // An empty name falls back to the profession name followed by a random number from 0 to
        // 999, for example the name followed by 427.
        if (string.IsNullOrEmpty(name))
            input_data.text = string.Format("{0}{1:d}",
                CDataMgr.GetText(oldProfession + 1030),
                new System.Random().Next(0, 1000));
        else
            input_data.text = name;

        RandomName.SetActive(true);
	}

    void Back()
    {
        // Returns to role selection when any role exists, and to the login screen otherwise.
        if(Client.RoleList != null&& Client.RoleList.Count > 0)
        {
            MainController.mSelf.GoChooseRole();
        }
        else
        {
            MainController.mSelf.GoLoginUI();
        }
    }

    void RoleNameExist()
    {
        // Sends the same create-role request again with the stored profession and server number.
        CClientSendMessage.SendCreateRole(oldProfession, PlayerPrefs.GetInt("lastServerNum"));
    }
}
