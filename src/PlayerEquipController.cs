/*
 * A popup showing another player's equipment, name, level, combat power, rendered avatar and an
 * add/remove-friend button. The data must be handed over through the static PreSetPlayerInfo
 * before the panel starts, because Start reads the static info field and does nothing if it is
 * null. Start fills the equipment cells and labels. Only when the parent carries a
 * UIParentMessageContainer does it take the avatar renderer from the container's first referenced
 * object and the detail panel from its second. It then sets up the friend button and the avatar
 * texture and opens the detail view. OnDestroy empties the shared info and hides the avatar.
 */
using net_protocol;
using System.Collections;
using UnityEngine;

public class PlayerEquipController : MonoBehaviour
{
    public EquipBaseItemCell[] EquipItemCells;
    public UILabel PlayerNameLbl;
    public UILabel PlayerLevelLbl;
    public UILabel PlayerCombatNumLbl;
    public UILabel AddAndDel;
    public PlayerEquipShowController role_avatar;
    public UITexture m_ShowTex;
    public GameObject AllNode;

    private GameObject mPlayerDetailUI;
    private static OtherPlayerInfo info;
    public GameObject m_DetailUI;
    public GameObject AddAndDelBtn;

    public CenterMultiWidget PowerLblCenterer;

    public static void PreSetPlayerInfo(OtherPlayerInfo info)
    {
        PlayerEquipController.info = info;
    }

    void Start()
    {
        if (info == null) return;
        if (info.ItemList != null)
        {
            for (int i = 0; i < EquipItemCells.Length; i++)
            {
                // Each item goes to the cell whose index equals its part id. Items whose part id
                // is outside the array are not shown, and a later item with the same part replaces
                // an earlier one.
                for (int j = 0; j < info.ItemList.Count; j++)
                {
                    if (info.ItemList[j].Const.GetPartID() == i)
                    {
                        EquipItemCells[i].SetItem(info.ItemList[j]);
                    }
                }
            }
        }
        PlayerNameLbl.text = info.RoleName;
        // Text 1005 is a format string that receives the level as {0}.
        PlayerLevelLbl.text = string.Format(CDataMgr.GetText(1005), info.PlayerAttr.level);
        PlayerCombatNumLbl.text = info.PlayerAttr.combat_power.ToString();
        PowerLblCenterer.RePos();
        UIParentMessageContainer container = transform.parent.GetComponent<UIParentMessageContainer>();
        if (container == null) return;

        AllNode.SetActive(true);
        // Must be assigned before SetShowAvatar, which drives role_avatar.
        role_avatar = container.RefObject[0].GetComponent<PlayerEquipShowController>();

        SetFriendBtn();
        SetShowAvatar();
        // Assigned before OnOpenRoleDetail, which reads activeSelf on it.
        mPlayerDetailUI = container.RefObject[1];
        StartCoroutine("WaitToShow");
        OnOpenRoleDetail();
    }

    private IEnumerator WaitToShow()
    {
        // Returning a plain value from a Unity coroutine resumes it on the next frame, so AllNode
        // is activated again one frame later.
        yield return 5;
		AllNode.SetActive(true);
    }

    void OnDestroy()
    {
        if (info != null)
        {
            if (info.ItemList != null) info.ItemList.Clear();
            info.ItemList = null;
            info.PlayerAttr = null;
            info.RoleName = string.Empty;
        }
        GameObjectOperator.SetGameObjectUnActive(role_avatar);
    }

    void OnClose()
    {
        transform.parent.transform.localPosition = new Vector3(0, 0, -20);
        mPlayerDetailUI.SetActive(false);
    }

    private void OnOpenRoleDetail()
    {
        // If the detail panel is already open, the battle stats are not preset again.
        if (mPlayerDetailUI.activeSelf) return;
        BaseAttr.PreSetBattle(info.PlayerAttr);

        GameObjectOperator.SetGameObjectActive(m_DetailUI);
    }

    void MoveBack()
    {
        float time = 0.25f;
        TweenPosition twposition = TweenPosition.Begin(gameObject.transform.parent.gameObject, time, new Vector3(0f, 0f, 0f));
        twposition.method = UITweener.Method.Linear;
    }

    public void SetShowAvatar()
    {
        
        GameObjectOperator.SetGameObjectActive(role_avatar);
		role_avatar.PLayPlayerAnimation(info.Occupation,info.WeaponId, info.BodyId, info.FashionId, info.GroupId, 1);
        role_avatar.gameObject.SetActive(true);
        // The material is created once, lazily, with an unlit transparent shader.
        // PLayPlayerAnimation, called above, runs LoadPlayer synchronously, which creates the
        // render texture, so RenderTex can be read here.
        if (m_ShowTex.material == null)
        {
            Shader shader = Shader.Find("Unlit/Transparent Colored");
            m_ShowTex.material = new Material(shader);
        }
        m_ShowTex.material.mainTexture = role_avatar.RenderTex;
    }

    private void SetFriendBtn()
    {
        // When the button is allowed, it is disabled with empty text for the viewer's own
        // character; otherwise it shows text 7389 for a friend and text 64 for anyone else.
        if (info.IsShowAddFriendBtn)
        {
            if (IsMyself())
            {
                AddAndDel.text = string.Empty;
                AddAndDel.transform.parent.collider.enabled = false;
                return;
            }
            if (IsFriend())
            {
                AddAndDel.text = CDataMgr.GetText(7389);
            }
            else
            {
                AddAndDel.text = CDataMgr.GetText(64);
            }
        }
        else
        {
            AddAndDelBtn.SetActive(false);
        }
    }
    private bool IsFriend()
    {
        // Friendship and self are matched by role name, not by player id, and an empty name never
        // matches. If the friend manager is not initialized, the player counts as not a friend.
        if (string.IsNullOrEmpty(info.RoleName)) return false;
        if (Client.FriendMgr.Inited)
        {
            foreach (PBFriend friend in Client.FriendMgr.Friends)
            {
                if (info.RoleName.Equals(friend.role_name))
                {
                    return true;
                }
            }
        }
        return false;
    }

    private bool IsMyself()
    {
        if (string.IsNullOrEmpty(info.RoleName)) return false;
        return info.RoleName.Equals(Client.ClientRole.name);
    }

    private void AddOrDelFriend()
    {
        if (IsMyself()) return;
        MessageBox _MessageBox = new MessageBox();
        // Both branches ask for confirmation in a message box; on confirm they send the request by
        // player id and destroy this panel.
        if (IsFriend())
        {
            _MessageBox.Show(string.Format(CDataMgr.GetText(9002), info.RoleName, 0), gameObject, () =>
            {
                CClientSendMessage.SendRemoveFriend(info.PlayerId);
                Destroy(gameObject);
            }, null);
        }
        else
        {
            _MessageBox.Show(string.Format(CDataMgr.GetText(9035), info.RoleName, 0), gameObject, () =>
            {
                CClientSendMessage.SendFriendApply(info.PlayerId);
                Destroy(gameObject);
            }, null);
        }
    }
}
