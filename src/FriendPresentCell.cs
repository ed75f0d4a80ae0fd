/*
 * Selectable friend entry for presenting: shows name, level and head image and remembers the role
 * id. A click clears selection on every active FriendPresentCell in the scene, highlights this one
 * and, if MessageTarget is set, sends it OnSelectFriend with the role id.
 */
using UnityEngine;
using net_protocol;

public class FriendPresentCell : MonoBehaviour
{
    public UILabel NameLbl;
    public UILabel LevelLbl;
    public RoleHeadImageData RoleHead;
    public GameObject SelectBack;

    public GameObject MessageTarget;

    private long roleId;

    void OnEnable()
    {
        // Each re-enable starts unselected.
        GameObjectOperator.SetGameObjectUnActive(SelectBack);
    }

    public void SetFriendInfo(PBFriend friendInfo)
    {
        NameLbl.text = friendInfo.role_name;
        LevelLbl.text = friendInfo.level.ToString();
        roleId = friendInfo.roleId;
        RoleHead.SetProfession(friendInfo.occupation);
    }

    void OnClick()
    {
        FriendPresentCell[] cells = GameObject.FindObjectsOfType<FriendPresentCell>();
        for (int i = 0; i < cells.Length; i++)
        {
            cells[i].SetClickState(false);
        }
        SetClickState(true);
        if (MessageTarget != null)
        {
            // DontRequireReceiver avoids an error when no component on the target handles the
            // message.
            MessageTarget.SendMessage("OnSelectFriend", roleId, SendMessageOptions.DontRequireReceiver);
        }
    }

    public void SetClickState(bool bSelect)
    {
        if (bSelect)
        {
            GameObjectOperator.SetGameObjectActive(SelectBack);
        }
        else
        {
            GameObjectOperator.SetGameObjectUnActive(SelectBack);
        }
    }
}
