/*
 * Base row for friend lists: fills name, level, power, head image and occupation labels, stores
 * the friend's id in RoleId, and handles click selection. A click marks the row selected, clears
 * selection on sibling cells under the same parent, and requests the player's details. The answer
 * returns through the Client GetPlayerDetail event, and only the cell whose RoleId matches opens
 * PlayerEquipUI. SetPlayerInfo can also wire drag targets so dragging the row moves a panel and a
 * scroll handle.
 */
using UnityEngine;
using net_protocol;

/// <summary>
/// 好友的简易信息基类，统一用来显示基本信息，在新的底图中使用
/// </summary>
public class FriendInfoBaseCell : BaseTableViewCell
{
    public RoleHeadImageData RoleHead;
    public UILabel RoleName;
    public UILabel RoleOccupation;
    public UILabel RoleLevel;
    public UILabel RolePower;

    /// <summary>
    /// Key that matches server events and requests to this row; set only by SetPlayerBaseInfo.
    /// </summary>
    public long RoleId { get; set; }

    private bool mSelected;
    private GameObject m_SelectedBack = null;
    private static readonly string SelectBackPath = "FriendChoiceBack";

    public PBFriend mFriend;
       
    public virtual void SetPlayerInfo(PBFriend friendInfo, GameObject dragPanelObject, GameObject scrollBtn = null)
    {
        if (friendInfo == null)
        {
            return;
        }

        mFriend = friendInfo;
        SetPlayerBaseInfo(friendInfo.role_name, friendInfo.level, friendInfo.combat_power, friendInfo.roleId,friendInfo.occupation,friendInfo.upgraded_occupation);

        RoleOccupation.text = WDB_Title.getProfessionName(Client.ClientRole.occupation);
        if (friendInfo.upgraded_occupation >= 0)
        {
            RoleOccupation.text = WDB_Title.getProfessionName(friendInfo.upgraded_occupation);
        }
        else 
        {
            RoleOccupation.text = WDB_Title.getProfessionName(friendInfo.occupation); 
        }
        if (scrollBtn != null)
        {
            InitDragTarget(dragPanelObject, scrollBtn);
        }
       
    }    
     void OnEnable()
    {
        Singleton<Client>.Instance.GetPlayerDetail += new Client.OnGetPlayerDetail(OnGetPlayerDetail);
    }

    void OnDisable()
    {
        Singleton<Client>.Instance.GetPlayerDetail -= new Client.OnGetPlayerDetail(OnGetPlayerDetail);
    }

    void OnGetPlayerDetail(OtherPlayerInfo info)
    {
        // Every enabled cell receives the event, so the id check keeps each visible row from
        // opening its own detail window.
        if (info.PlayerId == RoleId)
        {
            PlayerEquipController.PreSetPlayerInfo(info);
            Client.DoUINodeShow("PlayerEquipUI", true);
        }
    }

    void OnClick()
    {
        if (!mSelected)
        {
            Set(true);
        }

        OnFriendDetailBtn();
    }

    void Set(bool state)
    {
        mSelected = state;
        if (mSelected)
        {
            if (m_SelectedBack == null)
            {
                // Created lazily from the FriendChoiceBack prefab path on first selection, then
                // reused and only toggled active.
                m_SelectedBack = NGUITools.AddChildByPath(SelectBackPath, gameObject);
                m_SelectedBack.transform.localPosition = new Vector3(-10.6f, 53.46f, 0);
            }
            GameObjectOperator.SetGameObjectActive(m_SelectedBack);

        }
        else
        {
            GameObjectOperator.SetGameObjectUnActive(m_SelectedBack);
        }

        // 如果选中，View下的其它cell全部设置为非选择状态
        if (mSelected)
        {
            // Selection is exclusive among cells under the same parent; the Set(false) calls do
            // not loop again because this block runs only when selecting.
            FriendInfoBaseCell[] cells = transform.parent.GetComponentsInChildren<FriendInfoBaseCell>();
            for (int i = 0; i < cells.Length; i++)
            {
                if (cells[i] != this)
                {
                    cells[i].Set(false);
                }
            }
        }
    } 

    void OnFriendDetailBtn()
    {
        CClientSendMessage.SendGetPlayerDetail(RoleId);
    }

    /// <summary>
    /// 设置基础显示信息
    /// </summary>
    public void SetPlayerBaseInfo(string name, int level, int combat, long roleId, int occupation, int upgraded_occupation)
    {
        RoleName.text = name;
        RoleLevel.text = level.ToString();
        RolePower.text = combat.ToString();
        RoleId = roleId;
        // -1 leaves the head image unchanged, and an equal profession skips a redundant update.
        if (RoleHead.Profession != occupation && occupation!=-1)
        {
            RoleHead.SetProfession(occupation);
        }
        
        // An upgraded occupation of 0 or more wins over the base one: upgraded -1 with occupation
        // 3 shows the name for 3.
        if (upgraded_occupation >= 0)
        {
            RoleOccupation.text = WDB_Title.getProfessionName(upgraded_occupation);
        }
        else
        {
            RoleOccupation.text = WDB_Title.getProfessionName(occupation);
        }
    }

    private UIDragObject scrollDragObjet;
    private UIDragObject targetDragObject;
    /// <summary>
    /// 初始化拖动
    /// </summary>
    private void InitDragTarget(GameObject dragPanelObject, GameObject scrollBtn)
    {
        if (targetDragObject == null)
        {
            // Expects the cell to already carry a UIDragObject, which drags dragPanelObject; a
            // second one is added for the scroll handle, and both are cached so repeated calls
            // reuse them.
            targetDragObject = gameObject.GetComponent<UIDragObject>();
        }
        targetDragObject.backTop = true;
        targetDragObject.target = dragPanelObject.transform;
        if (scrollDragObjet == null)
        {
            scrollDragObjet = gameObject.AddComponent<UIDragObject>();
        }
        scrollDragObjet.target = scrollBtn.transform;
        // Scale (0, -1, 0) moves the scroll handle only vertically and opposite to the drag, kept
        // inside the panel.
        scrollDragObjet.scale = new Vector3(0, -1, 0);
        scrollDragObjet.restrictWithinPanel = true;
    }
    
}
