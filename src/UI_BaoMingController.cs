/*
 * Holds a role entry type and a comparer that sorts entries by ascending order value. It also has
 * a component that destroys its children when disabled, and a notice panel that joins maintenance
 * and notice text. The panel runs a caller-supplied callback when it closes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RoleNodeData
{
    public int ProfessionId;
    public int order;
    public string musicStr;
}

public class RoleSortComparer : IComparer<RoleNodeData>
{
    public int Compare(RoleNodeData r0, RoleNodeData r1)
    {
        int ret = 0;
        // Equal order values compare as 0, so a sort may place such entries in either order.
        if (r0.order < r1.order)
        {
            ret = -1;
        }
        else if (r0.order > r1.order)
        {
            ret = 1;
        }

        return ret;
    }
}
public class DestroyChildren : MonoBehaviour
{
    void RemoveChildren()
    {
        int num = gameObject.transform.childCount;

        for (int i = 0; i < num; i++)
        {
            Destroy(gameObject.transform.GetChild(i).gameObject);
        }
    }

    void OnDisable()
    {
        // Unity defers Destroy to the end of the frame, so childCount and the child indices stay
        // valid throughout the loop.
        int num = gameObject.transform.childCount;

        for (int i = 0; i < num; i++)
        {
            Destroy(gameObject.transform.GetChild(i).gameObject);
        }
    }
}

public class GameNoticeController:MonoBehaviour
{
    public delegate void OnCloseNotice();
    public UIBoard m_Board;
    private OnCloseNotice m_Close;
    public void SetData(ServerNotice notice, ServerPreserve preserve , OnCloseNotice close)
    {
        m_Close = close;
        string board = string.Empty;
        if(preserve != null)
        {
            board += preserve.content;
        }
        if(notice != null)
        {
            // A newline is added only when both texts exist, with the preserve text first.
            if(preserve != null)
            {
                board += "\n";
            }
            board += notice.content;
        }

        m_Board.Text = board;

    }


    void OnClose()
    {
        if (m_Close != null)
        {
            // The callback runs before the panel is destroyed.
            m_Close();
        }
        Destroy(gameObject);
    }

 
}
