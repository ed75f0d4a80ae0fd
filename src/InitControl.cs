/*
 * Places a monster when it enters the scene and starts its entry or stand animation. Awake caches
 * the ActionControl, the MoveControl, the scene camera and the level move range. SetInitData
 * stores a grid origin and cell size, which two of the FixureInit overloads use to put the monster
 * at the centre of a cell. Init picks a spawn side by type. The random spawns place the monster
 * just outside the level range, or outside the camera view when there is no range. They turn it to
 * face inward and may report the spawn with SendPveAddMonster.
 */
using UnityEngine;
using System;

public class InitControl : ControlActionBase
{
    /// <summary>
    /// Grid origin and cell size stay 0 until SetInitData runs, so before that every cell maps to
    /// the same point.
    /// </summary>
    private float m_fBottom = 0;
    private float m_fLeft = 0;
    private float m_fCellWidth = 0;
    private float m_fCellHeight = 0;

    /// <summary>
    /// Used for the spawn edges only when m_Range is null.
    /// </summary>
    private EasyMotion2D.Camera2D m_Camera2D = null;
    private MoveRange m_Range = null;

    private MoveControl m_CMove = null;

    /// <summary>
    /// Animation names passed to ActionControl: "enter" for placed entries and "stand" for random
    /// spawns.
    /// </summary>
    private string m_sInitAction = "enter";
    private string m_sStandAction = "stand";

    void Awake()
    {
        // Calls Start directly, before filling in any components that are still null.
        Start();
        if (m_aActionControl == null)
        {
            m_aActionControl = GetComponent<ActionControl>();
        }
        
        if (m_CMove == null)
        {
            m_CMove = GetComponent<MoveControl>();
        }

        // SceneControl.mSelf must already exist when Awake runs.
        m_Camera2D = SceneControl.mSelf.SceneCamera2D;

        SetRange();
    }

    public void SetRange()
    {
        // Can be null, and then RandomLeft and RandomRight take their edges from the camera.
        m_Range = LevelMgr.gMoveRange;
    }

    //怪物登场设置固定位置
    public void SetInitData(ModelGameObject targetObj, float top, float bottom,
            float left, float right, float cellWidth, float cellHeight)
    {
        // Stores only the bottom, left and cell sizes; the scale comes from Data.Zoom, and only
        // when it is positive.
        m_fBottom = bottom;
        m_fLeft = left;
        m_fCellWidth = cellWidth;
        m_fCellHeight = cellHeight;

        if (m_aActionControl == null)
        {
            m_aActionControl = GetComponent<ActionControl>();
        }

        if (m_aActionControl != null && Data != null && Data.Zoom > 0)
        {
            m_aActionControl.Scale = Data.Zoom;
        }
    }

    //PVE Less怪物登场
    public void Init(int type, int orderId, int row, int column, float zoom)
    {
        if (m_aActionControl == null)
        {
            m_aActionControl = GetComponent<ActionControl>();
        }

        // A zoom of zero or less keeps the current scale.
        if (m_aActionControl != null && zoom > 0)
        {
            m_aActionControl.Scale = zoom;
        }
        // Type 1 picks a side at random and type 6 always uses the right side; any other type
        // leaves the position as it is.
        switch (type)
        {
            case 1:
                RandomRightLeft(orderId);
                break;
            case 6:
                RandomRight(orderId);
                break;
            default:
                break;
        }
    }

    public void MoveEnter(Point stop, float xSpeed, float ySpeed)
    {
        // Speeds are set before BeginMove so that the move uses them.
        m_CMove.Speed_Xdir = xSpeed;
        m_CMove.Speed_Ydir = ySpeed;
        m_CMove.BeginMove(0, stop, Vector3.zero, null, false);
    }

    public void PositionEnter(Vector3 position, int dir)
    {
        transform.position = position;
        m_aActionControl.UpdateDepth();
        
        Vector3 dirPos = Vector3.zero;
        dirPos.y = 1;
        // dir becomes the facing x, with y fixed at 1.
        dirPos.x = dir;
        if (position.x < transform.position.x)
        {
            dirPos.x = -1;
        }
       
        m_aActionControl.Init(m_sInitAction, dirPos, 0.0f, 0.0f,null,null);
    }

    public void FixureInit(int row, int column)
    {
        Vector3 position = transform.position;
        // Rows and columns count from 1, and the result is the cell centre. For example, with left
        // 0, cellWidth 100 and column 3, x = 0 + 200 + 50 = 250.
        position.x = m_fLeft + (column - 1) * m_fCellWidth + m_fCellWidth / 2;
        position.y = m_fBottom + (row - 1) * m_fCellHeight + m_fCellHeight / 2;
        transform.position = position;
        m_aActionControl.UpdateDepth();

        if (m_aActionControl != null)
        {
            Vector3 pos = Vector3.zero;
            pos.x = 1;

            //出现时eg的朝向：右边出现面向左，左边出现面向右。
            if (SceneControl.mSelf.RoleModelGo != null)
            {
                // Faces the monster toward the player's model, and faces right when there is no
                // player model.
                if (SceneControl.mSelf.RoleModelGo.GObject.transform.position.x < position.x)
                {
                    pos.x = -1;
                }
            }

            m_aActionControl.Init(m_sInitAction, pos, 0.0f, 0.0f,null,null);
        }
    }

    public void FixureInit(int dir, int row, int column)
    {
        Vector3 position = transform.position;
        position.x = m_fLeft + (column - 1) * m_fCellWidth + m_fCellWidth / 2;
        position.y = m_fBottom + (row - 1) * m_fCellHeight + m_fCellHeight / 2;
        transform.position = position;
        m_aActionControl.UpdateDepth();

        if (m_aActionControl != null)
        {
            Vector3 pos = Vector3.zero;
            // Facing comes from the caller, and y stays 0.
            pos.x = dir;
            m_aActionControl.Init(m_sInitAction, pos, 0.0f, 0.0f, null, null);
        }
    }

    public void FixureInit(int dir, float left, float bottom, float cellWidth, float cellHeight, int row, int column)
    {
        Vector3 position = transform.position;
        // Uses the grid passed in, not the one stored by SetInitData.
        position.x = left + (column - 1) * cellWidth + cellWidth / 2;
        position.y = bottom + (row - 1) * cellHeight + cellHeight / 2;
        transform.position = position;
        m_aActionControl.UpdateDepth();
        if (m_aActionControl != null)
        {
            Vector3 pos = Vector3.zero;
            pos.x = dir;
            pos.y = 1;
            m_aActionControl.Init(m_sInitAction, pos, 0.0f, 0.0f, null, null);
        }
    }

    public void RandomRightLeft(int orderId)
    {
        // The integer Random.Range excludes its maximum, so type is 1 or 2, each with even odds.
        int type = UnityEngine.Random.Range(1, 3);
        if (type == 1)
        {
            RandomLeft(orderId);
        }
        else
        {
            RandomRight(orderId);
        }
    }

    public void RandomRight(int orderId)
    {
        Vector3 position = transform.position;

        // y is taken from the ActionControl range, 50 units in from its bottom and top.
        position.y = UnityEngine.Random.Range(m_aActionControl.m_Range.bottom + 50, m_aActionControl.m_Range.top - 50);

        float escount = 0;
        if (m_Range != null)
        {
            escount = m_Range.right;

        }
        else
        {
            // The right screen edge is the camera x plus half the screen width.
            escount = m_Camera2D.transform.position.x + m_Camera2D.screenWidth / 2;
        }
        
        
        Vector3 pos = Vector3.zero;
        // For example, with a right edge of 1000, x falls between 1080 and 1150. The monster faces
        // left (-1) toward the play area.
        position.x = UnityEngine.Random.Range(escount + 80, escount + 150);
        pos.x = -1;
        if (m_aActionControl != null)
        {
            m_aActionControl.Stand(m_sStandAction,pos);
        }
        transform.position = position;
        m_aActionControl.UpdateDepth();

        // In PVEIntelligence scenes the spawn is sent only when both multi-server flags are set;
        // in other scenes it is sent whenever NeedSendMsg is true.
        if (NeedSendMsg)
        {
                if (m_sSceneControl.SceneType == EnumSceneType.PVEIntelligence)
                {
                    if (Client.CurrentScene.IsPveMoreServer&& m_sSceneControl.NeedSendMessageInPveMore)
                    {
                        CClientSendMessage.SendPveAddMonster(m_sSceneControl.GetJMonstersIndex(), SessionId,
                                 Data.Id, orderId,
                                 transform.position, (int)pos.x, -1);
                    }
                }else
                {
                    CClientSendMessage.SendPveAddMonster(m_sSceneControl.GetJMonstersIndex(), SessionId, Data.Id, orderId, transform.position, (int)pos.x, -1);
                }
        }
    }

    public void RandomLeft(int orderId)
    {
        Vector3 position = transform.position;
        position.y = UnityEngine.Random.Range(m_aActionControl.m_Range.bottom + 50, m_aActionControl.m_Range.top - 50);

        float escount = 0;
        if (m_Range != null)
        {
            escount = m_Range.left;
        }
        else
        {
            // The left screen edge is the camera x minus half the screen width.
            escount = m_Camera2D.transform.position.x - m_Camera2D.screenWidth / 2;
        }
        
        Vector3 dir = Vector3.zero;
        // For example, with a left edge of 0, x falls between -150 and -80, and the monster faces
        // right (+1).
        position.x = UnityEngine.Random.Range(escount - 150, escount - 80);
        dir.x = 1;
        if (m_aActionControl != null)
        {
            m_aActionControl.Stand(m_sStandAction, dir);
        }
        transform.position = position;
        m_aActionControl.UpdateDepth();

            // Uses the same send rules as RandomRight, reporting the right-facing direction.
            if (NeedSendMsg)
            {
                    if (m_sSceneControl.SceneType == EnumSceneType.PVEIntelligence)
                {
                    if (Client.CurrentScene.IsPveMoreServer && m_sSceneControl.NeedSendMessageInPveMore)
                    {
                        CClientSendMessage.SendPveAddMonster(m_sSceneControl.GetJMonstersIndex(), SessionId, Data.Id, orderId, transform.position, (int)dir.x, -1);
                    }
                }
                else
                {
                    CClientSendMessage.SendPveAddMonster(m_sSceneControl.GetJMonstersIndex(), SessionId, Data.Id, orderId, transform.position, (int)dir.x, -1);
                }
            }
    }

    public void InitPositionMsg(Vector3 position, int dir)
    {
        // Sets the local position, relative to the parent, while the other entry methods set the
        // world position.
        transform.localPosition = position;
        m_aActionControl.UpdateDepth();

        if (m_aActionControl != null)
        {
            Vector3 pos = Vector3.zero;
            pos.x = dir;
            pos.y = 1;
            m_aActionControl.Init(m_sInitAction, pos, 0.0f, 0.0f, null, null);
        }
    }
}
