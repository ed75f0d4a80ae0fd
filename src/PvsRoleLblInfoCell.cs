/*
 * Shows one role entry as a server and a colored name, stores its group, position and attributes,
 * and passes them to the supplied callback when clicked.
 */
using UnityEngine;

public class PvsRoleLblInfoCell : MonoBehaviour
{
    public UILabel Lbl_Server;
    public UILabel Lbl_name;
    public UISprite MarkSprite;

    public static class EPvsModel
    {
        public const int WarLbl = 0;
    }

    private int mCurGroup = 0;
    private int mCurPos = 0;
    private net_protocol.PlayerAttr mRoleaAttr;
    private OnRoleNameClick mHandle;

    public void SetData( int _group, int _pos, string server, string name, bool bSelf, bool bBat, net_protocol.PlayerAttr attr, OnRoleNameClick handle) {

        mCurGroup = _group;
        mCurPos = _pos;
        mRoleaAttr = attr;
        mHandle = handle;
        Lbl_Server.text = server;

        if (bSelf) {
            // Names are wrapped in color markup: the own player gets 6fff21, and every other entry
            // gets ff9b00.
            Lbl_name.text = string.Format("[{0:s}]{1:s}{2:s}", "6fff21", name, "[-]");
        }
        else if (bBat) {
            Lbl_name.text = string.Format("[{0:s}]{1:s}{2:s}", "ff9b00", name, "[-]");
        }
        else {
            Lbl_name.text = string.Format("[{0:s}]{1:s}{2:s}", "ff9b00", name, "[-]");
        }
        // The mark sprite is shown on each SetData call and hidden again in OnDisable.
        GameObjectOperator.SetGameObjectActive(MarkSprite);
    }

    void OnClick() {
        // With no handler set, clicks do nothing; the values passed are those from the last
        // SetData call.
        if (mHandle != null) {
            mHandle(mCurGroup, mCurPos, mRoleaAttr);
        }
    }

    void OnDisable()
    {
        GameObjectOperator.SetGameObjectUnActive(MarkSprite);
    }

    public delegate void OnRoleNameClick(int Group ,int Pos, net_protocol.PlayerAttr attr);
}
